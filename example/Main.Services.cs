// Scene 1, the services area: ads and their remote config, the store's prices, the language
// controls, the social and link buttons, and the pop-ups of consent and name. Pop-ups lie inactive
// under "ServicesMenus" for MenuManager to show; the language controls and links sit in "Services".
using I2.Loc;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void Services()
    {
        // Each on its own object: a second copy after a reload destroys itself (or its object).
        Add<AdManager>("AdManager");
        Add<AdmobAd>("AdmobAd");
        Add<UnityAdsAd>("UnityAdsAd");
        Add<RemoteConfigManager>("RemoteConfigManager").interstitial_freq = 3;

        // The prices of the shop's products in the store consoles.
        ProductCatalog.SetPrice("braketodie.pack_small", 0.99m);
        ProductCatalog.SetPrice("braketodie.pack_medium", 1.99m);
        ProductCatalog.SetPrice("braketodie.pack_large", 4.99m);
        ProductCatalog.SetPrice("braketodie.pack_extra_large", 9.99m);
        ProductCatalog.SetPrice("braketodie.pack_insane", 19.99m);
        ProductCatalog.SetPrice("braketodie.no_ads", 2.99m);

        var ui = Make("Services").transform;
        var buttons = Add<ButtonManager>("ServiceButtons");
        var menus = Make("ServicesMenus").transform;
        Transform Panel(string name) { var p = Make(name, menus); p.SetActive(false); return p.transform; }

        // Language: the dropdown restarts the scene on a change; a button per language.
        Make("Language", ui, typeof(Dropdown), typeof(SetLanguageDropdown), typeof(RestartAfterLanguageSelect));
        foreach (string language in new[] { "English", "Russian" })
        {
            var set = Add<SetLanguage>(language, ui);
            set._Language = language;
            set.gameObject.AddComponent<Button>().onClick.AddListener(set.ApplyLanguage);
        }

        // Links: one of more games, Twitter, VK (Russian devices) and Facebook shows; and feedback.
        var links = Add<LinksConditionalButton>("Links", ui);
        links.moregamesButton = Add<Button>("MoreGamesLink", links.transform).gameObject;
        links.twitterButton = Button("Twitter", links.transform, buttons.GotoTwitter).gameObject;
        links.VKButton = Button("VK", links.transform, buttons.GotoVK).gameObject;
        links.facebookButton = Button("Facebook", links.transform, buttons.GotoFacebook).gameObject;
        Button("Feedback", ui, buttons.FeedBackButton);

        var social = Panel("SocialPanel");
        Button("Achievements", social, buttons.GotoSocialAchivUI);
        Button("Leaderboard", social, buttons.GotoSocialLeaderboadrUI);
        var moreGames = Panel("MoreGamesPopUp");
        Button("CommuteAd", moreGames, buttons.GotoCommuteAd);
        Button("MinikAd", moreGames, buttons.GotoMinikAd);
        Button("TheDotAd", moreGames, buttons.GotoTheDotAd);

        var consent = Panel("GdprSettingsPopUp");
        Button("GDPRAgree", consent, buttons.AgreeToGDPR);
        Button("GDPRDisagree", consent, buttons.DisagreeToGDPR);

        var name = Panel("NameInputPopUp").gameObject.AddComponent<NameInput>();
        name.nameInput = Add<InputField>("Name", name.transform);
        name.okButton = Button("NameOk", name.transform, name.ChangeNameClick);

        // Rewarded ads of the score screen and of its quests, placed on it by the menus.
        var score = Make("ScoreAdRewards", ui).AddComponent<ScoreScreenAdRewards>();
        score.coinReward = 50;
        score.crystalReward = 5;
        score.doubleCoinsButton = Button("DoubleForAd", score.transform, score.DoubleForAd).gameObject;
        score.doubleRewardButtonText = Add<Text>("DoubleAmount", score.doubleCoinsButton.transform);
        score.coinRewardButton = Button("CoinsForScoreAd", score.transform, score.CoinForAd).gameObject;
        score.crystalRewardButton = Button("CrystalsForScoreAd", score.transform, score.CrystalForAd).gameObject;
        score.rewardAmountText = Add<Text>("AdReward", score.transform);
        score.coinIcon = Make("AdRewardCoin", score.transform);
        score.crystalIcon = Make("AdRewardCrystal", score.transform);
        var skip = Make("SkipQuest", ui).AddComponent<SkipQuestButton>();
        skip.skipQuest = Button("SkipQuestForAd", skip.transform, skip.SkipButtonPress).gameObject;
    }
}
