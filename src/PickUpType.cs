/// <summary>
/// Kinds of pickup on the road.
/// </summary>
public enum PickUpType
{
    Coin,
    Crystal,
    Rocket,
    Health,
    Nitro,
    Letter
}
