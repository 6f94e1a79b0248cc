/*
 * Freezes time while the pause and how-to-play popups are open. On show it stores the current time
 * scale and sets it to zero. On hide it restores the stored value.
 */
using UnityEngine;


public class HUDPopups : MonoBehaviour
{
    private float timeScale = 1f;
	
    // Start is called before the first frame update
    void Start()
    {
        MenuManager.Instance.menuNavigator.AddOnShowEvent(GameMenu.PausePopUp,Pause);
        MenuManager.Instance.menuNavigator.AddOnHideEvent(GameMenu.PausePopUp,UnPause);
        MenuManager.Instance.menuNavigator.AddOnShowEvent(GameMenu.HowToPlayPopUp,Pause);
        MenuManager.Instance.menuNavigator.AddOnHideEvent(GameMenu.HowToPlayPopUp,UnPause);
    }

    void UnPause()
    {
        // A stored value of 0.1 or less resumes at 1. Example: if the second popup opens while the
        // first has time at 0, it stores 0, and closing it resumes at normal speed.
        Time.timeScale = timeScale > 0.1f ? timeScale : 1f;
    }

    void Pause()
    {
        timeScale = Time.timeScale;
        Time.timeScale = 0f;
    }
}
