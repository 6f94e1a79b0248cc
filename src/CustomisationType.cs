/// <summary>
/// Kinds of car customisation.
/// </summary>
public enum CustomisationType
{
    Color,
    Decal,
    Wheel
}
