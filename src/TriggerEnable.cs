/*
 * When the player enters, switches one object on and, if set, another off. The trigger is disabled
 * first so it only works once.
 */
using UnityEngine;

public class TriggerEnable : MonoBehaviour
{
    public GameObject objectToEnable;
    public GameObject objectToDisable;
    private void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;
        // Assumes the trigger is a BoxCollider on the same object; disabling it keeps later
        // entries from firing again.
        GetComponent<BoxCollider>().enabled = false;
        objectToEnable.SetActive(true);
        if(objectToDisable != null)
            objectToDisable.SetActive(false);
    }

}
