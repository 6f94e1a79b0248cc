using System.Collections.Generic;

/// <summary>
/// The player skills bought with skill points: for each, its unit, the price of each next level
/// and the coefficient at every level from 0.
/// </summary>
public class SkillDefinition
{
    public Dictionary<SkillType, ISkill> Define()
    {
        int[] prices = { 1, 2, 3, 4 };
        return new Dictionary<SkillType, ISkill>
        {
            // Multiplier of the distance in the score.
            { SkillType.DistanceScore, new PlayerSkill(SkillType.DistanceScore, SkillUnits.Persent, prices, 1f, 1.25f, 1.5f, 1.75f, 2f) },
            // Multiplier of the combo points.
            { SkillType.ComboScore, new PlayerSkill(SkillType.ComboScore, SkillUnits.Persent, prices, 1f, 1.25f, 1.5f, 1.75f, 2f) },
            // Multiplier of the time a combo waits for the next hit.
            { SkillType.ComboTime, new PlayerSkill(SkillType.ComboTime, SkillUnits.Persent, prices, 1f, 1.1f, 1.2f, 1.3f, 1.5f) },
            // Seconds from dropping below the bomb's speed to the explosion.
            { SkillType.BombTimer, new PlayerSkill(SkillType.BombTimer, SkillUnits.Seconds, prices, 3f, 3.5f, 4f, 4.5f, 5f) },
            // Blast radius of a rocket; the level also picks the rocket.
            { SkillType.RocketRadius, new PlayerSkill(SkillType.RocketRadius, SkillUnits.Meters, prices, 5f, 6f, 7f, 8f, 9f) },
            // Coins for each unit of distance.
            { SkillType.CoinsForDistance, new PlayerSkill(SkillType.CoinsForDistance, SkillUnits.Coins, prices, 0.1f, 0.15f, 0.2f, 0.25f, 0.3f) },
            // Multiplier of the coins a combo gives.
            { SkillType.CoinsForCombo, new PlayerSkill(SkillType.CoinsForCombo, SkillUnits.Persent, prices, 1f, 1.25f, 1.5f, 1.75f, 2f) },
            // Multiplier of the coins paid at the end of a game.
            { SkillType.CoinsForCars, new PlayerSkill(SkillType.CoinsForCars, SkillUnits.Persent, prices, 1f, 1.25f, 1.5f, 1.75f, 2f) },
        };
    }
}
