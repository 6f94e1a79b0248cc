using System;

/// <summary>
/// Rewards of a level, combined as flags. The four kinds take the lowest four bits, which
/// LevelRewardManager.CountRewards walks as 1 &lt;&lt; i.
/// </summary>
[Flags]
public enum LevelRewardType
{
    None = 0,
    Container = 1 << 0,
    LetterContainer = 1 << 1,
    Skill = 1 << 2,
    Road = 1 << 3
}
