// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are methods the host registers with EngineHost.RegisterScene.
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public struct Scene
    {
        internal Scene(int buildIndex, string name) { this.buildIndex = buildIndex; this.name = name; }
        public int buildIndex { get; }
        public string name { get; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => EngineHost.activeScene;

        /// <summary>Loads at the end of the current frame (at once when called between frames).</summary>
        public static void LoadScene(int sceneBuildIndex) => EngineHost.LoadAtEndOfFrame(sceneBuildIndex);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) =>
            EngineHost.LoadAsync(sceneBuildIndex);
    }
}
