/*
 * Colour customisation prize. The base class handles rarity and item selection, and Instantiate
 * tints the spawned view with the colour looked up by rarity and index.
 */
using UnityEngine;

public class CItemColor : ContainerCustomisationItem {

    public CItemColor(int rarity, GameObject pref) : base (rarity, pref, ContainerContent.Color, CustomisationType.Color, 2) {
    }



    public override GameObject Instantiate(Transform parent, Vector3 position) {
        GameObject go = base.Instantiate(parent, position);
        Color col = CarCustomManager.Instance.GetCustomColor(rarity, index);
        go.GetComponent<CItemColorSetter>().SetColor(col);

        return go;
    }

}
