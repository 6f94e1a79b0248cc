/*
 * Exposes two persisted flags, whether consent was asked and whether personalised ads were
 * accepted, both read through Storage with false as the default. ClearGDPRConsentData deletes the
 * PlayerPrefs entries named after the two enum keys.
 */
using UnityEngine;

public class GDPRHelper
{
    public static bool HaveAskedConsent {
        get
        {
            return Storage.Get(KeysBool.GDPRAskedConsent, false);
        }
        set
        {
            Storage.Set(KeysBool.GDPRAskedConsent, value);
        }
    }

    public static bool IsAgreedToPersonalisedAds {
        get
        {
            return Storage.Get(KeysBool.GDPRConsent, false);
        }
        set
        {
            Storage.Set(KeysBool.GDPRConsent, value);
        }
    }

    public static void ClearGDPRConsentData()
    {
        PlayerPrefs.DeleteKey(KeysBool.GDPRConsent.ToString());
        PlayerPrefs.DeleteKey(KeysBool.GDPRAskedConsent.ToString());
    }
}
