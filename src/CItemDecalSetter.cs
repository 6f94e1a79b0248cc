/*
 * Tints and textures an item's material from a decal, inheriting the duplicate display.
 */
using UnityEngine;

public class CItemDecalSetter : CItemDublicate
{
    public MeshRenderer meshRenderer;

    public void SetDecal(CarDecalCustomisation decal)
    {
        meshRenderer.material.SetColor("_DecalCol", decal.decalColor);
        meshRenderer.material.SetTexture("_DecalTex", decal.decal);
    }
}
