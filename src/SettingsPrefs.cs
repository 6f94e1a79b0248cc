global using static SettingsPrefs;

/// <summary>
/// Names of the values kept in PlayerPrefs: Storage stores each under key.ToString(), so a name is
/// the stored key and renaming a value loses what was saved under it.
/// </summary>
public static class SettingsPrefs
{
    public enum KeysInt
    {
        CameraSettings,
        CarIndex,
        CoinsCount,
        ContainerCount,
        ControllSensitivity,
        ControllType,
        CrystalCount,
        Experience,
        GameIndex,
        LQDayIndex,
        LastPresentIndex,
        LastRateUsIndex,
        MusicVol,
        PlacesIndex,
        ShowedRateUsTimes,
        SkillPoints,
        SoundVol
    }

    /// <summary>
    /// Stored as int 1 or 0.
    /// </summary>
    public enum KeysBool
    {
        EnableTest,
        GDPRAskedConsent,
        GDPRConsent,
        GotReward,
        KaslMusic,
        LQFinished,
        Rated,
        ShowedComic,
        SyvedorMusic
    }

    public enum KeysStr
    {
        DailyGiftDate,
        FirstOpenTime,
        LQGuess,
        Name
    }
}
