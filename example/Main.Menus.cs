// Scene 1, the joints: GameManager and MenuManager with every panel and pop-up, the buttons the
// menus show, and what each area's objects need of another area's.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The scene's object of that name, active or not (each area names its panels after MenuManager's fields).</summary>
    static GameObject Named(string name) => EngineHost.SceneObjects.FirstOrDefault(o => o.name == name);

    /// <summary>The scene's component of that type, made on an object of its name when no area made one.</summary>
    static T One<T>() where T : Component
    {
        // Scans every scene object in order and takes the first T found; a fresh object named
        // after the type (for example "MenuManager") is made only when no area has one, so
        // repeated calls return the same component.
        var found = EngineHost.SceneObjects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        return found != null ? found : Add<T>(typeof(T).Name);
    }

    /// <summary>Panels the areas named otherwise than MenuManager's fields.</summary>
    static readonly (string field, string name)[] panelNames = {
        ("playerPanel", "Skills"), ("dailyGiftPanel", "DailyGift"),
        ("levelRewardPopUpBig", "GotLevelRewardBig"), ("levelRewardPopUpSmall", "GotLevelRewardSmall") };

    /// <summary>
    /// MenuManager's panel fields must be filled before anything below reads them, because every
    /// Button call and reparenting step hangs off those panels.
    /// </summary>
    static void Menus()
    {
        var ui = Make("Menus").transform;
        var buttons = One<ButtonManager>();
        var menus = One<MenuManager>();
        // Only public fields of type GameObject count as panels; highlighters and other typed
        // fields are set by hand further down.
        foreach (FieldInfo field in typeof(MenuManager).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            // An entry in panelNames wins; otherwise the field name gets a capital first letter,
            // so "startPanel" looks for "StartPanel" while "playerPanel" looks for "Skills".
            string name = panelNames.Where(p => p.field == field.Name).Select(p => p.name).FirstOrDefault()
                ?? char.ToUpper(field.Name[0]) + field.Name.Substring(1);
            // An area's existing panel is reused even if inactive; a missing one becomes an empty
            // object under Menus, so every field ends up non-null.
            GameObject panel = Named(name) ?? Make(name, ui);
            // Every panel starts hidden, and the selector menu is switched back on after the loop
            // as the only visible one.
            panel.SetActive(false);
            field.SetValue(menus, panel);
        }
        menus.selectorMenu.SetActive(true);
        menus.highlighter = Add<ButtonHighlighter>("MenuHighlighter", ui);
        menus.garageHighlighter = Add<ButtonHighlighter>("GarageHighlighter", ui);
        // Both highlighters share empty arrays rather than null, so code iterating them finds
        // nothing to highlight.
        menus.highlighter.buttonMenus = menus.garageHighlighter.buttonMenus = new GameMenu[0];
        menus.highlighter.toggleButtons = menus.garageHighlighter.toggleButtons = new Toggle[0];

        Transform start = menus.startPanel.transform;
        Button("Play", start, buttons.MenuPlayButtonPress);
        Button("Garage", start, menus.GotoGarageMenu);
        Button("Settings", start, menus.GotoSettingsMenu);
        Button("Shop", start, menus.GotoMoneyShopMenu);
        Button("Upgrades", start, menus.GotoUpgradeShopMenu);
        Button("Places", start, menus.GotoPlacesPanel);
        Button("Social", start, menus.GotoSocialPanel);
        Button("Player", start, menus.GotoPlayerPanel);
        Button("Controls", menus.settingsPanel.transform, menus.ShowButtonSettings);
        Button("ChangeName", menus.settingsPanel.transform, menus.ShowNameInput);
        Button("GDPRSettings", menus.settingsPanel.transform, menus.ShowGDPRPopUp);
        // MoreGamesLink is not a MenuManager field, so the loop above never creates it; an area
        // must already have made it with a Button.
        Named("MoreGamesLink").GetComponent<Button>().onClick.AddListener(menus.GotoMoreGames);
        Button("Pause", menus.HUD.transform, menus.GotoPauseMenu);
        Transform pause = menus.pausePopUp.transform;
        Button("Resume", pause, menus.GoBack);
        Button("RestartFromPause", pause, buttons.RestartFromPause);
        Button("HomeFromPause", pause, buttons.HomeFromPause);
        Transform score = menus.losePanel_v2.transform;
        Button("Restart", score, buttons.RestartFromScore);
        Button("Home", score, buttons.HomeFromScore);
        Button("GarageFromScore", score, buttons.GarageFromScore);
        Button("RoadFromScore", score, buttons.RoadFromScore);
        // Passing false keeps each part's local position, so it sits in the score panel as laid
        // out rather than where it was in the world.
        foreach (string part in new[] { "LevelDisplay", "PrizeOffer", "ScoreAdRewards", "SkipQuest", "Quest0", "Quest1", "Quest2",
            "QuestProgress0", "QuestProgress1", "QuestProgress2" })
            Named(part).transform.SetParent(score, false);
        foreach (string part in new[] { "Language", "English", "Russian", "SoundSettings" })
            Named(part).transform.SetParent(menus.settingsPanel.transform, false);
        Named("HUDWord").transform.SetParent(menus.HUD.transform, false);
        Button("CloseHowToPlay", menus.howToPlay.transform, menus.GoBack);
        // The container a level-up hands out opens from its pop-up, over the score screen.
        var rewards = One<LevelRewardManager>();
        // Each regular and letter container reward gets its own button, all leading to the same
        // ContainerFromScore handler.
        foreach (GameObject reward in rewards.containerReward.Concat(rewards.letterContainerReward))
            Button("ContainerFromScore", reward.transform, buttons.ContainerFromScore);
        Button("Exit", menus.exitPopUp.transform, buttons.ExitButtonPress);
        // Every pop-up closes through GoBack, so closing returns to whatever screen opened it.
        foreach (GameObject popUp in new[] { menus.levelRewardPopUpBig, menus.levelRewardPopUpSmall, menus.gotConatainetPopUp,
            menus.rewardPopUp, menus.noCrystalsPopUp, menus.noMoneyPopUp, menus.aboutPopUp, menus.containerProbPopUp,
            menus.exitPopUp, menus.moreGamesPopUp })
            Button("Close", popUp.transform, menus.GoBack);
        // Full-screen panels get a Back button with the same GoBack handler as the pop-ups' Close.
        foreach (GameObject back in new[] { menus.settingsPanel, menus.shopPanel, menus.upgradePanel, menus.playerPanel,
            menus.placesPanel, menus.socialPanel, menus.garagePanel, menus.buyContainerPanel, menus.dailyGiftPanel, menus.buttonSettings })
            Button("Back", back.transform, menus.GoBack);

        var cameras = One<CameraSelector2>();
        // The garage motion rides on the camera selector's object and moves the garage camera it
        // names, at speed 2.
        var motion = cameras.gameObject.AddComponent<GarageAccelMotion>();
        motion.garageCamera = cameras.garageCamera.transform;
        motion.moveSpeed = 2;

        // GameManager's object also carries the rating, FPS report, HUD pop-ups and back-key
        // components, which the rate buttons below reach through GetComponent.
        var game = Make("GameManager", null, typeof(GameManager), typeof(Rateus), typeof(FPSReporter),
            typeof(HUDPopups), typeof(BackKeyPress)).GetComponent<GameManager>();
        game.basePosition = Make("BasePosition").transform;
        game.basePosition.position = new Vector3(0, 0, -25);   // the road starts at the parked car
        game.PlayerCar = Named("PlayerCar");
        game.PlayerCar.AddComponent<TestOnPlayerStart>();
        var testMove = game.PlayerCar.AddComponent<TestCarMove>();   // drives the benchmark's car
        testMove.speed = 20;
        testMove.enabled = false;
        game.mainLight = Named("Directional Light").GetComponent<Light>();
        game.dimScreen = Add<Image>("DimScreen", ui);
        game.loadingPanel = Make("LoadingPanel", ui);
        // An existing capture on the main camera is reused; a new one is added only when none is
        // there.
        game.screenBgCapture = Camera.main.gameObject.GetComponent<ScoreScreenBgCapture>()
            ?? Camera.main.gameObject.AddComponent<ScoreScreenBgCapture>();
        // The captured background is drawn into an image placed under the score panel.
        game.screenBgCapture.bgImage = Add<Image>("ScoreBackground", score);
        // Both rate pop-ups, the regular one and the testers' one, get the same Rate and Later
        // pair.
        foreach (GameObject popUp in new[] { menus.rateUs, menus.rateUsTesters })
        {
            Button("Rate", popUp.transform, game.GetComponent<Rateus>().RateUsClick);
            Button("Later", popUp.transform, menus.GoBack);
        }
    }
}
