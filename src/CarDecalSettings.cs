using UnityEngine;

/// <summary>
/// Decal, kept in the car's shared material as "_DecalTex" and "_DecalCol"; -1 is no decal.
/// </summary>
public class CarDecalSettings : CarCustomSettings
{
    Material material;

    public CarDecalSettings(string id, Material material) : base(id, CustomisationType.Decal)
    {
        this.material = material;
    }

    protected override void Apply(GameObject car)
    {
        Texture texture = null;
        Color color = new Color(0, 0, 0, 0);
        if (index >= 0)
        {
            GetRarityIndex(out int rarity, out int rarityIndex);
            var decal = CarCustomManager.Instance.GetCustomDecal(rarity, rarityIndex);
            texture = decal.decal;
            color = decal.decalColor;
        }
        material.SetTexture("_DecalTex", texture);
        material.SetColor("_DecalCol", color);
    }
}
