using System;
using UnityEngine;

/// <summary>
/// The car colours, decals and wheels, grouped by rarity, and which of them the player owns and has
/// not seen yet. An item is named by its save index: its place when the groups are laid end to end
/// in rarity order (with groups of 3 and 2, rarity 1 index 1 is save index 4). Ownership and the
/// new marks are kept in PlayerPrefs under "&lt;type&gt;_&lt;save index&gt;" and that key plus "_new".
/// </summary>
public class CarCustomManager : MonoBehaviour
{
    [Serializable]
    public class ColorGroup
    {
        public Color[] colors;
    }

    [Serializable]
    public class DecalGroup
    {
        public CarDecalCustomisation[] decals;
    }

    [Serializable]
    public class WheelGroup
    {
        public CarWheelCustomisation[] wheels;
    }

    public static CarCustomManager Instance;

    // Index is the rarity.
    public ColorGroup[] colors;
    public DecalGroup[] decals;
    public WheelGroup[] wheels;

    // Per type, the save index of the first item of each rarity, and after the last rarity the
    // item count.
    int[][] firstIndex;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Must run before any car's customisation is read or set.
    /// </summary>
    public void Init()
    {
        var types = (CustomisationType[])Enum.GetValues(typeof(CustomisationType));
        firstIndex = new int[types.Length][];
        foreach (var type in types)
        {
            int rarities = GetRarityCount(type);
            var first = new int[rarities + 1];
            for (int rarity = 0; rarity < rarities; rarity++)
            {
                first[rarity + 1] = first[rarity] + GetCount(type, rarity);
            }
            firstIndex[(int)type] = first;
        }
    }

    public int GetRarityCount(CustomisationType type)
    {
        switch (type)
        {
            case CustomisationType.Color:
                return colors.Length;
            case CustomisationType.Decal:
                return decals.Length;
            default:
                return wheels.Length;
        }
    }

    public int GetCount(CustomisationType type, int rarity)
    {
        switch (type)
        {
            case CustomisationType.Color:
                return colors[rarity].colors.Length;
            case CustomisationType.Decal:
                return decals[rarity].decals.Length;
            default:
                return wheels[rarity].wheels.Length;
        }
    }

    public int GetSaveIndex(CustomisationType type, int rarity, int index)
    {
        return firstIndex[(int)type][rarity] + index;
    }

    /// <summary>
    /// Rarity of the item at a save index; the index within it is saveIndex minus
    /// GetSaveIndex(type, rarity, 0).
    /// </summary>
    public int GetRarity(CustomisationType type, int saveIndex)
    {
        var first = firstIndex[(int)type];
        int rarity = 0;
        while (saveIndex >= first[rarity + 1])
        {
            rarity++;
        }
        return rarity;
    }

    public Color GetCustomColor(int rarity, int index)
    {
        return colors[rarity].colors[index];
    }

    public CarDecalCustomisation GetCustomDecal(int rarity, int index)
    {
        return decals[rarity].decals[index];
    }

    public CarWheelCustomisation GetCustomWheel(int rarity, int index)
    {
        return wheels[rarity].wheels[index];
    }

    /// <summary>
    /// The car's own look (-1) is always owned.
    /// </summary>
    public bool IsOwn(CustomisationType type, int saveIndex)
    {
        return saveIndex < 0 || Storage.GetBoolByKey(OwnKey(type, saveIndex));
    }

    public bool IsNew(CustomisationType type, int saveIndex)
    {
        return Storage.GetBoolByKey(OwnKey(type, saveIndex) + "_new");
    }

    /// <summary>
    /// Gives the item to the player, marked new until ClearNew.
    /// </summary>
    public void SetOwn(CustomisationType type, int saveIndex)
    {
        Storage.SetBoolByKey(OwnKey(type, saveIndex), true);
        Storage.SetBoolByKey(OwnKey(type, saveIndex) + "_new", true);
    }

    public void ClearNew()
    {
        foreach (CustomisationType type in Enum.GetValues(typeof(CustomisationType)))
        {
            var first = firstIndex[(int)type];
            for (int i = 0; i < first[first.Length - 1]; i++)
            {
                if (IsNew(type, i))
                    Storage.SetBoolByKey(OwnKey(type, i) + "_new", false);
            }
        }
    }

    string OwnKey(CustomisationType type, int saveIndex)
    {
        return type + "_" + saveIndex;
    }
}
