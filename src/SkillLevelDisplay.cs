/*
 * Shows the skill point balance in a text field. It updates through the balance-change callback
 * that it registers with `SkillManager` in `Start`.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillLevelDisplay : MonoBehaviour {

    public Text skillLevelText;

    private void Start()
    {
        SkillManager.Instance.RegisterOnBalanceChange(OnSkillBalanceChange);
    }

    private void OnSkillBalanceChange(int amount)
    {
        skillLevelText.text = amount.ToString();
    }
}
