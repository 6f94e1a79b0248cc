/*
 * Tracks the car's health, turns collision and trigger hits into damage, and maps the remaining
 * health fraction to one of five damage states that drive the health bar colours, the model swap,
 * the smoke and the engine-off state. Init looks up the car components, subscribes to
 * CollisionDetector and BombTimer events, then sets the starting health. Every write to the health
 * property, including writes from other components, runs SetState and then UpdateIndicators. Init
 * must run before any damage arrives, because the state logic uses the cached components and
 * startHealth.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DamageSystem : MonoBehaviour, ICarInit {

	public Text healthText;
	public TextMeshProUGUI healthTextMP;

	public Image carHealthLeft;
	public Image carHealth;

	[Range(0, 2000)]
	public float minInpulse;
	[Range(1000, 10000)]
	public float normInpulse;

	[Range(0, 5)]
	public float minSpeed;
	[Range(1, 20)]
	public float normSpeed;

	public float healthPickUp;

	//No damage - 0
	//Minor damage - 1
	//Severe damage - 2
	//Nearly broken - 3
	//Destroyed - 4
	public Color[] damageColors;

	/// <summary>
	/// SetState picks the first index whose fraction times startHealth is below the current health,
	/// so the index matches the damage state order listed above. With startHealth 100 and health
	/// 50, the checks are 50&gt;85 no, 50&gt;60 no, 50&gt;30 yes, giving index 2 (Severe). The -100
	/// entry ensures that health clamped at 0 still stops at index 4.
	/// </summary>
	private float[] healthTiers = { 0.85f, 0.6f, 0.3f, 0.01f, -100f };

	public Gradient normalSmoke;
	public Gradient heavySmoke;

	private int curState = 0;

	private CarModelSwitcher modelSwithcer;
	private CarControllerTest carController;
	private CarFiniteBoost carBoost;

	/// <summary>
	/// Receives the damage passed to DamageHealth. Direct writes to health, such as AddHealth or a
	/// mine's subtraction, do not raise it.
	/// </summary>
	internal Action<float> onDamage;

	private float _health = 0;

	private float startHealth;

	private float fullTorque;

	private bool fromDestroyedState = false;

	public float health {
		get {
			return _health;
		}
		set {
			_health = value;
			SetState ();
			UpdateIndicators ();
		}
	}

	public void Init (GameObject car, PlayerCarInfo carInfo) {


		carBoost = GetComponent<CarFiniteBoost> ();
		modelSwithcer = car.GetComponent<CarModelSwitcher> ();
		carController = car.GetComponent<CarControllerTest> ();

		var carCollision = car.GetComponent<CollisionDetector> ();
		carCollision.OnCollistion += OnCarCollision;
		carCollision.OnTrigger += OnTrigger;
		carCollision.slowDownCoeff = carInfo.slowDownCoeff;
		carCollision.damageCoeff = carInfo.damageCoeff;

		var bombTimer = GetComponent<BombTimer> ();
		bombTimer.OnExplode += DisableSmoke;

		health = carInfo.carSkills [CarSkillType.Health].Value;
		startHealth = health;
		// Resetting to 0 means later tier changes are measured from the No damage state.
		curState = 0;


	}

	/// <summary>
	/// Returns false and changes nothing when health is already at or above the starting value.
	/// Otherwise it adds healthPickUp capped at startHealth, so 95 plus a pickup of 20 with a start
	/// of 100 gives 100.
	/// </summary>
	public bool AddHealth () {
		if (health >= startHealth)
			return false;

		health = Mathf.Clamp (health + healthPickUp, 0, startHealth);
		return true;
	}

	public void OnCarCollision (float impulse) {

		if (impulse < minInpulse)
			return;
		// Damage grows linearly with impulse, so an impulse equal to normInpulse deals 10 damage.
		// An impulse of 3000 with normInpulse 6000 deals 5.
		var damage = 10f * impulse / normInpulse;
		DamageHealth (damage);

	}

	public void OnTrigger (string tag, float damage, float speed) {

		// Mine hits are skipped here because MineDamage applies its own delayed damage for them.
		if (tag == "Mine")
			return;

		DamageHealth (damage);
	}

	void DamageHealth (float damage) {

		// The clamp keeps health at 0 or above. The upper cap of 1000 is fixed and does not depend
		// on startHealth.
		health = Mathf.Clamp (health - damage, 0, 1000);
		if (onDamage != null)
			onDamage (damage);


	}


	void SetState () {
		int i = 0;
		for (; i < healthTiers.Length; i++) {
			if (_health > healthTiers [i] * startHealth) {
				break;
			}
		}

		// Effects run only when the tier index changes, so repeated hits inside one tier do not
		// replay sounds or model swaps.
		if (i != curState) {
			curState = i;
			UpdateState ((DamageState)curState);
		}
	}

	void UpdateState (DamageState state) {
		Debug.Log ("Setting damage state: " + state.ToString ());
		// Torque and boost come back whenever health climbs out of Destroyed, e.g. after a pickup.
		if (fromDestroyedState && state != DamageState.Destroyed)
			RevertDestroyedState ();
		// Colours are indexed by the enum value, so damageColors needs at least five entries in
		// the same order as the states.
		switch (state) {

		case DamageState.No:
			carHealthLeft.color = damageColors [((int)state)];
			carHealth.color = damageColors [((int)state)];
			modelSwithcer.SwithForNoCollision ();
			break;
		case DamageState.Minor:
			carHealthLeft.color = damageColors [((int)state)];
			carHealth.color = damageColors [((int)state)];
			modelSwithcer.SwithForForwardCollision ();
			modelSwithcer.DisableSmoke ();
			break;
		case  DamageState.Severe:
			carHealthLeft.color = damageColors [((int)state)];
			carHealth.color = damageColors [((int)state)];
			modelSwithcer.SetSmokeColor (normalSmoke);
			modelSwithcer.EnableSmoke ();
			break;
		case DamageState.Broken:
			carHealthLeft.color = damageColors [((int)state)];
			carHealth.color = damageColors [((int)state)];
			modelSwithcer.SetSmokeColor (heavySmoke);
			break;
		case DamageState.Destroyed:
			carHealthLeft.color = damageColors [((int)state)];
			carHealth.color = damageColors [((int)state)];
			DestroyedState ();
			break;
		}
	}

	void RevertDestroyedState () {
		carController.m_FullTorqueOverAllWheels = fullTorque;
		carBoost.EnableBoost ();
		fromDestroyedState = false;
	}

	void DestroyedState () {
		SoundManager.Instance.Play (Sounds.engineBreak);
		// The current torque is saved before it is zeroed, so RevertDestroyedState can restore it
		// once health leaves Destroyed.
		fullTorque = carController.m_FullTorqueOverAllWheels;
		carController.m_FullTorqueOverAllWheels = 0;
		carBoost.DisableBoost ();
		fromDestroyedState = true;
	}

	void DisableSmoke () {
		modelSwithcer.DisableSmoke ();
	}


	void UpdateIndicators () {
		healthTextMP.text = health.ToString ("0");
		// The fill is the fraction of starting health, so 30 of 120 gives 0.25.
		carHealth.fillAmount = health / startHealth;
	}
}
