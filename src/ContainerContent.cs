/// <summary>
/// Kinds of item a container can hold.
/// </summary>
public enum ContainerContent
{
    Car,
    Wheels,
    Color,
    Decal,
    Coins,
    Crystals,
    SkillPoint
}
