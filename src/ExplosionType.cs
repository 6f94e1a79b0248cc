/// <summary>
/// Explosion effects kept by ExplosionPool; each Explosion prefab names its own type.
/// </summary>
public enum ExplosionType
{
    Default,
    Regular,
    Smokeless,
    Gasoline
}
