using UnityEngine;
using System;

public class BombTimer : MonoBehaviour, ICarInit, IPlayerStart
{
    public float minSpeed;
    public float instaDeathSpeed;

    private float explosionDelay;

    /// <summary>
    /// Time in seconds to explosion. may be negative.
    /// </summary>
    [HideInInspector]
    public float timeLeft;

    /// <summary>
    /// from 1 to 0 while counting to zero and also constant positive for bombs that cannot be deactivated.
    /// </summary>
    [HideInInspector]
    public float timeLeftNormalised;

    public Action OnExplode;
    public Action OnStartCountdown;
    public Action OnStopCountdown;


    float timeElapsed;
    bool countDownIsOn;
    bool deathCountDown;
    bool haveExploded;

    CarControllerTest carController;

    public void Init(GameObject car, PlayerCarInfo carInfo)
    {
        carController = car.GetComponent<CarControllerTest>();

        // The countdown length comes from the BombTimer skill factor.
        explosionDelay = SkillManager.Instance.GetSkill(SkillType.BombTimer).Coeff;
    }

    public void OnPlayerStart()
    {
        timeElapsed = 0;
        enabled = true;
        countDownIsOn = false;
        deathCountDown = false;
        haveExploded = false;
    }

    private void Update()
    {
        // The countdown runs only while speed is below minSpeed; going faster resets it.
        if (carController.CurrentSpeed < minSpeed)
        {
            if (!countDownIsOn)
            {
                countDownIsOn = true;
                OnStartCountdown();
            }
            // On the first drop below instaDeathSpeed, elapsed jumps to 80% of the delay, so only
            // 20% remains; deathCountDown is cleared only by the next player start.
            if (carController.CurrentSpeed < instaDeathSpeed && !deathCountDown)
            {
                deathCountDown = true;
                timeElapsed = explosionDelay * 0.8f; // задержка мгновенной смерти  
            }



            timeElapsed += Time.deltaTime;
            timeLeft = explosionDelay - timeElapsed;
            // Abs keeps the value positive if timeLeft goes below zero after the delay is passed.
            timeLeftNormalised = Mathf.Abs(timeLeft) / explosionDelay;

            if (timeElapsed >= explosionDelay)
            {
                Explode();
            }
        }
        else
        {
            if (countDownIsOn)
            {
                countDownIsOn = false;
                OnStopCountdown();
            }

            timeLeftNormalised = 1;
            timeElapsed = 0;
        }
    }

    public void Explode()
    {
        // The enabled check makes sure OnExplode fires only once.
        if (!enabled) return;
        Debug.Log("Explode fun in BombTimer");
        enabled = false;
        OnExplode();
    }

    private void OnDestroy()
    {
        // Subscribers are dropped so they are not kept alive after this object is destroyed.
        OnExplode = OnStartCountdown = OnStopCountdown = null;
    }
}
