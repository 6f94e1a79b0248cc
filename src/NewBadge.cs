/*
 * Shows the badge until SetWatched stores 1 under its key, after which later starts hide it.
 */
using UnityEngine;

public class NewBadge : MonoBehaviour {
    public static string id = "WinterBadge";
	void Start () {
        gameObject.SetActive(Storage.GetByKey(id, 0) == 0);
    }

    public static void SetWatched() {
        Storage.SetByKey(id, 1);
    }
}
