/*
 * Wraps a native Android library behind a lazily created, scene-persistent singleton. Public
 * methods forward straight to static Java methods on the Android object and, on other platforms,
 * only log a warning. Results travel the other way: Init registers this class's private on*
 * methods as native callbacks once, and each of them raises the matching C# event by invoking the
 * private delegate behind it. Because the callbacks read those delegates at call time, subscribers
 * added after Init still receive events.
 */
using System;
using UnityEngine;
namespace AUP
{
public class GDPRAdmobPlugin : MonoBehaviour
{
	/// <summary>
	/// instance, container and aupHolder are static, so every GetInstance caller shares one plugin
	/// object.
	/// </summary>
	private static GDPRAdmobPlugin instance;
	private static GameObject container;
	private static AUPHolder aupHolder;
	private const string TAG = "[GDPRAdmobPlugin]: ";

	/// <summary>
	/// Backing delegates for the public events below; the event accessors only add to and remove
	/// from these, and the on* methods invoke them.
	/// </summary>
	private Action<int, bool> ConsentInfoUpdated;
	private Action<string> FailedToUpdateConsentInfo;
	private Action<string> PrivacyURLMalformedError;
	private Action ConsentFormLoaded;
	private Action ConsentFormOpened;
	private Action<int, bool> ConsentFormClosed;
	private Action<string> ConsentFormError;
	private Action<string> PopulateGetAdProviders;
	public bool isDebug = true;
	
	/// <summary>
	/// Static Java-side handle, created in Awake only on Android; every method that uses it checks
	/// the platform first because elsewhere it stays null.
	/// </summary>
	private static AndroidJavaObject jo;
	/// <summary>
	/// Per instance, so with the singleton Init registers the native listener at most once however
	/// many screens call it.
	/// </summary>
	private bool hasInit = false;

	/// <summary>
	/// Creates the plugin on a new GameObject on first call, keeps it across scene loads and
	/// parents it under the object AUPHolder.GetInstance returns; later calls return the same
	/// instance.
	/// </summary>
	public static GDPRAdmobPlugin GetInstance(){
		if (instance == null) {
			container = new GameObject ();
			container.name = "GDPRAdmobPlugin";
			// AddComponent runs Awake immediately, so on Android jo exists before GetInstance
			// returns.
			instance = container.AddComponent (typeof(GDPRAdmobPlugin)) as GDPRAdmobPlugin;
			DontDestroyOnLoad (instance.gameObject);

			//add this to aupholder
			aupHolder = AUPHolder.GetInstance ();
			instance.gameObject.transform.SetParent (aupHolder.gameObject.transform);
		}
		return instance;
	}

	public event Action<int, bool> OnConsentInfoUpdated {
        add {
            ConsentInfoUpdated += value;
        }
        remove {
            ConsentInfoUpdated -= value;
        }
	}
	
	public event Action<string> OnFailedToUpdateConsentInfo {
        add {
            FailedToUpdateConsentInfo += value;
        }
        remove {
            FailedToUpdateConsentInfo -= value;
        }
    }

    public event Action<string> OnPrivacyURLMalformedError {
        add {
            PrivacyURLMalformedError += value;
        }
        remove {
            PrivacyURLMalformedError -= value;
        }
    }

    public event Action OnConsentFormLoaded {
        add {
            ConsentFormLoaded += value;
        }
        remove {
            ConsentFormLoaded -= value;
        }
    }

    public event Action OnConsentFormOpened {
        add {
            ConsentFormOpened += value;
        }
        remove {
            ConsentFormOpened -= value;
        }
    }

    public event Action<int, bool> OnConsentFormClosed {
        add {
            ConsentFormClosed += value;
        }
        remove {
            ConsentFormClosed -= value;
        }
    }

    public event Action<string> OnConsentFormError {
        add {
            ConsentFormError += value;
        }
        remove {
            ConsentFormError -= value;
        }
    }

