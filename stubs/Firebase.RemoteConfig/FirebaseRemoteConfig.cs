// Stand-in for Firebase.RemoteConfig.FirebaseRemoteConfig (Firebase SDK): no config server; values come from SetDefaults and whatever was activated.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    public static class FirebaseRemoteConfig
    {
        static readonly Dictionary<string, string> defaults = new Dictionary<string, string>();
        static readonly Dictionary<string, string> fetched = new Dictionary<string, string>();
        static readonly Dictionary<string, string> active = new Dictionary<string, string>();

        public static ConfigInfo Info { get; } = new ConfigInfo();

        public static IEnumerable<string> Keys => defaults.Keys.Union(active.Keys).ToList();

        public static void SetDefaults(IDictionary<string, object> values)
        {
            defaults.Clear();
            foreach (var kv in values) defaults[kv.Key] = AsString(kv.Value);
        }

        // There is no server to fetch from: completes on a later frame with nothing new.
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            return FirebaseHandler.CompleteLater();
        }

        // Makes the fetched values active; true if there were any.
        public static bool ActivateFetched()
        {
            if (fetched.Count == 0) return false;
            foreach (var kv in fetched) active[kv.Key] = kv.Value;
            fetched.Clear();
            return true;
        }

        public static ConfigValue GetValue(string key)
        {
            if (active.TryGetValue(key, out var s)) return new ConfigValue(s, ValueSource.RemoteValue);
            if (defaults.TryGetValue(key, out s)) return new ConfigValue(s, ValueSource.DefaultValue);
            return new ConfigValue(string.Empty, ValueSource.StaticValue);
        }

        static string AsString(object v)
        {
            if (v is bool b) return b ? "true" : "false";
            return Convert.ToString(v, CultureInfo.InvariantCulture) ?? string.Empty;
        }
    }
}
