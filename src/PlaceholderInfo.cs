using System;

/// <summary>
/// One placeholder on a road segment prefab (PrefabInfo.placeholderInfo). Nothing reads a member
/// of it yet; the road builder that fills placeholders decides what it holds.
/// </summary>
[Serializable]
public class PlaceholderInfo
{
}
