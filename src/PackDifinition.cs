using System;
using UnityEngine;

/// <summary>
/// A pack of road blocks, as RareRandomPack takes it: common and rare blocks, the rare chance, the
/// length range (maxLen exclusive), and the weighted exits to the next packs.
/// </summary>
[Serializable]
public class PackDifinition
{
    public GameObject[] commonBlocks;
    public GameObject[] rareBlocks;
    public float rareCoeff;
    public int minLen;
    public int maxLen;
    public PackExit[] exits;
}
