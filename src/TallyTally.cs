/// <summary>
/// Values kept by SimpleTallyManager.
/// </summary>
public enum TallyTally
{
    HighScore
}
