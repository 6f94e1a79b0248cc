/*
 * Drives a consent test screen on top of the GDPRAdmobPlugin singleton: Start configures and
 * initializes the plugin, subscribes to its seven consent events and prefills the inputs, and
 * OnDestroy unsubscribes them. Button handlers read the input fields and send the matching plugin
 * call, while the plugin's answers arrive through the event handlers, each of which hands its work
 * to the Dispatcher before writing to the status and EU labels. Creating a form chains into
 * loading it, and the loaded event in turn shows it, so one click runs the whole form sequence.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace AUP
{
public class GDPRAdmobDemo : MonoBehaviour
{
	private const string TAG = "[GDPRAdmobDemo]: ";
	public Text statusText;
	public Text isEUText;
	public InputField consentInputText;
	public InputField publisherIDInputText;
	public InputField privacyInputText;
	public GDPRAdmobDemoController gdprAdmobDemoController;
	public bool removeAdFreeOption = false;
	private GDPRAdmobPlugin gdprAdmobPlugin;
	/// <summary>
	/// Only slot 0 is written, with the typed publisher ID, and the same array is reused on every
	/// check.
	/// </summary>
	private string[] publisherIDS = new string[2];
	private AUP.Dispatcher dispatcher;
	
	void Awake() {
		dispatcher = AUP.Dispatcher.GetInstance();
		gdprAdmobPlugin = GDPRAdmobPlugin.GetInstance();
	}
	
	// Use this for initialization
	void Start () {
		gdprAdmobPlugin.SetDebug (0);
		gdprAdmobPlugin.Init();
		gdprAdmobPlugin.SetToEU (true);
		AddListener();

		publisherIDInputText.text = "pub-0000000000000000";
		privacyInputText.text = "https://studio.example/privacy-brakeToDie.html";
	}

	/// <summary>
	/// The plugin outlives this scene, so without unsubscribing, its events would keep calling
	/// handlers of a destroyed component.
	/// </summary>
	void OnDestroy() {
		RemoveListener ();
	}

	void AddListener() {
		gdprAdmobPlugin.OnConsentInfoUpdated += OnConsentInfoUpdated;
		gdprAdmobPlugin.OnFailedToUpdateConsentInfo += OnFailedToUpdateConsentInfo;
		gdprAdmobPlugin.OnPrivacyURLMalformedError += OnPrivacyURLMalformedError;
		gdprAdmobPlugin.OnConsentFormLoaded += OnConsentFormLoaded;
		gdprAdmobPlugin.OnConsentFormOpened += OnConsentFormOpened;
		gdprAdmobPlugin.OnConsentFormClosed += OnConsentFormClosed;
		gdprAdmobPlugin.OnConsentFormError += OnConsentFormError;
	}

	void RemoveListener(){
		gdprAdmobPlugin.OnConsentInfoUpdated -= OnConsentInfoUpdated;
		gdprAdmobPlugin.OnFailedToUpdateConsentInfo -= OnFailedToUpdateConsentInfo;
		gdprAdmobPlugin.OnPrivacyURLMalformedError -= OnPrivacyURLMalformedError;
		gdprAdmobPlugin.OnConsentFormLoaded -= OnConsentFormLoaded;
		gdprAdmobPlugin.OnConsentFormOpened -= OnConsentFormOpened;
		gdprAdmobPlugin.OnConsentFormClosed -= OnConsentFormClosed;
		gdprAdmobPlugin.OnConsentFormError -= OnConsentFormError;
	}

	/// <summary>
	/// Parses the typed status and clamps it to 0–2 before sending, so "5" becomes 2 and "-3"
	/// becomes 0; non-numeric text only sets a hint and sends nothing.
	/// </summary>
	public void ClickSetConsentStatus(){
        // set the input visual
        UpdateStatus (String.Empty);
        UpdateISEU(false, true);
		if (consentInputText != null) {
			if (!String.IsNullOrEmpty (consentInputText.text)) {
				int consentStatus;
				if (!int.TryParse (consentInputText.text, out consentStatus)) {
					UpdateStatus ("please input consentStatus 0,1 or 2");
					return;
				}
				if (consentStatus > 2) {
					consentStatus = 2;
				}
				if (consentStatus < 0) {
					consentStatus = 0;
				}
				Debug.Log ("[GDPRAdmobDemo]: ClickSetConsentStatus consentStatus: " + consentStatus);
				if (gdprAdmobPlugin != null) {
					gdprAdmobPlugin.SetConsentStatus (consentStatus);
				}
			} else {
				UpdateStatus ("please input consentStatus 0,1 or 2");
			}
		}
    }

    /// <summary>
    /// The result comes back later through OnConsentInfoUpdated or OnFailedToUpdateConsentInfo,
    /// which overwrite the "checking..." text set here.
    /// </summary>
    public void ClickCheckConsentStatus(){
        UpdateStatus ("checking...");
        UpdateISEU(false, true);

		if (publisherIDInputText != null) {
			if (!String.IsNullOrEmpty (publisherIDInputText.text)) {
				string myPublisherID = publisherIDInputText.text;
				Debug.Log ("[GDPRAdmobDemo]: ClickCheckConsentStatus publisherID: " + myPublisherID);
				publisherIDS [0] = myPublisherID;
				if (gdprAdmobPlugin != null) {
					gdprAdmobPlugin.CheckConsent (publisherIDS);
				}
			} else {
				UpdateStatus ("please input publisherID");
			}
		}
    }

    public void ClickCreateConsentForm(){
        UpdateStatus (String.Empty);
        UpdateISEU(false, true);
		if (privacyInputText != null) {
			if (!String.IsNullOrEmpty (privacyInputText.text)) {
				string privacyPolicyURL = privacyInputText.text;
				Debug.Log ("[GDPRAdmobDemo]: ClickCreateConsentForm privacyPolicyURL: " + privacyPolicyURL);
				if (gdprAdmobPlugin != null) {
					gdprAdmobPlugin.CreateConsentForm (privacyPolicyURL, removeAdFreeOption);
				
					// Loading right after creating starts the chain: OnConsentFormLoaded then
					// calls ShowConsentForm, so the form appears without another click.
					LoadConsentForm ();
				}
			} else {
				UpdateStatus ("please input privacyPolicyURL");
			}
       }
    }
    
	public void ClickExit(){
		Application.Quit ();
	}

	void LoadConsentForm(){
		if (gdprAdmobPlugin != null) {
			gdprAdmobPlugin.LoadConsentForm ();
		}
	}

	void ShowConsentForm(){
		if (gdprAdmobPlugin != null) {
			gdprAdmobPlugin.ShowConsentForm ();
		}
	}

    void UpdateStatus(string val){
		if (statusText != null) {
			statusText.text = val;
		}
    }

    /// <summary>
    /// isClear wins over val: (true, true) and (false, true) both give "IS EU:", so the button
    /// handlers pass (false, true) to blank the label until a result arrives.
    /// </summary>
    void UpdateISEU(bool val, bool isClear){
		if (isEUText != null) {
			if (val) {
				isEUText.text = "IS EU: YES";
			} else {
				isEUText.text = "IS EU: NO";
			}

			if (isClear) {
				isEUText.text = "IS EU:";
			}			
		}
    }

    /// <summary>
    /// Hands the screen to the custom consent panel through the panel controller; nothing happens
    /// if no controller is assigned.
    /// </summary>
    public void ClickNextDemo(){
		if (gdprAdmobDemoController != null) {
			gdprAdmobDemoController.ShowHideCustomConsentPanel (true);
			gdprAdmobDemoController.ShowHideGDPRFirstPanel (false);
		}
    }
    
    /// <summary>
    /// Maps status codes to labels: 0 personalized, 1 non-personalized, 2 unknown; any other code
    /// leaves the status text as it was, while the EU label is updated either way.
    /// </summary>
    void OnConsentInfoUpdated(int consentStatus, bool isInEU){
		dispatcher.InvokeAction (() => {
			Debug.Log ("[GDPRAdmobDemo]:  OnConsentInfoUpdated");
			Debug.Log (" consentStatus: " + consentStatus);
			Debug.Log (" isInEU: " + isInEU);
			if (consentStatus == 0) {
				UpdateStatus ("PERSONALIZED");
			} else if (consentStatus == 1) {
				UpdateStatus ("NON_PERSONALIZED");
			} else if (consentStatus == 2) {
				UpdateStatus ("UNKNOWN");
			}

			UpdateISEU (isInEU, false);
		});
    }

    void OnFailedToUpdateConsentInfo(string error){
		dispatcher.InvokeAction (() => {
			Debug.Log ("[GDPRAdmobDemo]:  OnFailedToUpdateConsentInfo");
			Debug.Log (" error: " + error);
			UpdateStatus ("OnFailedToUpdateConsentInfo");
		});
    }

    void OnPrivacyURLMalformedError(string privacyUrl){
		dispatcher.InvokeAction (() => {
			Debug.Log ("[GDPRAdmobDemo]:  OnPrivacyURLMalformedError");
			Debug.Log (" privacyUrl: " + privacyUrl);
			UpdateStatus ("OnPrivacyURLMalformedError");
		});
    }

    /// <summary>
    /// Showing here, only after the load event, is what completes the create, load, show sequence
    /// started by ClickCreateConsentForm.
    /// </summary>
    void OnConsentFormLoaded(){
		dispatcher.InvokeAction (() => {
			Debug.Log ("[GDPRAdmobDemo]:  OnConsentFormLoaded");
			ShowConsentForm ();
		});
    }

    void OnConsentFormOpened(){
		dispatcher.InvokeAction (() => {
			Debug.Log ("[GDPRAdmobDemo]:  OnConsentFormOpened");
		});
    }

    /// <summary>
    /// Uses the same 0–2 codes as OnConsentInfoUpdated; the ad-free preference is only reported for
    /// code 2, and other codes leave the status unchanged.
    /// </summary>
    void OnConsentFormClosed(int consentStatus, bool userPrefersAdFree){
		dispatcher.InvokeAction (() => {
			Debug.Log ("[GDPRAdmobDemo]:  OnConsentFormClosed");
			Debug.Log (" consentStatus: " + consentStatus);
			Debug.Log (" userPrefersAdFree: " + userPrefersAdFree);
			if (consentStatus == 0) {
				UpdateStatus ("user choose PERSONALIZED ADS");
			} else if (consentStatus == 1) {
				UpdateStatus ("user choose NON_PERSONALIZED ADS");
			} else if (consentStatus == 2) {
				if (userPrefersAdFree) {
					UpdateStatus ("user choose UNKNOWN and Prepare Ads Free");
				} else {
					UpdateStatus ("user choose UNKNOWN");
				}
			}
		});
    }

    /// <summary>
    /// Unlike the other failure handlers, this one puts the error text itself on screen.
    /// </summary>
    void OnConsentFormError(string error){
		dispatcher.InvokeAction (() => {
			Debug.Log ("[GDPRAdmobDemo]:  OnConsentFormError");
			Debug.Log (" error: " + error);
			UpdateStatus ("OnConsentFormError: " + error);
		});
    }
    
}
}
