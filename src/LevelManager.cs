/*
 * Converts a run's score into experience, drives the level-bar animation and hands out one reward
 * per level gained through LevelRewardManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
   public static LevelManager Instance;
   public LevelDisplay LevelDisplay;
   public Text levelText;
   PlayerLevel playerLevel;
   int levelUpsLeft;

   public int CurLevel{
      get{ return playerLevel.Level; }
   }

   void Awake() {
      playerLevel = new PlayerLevel();
      levelText.text = playerLevel.Level.ToString();
      Instance = this;
      LevelDisplay.OnLevelUp += OnLevelUpEvent;
   }

   public void AddExpInc(int score) {
      int[] levelUps = playerLevel.LevelExpArray(score);
      // The preview and the initial bar are set from the level before the score is added; Add
      // follows them.
      LevelRewardManager.Instance.ShowNextLevelRewards(playerLevel.Level + 1);
      LevelDisplay.InitialDisplay(playerLevel.Level, playerLevel.LevelExp, playerLevel.NextLevelExp);
      LevelDisplay.DisplayScore(levelUps, score);
      playerLevel.Add(score);
      // Following the rule below, an array of length 3 means two level-ups, e.g. starting from
      // level 3 the loop rewards level 4 and then level 5.
      int ups = LevelUps(levelUps);
      levelUpsLeft = ups;
      if (ups > 0) {
         levelText.text = playerLevel.Level.ToString();
         // The level has already advanced: each pass rewards one of the levels gained, in order.
         for (int i = ups - 1; i >= 0; i--) {
            GiveLevelUpReward(playerLevel.Level - i);
         }
      }
      // A pending letter-container-only reward is given and shown right away, without waiting for
      // level-up events.
      if (LevelRewardManager.Instance.OnlyLetterContainerReward()) {
         LevelRewardManager.Instance.GiveReward();
         LevelRewardManager.Instance.ShowReward();
      }
   }

     
   void OnLevelUpEvent() {
      // LevelDisplay raises this once per level-up, and the reward panel opens after the last
      // level-up counted in AddExpInc.
      levelUpsLeft--;
      if (levelUpsLeft == 0) {
         LevelRewardManager.Instance.ShowReward();
      }
      LevelRewardManager.Instance.ShowNextLevelRewards(playerLevel.Level + 1);
   }

   void GiveLevelUpReward(int level) {
      LevelRewardManager.Instance.SetLevelReward(level);
      LevelRewardManager.Instance.GiveReward();
   }
   
   int LevelUps(int[] arr) {
      //number of level ups, - 1 because first arr element is exp gained when current level exp required
      return arr.Length -1;
   }
   
   
   public void ApplyExp() {
   }
}
