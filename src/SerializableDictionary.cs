using System;
using System.Collections.Generic;

/// <summary>
/// A dictionary kept as an inspector field, through a subclass per key and value type
/// (EnumSoundDictionary, EnumDestrSettingsDictionary).
/// </summary>
[Serializable]
public class SerializableDictionary<TKey, TValue>
{
    public Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();

    /// <summary>
    /// An empty dictionary of the subclass, for a field initialiser.
    /// </summary>
    public static TDict New<TDict>() where TDict : SerializableDictionary<TKey, TValue>, new()
    {
        return new TDict();
    }
}

// CenterLane, CenterLane3d and PlaceDefinition import this namespace but use nothing from it; it
// only has to exist.
namespace Serialization
{
}
