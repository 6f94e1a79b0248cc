/*
 * Keeps two music toggles in sync with a stored bool (true by default, meaning the first option)
 * and saves a new choice, telling SoundManager to switch tracks.
 */
using UnityEngine;
using UnityEngine.UI;
using KeysBool = SettingsPrefs.KeysBool;

public class MisicSettings : MonoBehaviour {

    public Toggle selectKasl;
    public Toggle selectOld;

    void Start () {
        LoadSettings();
    }

    void LoadSettings() {
	    bool kaslSelected = Storage.Get(KeysBool.KaslMusic, true);
        selectKasl.isOn = kaslSelected;
        // The toggles always show opposite states of the one stored value.
        selectOld.isOn = !kaslSelected;
    }

    public void OnMusicSelect(bool isKasl) {
        Storage.Set(KeysBool.KaslMusic, isKasl);
        SoundManager.Instance.OnChangeMusic();
    }
}
