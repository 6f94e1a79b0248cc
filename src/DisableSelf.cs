/*
 * Deactivates its own GameObject 0.4 seconds after Start.
 */
using UnityEngine;

public class DisableSelf : MonoBehaviour
{

    private void Start()
    {
        // Invoke finds the method by its name string, so renaming Disable breaks this call without
        // a compile error.
        Invoke("Disable",0.4f);
    }

    private void Disable()
    {
        gameObject.SetActive(false);
    }
}
