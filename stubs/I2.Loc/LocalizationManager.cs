// Stand-in for I2.Loc.LocalizationManager (I2 Localization asset): the term table and current language; it ships no terms yet.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        // term ("Category/Name") -> language -> translation.
        static readonly Dictionary<string, Dictionary<string, string>> terms = new Dictionary<string, Dictionary<string, string>>();
        static readonly List<string> languages = new List<string> { "English" };

        public static List<LanguageSourceData> Sources { get; } = new List<LanguageSourceData>();

        public static string CurrentLanguage { get; set; } = "English";

        public static void UpdateSources() { }

        public static List<string> GetAllLanguages() => new List<string>(languages);

        public static bool HasLanguage(string language) => languages.Contains(language);

        // Terms whose category (the part before the last '/') is the given one.
        public static List<string> GetTermsList(string category)
        {
            return terms.Keys.Where(t => t.LastIndexOf('/') >= 0 && t.Substring(0, t.LastIndexOf('/')) == category).ToList();
        }

        // Translation of a term in the current (or given) language; null for an unknown term.
        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true,
            bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            if (Term == null || !terms.TryGetValue(Term, out var byLang)) return null;
            return byLang.TryGetValue(overrideLanguage ?? CurrentLanguage, out var text) ? text : null;
        }
    }

    // Stand-in for I2.Loc.LanguageSourceData: one loaded source of terms (none are loaded yet).
    public class LanguageSourceData
    {
    }
}
