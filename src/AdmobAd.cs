using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Monetization;
using GoogleMobileAds.Api;
using static AdManager;
using Firebase.Analytics;


public class AdmobAd : MonoBehaviour, IInterstitialAd, IRewardedVideoAd
{
    public static AdmobAd Instance;
    RewardBasedVideoAd rewardBasedVideo;
    internal bool gdprConsent = false;
    InterstitialAd interstitial;

    //App ID
    const string appIdAndroid = "ADMOB_APP_ID_PLACEHOLDER";
    const string interstitialAndroid = "ADMOB_INTERSTITIAL_UNIT_ID_PLACEHOLDER";
    const string interstitialAndroid_pers = "ADMOB_INTERSTITIAL_PERSONALISED_UNIT_ID_PLACEHOLDER";
    const string rewardedAndroid = "ADMOB_REWARDED_UNIT_ID_PLACEHOLDER";
    const string rewardedAndroid_pers = "ADMOB_REWARDED_PERSONALISED_UNIT_ID_PLACEHOLDER";

    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;

        DontDestroyOnLoad(this); 

        Initialise();
    }

    void Initialise ()
    {
        gdprConsent = Storage.Get(KeysBool.GDPRConsent, false) || PlayerPrefs.GetInt(GDPRMenu.LastEUStatus) == -1;
        Debug.LogFormat("\n GC: {0}, AGC: {1}, LEU: {2} \n",
            Storage.Get(KeysBool.GDPRConsent, false),
            Storage.Get(KeysBool.GDPRAskedConsent, false),
            PlayerPrefs.GetInt(GDPRMenu.LastEUStatus));

        InitMobileAds();
        InitRewardedAds();
        InitInterstitialAds();
    }

    private void InitMobileAds()
    {
        string appId = "unexpected_platform";
#if UNITY_ANDROID
        appId = appIdAndroid;
#else
        appId = "unexpected_platform";
#endif

        MobileAds.Initialize(appId);
    }

    private void InitRewardedAds ()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;

        RequestRewardBasedVideo();
    }

    void InitInterstitialAds()
    {
        RequestInterstitial();
    }

    void RequestInterstitial ()
    {
        Debug.Log("Inerstitial - Requesting");
        string adUnitAndroid = "unexpected_platform";
#if UNITY_ANDROID
        adUnitAndroid = !gdprConsent ? interstitialAndroid : interstitialAndroid_pers;
#else
        adUnitAndroid = "unexpected_platform";
#endif
        // Clean up interstitial before using it
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        interstitial = new InterstitialAd(adUnitAndroid);
        interstitial.OnAdOpening += HandleOnAdOpened;
        interstitial.OnAdClosed += HandleOnAdClosed;

        interstitial.LoadAd(GetRequest());
    }

    void RequestRewardBasedVideo()
    {
        Debug.Log("Rewarded - Requesting");
        string adUnitAndroid = "unexpected_platform";
#if UNITY_ANDROID
        adUnitAndroid = !gdprConsent ? rewardedAndroid : rewardedAndroid_pers;
#else
        adUnitAndroid = "unexpected_platform";
#endif

        AdRequest request = GetRequest();
        rewardBasedVideo.LoadAd(request, adUnitAndroid);
    }

    AdRequest GetRequest()
    {
        AdRequest.Builder builder = new AdRequest.Builder();
        if (!gdprConsent)
            builder.AddExtra("npa", "1");

        builder.AddTestDevice("TEST_DEVICE_ID_PLACEHOLDER_1")
            .AddTestDevice("TEST_DEVICE_ID_PLACEHOLDER_2")
            .AddTestDevice("TEST_DEVICE_ID_PLACEHOLDER_3");

        return builder.Build();
    }

    public bool isInterstitialReady()
    {
        return interstitial != null && interstitial.IsLoaded();
    }
    public bool TryShowInterstitial()
    {
        var ready = isInterstitialReady();
        if (ready) interstitial.Show();
        return ready;
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        Debug.Log("On Interstitial -- Closed");
        RequestInterstitial();

    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        Debug.Log("On Interstitial -- Opened");
        FirebaseAnalytics.LogEvent("ShowInterstitial");
    }

    public bool isVideoReady()
    {
        return rewardBasedVideo.IsLoaded();
    }

    public bool TryShowVideo()
    {
        var ready = rewardBasedVideo.IsLoaded();
        if (ready) rewardBasedVideo.Show();
        return ready;
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        Debug.Log("On Rewarded -- Closed");
        RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        StartCoroutine(GiveReward());   // TO AVOID COROUTINE ERROR
    }

    IEnumerator GiveReward ()
    {
        yield return null;
        Debug.Log("On Rewarded -- Reward");
        AdManager.Instance.GiveReward();
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        Debug.Log("On Rearded -- Opened");
        FirebaseAnalytics.LogEvent("ShowRewardedAd", "reward", AdManager.Instance.rewardType.ToString());
    }
}
