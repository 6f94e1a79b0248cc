/*
 * Decal customisation prize. After the base class spawns its view, Instantiate looks up the decal
 * for this rarity and index and passes it to the decal setter on that view.
 */
using UnityEngine;


public class CItemDecal : ContainerCustomisationItem {

    public CItemDecal(int rarity, GameObject pref) : base(rarity, pref, ContainerContent.Decal, CustomisationType.Decal, 1) {
    }

    public override GameObject Instantiate(Transform parent, Vector3 position) {
        GameObject go = base.Instantiate(parent, position);
        CarDecalCustomisation decal =CarCustomManager.Instance.GetCustomDecal(rarity, index);
        go.GetComponent<CItemDecalSetter>().SetDecal(decal);

        return go;
    }
}
