/*
 * Asks the AdMob consent plugin whether the user is in the EU and exposes the outcome as public
 * flags that GDPRMenu polls. Init gets and initialises the plugin and subscribes both callbacks
 * before it starts the check, so a reply cannot go unheard. OnDestroy unsubscribes only if Init
 * got that far.
 */
using AUP;
using Firebase.Analytics;
using UnityEngine;

public class GDPRConsentCollector : MonoBehaviour
{
    private GDPRAdmobPlugin gdprAdmobPlugin;

    [HideInInspector]
    public bool gotStatus;
    [HideInInspector]
    public bool gotError;

    [HideInInspector]
    public bool isInEU;

    private bool regesteredListeners;

    string publisherID = "pub-0000000000000000";

    public void Init()
    {
        gdprAdmobPlugin = GDPRAdmobPlugin.GetInstance();
        gdprAdmobPlugin.SetDebug(0);
        gdprAdmobPlugin.Init();

        AddListener();

        string[] publisherIDs = { publisherID };
        gdprAdmobPlugin.CheckConsent(publisherIDs);
    }

    void AddListener()
    {
        regesteredListeners = true;

        gdprAdmobPlugin.OnConsentInfoUpdated += OnConsentInfoUpdated;
        gdprAdmobPlugin.OnFailedToUpdateConsentInfo += OnFailedToUpdateConsentInfo;
    }

    void RemoveListener()
    {
        gdprAdmobPlugin.OnConsentInfoUpdated -= OnConsentInfoUpdated;
        gdprAdmobPlugin.OnFailedToUpdateConsentInfo -= OnFailedToUpdateConsentInfo;
    }

    private void OnConsentInfoUpdated(int consentStatus, bool isInEU)
    {
        gotStatus = true;
        this.isInEU = isInEU;
        // Saves 1 for EU and -1 for non-EU, so a 0 from PlayerPrefs.GetInt still means no answer
        // was ever stored.
        PlayerPrefs.SetInt(GDPRMenu.LastEUStatus, isInEU ? 1:-1);
        Debug.Log("=/ After consent, eu: " + isInEU);
    }

    private void OnFailedToUpdateConsentInfo(string error)
    {
        gotError = true;
        Debug.Log("Consent SDK error: " + error);
    }

    void OnDestroy()
    {
        if (regesteredListeners)
        {
            RemoveListener();
        }
    }
}
