/*
 * A prop that swaps its intact model for a set of physics parts when the player or an AI car
 * touches its trigger, when an explosion reaches it, or when Destruct is called. Trigger contact
 * reads the settings and, for the player only, shakes the camera and plays a sound. Destruction
 * hides the whole model, shows the parts, disables this object's colliders, schedules removal and
 * throws every part. Settings are looked up per type and cached in a field once destruction
 * starts, which CalcForce relies on.
 */
using System;
using UnityEngine;

public class DestructableB : MonoBehaviour, IDestructable {

	public GameObject wholeObject;
	public GameObject partsObject;
	public DestructableType destructableType;
	bool isDestructed;
	DestructableSettings settings;

	/// <summary>
	/// Seconds between destruction and removal of the whole game object.
	/// </summary>
	float destructionDelay = 3f;

	void Start () {
	}

	void OnTriggerEnter(Collider other) {
		bool byPlayer = other.CompareTag("Player");
		if(byPlayer || other.CompareTag("AICar")) {
			// ProcessDetruction sets this flag, so a later trigger contact does nothing; Destruct
			// and DestructByExplosion called directly do not check it.
			if(!isDestructed) {
				settings = GetSettings();

				if(byPlayer) {
					if(settings.enableCameraShake) {
						CameraFollow.Instance.ShakeCamera(settings.shakeAmplitude, settings.shakeDuration);
					}
					SoundManager.Instance.Play(settings.sound);
				}
				Destruct(byPlayer);
			}
		}
	}

	public float GetSlowDownPersent () {
		return GetSettings().slowDownPersent;
	}

	public float GetDamage () {
		return GetSettings().damageHP;
	}

	/// <summary>
	/// Returns the cached settings if present, otherwise a fresh lookup that is not stored, so
	/// calls made before any hit look the settings up each time.
	/// </summary>
	DestructableSettings GetSettings () {
		if(settings != null) {
			return settings;
		}
		return GlobalSettings.Instance.GetDestructableSettings(destructableType);
	}

	public virtual void DestructByExplosion (Vector3 explosionPosition, float radius) {
		ProcessDetruction(true);

		Vector3 dir = transform.position - explosionPosition;
		Vector3 normDir = dir.normalized;
		// With radius 10 and distance 4 this gives (10 - 2) / 10 = 0.8, at distance 20 it gives 0,
		// and farther away it turns negative, reversing the push.
		float distCoeff = (radius - dir.magnitude / 2f) / radius;
		FlingObjects(partsObject.transform, ForceAway(normDir, distCoeff));
	}

	public virtual void Destruct (bool byPlayer) {
		ProcessDetruction(byPlayer);
		FlingObjects(partsObject.transform, CalcForce);
	}

	private void ProcessDetruction (bool byPlayer) {
		// Settings must be cached here, because CalcForce reads the field directly.
		settings = GetSettings();
		if(byPlayer) {
			TallyEvents.Instance.Run(settings.tally, 1);
		}
		DisableColliders();
		wholeObject.SetActive(false);
		partsObject.SetActive(true);
		// The method is invoked by its name string, so renaming DestroySelf stops the delayed
		// removal without a compile error.
		Invoke("DestroySelf", destructionDelay);
		isDestructed = true;
	}

	private void DisableColliders () {
		Collider[] colliders = GetComponents<Collider>();
		foreach(Collider c in colliders) {
			c.enabled = false;
		}
	}

	public void DestroySelf () {
		Destroy(gameObject);
	}

	/// <summary>
	/// Each direct child of root must have a Rigidbody; calcForce runs twice per child, so the
	/// impulse and the torque get different random vectors.
	/// </summary>
	private void FlingObjects (Transform root, Func<Vector3> calcForce) {
		int len = root.childCount;
		Rigidbody body;
		for(int i = 0; i < len; i++) {
			body = root.GetChild(i).GetComponent<Rigidbody>();

			body.AddForce(calcForce(), ForceMode.Impulse);
			body.AddTorque(calcForce() * 2, ForceMode.Acceleration);
		}
	}

	private Func<Vector3> ForceAway (Vector3 dir, float distCoeff) {
		// Each call draws new values; with distCoeff 0.8 the push is about 40 to 119 along the
		// direction and 32 to 79 upward, since the integer Range excludes its upper bound.
		return () => distCoeff * dir * UnityEngine.Random.Range(50, 150) + distCoeff * Vector3.up * UnityEngine.Random.Range(40, 100);
	}

	/// <summary>
	/// Each axis is drawn on its own between the matching min and max components.
	/// </summary>
	private Vector3 CalcForce () {
		Vector3 minForce = settings.explosionForceMin;
		Vector3 maxForce = settings.explosionForceMax;
		return new Vector3(
			UnityEngine.Random.Range(minForce.x, maxForce.x),
			UnityEngine.Random.Range(
			minForce.y, maxForce.y),
			UnityEngine.Random.Range(
			minForce.z, maxForce.z)
		);
	}
}
