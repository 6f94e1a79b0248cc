/*
 * Decides when interstitial ads show and what a finished rewarded video pays, through a single
 * kept instance. UpdateConfig reads the interstitial placement and frequency from Firebase Remote
 * Config, falling back to after-game placement every 6 games, and records the placement as an
 * analytics user property. ShowAdIfNeeded shows an interstitial only at the configured placement,
 * on the right game index, when one is ready and ads are not disabled. The rewarded methods store
 * a reward type and amount that GiveReward later pays out.
 */
using System;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using UnityEngine;
using UnityEngine.Purchasing;

public class AdManager : MonoBehaviour
{
    private bool interstitialAfterGame = false;
    /// <summary>
    /// Static, so SetNoAds stays in effect for every AdManager for the rest of the process.
    /// </summary>
    private static bool enableInterstitial = true;
    private IInterstitialAd interstitialAd => AdmobAd.Instance;
    private IRewardedVideoAd rewardedAd => AdmobAd.Instance;
    
    private static AdManager _instance;
    
    internal RewardType rewardType;
    internal int rewardAmount;
    
    private int showAdEveryNdeaths = 6;
    
    public static AdManager Instance => _instance;

    /// <summary>
    /// Keeps the first instance; later copies destroy their whole GameObject at once.
    /// </summary>
    void Awake(){
        if (_instance == null) {
            _instance = this;
        } else {
            DestroyImmediate(gameObject);
        }
    }
    public  void SetNoAds() {
        Debug.Log("Setting no Ads");
        enableInterstitial = false;
    }
    public void UpdateConfig()
    {
        var placement = "after_game"; 
        try
        {
            ConfigValue placementConfig = FirebaseRemoteConfig.GetValue(RemoteConfigManager.INTERST_PLACEMENT);
            placement = placementConfig.StringValue;
            interstitialAfterGame = placement == "after_game";

            // A remote value of 0 or none keeps every 6 games, as a failed read does.
            showAdEveryNdeaths =
                (int) FirebaseRemoteConfig
                    .GetValue(RemoteConfigManager.INTERST_FREQ).LongValue;
            if (showAdEveryNdeaths <= 0) showAdEveryNdeaths = 6;

            Debug.LogFormat("Ad config n = {0}, placement = {1} / {2}", showAdEveryNdeaths, placement, interstitialAfterGame);
        }
        catch (Exception)
        {
            showAdEveryNdeaths = 6;
            interstitialAfterGame = true;
            Debug.Log("Failed to update config");
        }
        
        // Runs after the try, so the property is set even when reading failed.
        FirebaseAnalytics.SetUserProperty("AdPlacement", placement);
    }

    /// <summary>
    /// True when the caller's spot matches the configured placement: with interstitialAfterGame
    /// false, only calls passing false qualify.
    /// </summary>
    bool isProperPlacement(bool isAfterGamePlacement)
    {
        return interstitialAfterGame == isAfterGamePlacement;
    }

    public  void ShowAdIfNeeded(bool isAfterGamePlacement) {
        
        if (isProperPlacement(isAfterGamePlacement) && shouldShowInterstitialAd())
        {
            ShowInterstitial();
        }
    }

    bool shouldShowInterstitialAd()
    {
        // With the default n = 6, game indexes 0, 6 and 12 pass while 5 and 7 fail; a missing
        // stored index reads as 0 and passes.
        var isIndex = Storage.Get(KeysInt.GameIndex, 0) % showAdEveryNdeaths == 0;
        var isReady = interstitialAd.isInterstitialReady();
        
        Debug.LogFormat("should show ad, isIndex: {0}, isReady: {1}, isEnabled: {2}", isIndex, isReady, enableInterstitial);
        
        return isIndex && isReady && enableInterstitial;
    }

    public bool CanShowRewardedAd()
    {
        return rewardedAd.isVideoReady();
    }

    /// <summary>
    /// Sets only the type; rewardAmount keeps its last value, which the SkipQuest case of
    /// GiveReward does not read.
    /// </summary>
    public  void ShowRewardedAdForSkipQuest() {
        rewardType = RewardType.SkipQuest;
        ShowVideoAd();
    }

    public  void ShowRewardedAdForContainerReroll() {
        rewardType = RewardType.ContainerReroll;
        ShowVideoAd();
    }

    /// <summary>
    /// Stores the reward before showing; GiveReward later reads these fields, so a second Show call
    /// before payout replaces the pending reward.
    /// </summary>
    public  void ShowVideoForMoney(RewardType reward, int amount) {
        rewardType = reward;
        rewardAmount = amount;
        ShowVideoAd();
    }

    void ShowVideoAd() {
        rewardedAd.TryShowVideo();
    }

    void ShowInterstitial()
    {
        interstitialAd.TryShowInterstitial();
    }

    /// <summary>
    /// Pays out whatever rewardType and rewardAmount the last Show call stored; score-screen types
    /// also notify ScoreScreenAdRewards when one exists, and types without a case grant nothing.
    /// </summary>
    internal void GiveReward() {
        switch(rewardType)
        {
            case RewardType.Coins:
                CoinsManager.Instance.Add(rewardAmount, MoneySource.AdReward);
                break;
            case RewardType.Crystals:
                CrystalManager.Instance.Add(rewardAmount, true);
                break;
            case RewardType.SkipQuest:
                QuestManager.Instance.SkipQuests();
                break;
            case RewardType.ContainerReroll:
                ContainerContentManager.Instance.RerollFree();
                break;
            case RewardType.DoubleCoins:
                CoinsManager.Instance.Add(rewardAmount, MoneySource.AdReward);
                if(ScoreScreenAdRewards.Instance != null)
                {
                    ScoreScreenAdRewards.Instance.DoubleCoinsReward();
                }
                break;
            case RewardType.ScoreCoins:
                CoinsManager.Instance.Add(rewardAmount, MoneySource.AdReward);
                if(ScoreScreenAdRewards.Instance != null)
                {
                    ScoreScreenAdRewards.Instance.CoinsReward();
                }
                break;
            case RewardType.ScoreCrystals:
                CrystalManager.Instance.Add(rewardAmount, true);
                if(ScoreScreenAdRewards.Instance != null)
                {
                    ScoreScreenAdRewards.Instance.CrystalReward();
                }
                break;
        }
    }

}
