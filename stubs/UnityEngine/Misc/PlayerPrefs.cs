// Stand-in for UnityEngine.PlayerPrefs (Unity engine): int/float/string values kept in memory and in a plain text file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string filePath;

        /// <summary>Host API: prefs live in this file from now on (loaded if it exists); null = memory only. Starts empty either way.</summary>
        public static void Open(string path)
        {
            values.Clear();
            filePath = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[0]);
                if (p[1] == "int") values[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
                else if (p[1] == "float") values[key] = float.Parse(p[2], CultureInfo.InvariantCulture);
                else if (p[1] == "string") values[key] = Unescape(p[2]);
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        /// <summary>Host API: every key and value, sorted by key (the example's `prefs`).</summary>
        public static SortedDictionary<string, object> All() => new SortedDictionary<string, object>(values);

        /// <summary>
        /// Every Set and Delete rewrites the whole file at once here, while Unity keeps changes in
        /// memory until Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetFloat(string key, float value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value ?? ""; Save(); }
        public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }

        /// <summary>Writes the file (every Set/Delete already does).</summary>
        public static void Save()
        {
            if (filePath == null) return;
            var sb = new StringBuilder();
            foreach (var kv in values)
            {
                string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
                string text = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture)
                    : kv.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : Escape((string)kv.Value);
                sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(text).Append('\n');
            }
            File.WriteAllText(filePath, sb.ToString());
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
