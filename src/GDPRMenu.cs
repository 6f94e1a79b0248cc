/*
 * Decides at start-up whether to show the consent menu. Nothing happens once consent was asked;
 * otherwise a coroutine starts the consent collector on the same object, waits a second, and skips
 * the menu if a status says non-EU. The static waitingForStatus stays true from then until the
 * menu is skipped or closed. Either button saves the choice, and CloseMenu marks consent as asked,
 * hides the menu and shows the comic again if it had been hidden.
 */
using Firebase.Analytics;
using System.Collections;
using UnityEngine;

public class GDPRMenu : MonoBehaviour
{
    public static string LastEUStatus = "LastEUStatus";

    public GameObject gdprMenu;

    public GameObject comic;

    bool wasShowingComic;

    GDPRConsentCollector gdprEU;

    public static bool waitingForStatus;

    void Start()
    {
        gdprEU = GetComponent<GDPRConsentCollector>();
        waitingForStatus = false;
        StartGDPR();
    }


    void StartGDPR()
    {
        if (GDPRHelper.HaveAskedConsent)
            return;

        waitingForStatus = true;
        StartCoroutine(ShowIfNotInEU());
    }

    IEnumerator ShowIfNotInEU() {
        gdprEU.Init();
        yield return new WaitForSeconds(1f);
        if (gdprEU.gotStatus && !gdprEU.isInEU) {
            waitingForStatus = false;
            yield break;
        }

        // Allows one more second only when neither callback has fired yet.
        if(!gdprEU.gotStatus && !gdprEU.gotError)
            yield return new WaitForSeconds(1f);

        // A -1 saved by an earlier run skips the menu even when this run got no answer; 0 (never
        // saved) or 1 shows it.
        if ((gdprEU.gotStatus && !gdprEU.isInEU) ||
            PlayerPrefs.GetInt(LastEUStatus,0) == -1)
        {
            waitingForStatus = false;
            yield break;
        }

        ShowMenu();
    }

    void ShowMenu()
    {
        gdprMenu.SetActive(true);
        wasShowingComic = comic.activeSelf;
        if (wasShowingComic)
            comic.SetActive(false);
    }

    public void OnAgreeClick()
    {
        GDPRHelper.IsAgreedToPersonalisedAds = true;

        FirebaseAnalytics.LogEvent("gdpr", "consent", 1);

        CloseMenu();
    }

    public void OnDisagreeClick()
    {
        GDPRHelper.IsAgreedToPersonalisedAds = false;
        CloseMenu();
    }

    public void CloseMenu()
    {
        GDPRHelper.HaveAskedConsent = true;
        gdprMenu.SetActive(false);
        if (wasShowingComic)
            comic.SetActive(true);
        waitingForStatus = false;
    }

    public void OnBackButton()
    {
    }
}