    /// <summary>
    /// Raised with the raw provider text from native getAdProviders; ShowCustomConsentDemo parses
    /// it as a JSON array.
    /// </summary>
    public event Action<string> OnPopulateGetAdProviders {
        add {
            PopulateGetAdProviders += value;
        }
        remove {
            PopulateGetAdProviders -= value;
        }
    }

	void Awake(){
        if (Application.platform == RuntimePlatform.Android) {
            jo = new AndroidJavaObject ("com.gigadrillgames.androidplugin.gdpradmob.GDPRAdmobPlugin");
        }
    }

	/// <summary>
	/// Both demos pass 0 here.
	/// </summary>
	public void SetDebug(int debug){
		if (Application.platform == RuntimePlatform.Android) {
			jo.CallStatic ("setDebug", debug);
		} else {
			AUP.Utils.Message (TAG, "warning: must run in actual android device");
		}
	}

    /// <summary>
    /// Only the first call on Android registers the callbacks, so repeat calls from several screens
    /// just log "init".
    /// </summary>
    public void Init(){
		if (Application.platform == RuntimePlatform.Android) {

			if (!hasInit) {
				hasInit = true; // Flag as Initialized

				SetGDPRAdmobListener (
					onConsentInfoUpdated,
					onFailedToUpdateConsentInfo,
					onPrivacyURLMalformedError,
					onConsentFormLoaded,
					onConsentFormOpened,
					onConsentFormClosed,
					onConsentFormError,
					onGetAdProviders
				);
			}
			
			AUP.Utils.Message (TAG, "init");
        } else {
			AUP.Utils.Message (TAG, "warning: must run in actual android device");
		}
    }

    /// <summary>
    /// Packs the eight handlers into a GDPRAdmobCallback and hands it to Java in one call; Init
    /// passes this class's forwarding methods, so the public events are what callers normally
    /// subscribe to.
    /// </summary>
    public void SetGDPRAdmobListener(Action<int, bool> onConsentInfoUpdated,
                                                Action<string> onFailedToUpdateConsentInfo,
                                                Action<string> onPrivacyURLMalformedError,
                                                Action onConsentFormLoaded,
                                                Action onConsentFormOpened,
                                                Action<int, bool> onConsentFormClosed,
                                                Action<string> onConsentFormError, 
												Action<string> onGetAdProviders){
		if (Application.platform == RuntimePlatform.Android) {
			GDPRAdmobCallback callback = new GDPRAdmobCallback ();
        
			callback.onConsentInfoUpdated = onConsentInfoUpdated;
			callback.onFailedToUpdateConsentInfo = onFailedToUpdateConsentInfo;
			callback.onPrivacyURLMalformedError = onPrivacyURLMalformedError;
			callback.onConsentFormLoaded = onConsentFormLoaded;
			callback.onConsentFormOpened = onConsentFormOpened;
			callback.onConsentFormClosed = onConsentFormClosed;
			callback.onConsentFormError = onConsentFormError;
			callback.onGetAdProviders = onGetAdProviders;
			jo.CallStatic("setGDPRAdmobListener", callback);
		} else {
			AUP.Utils.Message (TAG, "warning: must run in actual android device");
		}

    }

    public void SetConsentStatus(int val){
		if (Application.platform == RuntimePlatform.Android) {
			jo.CallStatic ("setConsentStatus", val);
			AUP.Utils.Message (TAG, "setConsentStatus");
		} else {
			AUP.Utils.Message (TAG, "warning: must run in actual android device");
		}
    }

    public void CheckConsent(String[] publisherIds){
		if (Application.platform == RuntimePlatform.Android) {
			// The cast stops C# from spreading the string array into CallStatic's params object[]
			// arguments, so Java receives it as a single String[] argument.
			jo.CallStatic("checkConsent", (object) publisherIds);
			AUP.Utils.Message (TAG, "checkConsent");
		} else {
			AUP.Utils.Message (TAG, "warning: must run in actual android device");
		}
    }

