/*
 * Shows ImageA and hides ImageB when enabled is true, and the reverse when it is false.
 */
using UnityEngine;

public class ChangeImage : MonoBehaviour
{
    public GameObject ImageA;
    public GameObject ImageB;
    
    public void Change(bool enabled)
    {
        ImageA.SetActive(enabled);
        ImageB.SetActive(!enabled);
    }

}
