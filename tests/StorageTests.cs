/*
 * Checks that Storage keeps each value in PlayerPrefs under its enum key's name, stores bools as 1
 * or 0, and returns given defaults for missing keys, and that values outlive reopening the prefs
 * file.
 */
using UnityEngine;
using Xunit;

public class StorageTests
{
    [Fact]
    public void KeysAreTheirNamesAndBoolsAreOneOrZero()
    {
        PlayerPrefs.Open(Play.FreshPrefs());
        // Fresh prefs hold no keys, so the passed defaults come back.
        Assert.Equal(100, Storage.Get(KeysInt.SoundVol, 100));
        Assert.True(Storage.Get(KeysBool.Rated, true));

        Storage.Set(KeysBool.Rated, true);
        Storage.Inc(KeysInt.CoinsCount, 5);
        Storage.Inc(KeysInt.CoinsCount);

        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
        Assert.Equal(6, PlayerPrefs.GetInt("CoinsCount"));
        Assert.False(Storage.GetCar("car_2"));
        // Cars are keyed by their own string name.
        Storage.SetCar("car_2");
        Assert.True(Storage.GetCar("car_2"));
    }

    [Fact]
    public void PrefsSurviveARestartOfTheProgram()
    {
        string path = Play.FreshPrefs();
        PlayerPrefs.Open(path);
        Storage.Set(KeysStr.Name, "Ann");
        // Reopening the path reads the file again, as a restart would.
        PlayerPrefs.Open(path);
        Assert.Equal("Ann", Storage.Get(KeysStr.Name));
    }
}
