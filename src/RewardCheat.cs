/*
 * Debug buttons that forward to LevelRewardManager to clear, add and show level rewards, by type
 * or by a level typed into an input field.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardCheat : MonoBehaviour {

    public InputField levelText;

    public void ClearReward()
    {
        LevelRewardManager.Instance.ClearRewards();
    }

    public void AddLevelReward()
    {
        // int.Parse throws a FormatException on empty or non-numeric text, so the field must hold
        // a plain integer.
        int level = int.Parse(levelText.text);
        LevelRewardManager.Instance.SetLevelReward(level);
    }

    public void AddContainer()
    {
        LevelRewardManager.Instance.AddReward(LevelRewardType.Container);
    }

    public void AddSkill()
    {
        LevelRewardManager.Instance.AddReward(LevelRewardType.Skill);
    }

    public void AddRoad()
    {
        LevelRewardManager.Instance.AddReward(LevelRewardType.Road);
    }

    public void AddLetterContainer()
    {
        LevelRewardManager.Instance.AddReward(LevelRewardType.LetterContainer);
    }

    public void ShowRewards()
    {
        LevelRewardManager.Instance.ShowReward();
    }
}
