/*
 * Describes one upgradable skill. It has a price for each level and a coefficient for each level,
 * from 0 up to `coeffs.Length - 1`. The current level is read from storage when the object is
 * built, and is written back on each upgrade along with an analytics event.
 */
using Firebase.Analytics;

public class PlayerSkill : ISkill
{
    public int[] priceLadder;
    private float[] coeffArr;
    private int maxLevel = 5;

    public PlayerSkill(SkillType skillType, SkillUnits skillUnits, int[] priceLadder, params float[] coeffs)
    {
        Skill = skillType;
        this.priceLadder = priceLadder;
        Units = skillUnits;
        coeffArr = coeffs;
        // Replaces the default of 5. With four coefficients the levels run 0 to 3, and
        // `priceLadder[0]` to `priceLadder[2]` are the prices read.
        maxLevel = coeffArr.Length - 1;
        LoadData();
    }

    public SkillType Skill { get; private set; }

    public int CurLevel { get; private set; }

    public int MaxLevel { get { return maxLevel; } }

    public bool IsMaxLevel { get { return CurLevel == maxLevel; } }

    public int Price
    {
        get
        {
            // At max level the price is 0. Below it, the price is the ladder entry for the current
            // level, which is the cost of the next step.
            return IsMaxLevel ? 0 : priceLadder[CurLevel];
        }
    }

    public bool CanBuy
    {
        get
        {
            return !IsMaxLevel && SkillManager.Instance.CanAfford(Price);
        }
    }

    /// <summary>
    /// Indexed by the current level, so the array needs `MaxLevel + 1` entries.
    /// </summary>
    public float Coeff { get { return coeffArr[CurLevel]; } }

    public string Descr
    {
        get
        {
            return I2.Loc.LocalizationManager.GetTranslation("Skills/" + Skill.ToString());
        }
    }

    public SkillUnits Units { get; private set; }

    private void LoadData()
    {
        CurLevel = Storage.GetByKey(Skill.ToString() + "_Level", 0);
    }

    public void UpgradeSkillLevel()
    {
        // Does nothing at max level, so the level never goes past `maxLevel` through this method.
        if (IsMaxLevel) return;
        CurLevel += 1;
        Storage.SetByKey(Skill.ToString() + "_Level", CurLevel);
        FirebaseAnalytics.LogEvent("SkillUpgrade", Skill.ToString(), CurLevel);
    }
}
