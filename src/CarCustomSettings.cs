using UnityEngine;

/// <summary>
/// One car's choice of one kind of customisation. The index is a CarCustomManager save index, or -1
/// for the car's own look. A chosen item that is not owned is only shown (a garage preview) until
/// ReloadIndex goes back to the saved choice; an owned one is saved under
/// "&lt;car id&gt;_&lt;type&gt;_index".
/// </summary>
public abstract class CarCustomSettings
{
    protected readonly CustomisationType type;
    protected int index;

    string key;
    GameObject car;

    protected CarCustomSettings(string id, CustomisationType type)
    {
        this.type = type;
        key = id + "_" + type + "_index";
        index = GetSaveIndex();
    }

    /// <summary>
    /// Shows the current choice on the car. With null it uses the car it was last given, if any;
    /// settings kept in the car's shared material apply either way.
    /// </summary>
    public void ApplyCustomisation(GameObject car)
    {
        if (car != null)
        {
            this.car = car;
        }
        Apply(this.car);
    }

    protected abstract void Apply(GameObject car);

    /// <summary>
    /// Drops a preview: back to the saved choice, shown again.
    /// </summary>
    public void ReloadIndex()
    {
        index = GetSaveIndex();
        ApplyCustomisation(null);
    }

    public void SetIndex(int index, bool isOwn)
    {
        this.index = index;
        if (isOwn)
        {
            Storage.SetByKey(key, index);
        }
    }

    public int GetSaveIndex()
    {
        return Storage.GetByKey(key, -1);
    }

    /// <summary>
    /// Rarity and index within it of the current choice, for the CarCustomManager getters.
    /// </summary>
    protected void GetRarityIndex(out int rarity, out int rarityIndex)
    {
        var manager = CarCustomManager.Instance;
        rarity = manager.GetRarity(type, index);
        rarityIndex = index - manager.GetSaveIndex(type, rarity, 0);
    }
}
