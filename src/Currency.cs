/// <summary>
/// Currencies a price can be paid in.
/// </summary>
public enum Currency
{
    Coins,
    Crystals
}
