/*
 * Runs a loading screen. After a one-second wait it starts loading build scene 1 in the background
 * with activation held back, and keeps the screen awake meanwhile. Progress fills progressImage
 * with a smoothed value from EnhancedProgress until loading reaches 0.9. It then waits for the
 * comic and the consent status, sets the bar to 0.97 and lets the scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GotoNextScene : MonoBehaviour
{

    public Image progressImage;

    float fakeTime = 0f;

    public ComicController comicController;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Load();
    }

    void Load()
    {
        AsyncOperation loading = SceneManager.LoadSceneAsync(1, LoadSceneMode.Single);
        // While activation is held, Unity reports progress only up to 0.9, which is why Progress
        // waits for 0.9 and not for 1.
        loading.allowSceneActivation = false;
        StartCoroutine(Progress(loading));
    }

    float lastUpdate = 0;
    float lastProgress = 0;
    int additive = 1;

    float fakeSpeed = .0175f;

    float fakeProgressAdd = 0;

    float privProgress = 0;

    IEnumerator Progress(AsyncOperation load)
    {
        float interval = .25f;
        WaitForSeconds wait = new WaitForSeconds(interval);
        lastUpdate = Time.time;

        while (load.progress < .9f)
        {
            progressImage.fillAmount = EnhancedProgress(load.progress);
            yield return wait;
        }

        // Activation waits while a comic is showing or the consent status is pending, checked
        // every 0.25 s.
        while (comicController.IsShowingComic() || GDPRMenu.waitingForStatus)
        {
            yield return wait;
        }

        progressImage.fillAmount = .97f;

        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        load.allowSceneActivation = true;
    }

    private float EnhancedProgress(float realProgress)
    {
        float deltaTime = Time.time - lastUpdate;
        // Real progress per second since the last accepted update.
        float curSpeed = (realProgress - lastProgress) / deltaTime;
        float deltaProgress;

        if (curSpeed > fakeSpeed)
        {
            deltaProgress = (realProgress - lastProgress);
            // Real gains eat into the fake bonus: a bonus of 0.035 with a real gain of 0.1 drops
            // to 0 instead of going negative.
            fakeProgressAdd = Mathf.Max(0, fakeProgressAdd - deltaProgress);
            lastProgress = realProgress;
            lastUpdate = Time.time;
            additive = 1;
        }

        // Each further second without fast real progress adds fakeSpeed once: after 1 s, 2 s and 3
        // s the bonus is 0.0175, 0.035 and 0.0525.
        if (deltaTime > 1f * additive)
        {
            fakeProgressAdd += fakeSpeed;
            additive++;
        }

        float enhanced = Mathf.Min(realProgress + fakeProgressAdd, .99f);

        // The returned value only ever grows, so the bar never moves backwards even when the bonus
        // shrinks.
        privProgress = Mathf.Max(privProgress, enhanced);
        
        return privProgress;
    }
}
