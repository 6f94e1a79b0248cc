/*
 * Switches the active localization language from UI. A button component applies one fixed language
 * name, and a dropdown component fills itself with every known language and applies whichever
 * option is picked. Both write LocalizationManager.CurrentLanguage, which is the only state they
 * share.
 */
namespace I2.Loc
{
    using UnityEngine;
    using UnityEngine.UI;

    [AddComponentMenu("I2/Localization/SetLanguage Button")]
    public class SetLanguage : MonoBehaviour
    {
        public string _Language;
        void OnClick() { ApplyLanguage(); }

        public void ApplyLanguage()
        {
            // Names missing from the loaded sources are ignored, so an unknown _Language leaves
            // the current language unchanged.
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
            var dropdown = GetComponent<Dropdown>();

            if (dropdown == null) return;

            string currentLanguage = LocalizationManager.CurrentLanguage;
            // Sources are loaded on demand so GetAllLanguages has something to list if the
            // dropdown is enabled before any source was loaded.
            if (LocalizationManager.Sources.Count == 0)
                LocalizationManager.UpdateSources();
            var allLanguagues = LocalizationManager.GetAllLanguages();

            dropdown.ClearOptions();
            dropdown.AddOptions(allLanguagues);
            // IndexOf gives -1 when the current language is not in the list; OnValueChanged treats
            // a negative index as 0.
            dropdown.value = allLanguagues.IndexOf(currentLanguage);

            // Removing before adding keeps a single subscription across repeated enable cycles.
            dropdown.onValueChanged.RemoveListener(OnValueChanged);
            dropdown.onValueChanged.AddListener(OnValueChanged);

        }

        void OnValueChanged(int index)
        {
            var dropdown = GetComponent<Dropdown>();

            if (index < 0)
            {
                index = 0;
                dropdown.value = index;
            }
            // Option text is the language name added in OnEnable, so it can be passed straight
            // back as the language.
            LocalizationManager.CurrentLanguage = dropdown.options[index].text;
        }
    }
}
