/*
 * Plays a periodic beep and briefly shows a car UI image while the bomb is armed, and beeps faster
 * as the bomb timer runs down. Init takes references from the car and subscribes to the timer's
 * explode event. OnPlayerStart sets the beeping flag and starts a coroutine that polls every dt
 * seconds. Each poll picks a period from the timer's normalised time left and the car's speed, and
 * adds up elapsed steps. When the period is reached it plays the sound and flashes the image. An
 * explosion clears the flag, so the loop ends and the flash scale is reset.
 */
using UnityEngine;
using System.Collections;

public class BombBeepEffect : MonoBehaviour, ICarInit, IPlayerStart
{
    [Range(0.5f, 1.5f)]
    public float normalPeriod;

    float curTime;
    float curPeriod;

    /// <summary>
    /// dt is both the coroutine wait and the amount added to curTime, so beep timing is counted in
    /// steps of dt rather than in measured frame time.
    /// </summary>
    float dt = 0.025f;

    bool enableBeeping;

    BombTimer bombTimer;
    CarControllerTest carController;

    Transform bombFlashImage;
    Vector3 minFlashScale = new Vector3(0, 0, 1);
    Vector3 maxFlashScale;

    public void Init(GameObject car, PlayerCarInfo carInfo)
    {
        carController = car.GetComponent<CarControllerTest>();
        bombFlashImage = car.GetComponent<CarUI>().bombFlashImage;
        bombTimer = GetComponent<BombTimer>();
        bombTimer.OnExplode += DisableBeeping;

        curPeriod = normalPeriod;

        maxFlashScale = new Vector3(5, 5, 1);
    }

    /// <summary>
    /// Эффект вспышки.
    /// </summary>
    /// <param name="curTime"></param>
    void Flash(float curTime)
    {
        // With curTime 0, t is 0 and the scale becomes minFlashScale (0,0,1), which collapses the
        // image; Vector3.Lerp clamps t above 1 to maxFlashScale.
        float t = curTime / curPeriod;

        
        bombFlashImage.localScale = Vector3.Lerp(minFlashScale, maxFlashScale, t);
    }

    void FlashLed()
    {
        StartCoroutine(FlashIndicator());
    }

    IEnumerator FlashIndicator()
    {
        bombFlashImage.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        bombFlashImage.gameObject.SetActive(false);
    }

    private void DisableBeeping()
    {
        enableBeeping = false;
    }

    public void OnPlayerStart()
    {
        enableBeeping = true;
        StartCoroutine(ContiniousBeep());
    }

    //Частота пикания.
    IEnumerator ContiniousBeep()
    {
        curTime = 0;
        while (enableBeeping)
        { 
            yield return new WaitForSeconds(dt);

            float timeLeft = bombTimer.timeLeftNormalised;            

            // Интервал пикания зависит от скорости.
            if(timeLeft >= 1)
            {
                // The timer holds timeLeftNormalised at 1 while speed is at or above minSpeed, so
                // this is the no-countdown case. Beeping doubles near the limit: with minSpeed 20,
                // a speed of 23 is at most 24, giving normalPeriod / 2.
                curPeriod = carController.CurrentSpeed <= 1.2 * bombTimer.minSpeed ?
                         normalPeriod / 2 : normalPeriod;
            }
            else if(timeLeft > 0.5f)
            {
                // First half of the countdown: with normalPeriod 1, a beep comes every 0.25 s.
                curPeriod = normalPeriod / 4;
            }
            else
            {
                // Last half of the countdown, and also past zero, since the timer takes the
                // absolute value: with normalPeriod 1, a beep comes every 0.125 s.
                curPeriod = normalPeriod / 8;
            }
                        
            curTime += dt;           

            if(curTime >= curPeriod)
            {
                FlashLed();
                SoundManager.Instance.Play(Sounds.bombBeep);
                // Resetting to 0 rather than subtracting the period drops any leftover time. If
                // the period shrinks below curTime, the beep fires on the next step.
                curTime = 0;
            }  
        }

        Flash(0); // Сброс вспышки.
    }
}
