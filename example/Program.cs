// The start: registers the game's scenes with the engine stand-in, loads the loader scene as the
// game does, then reads commands (one a line) from a file or standard input.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "game.prefs", file = null;
        int seed = 1;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs") prefs = args[++i];
            else if (args[i] == "--seed") seed = int.Parse(args[++i]);
            else file = args[i];
        }
        Start(prefs, seed);
        var commands = new Commands(Console.Out);
        TextReader input = file == null ? Console.In : new StreamReader(file);
        string line;
        while ((line = input.ReadLine()) != null)
            commands.Run(line);
        EngineHost.Quit();
        return 0;
    }

    /// <summary>What the device does before the first frame: prefs, seed, scenes, scene 0.</summary>
    public static void Start(string prefsPath, int seed)
    {
        EngineHost.Reset();
        PlayerPrefs.Open(prefsPath);
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        SceneManager.LoadScene(0);
        EngineHost.Frame();
    }
}
