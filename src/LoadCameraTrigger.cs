/*
 * When a collider tagged NextTrigger enters, switches that collider off so it fires only once. It
 * then asks LoadRoadCreator for the next road piece at the collider's position.
 */
using UnityEngine;

public class LoadCameraTrigger : MonoBehaviour
{

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("NextTrigger"))
        {
            other.enabled = false;
            LoadRoadCreator.Instance.CreateNext(other.transform.position);
        }
    }
}
