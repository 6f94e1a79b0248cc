/*
 * When the surviving instance wakes, it registers Firebase Remote Config defaults for ad
 * placement, ad frequency and two tool switches. Fetch requests fresh values and, once the request
 * completes, activates them and tells AdManager to reload its settings. LogKeys prints every key
 * with its string and integer forms and the source of each value.
 */
using System;
using UnityEngine;
using Firebase.RemoteConfig;
using System.Threading.Tasks;
using System.Collections.Generic;

public class RemoteConfigManager: MonoBehaviour {
	public const string INTERST_PLACEMENT = "intertitial_placement";
	public const string INTERST_FREQ      = "intertitial_freq";
	public const string REMOVER           = "enableRemover";
    public const string REPORTER          = "enableReporter";
    public const string CAMERA            = "cameraSettings";

    public static RemoteConfigManager Instance;

    /// <summary>
    /// Cache expiration of 20 minutes passed to FetchAsync, so values fetched more recently than
    /// that are reused.
    /// </summary>
    private TimeSpan timeSpan = new TimeSpan (0, 20, 0);
    public static bool isFirstGameSinceOpen = true;
    public int interstitial_freq;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            Init();
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    private void Init()
    {
			//set default configs
        var defaults = new Dictionary<string, object>();
				defaults.Add(INTERST_PLACEMENT, 	"after_game");
					// The default frequency is whatever interstitial_freq holds in the inspector
					// when Awake runs.
					defaults.Add(INTERST_FREQ, 				interstitial_freq);
					defaults.Add(REMOVER, 						true);
          defaults.Add(REPORTER, 						false);
				FirebaseRemoteConfig.SetDefaults(defaults);
    }

    public void Fetch()
    {
        var task = FirebaseRemoteConfig.FetchAsync(timeSpan); 
        // ContinueWith runs OnFetch after the task ends without checking whether the fetch
        // succeeded, and the callback may run on a worker thread instead of Unity's main thread.
        task.ContinueWith(OnFetch);
    }

    public void LogKeys()
    {
        var keys = FirebaseRemoteConfig.Keys;
        Debug.Log("** Remote keys");
        foreach(var key in keys)
        {
            var cfg = FirebaseRemoteConfig.GetValue(key);
            string stringValue = cfg.StringValue != null ? cfg.StringValue : string.Empty;
            int intValue;
            try
            {
                intValue = (int)cfg.LongValue;
            }
            catch(Exception)
            {
                // A value that cannot be read as a number is logged with -1.
                intValue = -1;
            }
				
            Debug.LogFormat("Key = {0}; ValueStr = {1}; ValueInt={2}; From: {3}", key, stringValue, intValue, cfg.Source);
        }
    }

    void OnFetch(Task task)
    {
        ConfigInfo info = FirebaseRemoteConfig.Info;
        var res = FirebaseRemoteConfig.ActivateFetched();

        AdManager manager = AdManager.Instance;
        if(manager != null)
            manager.UpdateConfig();
    }
}
