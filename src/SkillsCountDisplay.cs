/*
 * Shows the skill point count, and hides its holder when the count is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillsCountDisplay : MonoBehaviour {

    public GameObject skillsCountHolder;
    public Text skillsCount;

    private void OnSkillCountChange(int count)
    {
        skillsCountHolder.SetActive(count != 0);
        skillsCount.text = count.ToString();
    }
    private void OnEnable()
    {
        // Registers on enable and removes on disable, so a hidden display gets no balance updates.
        SkillManager.Instance.RegisterOnBalanceChange(OnSkillCountChange);
    }

    private void OnDisable()
    {
        SkillManager.Instance.DeregisterOnBalanceChange(OnSkillCountChange);
    }

}
