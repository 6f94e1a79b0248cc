/*
 * Checks every frame for an Escape key press, which Unity also reports for the Android back
 * button, and asks MenuManager to go back.
 */
using UnityEngine;

public class BackKeyPress : MonoBehaviour {
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MenuManager.Instance.GoBack();
        }
    }
}
