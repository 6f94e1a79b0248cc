/*
 * Shows the skip-quest button only when a rewarded ad can be shown, and hides it once the skip ad
 * is requested.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkipQuestButton : MonoBehaviour
{
    public GameObject skipQuest;

    private void OnEnable()
    {
        skipQuest.SetActive(AdManager.Instance.CanShowRewardedAd());
    }

    public void SkipButtonPress()
    {
        AdManager.Instance.ShowRewardedAdForSkipQuest();
        skipQuest.SetActive(false);
    }
}
