/*
 * Sends the first ten errors, exceptions or failed assertions of a session to Firebase Realtime
 * Database, each with the last ten ordinary log messages attached. Start loads or creates a
 * per-install random ID and registers Log with Unity's log event. The first reported error builds
 * the database path from the app version and that ID. Ordinary log messages go into a ten-slot
 * ring buffer, which is joined into every report.
 */
using System.Collections.Generic;
using UnityEngine;
using Firebase.Database;

public class LogCallback : MonoBehaviour {

    /// <summary>
    /// Counts reports sent; reporting stops once it reaches N.
    /// </summary>
    static int n = 0;
    static int n2 = 0;
    static int logIndex = 0;
    /// <summary>
    /// N is a const, so the array has 10 slots even though N is declared further down.
    /// </summary>
    static string[] logMsg = new string[N];

    static DatabaseReference reference = null;
    static Dictionary<string, object> data;

    static string rndId;

    const int N = 10;

    /// <summary>
    /// Prevents adding the handler twice, since each subscription would make Unity call Log again
    /// for the same message.
    /// </summary>
    static bool alreadyRegistered = false;

    // Start is called before the first frame update
    void Start()
    {

        // A single dictionary is reused and overwritten for every report.
        data = new Dictionary<string, object>();
        
        rndId = PlayerPrefs.GetString("RND_KEY", string.Empty);
        if (rndId == string.Empty) {
            // A new ID is a random lowercase letter followed by a number of at least 10000, such
            // as "k48213", and it is saved so later runs reuse it.
            rndId = ((char)('a' + Random.Range(0, 26))).ToString() + Random.Range(10000, int.MaxValue-1).ToString();
            PlayerPrefs.SetString("RND_KEY", rndId);
        }

        RegisterCallBack();
    }

    public static void RegisterCallBack() {
        if (alreadyRegistered) {
            return;
        }
        alreadyRegistered = true;
        Debug.Log("Registering Log callback");
        Application.logMessageReceived += Log;
    }

    void GetAdId(string advertisingId, bool trackingEnabled, string errorMsg) {
        rndId = advertisingId;
        RegisterCallBack();
    }


    static void MakeRef() {
        // Realtime Database keys may not contain '.', so a version such as 1.2.3 becomes 1-2-3.
        string ver = Application.version.Replace(".", "-");
        if (rndId != null && rndId != string.Empty) {
            reference = FirebaseDatabase.DefaultInstance.RootReference.Child("ErrorByVer").Child(ver).Child(rndId);
        }
        else {
            // Without an ID, reports from all such installs share one Default node.
            reference = FirebaseDatabase.DefaultInstance.RootReference.Child("ErrorByVer").Child(ver).Child("Default");
        }
    }

    static long TicksToTs(long ticks) {
        long ticks_epoch = 621355968000000000L; // = DateTime.UnixEpoch.Ticks 

        long sinceEpoch = ticks - ticks_epoch;
        // Ticks are 100 ns units, so dividing by TicksPerMillisecond (10000) gives Unix time in
        // milliseconds.
        long ts = sinceEpoch / System.TimeSpan.TicksPerMillisecond;
        return ts;
    }

    public static void Log(string condition, string stackTrace, LogType type) {

        // Warnings, and any errors after the tenth, are neither reported nor buffered.
        if (n < N && (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)) {
            if (reference == null) {
                MakeRef();
            }

            var ticks = System.DateTime.UtcNow.Ticks;

            data["stack"] = stackTrace;
            data["condition"] = condition;
            data["type"] = type.ToString();
            data["ts"] = TicksToTs(ticks);
            data["ver"] = Application.version;
            data["n"] = n;
            // Once the buffer has wrapped, lines appear in slot order rather than time order, and
            // unused slots show as blank lines.
            data["log"] = string.Join("\n", logMsg);

            n++;

            if (reference != null) {
                // Push creates a child with a generated unique key, so one report never overwrites
                // another.
                var newRef = reference.Push();
                newRef.SetValueAsync(data);
            }


        }
        else if(type == LogType.Log) {
            // Each message is prefixed with its slot number, and with N = 10 the eleventh message
            // overwrites slot 0.
            logMsg[logIndex] = logIndex + ": " + condition;
            logIndex = (logIndex+1)%N;
        }
    }
}
