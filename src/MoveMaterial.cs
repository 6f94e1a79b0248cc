using UnityEngine;

/// <summary>
/// Scrolls the arrow material's texture, so the arrows painted on the road seem to run. The
/// material is handed over by AssetBundleLoader once the main bundle is loaded.
/// </summary>
public class MoveMaterial : MonoBehaviour
{
    public Material material;
    public Vector2 speed;

    void Update()
    {
        if (material != null)
        {
            material.mainTextureOffset += speed * Time.deltaTime;
        }
    }
}