    /// <summary>
    /// Only builds the form; LoadConsentForm and then ShowConsentForm must follow, as GDPRAdmobDemo
    /// does through the loaded event.
    /// </summary>
    public void CreateConsentForm(String privacyUrlString, bool removeFreeOption){
		if (Application.platform == RuntimePlatform.Android) {
			jo.CallStatic("createConsentForm", privacyUrlString, removeFreeOption);
			AUP.Utils.Message (TAG, "createConsentForm");
		} else {
			AUP.Utils.Message (TAG, "warning: must run in actual android device");
		}
    }

    public void LoadConsentForm(){
		if (Application.platform == RuntimePlatform.Android) {
			jo.CallStatic("loadConsentForm");
			AUP.Utils.Message (TAG, "loadConsentForm");
		} else {
			AUP.Utils.Message (TAG, "warning: must run in actual android device");
		}
    }

    public void ShowConsentForm(){
		if (Application.platform == RuntimePlatform.Android) {
			jo.CallStatic("showConsentForm");
			AUP.Utils.Message (TAG, "showConsentForm");
		} else {
			AUP.Utils.Message (TAG, "warning: must run in actual android device");
		}
    }

	/// <summary>
	/// Returns nothing itself; the provider list arrives later through OnPopulateGetAdProviders.
	/// </summary>
	public void GetAdProviders(){
		if (Application.platform == RuntimePlatform.Android) {
			jo.CallStatic("getAdProviders");		
			AUP.Utils.Message (TAG, "getAdProviders");
		} else {
			AUP.Utils.Message (TAG, "warning: must run in actual android device");
		}
    }

    public void SetUnderAge(bool val){
		if (Application.platform == RuntimePlatform.Android) {
			jo.CallStatic("setUnderAge", val);
			AUP.Utils.Message (TAG, "setUnderAge");
		} else {
			AUP.Utils.Message (TAG, "warning: must run in actual android device");
		}
    }

    public void SetTestDevice(String testDeviceID){
		if (Application.platform == RuntimePlatform.Android) {
			jo.CallStatic("setTestDevice", testDeviceID);
			AUP.Utils.Message (TAG, "setTestDevice");
		} else {
			AUP.Utils.Message (TAG, "warning: must run in actual android device");
		}
    }
    
    /// <summary>
    /// Passes the flag straight to Java; both demos set it to true before subscribing.
    /// </summary>
    public void SetToEU(bool val){
		if (Application.platform == RuntimePlatform.Android) {
			jo.CallStatic("setToEU", val);
			AUP.Utils.Message (TAG, "setToEU");
		} else {
			AUP.Utils.Message (TAG, "warning: must run in actual android device");
		}
    }

    /// <summary>
    /// Each on* method forwards a native callback to the current subscribers and does nothing when
    /// there are none, so events fired before anyone subscribes are dropped.
    /// </summary>
    void onConsentInfoUpdated(int consentStatus, bool isInEU){
        if (ConsentInfoUpdated != null) {
            ConsentInfoUpdated (consentStatus, isInEU);
        }
    }

    void onFailedToUpdateConsentInfo(string error){
        if (FailedToUpdateConsentInfo != null) {
            FailedToUpdateConsentInfo (error);
        }
    }

    void onPrivacyURLMalformedError(string privacyUrl){
        if (PrivacyURLMalformedError != null) {
            PrivacyURLMalformedError (privacyUrl);
        }
    }

    void onConsentFormLoaded(){
        if (ConsentFormLoaded != null) {
            ConsentFormLoaded ();
        }
    }

    void onConsentFormOpened(){
        if (ConsentFormOpened != null) {
            ConsentFormOpened ();
        }
    }

    void onConsentFormClosed(int consentStatus, bool userPrefersAdFree){
        if (ConsentFormClosed != null) {
            ConsentFormClosed (consentStatus, userPrefersAdFree);
        }
    }

    void onConsentFormError(string error){
        if (ConsentFormError != null) {
            ConsentFormError (error);
        }
    }

    void onGetAdProviders(string adProviders){
        if (PopulateGetAdProviders != null) {
            PopulateGetAdProviders (adProviders);
        }        
    }

}
}
