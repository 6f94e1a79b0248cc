/*
 * Tags an object with the pickup type it grants.
 */
using UnityEngine;

public class PickUpObject : MonoBehaviour {

	public PickUpType pickUp;

	public void Set (PickUpType pType) {
		pickUp = pType;
	}
}
