/// <summary>
/// Where coins came from, for CoinsManager's per-game tally.
/// </summary>
public enum MoneySource
{
    TotalGame,
    CarExplosion,
    CoinPickUp,
    ComboBonus,
    Distance,
    Present,
    AdReward,
    Conversion,
    Quest
}
