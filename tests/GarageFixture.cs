// Scene 1 as the game starts it, and the helpers the garage tests share.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class GarageFixture
{
    /// <summary>Scene 1 on these prefs (fresh when null), as a new launch; returns the prefs file.</summary>
    public static string Open(string prefs = null) => Play.MainScene(prefs);

    /// <summary>After GameManager.RestartScene: frames until scene 1 is built again and started.</summary>
    public static void Reloaded()
    {
        var before = GarageCarData.Instance;
        for (int i = 0; i < 200 && GarageCarData.Instance == before; i++) EngineHost.Frame();
        EngineHost.Frame();
    }

    public static GameObject Find(string name) => GameObject.Find(name);

    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public static string Text(string name) => Get<Text>(name).text;

    public static void Click(string name)
    {
        UnityEngine.EventSystems.PointerHost.Click(GameObject.Find(name));
        EngineHost.Frame();
    }
}
