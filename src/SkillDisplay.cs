/*
 * Shows one selected skill and lets the player buy its next level. `Start` selects the first
 * `SkillType`. Each selection or purchase rereads the skill and redraws the price, the
 * description, the formatted coefficient and a row of level markers. A purchase spends skill
 * points from `SkillManager` before raising the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillDisplay : MonoBehaviour
{
    public Text priceText;
    public Text descrText;
    public Text coeffText;
    public Button buyButton;
    public Image[] levelLine;

    public Color onColor;
    public Color offColor;

    private ISkill curSkill;

    void Start()
    {
        // Index 0 casts to the first `SkillType` member.
        OnSkillSelect(0);
    }

    public void OnSkillSelect(int skillIndex)
    {
        curSkill = SkillManager.Instance.GetSkill((SkillType) skillIndex);
        UpdateView();
    }

    public void BuyCurrent()
    {
        // Checks the max level and affordability before spending, so points are never taken for a
        // skill that cannot go up.
        if (!curSkill.CanBuy) return;
        SkillManager.Instance.Spend(curSkill.Price);
        curSkill.UpgradeSkillLevel();
        UpdateView();
    }

    public string MakeCoeffDescrition(SkillUnits units, float coeff)
    {
        string res;
        switch (units)
        {
            case SkillUnits.Coins:
                res = string.Format("{0} {1}", coeff, I2.Loc.LocalizationManager.GetTranslation("Skills/UnitCoin"));
                break;
            case SkillUnits.Persent:
                // Coefficients here are multipliers, so 1.25 shows as "+25".
                int persent = Mathf.RoundToInt((coeff - 1f) * 100);
                res = string.Format("+{0} {1}", persent, I2.Loc.LocalizationManager.GetTranslation("Skills/UnitPersent"));
                break;
            case SkillUnits.DecrPersent:
                // Here the coefficient itself is the percentage, so 0.8 shows as "80" with no
                // sign.
                int persentDecr = Mathf.RoundToInt(coeff * 100);
                res = string.Format("{0} {1}", persentDecr, I2.Loc.LocalizationManager.GetTranslation("Skills/UnitPersent"));
                break;
            case SkillUnits.Seconds:
                res = string.Format("{0} {1}", coeff, I2.Loc.LocalizationManager.GetTranslation("Skills/UnitSecond"));
                break;
            case SkillUnits.Meters:
                res = string.Format("{0} {1}", coeff, I2.Loc.LocalizationManager.GetTranslation("Skills/UnitMeters"));
                break;
            // An unlisted unit gives an empty string.
            default:
                res = string.Empty;
                break;
        }
        return res;
    }

    public void UpdateView()
    {
        buyButton.interactable = curSkill.CanBuy;

        priceText.text = curSkill.Price.ToString();
        descrText.text = curSkill.Descr;
        coeffText.text = MakeCoeffDescrition(curSkill.Units, curSkill.Coeff);

        int lvl = curSkill.CurLevel;
        // Only the first `MaxLevel` markers are shown, and of those the first `CurLevel` are lit.
        // With MaxLevel 5 and level 2, markers 0 and 1 are on, 2 to 4 are off, and any further
        // ones are hidden.
        for (int i = 0; i < levelLine.Length; i++)
        {
            if (i < curSkill.MaxLevel)
            {
                levelLine[i].color = lvl > i ? onColor : offColor;
                levelLine[i].gameObject.SetActive(true);
            }
            else
            {
                levelLine[i].gameObject.SetActive(false);
            }
        }
    }
}
