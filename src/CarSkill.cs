/*
 * Models an upgradeable car skill whose level persists in Storage under a key built from the car
 * id and skill type. The level drives Value as startValue plus level times levelDiff, and
 * priceLadder supplies the cost of the next level. Upgrade checks the level and coins, spends
 * through CoinsManager, raises the level and saves it.
 */
using UnityEngine;
using I2.Loc;

public class CarSkill : ICarSkill, ICarParamValue
{
    CarSkillType skillType;
    int curLevel;
    int levelDiff;
    int startValue;
    int[] priceLadder;
    string levelKey;
    public CarSkill(string carId, CarSkillType skillType, int startValue, int maxLevel, int levelDiff, int[] priceLadder)
    {
        this.levelDiff = levelDiff;
        this.startValue = startValue;
        this.skillType = skillType;
        // For car id carA and the Health skill the key is carA_Health_level, so each car keeps its
        // own level per skill.
        levelKey = carId + "_" + skillType.ToString() + "_level";
        this.priceLadder = priceLadder;

        MaxLevel = maxLevel;
        MinValue = startValue;
        // Example: startValue 100, maxLevel 5 and levelDiff 10 give values from 100 to 150.
        MaxValue = startValue + maxLevel * levelDiff;
        Load();
    }

    public int MaxValue { get; private set; }

    public int MinValue { get; protected set; }

    public int Value { get; private set; }

    public int MaxLevel { get; private set;}

    public bool CanUpgrade
    {
        // Same as Level < MaxLevel.
        get { return Level <= MaxLevel - 1; }
    }

    public bool CanAfford
    {
        get
        {
            return CoinsManager.Instance.CanAfford(UpgradePrice);
        }
    }

    public string Descr
    {
        get
        {
            return LocalizationManager.GetTranslation($"CarSkills/{skillType.ToString()}");
        }
    }

    public int Level 
    {
        get{
            return curLevel;
        }
        // The setter recomputes Value, keeping it in step with the level whenever Load or Upgrade
        // changes it.
        private set {
            curLevel = value;
            Value = startValue + curLevel * levelDiff;
        }
    }

    public int UpgradePrice
    {
        get{
            // At the top level the price is 0, so priceLadder needs one entry per level below
            // MaxLevel, indexed by the current level.
            if(Level == MaxLevel)
                return 0;
            else
            {
                return priceLadder[Level];
            }
        }
    }

    private void Load()
    {
        // A missing key gives level 0; a saved level above MaxLevel is capped.
        var level = Storage.GetByKey(levelKey, 0);
        
        if(level > MaxLevel)
            Level = MaxLevel;
        else
            Level = level;
    }

    public void Upgrade()
    {
        // The price is read before the level rises, so the charge is the cost of the level being
        // bought; if either check fails, nothing is spent or saved.
        var price = UpgradePrice;
        if (CanUpgrade && CanAfford)
        {
            CoinsManager.Instance.Spend(price);
            Level += 1;
            Storage.SetByKey(levelKey, Level);
        }
    }
}
