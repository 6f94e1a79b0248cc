/*
 * Keeps skill points as a currency and holds every skill definition, keyed by type. The skills are
 * built in `Awake` before the instance is published. Other components reach it in their own
 * `Start` or `OnEnable`.
 */
using System.Collections.Generic;
using UnityEngine;

public enum SkillType
{
    DistanceScore,
    ComboScore,
    ComboTime,
    BombTimer,
    RocketRadius,
    CoinsForDistance,
    CoinsForCombo,
    CoinsForCars
}

public enum SkillUnits
{
    Coins,
    Persent,
    DecrPersent,
    Seconds,
    Meters,
}

public class SkillManager : CurrencyBase
{
    public static SkillManager Instance;

    private Dictionary<SkillType, ISkill> skillDic;

    internal static bool restartFlag = false;

    private void Awake()
    {
        skillDic = new SkillDefinition().Define();

        Instance = this;
        // Ties the balance to the `SkillPoints` storage key through the `CurrencyBase` setup.
        Init(KeysInt.SkillPoints);
    }

    public ISkill GetSkill(SkillType skill)
    {
        return skillDic[skill];
    }

    /// <summary>
    /// The sound argument is ignored, and the amount goes straight to the balance change.
    /// </summary>
    public override void Add(int amount = 1, bool sound = false)
    {
        ChangeBallace(amount);
    }
}
