using System;
using UnityEngine;

/// <summary>
/// A way into a pack of road blocks: the block placed first, the index of the pack in
/// PlaceDefinition.packDefs that follows it, and its weight among the exits it is listed with.
/// </summary>
[Serializable]
public class PackExit
{
    public GameObject prefab;
    public int nextPack;
    public int probability;
}
