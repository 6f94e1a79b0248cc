/// <summary>
/// What a watched rewarded ad grants.
/// </summary>
public enum RewardType
{
    Coins,
    Crystals,
    SkipQuest,
    ContainerReroll,
    DoubleCoins,
    ScoreCoins,
    ScoreCrystals,
    Money
}
