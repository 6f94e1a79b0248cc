/*
 * Destroys any object tagged AICarPlaceholder that enters this object's trigger collider.
 */
using UnityEngine;

public class FakeCarRemover : MonoBehaviour
{
    void OnTriggerEnter(Collider other) {
        if(other.CompareTag("AICarPlaceholder"))
        {
            Debug.Log("Destroing fake car");
            Destroy(other.gameObject);
        }
    }
}
