/*
 * Requests the device advertising ID on Start and keeps it in static adId; the tracking flag and
 * error are ignored.
 */
using UnityEngine;

public class AdIDs : MonoBehaviour {
    public static string adId;
	// Use this for initialization
	void Start () {
        Application.RequestAdvertisingIdentifierAsync(OnGetId);
    }

    void OnGetId(string advertisingId, bool trackingEnabled, string error)
    {
        adId = advertisingId;
    }
}
