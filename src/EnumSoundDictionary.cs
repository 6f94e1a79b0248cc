using System;
using UnityEngine;

/// <summary>
/// The clip of each sound effect (SoundManager).
/// </summary>
[Serializable]
public class EnumSoundDictionary : SerializableDictionary<Sounds, AudioClip>
{
}
