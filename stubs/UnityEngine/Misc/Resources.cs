// Stand-in for UnityEngine.Resources (Unity engine): assets served by path from what the host registers.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Host API: make an asset loadable at this path (as under a Resources folder, without extension).</summary>
        public static void Register(string path, Object asset) => assets[path] = asset;

        public static Object Load(string path) => assets.TryGetValue(path, out Object a) && a != null ? a : null;

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}
