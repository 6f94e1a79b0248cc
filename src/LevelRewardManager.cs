/*
 * Tracks pending level rewards as two flag sets: showReward holds what the reward panel will
 * display, and giveReward holds what GiveReward still has to grant. SetLevelReward ORs a level's
 * rewards into both sets. GiveReward grants and clears only giveReward, so showReward accumulates
 * across several level-ups until ShowReward chooses a small or large panel. ClearRewards resets
 * both sets and hides both panel variants.
 */
using UnityEngine;

public class LevelRewardManager : MonoBehaviour {
   LevelRewardType showReward;
   LevelRewardType giveReward;

   [Tooltip("[0] Big; [1] Small")]
   public GameObject[] containerReward;
   public GameObject[] letterContainerReward;
   public GameObject[] skillReward;
   public GameObject[] roadReward;

   public GameObject nextIconContainer;
   public GameObject nextIconSkill;
   public GameObject nextIconRoad;
   
   public static LevelRewardManager Instance;

   public void Awake() {
      Instance = this;
   }

   public void ClearRewards() {
      showReward = LevelRewardType.None;
      giveReward = LevelRewardType.None;
      // Each panel array must hold at least two entries, one per size.
      for (int i = 0; i < 2; i++) {
         containerReward[i].SetActive(false);
         letterContainerReward[i].SetActive(false);
         skillReward[i].SetActive(false);
         roadReward[i].SetActive(false);
      }
   }

   public void ShowNextLevelRewards(int nextLevel) {
      // The pending flags are stashed and restored, so working out the next level's icons leaves
      // pending rewards untouched.
      LevelRewardType show = showReward;
      LevelRewardType give = giveReward;
      showReward = LevelRewardType.None;
      giveReward = LevelRewardType.None;
      SetLevelReward(nextLevel);
      nextIconContainer.SetActive(ContainsReward(LevelRewardType.Container));
      nextIconSkill.SetActive(ContainsReward(LevelRewardType.Skill));
      nextIconRoad.SetActive(ContainsReward(LevelRewardType.Road));
      showReward = show;
      giveReward = give;
   }

   /// <summary>
   /// Levels 2, 3, 4 and 7 have fixed rewards; all others give a skill and a container. It adds to
   /// both showReward and giveReward.
   /// </summary>
   public void SetLevelReward(int newLevel) {
      switch (newLevel) {
         case 2:
            AddReward(LevelRewardType.Container);
            break;
         case 3:
            AddReward(LevelRewardType.Skill);
            break;
         case 4:
            AddReward(LevelRewardType.Road);
            break;
         case 7:
            AddReward(LevelRewardType.Road);
            break;
         default:
            AddReward(LevelRewardType.Skill);
            AddReward(LevelRewardType.Container);
            break;
      }
   }

   public bool OnlyLetterContainerReward() {
      // This is an equality test, not a bit test: any other pending flag makes it false.
      return giveReward == LevelRewardType.LetterContainer;
   }

   public void AddReward(LevelRewardType newReward) {
      showReward |= newReward;
      giveReward |= newReward;
   }
   
   bool ContainsReward(LevelRewardType reward)
   {
      // True only when every bit of reward is set.
      return (showReward & reward)==reward;
   }

   public void GiveReward() {
      // The container and letter-container flags each add one container, and the skill flag calls
      // SkillManager.Add with 1. A Road flag grants nothing here but is still cleared below.
      if ((giveReward & LevelRewardType.Container) != 0)
      {
         ContainerManager.Instance.Add(1, false);
      }
      if ((giveReward & LevelRewardType.Skill) != 0)
      {
         SkillManager.Instance.Add(1, false);
      }
      if ((giveReward & LevelRewardType.LetterContainer) != 0)
      {
         ContainerManager.Instance.Add(1, false);
      }
      giveReward = LevelRewardType.None;
   }

   public int CountRewards() {
      int count = 0;
      // Counts which of the bits 1, 2, 4 and 8 are set in showReward, e.g. two set bits give 2.
      for (int i = 0; i < 4; i++) {
         LevelRewardType reward = (LevelRewardType) (1 << i);
         count += (showReward & reward)==reward ? 1: 0;
      }
      return count;
   }
   
   public void ShowReward() {
      int rewardsCount = CountRewards();
      // Index 0 is used for a single reward and index 1 for two or more; with none pending,
      // nothing is shown.
      bool isSmall = rewardsCount <= 1;
      if (rewardsCount == 0)
         return;
      int idx = isSmall ? 0 : 1;
      MenuManager.Instance.ShowGotLevelReward(isSmall);
      if (ContainsReward(LevelRewardType.Container))
      {
         containerReward[idx].SetActive(true);
      }
      if (ContainsReward(LevelRewardType.Skill))
      {
         skillReward[idx].SetActive(true);
      }
      if (ContainsReward(LevelRewardType.LetterContainer))
      {
         letterContainerReward[idx].SetActive(true);
      }
      if (ContainsReward(LevelRewardType.Road))
      {
         roadReward[idx].SetActive(true);
      }
   }
}
