/// <summary>
/// Body colour of a traffic car mesh, counted by the BlastNPC colour tallies.
/// </summary>
public enum CarColor
{
    NoColor,
    Black,
    Brown,
    Blue,
    Purple,
    Red,
    Yellow,
    White
}
