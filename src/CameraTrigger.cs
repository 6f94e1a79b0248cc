/*
 * On entering a collider tagged NextTrigger, disables it so it fires once, builds the next world
 * section there and moves the camera offset.
 */
using UnityEngine;

public class CameraTrigger : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("NextTrigger"))
        {
            other.enabled = false;
            WorldCreator.Instance.CreateNext(other.transform.position);
            CameraFollow.Instance.SetCreatorOffset(other.transform.position.x,
                other.transform.position.y);
        }
    }
}
