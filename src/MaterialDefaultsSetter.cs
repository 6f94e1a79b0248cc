/*
 * Records the colour, decal colour and decal texture of each material it is given and writes them
 * back when the application quits. Only the first Awake instance becomes Instance and builds the
 * dictionary. Only materials with both colour properties are recorded, and only the first snapshot
 * of each is kept.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaterialDefaultsSetter : MonoBehaviour
{

    public static MaterialDefaultsSetter Instance;

    private Dictionary<Material, MaterialSettings> matDict;

    private void Awake()
    {
        if (Instance != null){
            // Later copies return here with no dictionary, so callers must go through Instance.
            return;
        }

        matDict = new Dictionary<Material, MaterialSettings>();
        Instance = this;
    }

    public void AddMaterial(Material material)
    {
        // Skipping duplicates keeps the first recorded values, not later edits.
        if (material == null || matDict.ContainsKey(material))
        {
            return;
        }

        if (!material.HasProperty("_Color") || !material.HasProperty("_DecalCol"))
        {
            return;
        }

        
        var color = material.GetColor("_Color");
        var decalColor = material.GetColor("_DecalCol");
        var texture = material.GetTexture("_DecalTex");
        matDict[material] = new MaterialSettings(material, color, decalColor, texture);
    }

    private void OnApplicationQuit()
    {
        // Only the registered instance restores, so materials are written back once.
        if (Instance != this) return;
        Debug.Log("Resetting Material Defaults");
        foreach (var material in matDict.Values)
        {
            material.Restore();
        }
    }

    /// <summary>
    /// Holds the captured values together with the material they belong to.
    /// </summary>
    public struct MaterialSettings {

        private Color color;
        private Color decalColor;
        private Texture texture;
        private Material material;

        public MaterialSettings(Material material, Color color, Color decalColor, Texture texture)
        {
            this.color = color;
            this.decalColor = decalColor;
            this.texture = texture;
            this.material = material;
        }

        public void Restore()
        {
            material.SetColor("_Color", color);
            material.SetColor("_DecalCol", decalColor);
            material.SetTexture("_DecalTex", texture);
        }
    }
}
