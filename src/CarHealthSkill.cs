/*
 * Health skill whose base values are scaled by levelDiff while MinValue reports the unscaled start
 * level: startLevel 2, levelDiff 10 and maxLevel 3 give values 20 to 50 but MinValue 2.
 */
using UnityEngine;

public class CarHealthSkill : CarSkill
{
    public int StartLevel { get; private set; }
    public CarHealthSkill(string carId, CarSkillType skillType, int startLevel, int maxLevel, int levelDiff, int[] priceLadder)
        : base(carId, skillType, startLevel * levelDiff, maxLevel, levelDiff, priceLadder)

    {
        StartLevel = startLevel;
        MinValue = startLevel;
    }
}
