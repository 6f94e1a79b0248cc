/*
 * Tracks the day the app was first opened, stored under KeysStr.FirstOpenTime as the text of
 * DateTime.ToBinary. Creating an instance loads that value into the static FirstOpen, or saves
 * today when nothing is stored yet. IsBetaTester reads storage itself and checks the stored day
 * against BetaCutoff, so once SaveBetaDate has written a day two days before the cutoff, it
 * returns true.
 */
using UnityEngine;
using System;

public class FirstOpenTime
{
    // Date of last 'beta cutoff'. Users created before this time are considered beta testers
    private static readonly DateTime BetaCutoff = new DateTime(2018, 04, 21);
    private const string key = "FirstOpenTime";
    public static DateTime FirstOpen { get; private set; }

    public FirstOpenTime()
	{	
        string firstOpen = Storage.Get(KeysStr.FirstOpenTime, string.Empty);
        if (firstOpen == string.Empty)
        {
            SaveCurrentDate();
            Debug.Log("First Open.");
        }
        else
        {
            FirstOpen = ConvertFromTimestamp(firstOpen);
            Debug.LogFormat("FirstOpenTime: {0}, daysPast: {1}", FirstOpen, DaysAfterFirstOpen());
        }
    }

    //re-save the first open save date
    public static void SaveCurrentDate()
    {
        FirstOpen = DateTime.Today;
        Storage.Set(KeysStr.FirstOpenTime, FirstOpen.ToBinary().ToString());
    }

    public int DaysAfterFirstOpen()
    {
        // FirstOpen is a midnight, so Days counts whole days since it; e.g. 3 days and 20 hours
        // later gives 3.
        return (DateTime.Now - FirstOpen).Days;
    }

    public static void SaveBetaDate()
    {
        FirstOpen = BetaCutoff - new TimeSpan(2, 0, 0, 0);  //two days before the cutoff
        Storage.Set(KeysStr.FirstOpenTime, FirstOpen.ToBinary().ToString());
    }

    private static DateTime ConvertFromTimestamp(string dateStr)
    {
        try
        {
            long longVal = Convert.ToInt64(dateStr);
            // Non-numeric or out-of-range text makes Convert.ToInt64 throw; any failure falls back
            // to today without rewriting storage, so the same text is parsed again on every read.
            return DateTime.FromBinary(longVal);
        }
        catch (Exception)
        {
            return CurrentDay();
        }
    }

    public static bool IsBetaTester()
    {
        string dateStr = Storage.Get(KeysStr.FirstOpenTime, string.Empty);
        if (dateStr == string.Empty)
            return false;
        DateTime creationTime = ConvertFromTimestamp(dateStr);
        return creationTime < BetaCutoff;
    }

    private static DateTime CurrentDay()
    {
        return DateTime.Today;
    }
}
