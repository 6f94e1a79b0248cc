/*
 * Logs the saved language from PlayerPrefs (empty if none was saved) and the device's system
 * language at start, changing nothing.
 */
using UnityEngine;
using I2.Loc;

public class LanguageSelector : MonoBehaviour {
	
	void Start ()
	{
		var savedLanguage = PlayerPrefs.GetString("I2 Language", string.Empty);
		var deviceLanguage = Application.systemLanguage.ToString();
		Debug.Log("- - - - - - - - - - - - - - - -");
        Debug.LogFormat("SysLanguage: {0}", deviceLanguage);
        Debug.LogFormat("I2 lang: {0}", savedLanguage);
	}
	
	void Update ()
	{
		
	}
}
