using UnityEngine;

/// <summary>
/// Body colour, kept in the car's shared material as "_Color"; -1 is the car's default colour.
/// </summary>
public class CarColorSettings : CarCustomSettings
{
    Material material;
    Color defaultColor;

    public CarColorSettings(string id, Material material, Color defaultColor) : base(id, CustomisationType.Color)
    {
        this.material = material;
        this.defaultColor = defaultColor;
    }

    protected override void Apply(GameObject car)
    {
        Color color = defaultColor;
        if (index >= 0)
        {
            GetRarityIndex(out int rarity, out int rarityIndex);
            color = CarCustomManager.Instance.GetCustomColor(rarity, rarityIndex);
        }
        material.SetColor("_Color", color);
    }
}
