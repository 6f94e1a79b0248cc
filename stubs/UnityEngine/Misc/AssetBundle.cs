// Stand-in for UnityEngine.AssetBundle (Unity engine): bundles are named sets of assets the host registers; "files" are found by name.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly Dictionary<string, Object[]> registered = new Dictionary<string, Object[]>();
        static readonly List<AssetBundle> loaded = new List<AssetBundle>();

        [System.NonSerialized] Object[] assets;

        /// <summary>Host API: a bundle file of this name holding these assets.</summary>
        public static void Register(string bundleName, params Object[] assets) => registered[bundleName] = assets;

        /// <summary>Host API for tests: forget registered and loaded bundles.</summary>
        public static void ResetAll() { registered.Clear(); loaded.Clear(); }

        public static AssetBundle LoadFromFile(string path)
        {
            string file = Path.GetFileName(path);
            if (!registered.TryGetValue(file, out Object[] assets))
            {
                Debug.LogError("AssetBundle file not found: " + path);
                return null;
            }
            if (loaded.Exists(b => b.name == file))
            {
                Debug.LogError("AssetBundle '" + path + "' is already loaded; it can't be loaded twice.");
                return null;
            }
            var bundle = new AssetBundle { name = file, assets = assets };
            loaded.Add(bundle);
            return bundle;
        }

        public static IEnumerable<AssetBundle> GetAllLoadedAssetBundles() => loaded.ToArray();

        public T LoadAsset<T>(string name) where T : Object
        {
            foreach (Object a in assets)
                if (a != null && a is T t && a.name == name) return t;
            return null;
        }

        public Object[] LoadAllAssets() => System.Array.FindAll(assets, a => a != null);

        /// <summary>The bundle is no longer loaded. Its assets are shared with the registration, so they are kept either way.</summary>
        public void Unload(bool unloadAllLoadedObjects) => loaded.Remove(this);
    }
}
