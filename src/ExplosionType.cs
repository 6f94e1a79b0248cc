/// <summary>
/// Explosion effects kept by ExplosionPool; each Explosion prefab names its own type. A regular
/// explosion is the default one.
/// </summary>
public enum ExplosionType
{
    Default,
    Regular = Default,
    Smokeless,
    Gasoline
}
