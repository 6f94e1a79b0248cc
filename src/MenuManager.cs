/*
 * Registers panel GameObjects with a MenuNavigator keyed by GameMenu and provides the handlers
 * that switch between them. Awake creates the navigator, adds the panels and publishes Instance.
 * It then attaches show and hide callbacks that change cameras, button highlights, time scale and
 * the selector bars, or restart the scene. Many Goto and Show methods log a Firebase Analytics
 * event and then call ShowMenu, ShowPopUp or EnterMenu, which leaves stacking and history to the
 * navigator. GoBack builds on that history, falls back to an exit or pause pop-up when the
 * navigator cannot go back, and handles returns to the garage specially.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public GameObject startPanel;
    public GameObject losePanel;
    public GameObject losePanel_v2;
    public GameObject garagePanel;
    public GameObject settingsPanel;
    public GameObject shopPanel;
    public GameObject upgradePanel;
    public GameObject playerPanel;
    public GameObject placesPanel;
    public GameObject socialPanel;
    public GameObject buyRandomPanel;
    public GameObject buyContainerPanel;
    public GameObject dailyGiftPanel;
    public GameObject buttonSettings;
    public GameObject HUD;
    public GameObject pausePopUp;
    public GameObject noCrystalsPopUp;
    public GameObject noMoneyPopUp;
    public GameObject moreGamesPopUp;
    public GameObject rewardPopUp;
    public GameObject exitPopUp;
    public GameObject gotConatainetPopUp;
    public GameObject gotSkillPopUp;
    public GameObject gotContainerAndSkillPopUp;
    public GameObject gotRoadPopUp;
    public GameObject howToPlay;
    public GameObject nameInputPopUp;
    public GameObject containerProbPopUp;
    public GameObject aboutPopUp;
    public GameObject rateUs;
    public GameObject rateUsTesters;
    public GameObject levelRewardPopUpBig;
    public GameObject levelRewardPopUpSmall;
    public GameObject gdprSettingsPopUp;

    public GameObject testResultsPanel;

    public GameObject garageUpgrade;
    public GameObject garageColor;
    public GameObject garageDecal;
    public GameObject garageWheel;
    public GameObject garageEffect;

    public GameObject selectorMenu;
    public GameObject selectorMenuUp;
    public GameObject selectorMenuDown;
    public ButtonHighlighter highlighter;
    public ButtonHighlighter garageHighlighter;

    /// <summary>
    /// Created anew in Awake, so anything assigned from the Inspector is replaced; other scripts
    /// reach it through Instance.
    /// </summary>
    public MenuNavigator<GameMenu> menuNavigator;

    /// <summary>
    /// Asks the navigator on every read, so it only works once Awake has built the navigator.
    /// </summary>
    public GameMenu CurrentMenu
    {
        get { return menuNavigator.CurrentMenu(); }
    }


    /// <summary>
    /// Assigned in Awake with no check for another MenuManager, so the last one to wake is the one
    /// kept.
    /// </summary>
    public static MenuManager Instance;

    void Awake()
    {
        // register menus
        menuNavigator = new MenuNavigator<GameMenu>();

        // Each call binds a GameMenu value to the panel object the navigator will toggle. Fields
        // such as gotSkillPopUp, gotRoadPopUp and the selector objects are not bound here.
        menuNavigator.AddMenu(GameMenu.Start, startPanel);
        menuNavigator.AddMenu(GameMenu.Lose, losePanel);
        menuNavigator.AddMenu(GameMenu.Lose_v2, losePanel_v2);
        menuNavigator.AddMenu(GameMenu.Settings, settingsPanel);
        menuNavigator.AddMenu(GameMenu.Shop, shopPanel);
        menuNavigator.AddMenu(GameMenu.Upgrade, upgradePanel);
        menuNavigator.AddMenu(GameMenu.Player, playerPanel);
        menuNavigator.AddMenu(GameMenu.PlacesPanel, placesPanel);
        menuNavigator.AddMenu(GameMenu.SocialPanel, socialPanel);
        menuNavigator.AddMenu(GameMenu.DailyGift, dailyGiftPanel);
        menuNavigator.AddMenu(GameMenu.HUD, HUD);
        menuNavigator.AddMenu(GameMenu.Garage, garagePanel);
        menuNavigator.AddMenu(GameMenu.PausePopUp, pausePopUp);
        menuNavigator.AddMenu(GameMenu.HowToPlayPopUp, howToPlay);
        menuNavigator.AddMenu(GameMenu.BuyRandom, buyRandomPanel);
        menuNavigator.AddMenu(GameMenu.NoCrystalsPopUp, noCrystalsPopUp);
        menuNavigator.AddMenu(GameMenu.NoMoneyPopUp, noMoneyPopUp);
        menuNavigator.AddMenu(GameMenu.RewardPopUp, rewardPopUp);
        menuNavigator.AddMenu(GameMenu.ExitPopUp, exitPopUp);
        menuNavigator.AddMenu(GameMenu.MoreGames, moreGamesPopUp);
        menuNavigator.AddMenu(GameMenu.TestResults, testResultsPanel);
        menuNavigator.AddMenu(GameMenu.ButtonSettings, buttonSettings);
        menuNavigator.AddMenu(GameMenu.NameInput, nameInputPopUp);
        menuNavigator.AddMenu(GameMenu.BuyContainer, buyContainerPanel);
        menuNavigator.AddMenu(GameMenu.GarageColor, garageColor);
        menuNavigator.AddMenu(GameMenu.GarageDecal, garageDecal);
        menuNavigator.AddMenu(GameMenu.GarageWheel, garageWheel);
        menuNavigator.AddMenu(GameMenu.GarageUpgrade, garageUpgrade);
        menuNavigator.AddMenu(GameMenu.GarageEffect, garageEffect);
        menuNavigator.AddMenu(GameMenu.GotContainerPopUp, gotConatainetPopUp);
        menuNavigator.AddMenu(GameMenu.ContainerProb, containerProbPopUp);
        menuNavigator.AddMenu(GameMenu.AboutPopUp, aboutPopUp);
        menuNavigator.AddMenu(GameMenu.RateUs, rateUs);
        menuNavigator.AddMenu(GameMenu.RateUsTesters, rateUsTesters);
        menuNavigator.AddMenu(GameMenu.GotLevelRewardBig, levelRewardPopUpBig);
        menuNavigator.AddMenu(GameMenu.GotLevelRewardSmall, levelRewardPopUpSmall);
        menuNavigator.AddMenu(GameMenu.GDPRSettingsPopUp, gdprSettingsPopUp);

        // Published once registration is done, before the callbacks below are attached.
        Instance = this;

        // Entering the garage shows only the upper selector bar and switches to the garage camera.
        // It then opens the Upgrade tab as a pop-up straight away, which also logs that tab's
        // analytics event on every garage visit.
        menuNavigator.AddOnShowEvent(GameMenu.Garage, () =>
        {
            SetSelectorPartVisibility(true, false);
            CameraSelector2.Instance.SelectGarageCamera();
            GotoGarageUpgrade();
            highlighter.SetHighlight(GameMenu.Garage);
        });
        
        // Only the Upgrade tab updates the garage highlighter from a callback; the other garage
        // tabs get no show callback in this method.
        menuNavigator.AddOnShowEvent(GameMenu.GarageUpgrade, () =>
        {   
            garageHighlighter.SetHighlight(GameMenu.GarageUpgrade);
        });
        
        // Returning to Start shows both selector bars, unlike the garage, which shows only the
        // upper one.
        menuNavigator.AddOnShowEvent(GameMenu.Start, () =>
        {
            SetSelectorPartVisibility(true, true);
            CameraSelector2.Instance.SelectMenuCamera();
            highlighter.SetHighlight(GameMenu.Start);
        });
        // Settings and Places both reselect the menu camera, so reaching them after the garage
        // camera was chosen switches the view back.
        menuNavigator.AddOnShowEvent(GameMenu.Settings, () =>
        {
            CameraSelector2.Instance.SelectMenuCamera();
            highlighter.SetHighlight(GameMenu.Settings);
        });
        
        // Opening Places also calls NewBadge.SetWatched every time the panel shows.
        menuNavigator.AddOnShowEvent(GameMenu.PlacesPanel, () =>
        {
            CameraSelector2.Instance.SelectMenuCamera();
            highlighter.SetHighlight(GameMenu.PlacesPanel);
            NewBadge.SetWatched();
        });

        // The container purchase screen uses its own camera. Its hide callback is empty, so that
        // view stays until another show callback picks a camera.
        menuNavigator.AddOnShowEvent(GameMenu.BuyContainer, () =>
        {
            CameraSelector2.Instance.SelectBuyRandomCamera();
        });

        menuNavigator.AddOnHideEvent(GameMenu.BuyContainer, () =>
        {
        });

        // How-to-play pauses the game by stopping time while it is shown.
        menuNavigator.AddOnShowEvent(GameMenu.HowToPlayPopUp, () => { Time.timeScale = 0; });
        // Hiding sets the scale to 1, not to whatever it was before the pop-up opened.
        menuNavigator.AddOnHideEvent(GameMenu.HowToPlayPopUp, () => { Time.timeScale = 1; });


        // The result screen calls ScoreManager.PresentScore, which does its work only once per
        // ScoreManager, and hides the whole selector.
        menuNavigator.AddOnShowEvent(GameMenu.Lose_v2, () =>
        {
            ScoreManager.Instance.PresentScore();
            SetSelectorVisibility(false);
        });

        // Whenever the result screen is hidden, the scene restarts.
        menuNavigator.AddOnHideEvent(GameMenu.Lose_v2, () => { GameManager.Instance.RestartScene(true, false); });
        
        // When a skill change set SkillManager.restartFlag, leaving the garage restarts the scene,
        // with no menu exit as the navigator is already leaving it; otherwise the car
        // customisation is only re-checked.
        menuNavigator.AddOnHideEvent(GameMenu.Garage, () =>
        {
            if (SkillManager.restartFlag)
            {
                GameManager.Instance.RestartScene(false, false);
            }
            else
            {
                GarageCarData.Instance.CheckCustomisation();    
            }
            
        });
    }


    /// <summary>
    /// Toggles the whole selector object; SetSelectorPartVisibility below toggles its upper and
    /// lower parts separately.
    /// </summary>
    public void SetSelectorVisibility(bool isVisible)
    {
        selectorMenu.SetActive(isVisible);
    }

    public void SetSelectorPartVisibility(bool isVisibleUp, bool isVisibleDown)
    {
        selectorMenuUp.SetActive(isVisibleUp);
        selectorMenuDown.SetActive(isVisibleDown);
    }

    /// <summary>
    /// Leaves the current menu first, then enters the HUD with EnterMenu instead of ShowMenu.
    /// </summary>
    public void GotoPlayMenu()
    {
        ExitMenu();
        menuNavigator.EnterMenu(GameMenu.HUD);
    }

    /// <summary>
    /// GotoStartMenu and EnterStartMenu both reveal the selector, but the first uses ShowMenu and
    /// the second uses EnterMenu.
    /// </summary>
    public void GotoStartMenu()
    {
        SetSelectorVisibility(true);
        menuNavigator.ShowMenu(GameMenu.Start);
    }

    public void EnterStartMenu()
    {
        SetSelectorVisibility(true);
        menuNavigator.EnterMenu(GameMenu.Start);
    }

    /// <summary>
    /// Exits the current menu and then enters Start, not the Lose panel; it is EnterStartMenu with
    /// an exit in front.
    /// </summary>
    public void GotoLoseMenu()
    {
        ExitMenu();
        SetSelectorVisibility(true);
        menuNavigator.EnterMenu(GameMenu.Start);
    }

    /// <summary>
    /// Showing Lose_v2 fires its show callback, which presents the score.
    /// </summary>
    public void GotoLose_v2Menu()
    {
        menuNavigator.ShowMenu(GameMenu.Lose_v2);
    }

    public void GotoSettingsMenu()
    {
        FirebaseAnalytics.LogEvent("Menu_Settings");

        menuNavigator.ShowMenu(GameMenu.Settings);
    }

    /// <summary>
    /// Places the garage cars before the menu shows, ahead of the garage show callback and its
    /// Upgrade tab.
    /// </summary>
    public void GotoGarageMenu()
    {
        GarageCarData.Instance.PlaceGarageCars();
        menuNavigator.ShowMenu(GameMenu.Garage);
    }

    public void GotoMoneyShopMenu()
    {
        FirebaseAnalytics.LogEvent("Menu_Shop");
        // The shop opens as a pop-up. GoBack checks for it so that the Upgrade tab reopens when
        // the player returns to the garage.
        menuNavigator.ShowPopUp(GameMenu.Shop);
    }

    public void GotoUpgradeShopMenu()
    {
        FirebaseAnalytics.LogEvent("Menu_Upgrade");

        menuNavigator.ShowMenu(GameMenu.Upgrade);
    }

    /// <summary>
    /// Opens Places as a full menu; GotoPlacesPopUp below opens the same panel as a pop-up instead.
    /// </summary>
    public void GotoPlacesPanel()
    {
        FirebaseAnalytics.LogEvent("Menu_Places");

        menuNavigator.ShowMenu(GameMenu.PlacesPanel);
        ShowCurrent();
    }

    public void GotoPlacesPopUp()
    {
        menuNavigator.ShowPopUp(GameMenu.PlacesPanel);
    }


    public void GotoPauseMenu()
    {
        FirebaseAnalytics.LogEvent("Menu_Pause");

        menuNavigator.ShowPopUp(GameMenu.PausePopUp);
    }

    public void GotoSocialPanel()
    {
        FirebaseAnalytics.LogEvent("Menu_Social");

        menuNavigator.ShowPopUp(GameMenu.SocialPanel);
        ShowCurrent();
    }

    public void GotoMoreGames()
    {
        FirebaseAnalytics.LogEvent("Menu_MoreGames");

        menuNavigator.ShowMenu(GameMenu.MoreGames);
    }

    /// <summary>
    /// Called directly by the Garage show callback and by GoBack, so it also logs
    /// Menu_Garage_Upgrade on those paths.
    /// </summary>
    public void GotoGarageUpgrade()
    {
        FirebaseAnalytics.LogEvent("Menu_Garage_Upgrade");
        menuNavigator.ShowPopUp(GameMenu.GarageUpgrade);
    }

    public void GotoGarageColor()
    {
        FirebaseAnalytics.LogEvent("Menu_Garage_Color");
        menuNavigator.ShowPopUp(GameMenu.GarageColor);
    }

    public void GotoGarageDecal()
    {
        FirebaseAnalytics.LogEvent("Menu_Garage_Decal");
        menuNavigator.ShowPopUp(GameMenu.GarageDecal);
    }

    public void GotoGarageWheel()
    {
        FirebaseAnalytics.LogEvent("Menu_Garage_Wheel");
        menuNavigator.ShowPopUp(GameMenu.GarageWheel);
    }

    public void GotoGarageEffect()
    {
        FirebaseAnalytics.LogEvent("Menu_Garage_Effect");
        menuNavigator.ShowPopUp(GameMenu.GarageEffect);
    }

    public void GotoRewardMenu()
    {
        menuNavigator.ShowMenu(GameMenu.RewardPopUp);
    }

    public void GotoRandomPanel()
    {
        menuNavigator.ShowMenu(GameMenu.BuyRandom);
    }

    public void GotoBuyContainerPanel()
    {
        menuNavigator.ShowMenu(GameMenu.BuyContainer);
    }

    public void GotoContainerProbability()
    {
        menuNavigator.ShowPopUp(GameMenu.ContainerProb);
    }

    public void GotoDailyGiftPanel()
    {
        menuNavigator.ShowMenu(GameMenu.DailyGift);
    }

    public void GotoPlayerPanel()
    {
        menuNavigator.ShowPopUp(GameMenu.Player);
    }

    /// <summary>
    /// Steps back one level and handles the two cases the navigator leaves open: nothing to go back
    /// to, and arriving on the garage.
    /// </summary>
    public void GoBack()
    {
        // Captured before going back, because CurrentMenu changes once the navigator steps back.
        var lastMenu = menuNavigator.CurrentMenu();
        // A false result means the navigator could not go back. Start and Lose then offer the exit
        // pop-up, and every other menu opens the pause pop-up.
        if (!menuNavigator.GoBack())
        {
            var menu = menuNavigator.CurrentMenu();
            if (menu == GameMenu.Lose || menu == GameMenu.Start)
                menuNavigator.ShowPopUp(GameMenu.ExitPopUp);
            else
                menuNavigator.ShowPopUp(GameMenu.PausePopUp);
        }
        else
        {
            var menu = menuNavigator.CurrentMenu();
            
            // For example, after Garage, then Shop, then Back, lastMenu is Shop, so the Upgrade
            // tab reopens. Arriving from anything else runs GoBack again, so Back does not stop on
            // the garage without a tab. The recursion ends once the navigator fails or lands on
            // another menu.
            if (menu == GameMenu.Garage)
            {
                if (lastMenu == GameMenu.Shop)
                {
                    GotoGarageUpgrade();
                }
                else
                {
                    GoBack();
                }
            }
        }
    }

    public void ShowRateUsPopUp()
    {
        menuNavigator.ShowPopUp(GameMenu.RateUs);
    }

    public void ShowRateUsTestersPopUp()
    {
        menuNavigator.ShowPopUp(GameMenu.RateUsTesters);
    }

    public void ShowHowToPlayMenu()
    {
        menuNavigator.ShowPopUp(GameMenu.HowToPlayPopUp);
    }

    public void ShowAboutPopUp()
    {
        menuNavigator.ShowPopUp(GameMenu.AboutPopUp);
    }

    public void ShowPauseMenu()
    {
        menuNavigator.ShowPopUp(GameMenu.PausePopUp);
    }

    /// <summary>
    /// Hides the navigator's current pop-up, whichever it is, not specifically the pause pop-up.
    /// </summary>
    public void HidePauseMenu()
    {
        menuNavigator.HideCurrentPopUp();
    }

    public void ShowGDPRPopUp()
    {
        menuNavigator.ShowPopUp(GameMenu.GDPRSettingsPopUp);
    }

    /// <summary>
    /// isBig picks between the two level reward pop-ups.
    /// </summary>
    public void ShowGotLevelReward(bool isBig)
    {
        if (isBig)
        {
            menuNavigator.ShowPopUp(GameMenu.GotLevelRewardBig);
        }
        else
        {
            menuNavigator.ShowPopUp(GameMenu.GotLevelRewardSmall);
        }
    }

    public void ShowNoMoneyPopUp()
    {
        menuNavigator.ShowPopUp(GameMenu.NoMoneyPopUp);
    }

    public void ShowNoCrystalsPopUp()
    {
        menuNavigator.ShowPopUp(GameMenu.NoCrystalsPopUp);
    }

    public void ShowButtonSettings()
    {
        menuNavigator.ShowPopUp(GameMenu.ButtonSettings);
    }

    public void ShowTestResults()
    {
        menuNavigator.ShowPopUp(GameMenu.TestResults);
        ShowCurrent();
    }

    public void ShowNameInput()
    {
        menuNavigator.ShowPopUp(GameMenu.NameInput);
    }

    /// <summary>
    /// Used by GotoPlayMenu and GotoLoseMenu to leave the current menu before entering another.
    /// </summary>
    public void ExitMenu()
    {
        menuNavigator.ExitCurrentMenu();
    }

    /// <summary>
    /// Deactivates the HUD object directly without a navigator call, so the navigator's current
    /// menu is unchanged.
    /// </summary>
    public void HideHUD()
    {
        HUD.SetActive(false);
    }

    public void ShowCurrent()
    {
    }

    void LateUpdate()
    {
    }
}
