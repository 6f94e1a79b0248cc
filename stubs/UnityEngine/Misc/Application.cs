// Stand-in for UnityEngine.Application (Unity engine): a desktop player with fixed identity; OpenURL prints, Quit asks the host.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform { Android = 11, LinuxPlayer = 13 }

    public enum SystemLanguage { English = 10, Russian = 30 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        /// <summary>Raised by every Debug log call.</summary>
        public static event LogCallback logMessageReceived;

        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string streamingAssetsPath => "StreamingAssets";
        public static string version => "1.0";
        public static string identifier => "com.example.game";
        /// <summary>The device language; the host may change it.</summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        /// <summary>Last URL given to OpenURL (host/test view).</summary>
        public static string lastUrl { get; private set; }
        /// <summary>True once Quit was called.</summary>
        public static bool quitRequested { get; private set; }

        public static void OpenURL(string url)
        {
            lastUrl = url;
            Console.Out.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            quitRequested = true;
            EngineHost.Quit();
        }

        /// <summary>No advertising id on this platform: answers false at once and never calls the delegate.</summary>
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod) => false;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }
}
