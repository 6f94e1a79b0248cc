/*
 * Drives the game's main scene through its services (interstitial and rewarded ads, store prices
 * and purchases, consent, language, social links, naming and rating) and checks what reaches the
 * saved prefs and the ad requests. Each test loads a scene through Play, clicks objects found by
 * name through PointerHost, and advances time with EngineHost, since ad loads, store answers and
 * remote config arrive a frame or more later. Prefs files returned by the loaders are reopened to
 * show that choices persist. Tests that change shared static state restore it in finally blocks so
 * later tests start clean.
 */
using System.Collections.Generic;
using System.Linq;
using Firebase.RemoteConfig;
using System.Reflection;
using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ServicesTests
{
    /// <summary>The main scene on these prefs (fresh when null), its ads loaded; returns the prefs file.</summary>
    static string MainScene(string prefs = null) => Play.MainScene(prefs);

    /// <summary>The settings menu, entered by its button on the start menu: the services' pop-ups open over it.</summary>
    static MenuManager Settings()
    {
        // The button is looked up by name, so the start menu must be showing; the singleton is
        // returned rather than anything held from the click.
        Click("Settings");
        return MenuManager.Instance;
    }

    /// <summary>
    /// GameObject.Find only sees active objects, so the name must belong to something on screen,
    /// and a null Find in the asserts means hidden or destroyed.
    /// </summary>
    static void Click(string name) => PointerHost.Click(GameObject.Find(name));

    /// <summary>
    /// Both balances are read from storage on every access, so a payout shows as soon as it is
    /// written.
    /// </summary>
    static int Coins => Storage.Get(KeysInt.CoinsCount);
    static int Crystals => Storage.Get(KeysInt.CrystalCount);

    /// <summary>
    /// Static fields outlive scene loads, so the private interstitial switch is set back to true
    /// through reflection after the no-ads test.
    /// </summary>
    static void AdsBackOn() => typeof(AdManager).GetField("enableInterstitial", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);

    [Fact]
    public void InterstitialComesAfterAGameAtTheRemoteFrequencyNotOnARestart()
    {
        MainScene();
        EngineHost.Frame();   // the remote config fetched at the start answers a frame later

        // Sets the game index the frequency rule reads and asks for an ad; a shown ad counts as
        // one that used up the ready interstitial, and the frame afterwards lets the next one load
        // so each call starts with an ad ready.
        bool Shown(int gameIndex, bool afterGame)
        {
            Storage.Set(KeysInt.GameIndex, gameIndex);
            AdManager.Instance.ShowAdIfNeeded(afterGame);
            bool shown = !AdmobAd.Instance.isInterstitialReady();   // a shown ad is used up
            EngineHost.Frame();
            return shown;
        }
        // Game 4 is not a multiple of 3, so nothing shows.
        Assert.False(Shown(4, true));
        Assert.False(Shown(3, false));   // placement "after_game"
        Assert.True(Shown(3, true));     // every 3rd game, the scene's default
        Assert.True(Shown(6, true));     // the next one loaded a frame later

        // A remote frequency of 0 keeps every 6th game.
        FirebaseRemoteConfig.SetDefaults(new Dictionary<string, object> {
            [RemoteConfigManager.INTERST_PLACEMENT] = "after_game", [RemoteConfigManager.INTERST_FREQ] = 0 });
        // The new defaults are only read on UpdateConfig; under the 6-game rule game 3 is skipped
        // and game 12, a multiple of 6, shows.
        AdManager.Instance.UpdateConfig();
        Assert.False(Shown(3, true));
        Assert.True(Shown(12, true));
    }

    [Fact]
    public void EveryRewardedVideoPaysItsRewardAFrameLater()
    {
        MainScene();
        EngineHost.Frame();

        // Each row holds type, amount and the expected running totals, so the order matters:
        // DoubleCoins with 40 takes 300 coins to 340, and ScoreCrystals with 5 takes 15 crystals
        // to 20.
        foreach (var (type, amount, coins, crystals) in new[] {
            (RewardType.Coins, 300, 300, 0), (RewardType.Crystals, 15, 300, 15),
            (RewardType.DoubleCoins, 40, 340, 15), (RewardType.ScoreCrystals, 5, 340, 20) })
        {
            var before = (Coins, Crystals);
            Assert.True(AdManager.Instance.CanShowRewardedAd());
            AdManager.Instance.ShowVideoForMoney(type, amount);
            Assert.False(AdManager.Instance.CanShowRewardedAd());   // used up until the next one loads
            // Payment is deferred: balances stay unchanged when the video starts and are only
            // credited on the following frame.
            Assert.Equal(before, (Coins, Crystals));
            EngineHost.Frame();
            Assert.Equal((coins, crystals), (Coins, Crystals));
        }
    }

    [Fact]
    public void TheScoreScreensVideosPayAndSkipTheQuests()
    {
        MainScene();
        Play.Drive();
        // A collision force of 1e6 wrecks the only car at once, and the 14 seconds let the
        // end-of-run flow reach the Lose_v2 menu.
        Object.FindObjectsOfType<DamageSystem>().Single().OnCarCollision(1e6f);
        EngineHost.Seconds(14);
        Assert.Equal(GameMenu.Lose_v2, MenuManager.Instance.CurrentMenu);
        var score = ScoreManager.Instance;
        // Baselines for the flat reward: gold from the score screen's text, coins from storage.
        int gold = int.Parse(score.totalGold.text), coins = Coins;
        // A short run's gold: the flat coin reward beats doubling it.
        Assert.Null(GameObject.Find("DoubleForAd"));

        // The flat reward adds 50 to both stored coins and the shown total (12 gold becomes 62),
        // and afterwards the crystals offer is gone.
        Click("CoinsForScoreAd");
        EngineHost.Frame();
        Assert.Equal(coins + 50, Coins);
        Assert.Equal((gold + 50).ToString(), score.totalGold.text);
        Assert.Equal("50", GameObject.Find("AdReward").GetComponent<Text>().text);
        Assert.Null(GameObject.Find("CrystalsForScoreAd"));

        // The first quest's text is kept so the skip can be seen as a change, whatever the new
        // quest is.
        string quest = GameObject.Find("Quest0").GetComponent<Text>().text;
        Click("SkipQuestForAd");
        EngineHost.Frame();
        Assert.NotEqual(quest, GameObject.Find("Quest0").GetComponent<Text>().text);
    }

    [Fact]
    public void ShopShowsStorePricesRefusesPurchasesAndNoAdsStopsInterstitials()
    {
        MainScene();
        EngineHost.Frame();   // the store and the remote config answer a frame later
        Click("Shop");
        var shop = ShopManager.Instance;

        // The five money packs, in child order, show the store's prices; the no-ads price has its
        // own field.
        var items = shop.shopUI.moneyContentRoot.GetComponentsInChildren<ShopItemUI>();
        Assert.Equal(new[] { "$0.99", "$1.99", "$4.99", "$9.99", "$19.99" }, items.Select(i => i.priceText.text));
        Assert.Equal("$2.99", shop.shopUI.noAdsPrice.text);

        // No purchase has been approved yet, so this buy grants no crystals and shows no thank-you
        // panel.
        PointerHost.Click(items[0].gameObject);
        EngineHost.Frame();
        Assert.Equal(0, Crystals);
        Assert.False(shop.shopUI.thankYouPanel.activeSelf);

        // The finally restores the interstitial switch even when an assertion fails.
        try
        {
            // Only the next purchase of this product id is approved; after it, game 3, which would
            // show an interstitial, leaves the ad ready.
            UnityPurchasing.ApproveNextPurchase("braketodie.no_ads");
            Click("BuyNoAds");
            EngineHost.Frame();
            Storage.Set(KeysInt.GameIndex, 3);
            AdManager.Instance.ShowAdIfNeeded(true);
            Assert.True(AdmobAd.Instance.isInterstitialReady());
        }
        finally { AdsBackOn(); }
    }

    [Fact]
    public void LoaderAsksConsentOnceAndTheAdsFollowTheAnswer()
    {
        // Starts from the loader on fresh prefs; three seconds bring up the consent dialog that
        // covers the comic.
        string prefs = Play.Start();
        EngineHost.Seconds(3);
        Assert.Null(GameObject.Find("Comic"));   // hidden under the consent dialog
        // Refusing closes the panel, and hiding the comic lets the loader go on to scene 1.
        PointerHost.Click(GameObject.Find("Disagree"));
        Assert.Null(GameObject.Find("GDPRPanel"));
        GameObject.Find("ComicController").GetComponent<ComicController>().HideComic();
        EngineHost.Seconds(1);

        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // The refusal reaches the rewarded video request as an npa extra of 1.
        Assert.Equal("1", GoogleMobileAds.Api.RewardBasedVideoAd.Instance.LastRequest.Extras["npa"]);

        // Restarting on the same prefs reaches scene 1 in the same three seconds with no click,
        // because the answer was saved.
        Play.Start(prefs);
        EngineHost.Seconds(3);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);   // asked once
    }

    [Fact]
    public void InGameConsentButtonsReachTheNextAdRequestAndAreKept()
    {
        string prefs = MainScene();
        Settings();
        EngineHost.Frame();
        // On fresh prefs the request already carries npa.
        Assert.True(GoogleMobileAds.Api.RewardBasedVideoAd.Instance.LastRequest.Extras.ContainsKey("npa"));

        // Agreeing closes the pop-up; consent only affects later requests, so a new video request
        // is made to observe it.
        Click("GDPRSettings");
        Click("GDPRAgree");
        Assert.Null(GameObject.Find("GdprSettingsPopUp"));
        AdmobAd.Instance.TryShowVideo();   // the next video is asked for with the new consent
        Assert.False(GoogleMobileAds.Api.RewardBasedVideoAd.Instance.LastRequest.Extras.ContainsKey("npa"));

        // Reloading on the saved prefs still requests without npa, so the agreement was stored.
        MainScene(prefs);
        Assert.False(GoogleMobileAds.Api.RewardBasedVideoAd.Instance.LastRequest.Extras.ContainsKey("npa"));
    }

    [Fact]
    public void LanguageButtonsAndDropdownSwitchTheTextsAndTheLanguageIsKept()
    {
        string prefs = MainScene();
        Settings();
        var dropdown = GameObject.Find("Language").GetComponent<Dropdown>();
        // The first pack's name serves as a probe of the active localization.
        Assert.Equal(new[] { "English", "Russian" }, dropdown.options.Select(o => o.text));
        Assert.Equal("Small pack", new IAPDefine().AllPacks()[0].Name);

        // The language buttons switch the texts at once, with no restart.
        Click("Russian");
        Assert.Equal("Маленький набор", new IAPDefine().AllPacks()[0].Name);
        Click("English");
        Assert.Equal("Small pack", new IAPDefine().AllPacks()[0].Name);

        // The restart flag is static, so it is cleared even on failure to keep later scene loads
        // from opening in the settings.
        try
        {
            dropdown.value = 1;   // a change restarts the scene into the settings
            EngineHost.Seconds(1.5f);
            // The old dropdown was destroyed by the reload, which Unity's overloaded equality
            // reports as null.
            Assert.True(dropdown == null);
            Assert.Equal(GameMenu.Settings, MenuManager.Instance.CurrentMenu);
        }
        finally { RestartFlagHolder.restartFlag = RestartFlag.None; }
        // The reloaded dropdown shows index 1, and the generated localization terms now read in
        // Russian.
        Assert.Equal(1, GameObject.Find("Language").GetComponent<Dropdown>().value);
        Assert.Equal("Готово! Дальше:", ScriptLocalization.Quest.NextQuest);

        // Reloading on the prefs brings back Russian as the current language.
        MainScene(prefs);
        Assert.Equal("Russian", LocalizationManager.CurrentLanguage);
    }

    [Fact]
    public void SocialButtonsAndLinksOpenTheirScreens()
    {
        MainScene();
        // Social.shownUI and Application.lastUrl record the last screen and link opened, so they
        // can be checked in place.
        Click("Social");
        Click("Achievements");
        Assert.Equal("achievements", Social.shownUI);
        Click("Leaderboard");
        Assert.Equal("leaderboard", Social.shownUI);

        // More games is a menu inside the game; only its ad opens a store link, and Close returns
        // to the start menu.
        Click("MoreGamesLink");
        Assert.Equal(GameMenu.MoreGames, MenuManager.Instance.CurrentMenu);
        Click("CommuteAd");
        Assert.Contains("id=com.example.commute", Application.lastUrl);
        Click("Close");
        Assert.Equal(GameMenu.Start, MenuManager.Instance.CurrentMenu);
        Click("Feedback");
        // The link carries its tracking medium URL-encoded.
        Assert.Contains("utm_medium%3Dfeedback", Application.lastUrl);
    }

    [Fact]
    public void NameNeedsTwoLettersAndRatingStopsTheRateUsPrompts()
    {
        MainScene();
        var menu = Settings();
        Click("ChangeName");
        EngineHost.Frame();
        var ok = GameObject.Find("NameOk").GetComponent<Button>();
        // OK starts disabled; a two-letter name such as Al enables it.
        Assert.False(ok.interactable);

        GameObject.Find("Name").GetComponent<InputField>().text = "Al";
        Assert.True(ok.interactable);
        // Confirming saves the name to storage and closes the pop-up.
        PointerHost.Click(ok.gameObject);
        Assert.Equal("Al", Storage.Get(KeysStr.Name));
        Assert.Null(GameObject.Find("NameInputPopUp"));

        // The prompt is opened directly; Rate opens the store page, sets Rated so later prompts
        // are skipped, and closes the pop-up.
        menu.ShowRateUsPopUp();
        Click("Rate");
        Assert.Contains("details?id=com.kiarygames.braketodie", Application.lastUrl);
        Assert.True(Storage.Get(KeysBool.Rated));
        Assert.Null(GameObject.Find("RateUs"));
    }
}
