namespace I2.Loc
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Switches only to a language the localization sources contain, so an unknown or empty
    /// _Language leaves the current language unchanged.
    /// </summary>
    [AddComponentMenu("I2/Localization/SetLanguage Button")]
    public class SetLanguage : MonoBehaviour
    {
        public string _Language;
        void OnClick() { ApplyLanguage(); }

        public void ApplyLanguage()
        {
            if (LocalizationManager.HasLanguage(_Language))
            {
                LocalizationManager.CurrentLanguage = _Language;
            }
        }
    }

    [AddComponentMenu("I2/Localization/SetLanguage Dropdown")]
    public class SetLanguageDropdown : MonoBehaviour
    {

        void OnEnable()
        {
            var DD = GetComponent<Dropdown>();

            if (DD == null) return;

            string Language = LocalizationManager.CurrentLanguage;
            // Loads sources first when none are loaded yet, so the language list below is not
            // empty.
            if (LocalizationManager.Sources.Count == 0)
                LocalizationManager.UpdateSources();
            var allLanguagues = LocalizationManager.GetAllLanguages();

            DD.ClearOptions();
            DD.AddOptions(allLanguagues);
            // IndexOf gives -1 when the current language is not in the list.
            DD.value = allLanguagues.IndexOf(Language);

            // Removing first keeps a single listener across repeated enables.
            DD.onValueChanged.RemoveListener(OnValueChanged);
            DD.onValueChanged.AddListener(OnValueChanged);

        }

        void OnValueChanged(int index)
        {
            var dd = GetComponent<Dropdown>();

            // A negative index is clamped to the first option.
            if (index < 0)
            {
                index = 0;
                dd.value = index;
            }
            // The option text is used as the language name, so the options must be filled from
            // GetAllLanguages.
            LocalizationManager.CurrentLanguage = dd.options[index].text;
        }
    }
}
