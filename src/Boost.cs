/*
 * Implements a limited-count nitro boost. CarFiniteBoost builds a BoostUI and a BoostEffect on
 * each player start and forwards its Update, Boost and AddBoost calls to the effect. BoostEffect
 * is a plain class driven by that Update. It advances a manually stepped iterator while boosting,
 * refills a 0-to-1 recharge value, and pushes its state to BoostUI. BoostUI writes the button,
 * fill, count text or fire particles only when a value has changed. A boost kicks the velocity,
 * raises cruise speed to max for the set duration, then eases back over one second to the cruise
 * speed captured at construction.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BoostEffect
{
    private int count;
    private BoostUI ui;
    private CarControllerTest controller;
    private float duration;
    private bool isBoosting;
    private bool isEnabled;
    private Transform transform;
    private Rigidbody rb;
    private IEnumerator boostIterator;
    /// <summary>
    /// Captured once in the constructor and restored at the end of every boost.
    /// </summary>
    private float cruiseSpeed;
    private float recharge;
    private float rechargeDuration;
    private int maxCount;
    private float waitTime;
    private float impulse = 300;

    public BoostEffect(int initialCount, int maxCount, float boostDuration, float cooldownDiff, BoostUI boostUI, CarControllerTest carController, Rigidbody carRb, Transform carTransform)
    {
        count = initialCount;
        ui = boostUI;
        controller = carController;
        transform = carTransform;
        rb = carRb;
        duration = boostDuration;
        isBoosting = false;
        isEnabled = true;
        if (controller != null)
            cruiseSpeed = controller.m_CruiseSpeed;
        recharge = 1;
        // Covers the 0.4 s kick, the hold and the 1 s ease-back, plus cooldownDiff. With duration
        // 2 and cooldownDiff 0.6 this gives 4 s, so after Start sets recharge to 0 the next boost
        // is ready about 4 s later.
        rechargeDuration = boostDuration + 0.4f + 1 + cooldownDiff;
        this.maxCount = maxCount;
    }

    public bool canBoost()
    {
        // All three must hold. Because Start zeroes recharge, a second boost waits for a full
        // recharge even when count is still above zero.
        return count > 0 && isEnabled && recharge >= 1;
    }

    public bool isMaxBoost()
    {
        // initialCount is not clamped, so a count that starts above maxCount also reports as full.
        return count >= maxCount;
    }

    public void Enable()
    {
        isEnabled = true;
    }

    public void Disable()
    {
        isEnabled = false;
        // Clearing isBoosting means Update stops advancing the boost iterator.
        isBoosting = false;
    }

    public void Start()
    {
        isBoosting = true;
        // Start does not check canBoost itself; callers check first, as CarFiniteBoost.Boost does.
        count--;
        recharge = 0;
        waitTime = 0;
        // A fresh iterator is made each time, and its first MoveNext, which applies the speed
        // kick, happens on the next Update.
        boostIterator = BoostIterator();
    }

    public void AddBoost()
    {
        count += 1;
    }

    private bool Wait()
    {
        // The loop body returns on its first pass, so this acts as an if. Each call takes one
        // frame off waitTime and reports whether waiting continues, and the iterator yields once
        // per such call.
        while (waitTime > 0)
        {
            waitTime -= Time.deltaTime;
            return true;
        }

        return false;
    }

    private IEnumerator BoostIterator()
    {
        controller.m_CruiseSpeed = controller.m_MaxSpeed * 0.9f; // In case if initial crusieSpeed is equal to maxSpeed.
        // The speed is divided by 3.6 to convert it, as km/h, into velocity per second. With
        // m_MaxSpeed 180: 180 × 0.8 / 3.6 = 40 along the car's forward axis.
        rb.velocity = transform.forward * controller.m_MaxSpeed * 0.8f / 3.6f; // Instiant acceleration.
        waitTime = 0.4f; // Wait when instant acceleration will complete.

        while (Wait()) { yield return null; }

        SoundManager.Instance.EngineSoundEnableSet(true);
        controller.m_CruiseSpeed = controller.m_MaxSpeed;
        waitTime = duration;
        while (Wait()) { yield return null; }

        var t = 0f;
        var tmax = 1f;

        // t grows by deltaTime until it reaches 1, so the ease from max back to the saved cruise
        // speed takes about one second.
        while(t < tmax)
        {
            t += Time.deltaTime;
            controller.m_CruiseSpeed = Mathf.Lerp(controller.m_MaxSpeed, cruiseSpeed, t);
            yield return null;
        }

        // The last Lerp step may stop short of t = 1, so the exact value is set here.
        controller.m_CruiseSpeed = cruiseSpeed;
        isBoosting = false;
        SoundManager.Instance.EngineSoundEnableSet(false);
    }

    private void Recharge()
    {
        if(recharge < 1)
            recharge += Time.deltaTime / rechargeDuration;
    }

    public void Update()
    {
        if (isBoosting)
            boostIterator.MoveNext();
        Recharge();
        ui.Update(canBoost(), isBoosting, recharge, count);      
    }
}

public class BoostUI
{
    private Button button;
    private Image buttonImage;
    private TextMeshProUGUI boostCountText;
    private ParticleSystem fire;

    private bool isBoosting;
    private bool isEnabled = true;
    /// <summary>
    /// Starting at -1 differs from any value BoostEffect sends, so the first Update always writes
    /// the fill and the count text.
    /// </summary>
    private float recharge = -1;
    private int count = -1;

    public BoostUI(Button boostButton, Image boostButtonImage, TextMeshProUGUI boostCountText, ParticleSystem fireEffect)
    {
        button = boostButton;
        buttonImage = boostButtonImage;
        this.boostCountText = boostCountText;
        fire = fireEffect;
    }

    public void Update(bool isEnabled, bool isBoosting, float recharge, int count)
    {
        UpdateEnable(isEnabled);
        UpdateRecharge(recharge);
        UpdateCount(count);
        UpdateEffects(isBoosting);
    }

    private void UpdateEffects(bool isBoosting)
    {
        if (this.isBoosting == isBoosting)
            return;

        this.isBoosting = isBoosting;

        if (isBoosting)
            fire.Play();
        else
            fire.Stop();
    }

    private void UpdateEnable(bool isEnabled)
    {
        if (this.isEnabled == isEnabled)
            return;

        this.isEnabled = isEnabled;
        button.interactable = isEnabled;
    }

    private void UpdateRecharge(float recharge)
    {
        // This is an exact float comparison. Once recharge stops rising at or above 1, the fill is
        // no longer written.
        if (this.recharge == recharge)
            return;

        this.recharge = recharge;
        buttonImage.fillAmount = recharge;
    }

    private void UpdateCount(int count)
    {
        if (this.count == count)
            return;

        this.count = count;
        // A count of zero shows empty text instead of "0".
        string countText = count > 0 ? count.ToString() : string.Empty;
        boostCountText.text = countText;
    }

}

public class CarFiniteBoost : MonoBehaviour, ICarInit, IPlayerStart
{
    public Button boostButton;
    public Image boostButtonImage;
    public TextMeshProUGUI boostCountText;
    public float duration;
    public float cooldownDiff;

    private int baseCount;
    private BoostEffect boost;
    private CarControllerTest carController;
    private GameObject car;
    /// <summary>
    /// AddBoost refuses once the count reaches this value.
    /// </summary>
    private int maxBoostCount = 5;

    public void Init(GameObject car, PlayerCarInfo carInfo)
    {
        this.car = car;
        carController = car.GetComponent<CarControllerTest>();
        BombTimer bombTimer = GetComponent<BombTimer>();
        bombTimer.OnExplode += DisableBoost;

        // Count buy skill.
        baseCount = carInfo.carSkills[CarSkillType.Nitro].Value;
    }

    public void OnPlayerStart()
    {
        CarUI carUI = car.GetComponent<CarUI>();
        BoostUI ui = new BoostUI(boostButton, boostButtonImage, boostCountText, carUI.boostPart);

        // A new BoostEffect on each start resets the count to baseCount and recharge to full.
        boost = new BoostEffect(baseCount, maxBoostCount, this.duration, this.cooldownDiff, ui, carController, car.GetComponent<Rigidbody>(), car.transform);
        enabled = true;
    }

    public void DisableBoost()
    {
        boost.Disable();
    }

    public void EnableBoost()
    {
        boost.Enable();
    }

    public void Boost()
    {
        if (boost.canBoost())
        {
            boost.Start();
            SoundManager.Instance.Play(Sounds.useNitros);
        }
            
    }

    public bool AddBoost()
    {
        if (boost.isMaxBoost())
            return false;

        boost.AddBoost();
        return true;
    }

    private void Update()
    {
       // Relies on OnPlayerStart having created boost; that method also sets enabled.
       boost.Update();
    }
}
