using System;
using System.Linq;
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
    static string MainScene(string prefs = null)
    {
        prefs = Play.Start(prefs);
        SceneManager.LoadScene(1);
        EngineHost.Frame();
        return prefs;
    }

    /// <summary>The active T of the scene; else one made here, filled before its Awake (while other areas' objects are missing).</summary>
    static T Need<T>(Action<T> fill = null, params Type[] before) where T : Component
    {
        var found = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();
        if (found != null) return found;
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        foreach (var type in before) go.AddComponent(type);
        var made = go.AddComponent<T>();
        fill?.Invoke(made);
        go.SetActive(true);
        return made;
    }

    static void NeedCurrencies()
    {
        var popUp = new GameObject("Gain");
        EngineHost.MakePrefab(popUp);
        Need<CoinsManager>(c => c.pref = popUp);
        Need<CrystalManager>(c => c.pref = popUp);
        Need<SoundManager>(s =>
        {
            var clips = (EnumSoundDictionary)typeof(SoundManager).GetField("soundsDictStore", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s);
            clips.dictionary[Sounds.coin] = AudioClip.Create("coin", 10, 1, 44100, false);
        }, typeof(AudioSource), typeof(AudioSource));
    }

    /// <summary>The menus, in the settings menu: the services' pop-ups open over it.</summary>
    static MenuManager Menus()
    {
        var menu = Need<MenuManager>(m =>
        {
            m.settingsPanel = new GameObject("Settings");
            m.gdprSettingsPopUp = Panel("GDPRSettingsPopUp");
            m.nameInputPopUp = Panel("NameInput");
            m.rateUs = new GameObject("RateUs");
        });
        menu.menuNavigator.EnterMenu(GameMenu.Settings);
        return menu;
    }

    static GameObject Panel(string name) => GameObject.Find("ServicesMenus").transform.Find(name).gameObject;

    static void Click(string name) => PointerHost.Click(GameObject.Find(name));

    static int Coins => Storage.Get(KeysInt.CoinsCount);
    static int Crystals => Storage.Get(KeysInt.CrystalCount);

    static void AdsBackOn() => typeof(AdManager).GetField("enableInterstitial", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);

    [Fact]
    public void InterstitialComesAfterAGameAtTheRemoteFrequencyNotOnARestart()
    {
        MainScene();
        RemoteConfigManager.Instance.Fetch();   // as the game's start does; the answer comes a frame later
        EngineHost.Frame();

        bool Shown(int gameIndex, bool afterGame)
        {
            Storage.Set(KeysInt.GameIndex, gameIndex);
            AdManager.Instance.ShowAdIfNeeded(afterGame);
            bool shown = !AdmobAd.Instance.isInterstitialReady();   // a shown ad is used up
            EngineHost.Frame();
            return shown;
        }
        Assert.False(Shown(4, true));
        Assert.False(Shown(3, false));   // placement "after_game"
        Assert.True(Shown(3, true));     // every 3rd game, the scene's default
        Assert.True(Shown(6, true));     // the next one loaded a frame later
    }

    [Fact]
    public void EveryRewardedVideoPaysItsRewardAFrameLater()
    {
        MainScene();
        NeedCurrencies();
        EngineHost.Frame();

        foreach (var (type, amount, coins, crystals) in new[] {
            (RewardType.Coins, 300, 300, 0), (RewardType.Crystals, 15, 300, 15),
            (RewardType.DoubleCoins, 40, 340, 15), (RewardType.ScoreCrystals, 5, 340, 20) })
        {
            var before = (Coins, Crystals);
            Assert.True(AdManager.Instance.CanShowRewardedAd());
            AdManager.Instance.ShowVideoForMoney(type, amount);
            Assert.False(AdManager.Instance.CanShowRewardedAd());   // used up until the next one loads
            Assert.Equal(before, (Coins, Crystals));
            EngineHost.Frame();
            Assert.Equal((coins, crystals), (Coins, Crystals));
        }
    }

    [Fact]
    public void ScoreScreenOffersOneVideoAndShowsWhatItPaid()
    {
        MainScene();
        NeedCurrencies();
        var score = Need<ScoreManager>(s => s.totalGold = new GameObject("TotalGold").AddComponent<Text>());
        EngineHost.Frame();
        var offer = Panel("ScoreAdRewards");
        offer.SetActive(true);
        EngineHost.Frame();
        // No coins this game: the flat coin reward beats doubling them.
        Assert.Null(GameObject.Find("DoubleForAd"));
        Assert.NotNull(GameObject.Find("CoinsForScoreAd"));

        Click("CoinsForScoreAd");
        EngineHost.Frame();

        Assert.Equal(50, Coins);
        Assert.Equal("50", score.totalGold.text);
        Assert.Equal("50", GameObject.Find("AdReward").GetComponent<Text>().text);
        Assert.NotNull(GameObject.Find("AdRewardCoin"));
        Assert.Null(GameObject.Find("AdRewardCrystal"));
        Assert.Null(GameObject.Find("CrystalsForScoreAd"));
    }

    [Fact]
    public void ShopShowsStorePricesRefusesPurchasesAndNoAdsStopsInterstitials()
    {
        MainScene();
        NeedCurrencies();
        var shop = Need<ShopManager>(s =>
        {
            var panel = new GameObject("ShopPanel");
            panel.SetActive(false);
            s.shopUI = panel.AddComponent<ShopUI>();
            s.shopUI.moneyContentRoot = panel.transform;
            var pack = new GameObject("Pack", typeof(Button), typeof(ShopItemUI));
            var item = pack.GetComponent<ShopItemUI>();
            Text Label() { var t = new GameObject("PackText", typeof(Text)); t.transform.SetParent(pack.transform); return t.GetComponent<Text>(); }
            item.titleText = item.nominalText = item.bonusText = item.valueText = Label();
            item.priceText = Label();
            EngineHost.MakePrefab(pack);
            s.shopUI.packItemPref = pack;
            s.shopUI.noAdsGameObject = new GameObject("NoAds");
            s.shopUI.noAdsPrice = s.shopUI.noAdsGameObject.AddComponent<Text>();
            s.shopUI.thankYouPanel = new GameObject("ThankYou");
        });
        RemoteConfigManager.Instance.Fetch();
        EngineHost.Frame();   // the store and the config answer a frame later
        shop.shopUI.gameObject.SetActive(true);

        var items = shop.shopUI.moneyContentRoot.GetComponentsInChildren<ShopItemUI>();
        Assert.Equal(new[] { "$0.99", "$1.99", "$4.99", "$9.99", "$19.99" }, items.Select(i => i.priceText.text));
        Assert.Equal("$2.99", shop.shopUI.noAdsPrice.text);

        PointerHost.Click(items[0].gameObject);
        EngineHost.Frame();
        Assert.Equal(0, Crystals);
        Assert.False(shop.shopUI.thankYouPanel.activeSelf);

        try
        {
            UnityPurchasing.ApproveNextPurchase("braketodie.no_ads");
            shop.BuyNoAds();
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
        string prefs = Play.Start();
        EngineHost.Seconds(3);
        Assert.Null(GameObject.Find("Comic"));   // hidden under the consent dialog
        PointerHost.Click(GameObject.Find("Disagree"));
        Assert.Null(GameObject.Find("GDPRPanel"));
        GameObject.Find("ComicController").GetComponent<ComicController>().HideComic();
        EngineHost.Seconds(1);

        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("1", GoogleMobileAds.Api.RewardBasedVideoAd.Instance.LastRequest.Extras["npa"]);

        Play.Start(prefs);
        EngineHost.Seconds(3);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);   // asked once
    }

    [Fact]
    public void InGameConsentButtonsReachTheNextAdRequestAndAreKept()
    {
        string prefs = MainScene();
        NeedCurrencies();
        var menu = Menus();
        EngineHost.Frame();
        Assert.True(GoogleMobileAds.Api.RewardBasedVideoAd.Instance.LastRequest.Extras.ContainsKey("npa"));

        menu.ShowGDPRPopUp();
        Click("GDPRAgree");
        Assert.Null(GameObject.Find("GDPRSettingsPopUp"));
        AdmobAd.Instance.TryShowVideo();   // the next video is asked for with the new consent
        Assert.False(GoogleMobileAds.Api.RewardBasedVideoAd.Instance.LastRequest.Extras.ContainsKey("npa"));

        MainScene(prefs);
        Assert.False(GoogleMobileAds.Api.RewardBasedVideoAd.Instance.LastRequest.Extras.ContainsKey("npa"));
    }

    [Fact]
    public void LanguageButtonsAndDropdownSwitchTheTextsAndTheLanguageIsKept()
    {
        string prefs = MainScene();
        var dropdown = GameObject.Find("Language").GetComponent<Dropdown>();
        Assert.Equal(new[] { "English", "Russian" }, dropdown.options.Select(o => o.text));
        Assert.Equal("Small pack", new IAPDefine().AllPacks()[0].Name);

        Click("Russian");
        Assert.Equal("Маленький набор", new IAPDefine().AllPacks()[0].Name);
        Click("English");
        Assert.Equal("Small pack", new IAPDefine().AllPacks()[0].Name);

        Menus();
        Need<GameManager>(g =>
        {
            g.screenBgCapture = new GameObject("Bg").AddComponent<ScoreScreenBgCapture>();
            g.loadingPanel = new GameObject("Loading");
        });
        try
        {
            dropdown.value = 1;   // a change restarts the scene into the settings
            EngineHost.Seconds(1.5f);
            Assert.True(dropdown == null);
            Assert.Equal(RestartFlag.Settings, RestartFlagHolder.restartFlag);
        }
        finally { RestartFlagHolder.restartFlag = RestartFlag.None; }
        Assert.Equal(1, GameObject.Find("Language").GetComponent<Dropdown>().value);
        Assert.Equal("Готово! Дальше:", ScriptLocalization.Quest.NextQuest);

        MainScene(prefs);
        Assert.Equal("Russian", LocalizationManager.CurrentLanguage);
    }

    [Fact]
    public void SocialButtonsAndLinksOpenTheirScreens()
    {
        MainScene();
        Panel("SocialPanel").SetActive(true);
        Click("Achievements");
        Assert.Equal("achievements", Social.shownUI);
        Click("Leaderboard");
        Assert.Equal("leaderboard", Social.shownUI);

        Panel("MoreGames").SetActive(true);
        Click("CommuteAd");
        Assert.Contains("id=com.example.commute", Application.lastUrl);
        Click("Feedback");
        Assert.Contains("utm_medium%3Dfeedback", Application.lastUrl);
    }

    [Fact]
    public void NameNeedsTwoLettersAndRatingStopsTheRateUsPrompts()
    {
        MainScene();
        var menu = Menus();
        menu.ShowNameInput();
        EngineHost.Frame();
        var ok = GameObject.Find("NameOk").GetComponent<Button>();
        Assert.False(ok.interactable);

        GameObject.Find("Name").GetComponent<InputField>().text = "Al";
        Assert.True(ok.interactable);
        PointerHost.Click(ok.gameObject);
        Assert.Equal("Al", Storage.Get(KeysStr.Name));
        Assert.Null(GameObject.Find("NameInput"));

        menu.ShowRateUsPopUp();
        Need<Rateus>().RateUsClick();
        Assert.Contains("details?id=com.kiarygames.braketodie", Application.lastUrl);
        Assert.True(Storage.Get(KeysBool.Rated));
        Assert.Null(GameObject.Find("RateUs"));
    }
}
