/*
 * When a collider tagged "Player" enters this object's trigger, the whole model is hidden and its
 * parts version is shown instead.
 */
using UnityEngine;

public class Destructable : MonoBehaviour {

    public GameObject wholeObject;
    public GameObject partsObject;

    // Use this for initialization
    void Start () {
		
	}
	
    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            wholeObject.SetActive(false);
            partsObject.SetActive(true);
        }
    }
}
