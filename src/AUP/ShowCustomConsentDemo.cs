/*
 * Asks the plugin for the ad provider list and advances the demo page when it arrives. Start
 * initializes and configures the shared plugin and subscribes OnPopulateGetAdProviders, which
 * OnDestroy removes again; the reply logs the first provider and then calls
 * DemoController.nextPage.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

namespace AUP
{
public class ShowCustomConsentDemo : MonoBehaviour
{
	private const string TAG = "[ShowCustomConsentDemo]: ";
	private GDPRAdmobPlugin gdprAdmobPlugin;
	private AUP.Dispatcher dispatcher;
	public DemoController demoController;

	void Awake() {
		dispatcher = AUP.Dispatcher.GetInstance ();
		gdprAdmobPlugin = GDPRAdmobPlugin.GetInstance();
	}
	
	// Use this for initialization
	void Start () {
		gdprAdmobPlugin.Init();
		gdprAdmobPlugin.SetDebug (0);
		gdprAdmobPlugin.SetTestDevice ("TEST_DEVICE_ID");
		gdprAdmobPlugin.SetToEU (true);
		AddListener();
	}

	void OnDestroy() {
		RemoveListener ();
	}

	void AddListener() {
		gdprAdmobPlugin.OnPopulateGetAdProviders += OnPopulateGetAdProviders;
	}
	
	void RemoveListener(){
		gdprAdmobPlugin.OnPopulateGetAdProviders -= OnPopulateGetAdProviders;
	}

	public void ClickGetAdProviders(){
		if (gdprAdmobPlugin != null) {
			gdprAdmobPlugin.GetAdProviders();
		}
	}

	public void ShowHideCustomConsentForm(){
		if (demoController != null) {
			demoController.nextPage ();
		}
	}
	
	public void ClickExit(){
		Application.Quit ();
	}

	/// <summary>
	/// The first log runs when the callback arrives, the second only when the Dispatcher runs the
	/// action, which makes the hand-off visible in the log.
	/// </summary>
	void OnPopulateGetAdProviders(string adProviders) {
		Debug.Log ("[ShowCustomConsentDemo]: out OnPopulateGetAdProviders");

        dispatcher.InvokeAction (() => {
			Debug.Log ("[ShowCustomConsentDemo]: in OnPopulateGetAdProviders");
			Debug.Log (" adProviders: " + adProviders);
			
			// The payload is a JSON array of provider objects; index 0 is logged as a sample when
			// there is one.
			AdProvider[] myAdProvider = JsonConvert.DeserializeObject<AdProvider[]>(adProviders);
			// Null covers a payload of "null"; malformed JSON throws from DeserializeObject
			// instead and skips the rest of this action, including the page change.
			if (myAdProvider != null && myAdProvider.Length > 0) {
				Debug.Log ("[ShowCustomConsentDemo]:  myAdProvider sample index 0 company_id " + myAdProvider[0].company_id);
				Debug.Log ("[ShowCustomConsentDemo]:  myAdProvider sample index 0 company_name " + myAdProvider[0].company_name);
				Debug.Log ("[ShowCustomConsentDemo]:  myAdProvider sample index 0 policy_url " + myAdProvider[0].policy_url);
			}
			
			// Advances the page whether or not any provider was parsed.
			ShowHideCustomConsentForm ();
		});
    }
}
}
