/*
 * Once per install, resets the stored car index to 0, then sets a flag key so it never runs again.
 */
using UnityEngine;
using KeysInt = SettingsPrefs.KeysInt;

public class OneTimeCarIndexReset : MonoBehaviour
{
    string key = "IndexReset";

	void Start () {
	    if (Storage.GetByKey(key, 0) == 0)
	    {
	        Storage.Set(KeysInt.CarIndex, 0);
	        Storage.SetByKey(key, 1);
	    }
	}
}
