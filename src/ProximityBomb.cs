/*
 * Spawns an explosion at its own position when any collider enters its trigger, then deactivates
 * itself so it fires only once.
 */
using UnityEngine;

public class ProximityBomb : MonoBehaviour
{
    public GameObject explosionPrefab;

    void OnTriggerEnter(Collider other){
        Instantiate(explosionPrefab,transform.position,Quaternion.identity);
        gameObject.SetActive(false);
    }

}
