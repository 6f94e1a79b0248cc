/*
 * Serves both ad interfaces without an ad network: it always reports ready and shows in-game
 * panels instead. Showing the video credits the AdManager reward immediately, coins via
 * CoinsManager for Money and crystals otherwise. This happens before the player closes the panel
 * through CloseFakeAd, which hides both panels.
 */
using UnityEngine;
using static I2.Loc.ScriptLocalization;

public class FakeAd : MonoBehaviour, IInterstitialAd, IRewardedVideoAd
{
    public GameObject AdPanel;
    public GameObject videoAdPanel;
    public bool isInterstitialReady()
    {
        return true;
    }

    public bool TryShowInterstitial()
    {
        AdPanel.SetActive(true);
        return true;
    }

    public void CloseFakeAd()
    {
        AdPanel.SetActive(false);
        videoAdPanel.SetActive(false);
    }

    public bool isVideoReady()
    {
        return true;
    }

    public bool TryShowVideo()
    {
        videoAdPanel.SetActive(true);

        if (AdManager.Instance.rewardType == RewardType.Money)
        {
            CoinsManager.Instance.Add(AdManager.Instance.rewardAmount, MoneySource.AdReward);
        }
        else
        {
            CrystalManager.Instance.Add(AdManager.Instance.rewardAmount, true);
        }

        return true;
    }
}
