/*
 * Name entry screen. It prefills the field from the stored name, or else from the social platform
 * user name unless that reads "Uninitialized", or else leaves it empty. OK is enabled only for
 * names of two or more characters, and ChangeNameClick goes back and stores the text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class NameInput : MonoBehaviour {

	public Button okButton;
	public InputField nameInput;

	// Use this for initialization
	void Start () {
		nameInput.onValueChanged.AddListener (OnInputChange);
		nameInput.text = GetName ();
	}

	public void ChangeNameClick () {
		MenuManager.Instance.GoBack ();
		Storage.Set (KeysStr.Name, nameInput.text);
	}

	void OnEnable () {
		// Unity runs OnEnable before Start, so on first show this checks the text before GetName
		// fills it. The listener then rechecks it.
		OnInputChange (nameInput.text);
	}

	string GetName () {
		var name = Storage.Get (KeysStr.Name, string.Empty);
		if (name != null && name != string.Empty)
			return name;

		var social = Social.localUser;
		if (social != null) {
			if (social.userName != "Uninitialized") {
				return social.userName;
			}
		}

		return string.Empty;
	}

	void OnInputChange (string nameText) {
		okButton.interactable = nameText.Length > 1;
	}
}
