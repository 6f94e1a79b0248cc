/*
 * On start, looks up the material for the chosen billboard type and applies it to both the intact
 * and broken-apart models of the sibling DestructableB.
 */
using UnityEngine;

public class BillboardSelector : MonoBehaviour {

	public BillboardType boardType;
	DestructableB destructable;

	void Start() {
		destructable = GetComponent<DestructableB>();
		Material material = GlobalSettings.Instance.BillBoardMaterial(boardType);
		destructable.partsObject.GetComponent<MaterialSetter>().material = material;
		SetMaterial(destructable.wholeObject, material);
	}

	void SetMaterial(GameObject meshObject, Material material) {
		meshObject.GetComponent<MeshRenderer>().material = material;
	}
}
