// Starts the program as the device would, on fresh PlayerPrefs, for each test.
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static string FreshPrefs()
    {
        string path = Path.GetTempFileName();
        File.Delete(path);
        return path;
    }

    /// <summary>Program start on these prefs (fresh when null) and seed; returns the prefs file.</summary>
    public static string Start(string prefs = null, int seed = 1)
    {
        prefs = prefs ?? FreshPrefs();
        // A launch starts the game's statics afresh, as a new process on the device does.
        RestartFlagHolder.restartFlag = RestartFlag.None;
        typeof(AssetBundleLoader).GetField("firstTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        Program.Start(prefs, seed);
        return prefs;
    }

    /// <summary>A launch straight into the main scene, its first frame run; returns the prefs file.</summary>
    public static string MainScene(string prefs = null)
    {
        prefs = Start(prefs);
        SceneManager.LoadScene(1);
        EngineHost.Frame();
        return prefs;
    }

    /// <summary>The run as the player starts it: Play, the drive-in up the shoulder, the first game's how-to-play
    /// closed, then the car steered left into the right-hand lane.</summary>
    public static void Drive()
    {
        PointerHost.Click(GameObject.Find("Play"));
        EngineHost.Seconds(2.1f);
        var close = GameObject.Find("CloseHowToPlay");
        if (close != null) PointerHost.Click(close);
        IntoLane();
    }

    /// <summary>Under the arrow scheme (the others leave the car where it is).</summary>
    public static void IntoLane()
    {
        var left = GameObject.Find("LeftArrow");
        if (left == null) return;
        PointerHost.Down(left);
        EngineHost.Run(23);
        PointerHost.Up(left);
    }
}
