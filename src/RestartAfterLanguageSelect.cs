/*
 * Reloads the scene through GameManager when a different language is picked in the attached
 * dropdown, after setting the shared restart flag to Settings. The listener is attached in
 * OnEnable and removed in OnDisable, and curLanguage holds the index that counts as unchanged.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;


public class RestartAfterLanguageSelect : MonoBehaviour {

    private Dropdown dropdown;
    private int curLanguage;

    private void Awake() {
        dropdown = GetComponent<Dropdown>();
    }

    private void OnEnable() {
        var currentLanguage = LocalizationManager.CurrentLanguage;
        var allLanguagues = LocalizationManager.GetAllLanguages();
        // Uses the same GetAllLanguages order as the dropdown options, so the index matches languageIndex.
        curLanguage = allLanguagues.IndexOf(currentLanguage);
        dropdown.onValueChanged.AddListener(CheckLanguage);
    }

    private void CheckLanguage(int languageIndex) {
        if (curLanguage != languageIndex) {
            // Updated first so a repeated event with the same index does not start a second
            // restart.
            curLanguage = languageIndex;
            RestartFlagHolder.restartFlag = RestartFlag.Settings;
            GameManager.Instance.RestartScene(false, true);
        }
    }

    private void OnDisable() {
        dropdown.onValueChanged.RemoveListener(CheckLanguage);
    }
}
