using UnityEngine;

public class Storage
{

    /// <summary>
    /// Every value is stored in PlayerPrefs; bools are stored as ints 1 and 0.
    /// </summary>
    static int GetInt(string key, int defVal = 0)
    {
        return PlayerPrefs.GetInt(key, defVal);
    }

    private static void SetInt(string key, int val)
    {
        PlayerPrefs.SetInt(key, val);
    }

    /// <summary>
    /// Get String Prop
    /// </summary>
    public static string Get(KeysStr key, string defValue = "")
    {
        return PlayerPrefs.GetString( key.ToString(), defValue);
    }

    /// <summary>
    /// Set String Prop
    /// </summary>
    public static void Set(KeysStr key, string value)
    {
        PlayerPrefs.SetString(key.ToString(), value);
    }

    /// <summary>
    /// Get Car Open
    /// </summary>
    public static bool GetCar(string carId)
    {        
        // A car counts as opened only when its stored int is exactly 1; a missing key reads as 0.
        return GetInt(carId, 0) == 1;
    }

    /// <summary>
    /// Set Car Open
    /// </summary>
    public static void SetCar(string carId)
    {
        // There is no method here that sets a car back to closed.
        SetInt(carId, 1);

    }   

    /// <summary>
    /// Get Int Prop
    /// </summary>
    public static int Get(KeysInt key, int defValue = 0)
    {
        return GetInt(key.ToString(), defValue);
    }

    /// <summary>
    /// Set Int Prop
    /// </summary>
    public static void Set(KeysInt key, int value)
    {
        SetInt(key.ToString(), value);
    }

    /// <summary>
    /// For loop use GetByKey
    /// </summary>
    public static int GetByKey(string key, int defValue)
    {
        return GetInt(key, defValue);
    }

    /// <summary>
    /// For loop use SetByKey
    /// </summary>
    public static void SetByKey(string key, int value)
    {
        SetInt(key, value);
    }

    /// <summary>
    /// Get Bool Prop by Key for loop usage
    /// </summary>
    public static bool GetBoolByKey(string key, bool defValue = false)
    {
        return GetInt(key, defValue ? 1 : 0) == 1;
    }

    /// <summary>
    /// Set Bool Porp by Key for loop usage
    /// </summary>
    public static void SetBoolByKey(string key, bool value)
    {
        SetInt(key, value ? 1 : 0);
    }

    /// <summary>
    /// Increase Int Prop
    /// </summary>
    public static void Inc(KeysInt key, int add = 1)
    {
        // A missing key starts from 0, so the first Inc(key) stores 1.
        int val = Get(key) + add;
        SetInt(key.ToString(), val);
    }

    /// <summary>
    /// Get Bool Prop
    /// </summary>
    public static bool Get(KeysBool key, bool defValue = false)
    {
        return GetInt(key.ToString(), defValue ? 1 : 0) == 1;
    }

    /// <summary>
    /// Set Bool Prop
    /// </summary>
    public static void Set(KeysBool key, bool value)
    {
        SetInt(key.ToString(), value ? 1 : 0);
    }
}
