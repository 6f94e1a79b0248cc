/*
 * Switches between four demo panels, numbered 1 to 4, and remembers the last two panels touched so
 * HidePrevPanel can hide the earlier one.
 */
using UnityEngine;
using UnityEngine.UI;
namespace AUP
{
public class GDPRAdmobDemoController : MonoBehaviour
{
	public GameObject gdprFirstPanel;
	public GameObject customConsentPanel;
	public GameObject adproviderDetailsPanel;
	public GameObject askNoRelevantPanel;

	/// <summary>
	/// Each ShowHide call, whether it shows or hides, moves currentPanel into prevPanel and records
	/// its own number; a missing panel changes neither.
	/// </summary>
	int prevPanel = 0;
	int currentPanel = 1;

	/// <summary>
	/// prevPanel starts at 0, which matches no case, so an early call hides nothing.
	/// </summary>
	public void HidePrevPanel(){
		if (prevPanel == 1) {
			ShowHideGDPRFirstPanel (false);
		} else if (prevPanel == 2) {
			ShowHideCustomConsentPanel (false);
		} else if (prevPanel == 3) {
			ShowHideAdproviderDetailsPanel (false);
		} else if (prevPanel == 4) {
			ShowHideAskNoRelevantPanel (false);
		}
	}

	public void ShowHideGDPRFirstPanel(bool val){
		if (gdprFirstPanel != null) {
			gdprFirstPanel.gameObject.SetActive (val);
			prevPanel = currentPanel;
			currentPanel = 1;
		}
	}

	public void ShowHideCustomConsentPanel(bool val){
		if (customConsentPanel != null) {
			customConsentPanel.gameObject.SetActive (val);
			prevPanel = currentPanel;
			currentPanel = 2;
		}
	}

	public void ShowHideAdproviderDetailsPanel(bool val){
		if (adproviderDetailsPanel != null) {
			adproviderDetailsPanel.gameObject.SetActive (val);
			prevPanel = currentPanel;
			currentPanel = 3;
		}
	}

	public void ShowHideAskNoRelevantPanel(bool val){
		if (askNoRelevantPanel != null) {
			askNoRelevantPanel.gameObject.SetActive (val);
			prevPanel = currentPanel;
			currentPanel = 4;
		}
	}

}
}
