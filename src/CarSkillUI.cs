/*
 * Displays one car skill on the upgrade screen: a lock overlay when the car isn't owned, the price
 * or MAX, the current value, a translated description and a row of level bars.
 * UpdateSkill(carInfo, skillType) binds the skill and must run before anything else reads it.
 * While the panel is enabled, coin balance changes re-run UpdateButton so the upgrade button
 * follows affordability. A click upgrades, redraws, sets SkillManager.restartFlag and plays the
 * purchase sound.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class CarSkillUI : MonoBehaviour
{
    public Button upgradeButton;
    public Text priceText;
    public GameObject coinsObj;
    public Text valueText;
    public Text descrText;
    public GameObject lockObj;
    public Image[] levelLine;
    public Color onColor;
    public Color offColor;

    PlayerCarInfo carInfo;
    ICarSkill carSkill;
    CarSkillType skillType;
    
    public void UpgradeSkill()
    {
        carSkill.Upgrade();
        UpdateSkill();

        // The flag and the sound happen on every click, including one where Upgrade declined.
        SkillManager.restartFlag = true;
        SoundManager.Instance.Play(Sounds.buyItem);
    }

    public void UpdateSkill(PlayerCarInfo carInfo, CarSkillType skillType)
    {
        carSkill = carInfo.carSkills[skillType];
        this.skillType = skillType;
        this.carInfo = carInfo;
        UpdateSkill();
    }

    void UpdateButton(int balance = 0)
    {
        // Enabled only when another level exists, coins cover its price and the car is owned.
        upgradeButton.interactable = carSkill.CanUpgrade && carSkill.CanAfford && carInfo.isOwned;
    }

    void UpdateSkill()
    {
        // Drives both the price text and the coin icon: at max level the price shows MAX and the
        // icon hides.
        bool isMax = carSkill.Level == carSkill.MaxLevel;

        lockObj.SetActive(!carInfo.isOwned);

        UpdateButton();

        priceText.text = isMax ? " MAX" : carSkill.UpgradePrice.ToString();
        coinsObj.SetActive(!isMax);
        valueText.text = carSkill.Value.ToString();
        
        descrText.text = carSkill.Descr;

        // Health bars include the start level as pre-lit bars: startLevel 2, MaxLevel 3 and Level
        // 1 show 5 bars with 3 lit. Other skills show MaxLevel bars with Level lit. Bars past that
        // count are hidden.
        int numberOfLines = skillType == CarSkillType.Health ? (carSkill.MaxLevel + carSkill.MinValue) : carSkill.MaxLevel;
        int indexOfLine = skillType == CarSkillType.Health ? (carSkill.Level + carSkill.MinValue) : carSkill.Level;

        for (int i = 0; i < levelLine.Length; i++)
        {
            if(i < numberOfLines)
            {
                levelLine[i].color = (indexOfLine > i) ? onColor : offColor;
                levelLine[i].gameObject.SetActive(true);
            }
            else
            {
                levelLine[i].gameObject.SetActive(false);
            }
        }
    }

    private void OnEnable()
    {
        // Subscribes while visible; the matching removal in OnDisable stops callbacks reaching a
        // hidden panel.
        CoinsManager.Instance.RegisterOnBalanceChange(UpdateButton);

    }

    private void OnDisable()
    {
        CoinsManager.Instance.DeregisterOnBalanceChange(UpdateButton);
    }
}
