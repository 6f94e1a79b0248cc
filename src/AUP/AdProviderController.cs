/*
 * Shows one AdProvider's company name in a UI Text and opens its policy link on click; SetData
 * ignores null, so an earlier provider stays displayed.
 */
using UnityEngine;
using UnityEngine.UI;
namespace AUP
{
public class AdProviderController : MonoBehaviour
{
	AdProvider adProvider;
	public Text providerName;

	// Use this for initialization
	void Start () {
	
	}

	public void SetData(AdProvider adProvider){
		if (adProvider != null){
			this.adProvider = adProvider;
			UpdateProviderName (this.adProvider.company_name);
		}
	}

	void UpdateProviderName(string val){
		if (providerName != null) {
			providerName.text = val;
		}
	}

	public void ClickProvider(){
		if (adProvider != null) {
			Application.OpenURL (adProvider.policy_url);
		}
	}

}
}
