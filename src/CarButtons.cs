/*
 * Tracks pointer-down and pointer-up on two cruise speed buttons as two press flags. Pressing one
 * button clears the other's flag, so at most one flag is set at a time.
 */
using UnityEngine;

public class CarButtons : MonoBehaviour
{
    public float cruiseSpeedDelta;
    private bool isIncPressed;
    private bool isDecPressed;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void IncCruiseSpeedUp()
    {
        Debug.Log("Inc - pointer Up");
        // Releasing clears only this button's flag; the other flag was already cleared when this
        // button was pressed.
        isIncPressed = false;
        Debug.LogFormat("isIncPressed: {0}, isDecPressed: {1}", isIncPressed, isDecPressed);
    }
    public void IncCruiseSpeedDown()
    {
        Debug.Log("Inc - pointer Down");
        isIncPressed = true;
        isDecPressed = false;
        Debug.LogFormat("isIncPressed: {0}, isDecPressed: {1}", isIncPressed, isDecPressed);
    }

    public void DecCruiseSpeedUp()
    {
        Debug.Log("Dec - pointer Up");
        isDecPressed = false;
        Debug.LogFormat("isIncPressed: {0}, isDecPressed: {1}", isIncPressed, isDecPressed);
    }
    public void DecCruiseSpeedDown()
    {
        Debug.Log("Dec - pointer Down");
        isDecPressed = true;
        isIncPressed = false;
        Debug.LogFormat("isIncPressed: {0}, isDecPressed: {1}", isIncPressed, isDecPressed);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
