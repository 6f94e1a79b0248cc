// Stand-in for I2.Loc.LocalizationManager (I2 Localization asset): the terms and languages of the game's language source (I2Languages.csv, built into the game as I2's source asset is), and the current language kept in PlayerPrefs under "I2 Language".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        const string SourceName = "I2Languages.csv";
        const string LanguageKey = "I2 Language";

        public static List<LanguageSourceData> Sources { get; } = new List<LanguageSourceData>();

        // The saved language; else the device's language if there is a translation for it; else the first.
        public static string CurrentLanguage
        {
            get
            {
                var languages = GetAllLanguages();
                string saved = PlayerPrefs.GetString(LanguageKey, string.Empty);
                if (languages.Contains(saved)) return saved;
                string device = Application.systemLanguage.ToString();
                return languages.Contains(device) ? device : languages.FirstOrDefault() ?? string.Empty;
            }
            // A language no source has is ignored.
            set
            {
                if (HasLanguage(value)) PlayerPrefs.SetString(LanguageKey, value);
            }
        }

        // Loads every language source built into the loaded assemblies (once some are found).
        public static void UpdateSources()
        {
            Sources.Clear();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic || !assembly.GetManifestResourceNames().Contains(SourceName)) continue;
                using (var reader = new StreamReader(assembly.GetManifestResourceStream(SourceName)))
                    Sources.Add(LanguageSourceData.FromCsv(reader.ReadToEnd()));
            }
        }

        static void InitializeIfNeeded()
        {
            if (Sources.Count == 0) UpdateSources();
        }

        public static List<string> GetAllLanguages(bool SkipDisabled = true)
        {
            InitializeIfNeeded();
            return Sources.SelectMany(s => s.languages).Distinct().ToList();
        }

        public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true, bool SkipDisabled = true)
        {
            return GetAllLanguages().Contains(Language);
        }

        // Terms whose category (the part before the last '/') is the given one; every term for null.
        public static List<string> GetTermsList(string Category = null)
        {
            InitializeIfNeeded();
            return Sources.SelectMany(s => s.terms.Keys)
                .Where(t => Category == null || (t.LastIndexOf('/') >= 0 && t.Substring(0, t.LastIndexOf('/')) == Category))
                .Distinct().ToList();
        }

        // Translation of a term in the current (or given) language, falling back to the first
        // language where it has none; null for an unknown term.
        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true,
            bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            InitializeIfNeeded();
            string language = overrideLanguage ?? CurrentLanguage;
            foreach (var source in Sources)
            {
                if (Term == null || !source.terms.TryGetValue(Term, out string[] texts)) continue;
                int i = source.languages.IndexOf(language);
                return i >= 0 && !string.IsNullOrEmpty(texts[i]) ? texts[i] : texts[0];
            }
            return null;
        }
    }

    // Stand-in for I2.Loc.LanguageSourceData: one source of terms, read from I2's CSV export
    // (a "Key" column, then one column per language).
    public class LanguageSourceData
    {
        internal readonly List<string> languages = new List<string>();
        internal readonly Dictionary<string, string[]> terms = new Dictionary<string, string[]>();

        internal static LanguageSourceData FromCsv(string csv)
        {
            var source = new LanguageSourceData();
            var rows = ReadRows(csv);
            source.languages.AddRange(rows[0].Skip(1));
            foreach (var row in rows.Skip(1))
                if (row.Count > 0 && row[0].Length > 0)
                    source.terms[row[0]] = Enumerable.Range(1, source.languages.Count)
                        .Select(i => i < row.Count ? row[i] : string.Empty).ToArray();
            return source;
        }

        // Comma-separated fields; a field in double quotes may hold commas, line breaks and "" for a quote.
        static List<List<string>> ReadRows(string csv)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var field = new System.Text.StringBuilder();
            bool quoted = false;
            for (int i = 0; i < csv.Length; i++)
            {
                char c = csv[i];
                if (quoted)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < csv.Length && csv[i + 1] == '"') { field.Append('"'); i++; }
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
                else if (c == '\n' || c == '\r')
                {
                    if (c == '\r' && i + 1 < csv.Length && csv[i + 1] == '\n') i++;
                    row.Add(field.ToString()); field.Clear();
                    rows.Add(row); row = new List<string>();
                }
                else field.Append(c);
            }
            if (field.Length > 0 || row.Count > 0) { row.Add(field.ToString()); rows.Add(row); }
            return rows;
        }
    }
}
