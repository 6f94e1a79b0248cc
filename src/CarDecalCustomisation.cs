using System;
using UnityEngine;

/// <summary>
/// A decal a car can wear: its texture and tint.
/// </summary>
[Serializable]
public class CarDecalCustomisation
{
    public Texture decal;
    public Color decalColor;
}
