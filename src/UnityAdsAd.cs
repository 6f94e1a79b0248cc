/*
 * Implements both ad interfaces on Unity Monetization as a scene-persistent singleton, initialised
 * in Awake with its game id and test mode off. Readiness checks and shows use the two placement
 * ids. The interstitial is shown without a callback, while the rewarded video reports to
 * AdFinished. AdFinished grants the AdManager reward only for a finished view and logs skips and
 * failures.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Monetization;
using static AdManager;

public class UnityAdsAd : MonoBehaviour, IInterstitialAd, IRewardedVideoAd
{
    public static UnityAdsAd Instance;
    [HideInInspector]
    public bool gdprConsent = false;
    string gameId = "UNITY_ADS_GAME_ID_PLACEHOLDER";
    string interstPlacementId = "video";
    string rewardedPlacementId = "rewardedVideo";
    private void Awake()
    {
        if (Instance != null)
        {
            // Destroy(this) removes only this duplicate component, leaving its GameObject in
            // place.
            Destroy(this);
            return;
        }
        Instance = this;

        DontDestroyOnLoad(this);    

        Initialise();
    }

    void Initialise()
    {
        Monetization.Initialize(gameId, false);
    }

    public bool isInterstitialReady()
    {
        return Monetization.IsReady(interstPlacementId);
    }

    public bool isVideoReady()
    {
        return Monetization.IsReady(rewardedPlacementId);
    }

    public bool TryShowInterstitial()
    {
        // The as cast gives null when no placement content exists or it is not show-ad content;
        // the method then returns false, without a readiness check first.
        ShowAdPlacementContent ad = Monetization.GetPlacementContent(interstPlacementId) as ShowAdPlacementContent;
        if (ad == null)
            return false;
        ad.Show();
        return true;
    }

    public bool TryShowVideo()
    {
        ShowAdPlacementContent ad = Monetization.GetPlacementContent(rewardedPlacementId) as ShowAdPlacementContent;
        if (ad == null)
            return false;

        ad.Show(AdFinished);
        return true;
    }

    void AdFinished(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // GiveReward waits one frame, so AdManager.GiveReward runs from the coroutine on a
            // later frame instead of inside the ad callback.
            StartCoroutine(GiveReward());
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Rewarded Ad skipped by player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Failed to show ad");
        }
    }

    IEnumerator GiveReward()
    {
        yield return null;
        Debug.Log("On Rewarded -- Reward");
        AdManager.Instance.GiveReward();
    }
}
