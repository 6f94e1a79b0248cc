/*
 * Gives UI buttons their click handlers for menu navigation, restarts, place selection, store and
 * social links, leaderboards and ad consent. Score-screen handlers write a RestartFlag before
 * going back through the menu stack. The pause variants run the matching score handler first, then
 * restart the scene without an ad. Link buttons log an analytics event where one is defined and
 * then open an external page.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonManager : MonoBehaviour
{
    public void ShowRewards()
    {
        LevelRewardManager.Instance.ShowReward();
    }

    public void HomeFromPause()
    {
        // The flag and menu pop happen first, so the restart that follows runs with the Home flag
        // already set.
        HomeFromScore();
        GameManager.Instance.RestartScene(false, true);
    }

    public void HomeFromScore()
    {
        RestartFlagHolder.restartFlag = RestartFlag.Home;
        MenuManager.Instance.GoBack();
    }

    public void ContainerFromScore()
    {
        // The restart mode is set before navigating back so it is in place when the scene
        // restarts.
        RestartFlagHolder.restartFlag = RestartFlag.Container;
        MenuManager.Instance.GoBack();
        // Pops two menus instead of one; the other score handlers go back once.
        MenuManager.Instance.GoBack();
    }
    
    public void RoadFromScore()
    {
        MenuManager.Instance.GotoPlacesPopUp();
    }

    public void RestartFromPause()
    {
        RestartFromScore();
        GameManager.Instance.RestartScene(false, true);
    }

    public void RestartFromScore()
    {
        RestartFlagHolder.restartFlag = RestartFlag.GoAtOnce;
        MenuManager.Instance.GoBack();
    }
    
    public void GarageFromScore()
    {
        RestartFlagHolder.restartFlag = RestartFlag.Garage;
        MenuManager.Instance.GoBack();
    }

    public void StartButtonPress()
    {
        GameManager.Instance.FirstStart();
    }

    /// <summary>
    /// Unlike the score and pause paths, this restart passes showAd true.
    /// </summary>
    public void RestartButtonPress()
    {
        GameManager.Instance.RestartScene(true, true);
    }

    public void PlayButtonPress()
    {
        GameManager.Instance.FirstStart();
    }
    public void MenuPlayButtonPress()
    {
        // On the start menu this starts a game; on any other menu it clears the "new" markers on
        // customisation items and cars, then returns to the start menu instead of starting.
        if (MenuManager.Instance.CurrentMenu == GameMenu.Start)
        {
            PlayButtonPress();
        }
        else
        { 
            CustomisationNewBadge.Instance.ResetAllNew();
            CarCustomManager.Instance.ClearNew();
            MenuManager.Instance.GotoStartMenu();
        }
    }

    public void ExitButtonPress()
    {
        Application.Quit();
    }

    public void SelectPlacePress(int index)
    {
        // The place's return value decides the restart, so a place for which SelectPlace returns
        // false changes nothing further.
        bool notLocked = PlacesManager.Instance.SelectPlace(index);
        if (notLocked)
        {
            GameManager.Instance.RestartScene(false, true);
        }
    }

    public void FeedBackButton()
    {
        // The event is logged before the page opens.
        FirebaseAnalytics.LogEvent("Menu_SendFeedback");
        Application.OpenURL("https://store.example/apps/details?id=com.example.game&referrer=utm_source%3Dgame%26utm_medium%3Dfeedback");
    }
    
    public void GotoCommuteAd()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.commute&referrer=utm_source%3Dgame");
    }
    public void GotoMinikAd()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.runner&referrer=utm_source%3Dgame");
    }
    public void GotoTheDotAd()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.puzzle&referrer=utm_source%3Dgame");
    }

    public void GotoFacebook()
    {
        FirebaseAnalytics.LogEvent("Menu_GotoButton", "destanation", "facebook");
        Application.OpenURL("https://social.example/game/");
    }

    public void GotoTwitter()
    {
        FirebaseAnalytics.LogEvent("Menu_GotoButton", "destanation", "kiarygames");
        Application.OpenURL("https://microblog.example/studio/");
    }

    public void GotoVK()
    {
        FirebaseAnalytics.LogEvent("Menu_GotoButton", "destanation", "VK");
        Application.OpenURL("https://network.example/studio");
    }

    public void GotoSocialAchivUI()
    {
        SocialProvider.ShowAchievements();
    }
    
    public void GotoSocialLeaderboadrUI()
    {
        SocialProvider.ShowLeaderboard();
    }

    public void AgreeToGDPR()
    {
        SetGDPRConsent(true);
    }

    public void DisagreeToGDPR()
    {
        SetGDPRConsent(false);
    }

    /// <summary>
    /// Both the helper and the ad component get the same value, then the consent popup is closed
    /// through GoBack.
    /// </summary>
    private static void SetGDPRConsent(bool gdprAgree)
    {
        GDPRHelper.IsAgreedToPersonalisedAds = gdprAgree;
        AdmobAd.Instance.gdprConsent = gdprAgree;
        MenuManager.Instance.GoBack();
    }
}
