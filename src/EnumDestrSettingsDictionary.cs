using System;

/// <summary>
/// The settings of each destructable kind (GlobalSettings).
/// </summary>
[Serializable]
public class EnumDestrSettingsDictionary : SerializableDictionary<DestructableType, DestructableSettings>
{
}
