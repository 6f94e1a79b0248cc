/*
 * Holds the comic screen's audio source, clips, skip button and ComicController. ReadSoundSettings
 * sets the volume from storage, HideSkipButton hides the skip button, and DisableComic hides the
 * comic through the controller.
 */
using UnityEngine;

public class ComicsSound : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip buttonSound;
    public AudioClip bubbleSound;
    public AudioClip switchSound;
    public AudioClip crowdSound;
    public AudioClip carExplode;
    public GameObject skipButton;
    public ComicController comicController;

    void Start()
    {
    }

    void ReadSoundSettings()
    {
        // The stored setting is a percentage with a default of 40. The float division turns 40
        // into 0.4, which fits the 0 to 1 volume range.
        float soundSetting = (float)Storage.Get(KeysInt.SoundVol, 40) / 100;
        audioSource.volume = (soundSetting);
    }

    void HideSkipButton()
    {
        skipButton.SetActive(false);
    }

    void DisableComic()
    {
        comicController.HideComic();
    }

    public void PlayButtonSound()
    {
    }

    public void PlayBubbleSound()
    {
    }

    public void PlaySwitchSound()
    {
    }

    public void PlayCarExplode()
    {
    }

    public void PlayCrowdSound()
    {
    }
}
