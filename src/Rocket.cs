/*
 * A projectile that moves forward at a fixed speed and destroys itself once its lifetime runs out.
 * On its first trigger contact with something not tagged to be ignored, it explodes. AI cars are
 * blown up through their NPCExplosion, which supplies the explosion position and tells whether the
 * blast is gasoline or smokeless. Any other collider with an IDestructable is destroyed as if by
 * the player. The rocket then applies a regular or gasoline physics push, plays the sound, places
 * the matching pooled effect and destroys itself.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {

	public float speed;
	public float lifeTime;
	private bool alreadyExploded;
	private bool isSmokeless;
	float timeElapsed;
	bool isGasolineExplosion;

	private void Awake () {
		timeElapsed = 0;
	}

	void Update () {
		transform.Translate(speed * Time.deltaTime * Vector3.forward);
		timeElapsed += Time.deltaTime;
		if(timeElapsed >= lifeTime) {
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter(Collider other) {
		// alreadyExploded blocks further contacts in the same frame, because Destroy takes effect
		// only at the end of the frame.
		if(other.CompareTag("Player") || other.CompareTag("FreezeRotrationFall") || other.CompareTag("NextTrigger") || other.CompareTag("PickUp") || other.CompareTag("Rocket") || alreadyExploded) {
			return;
		}
		alreadyExploded = true;

		Vector3 explosionPosition = transform.position;
		isGasolineExplosion = false;
		if(other.CompareTag("AICar") || other.CompareTag("AICarForward")) {
			NPCExplosion.ExplosionData explosionData = ExplodeNPC(other);
			explosionPosition = explosionData.explosionPosition;
			isGasolineExplosion = explosionData.gasolineTruck;
			isSmokeless = explosionData.smokeless;
		} else {
			ExplodeDestructableB(other);
		}

		if(!isGasolineExplosion) {
			ExplosivePush();
			ExplodeSelf(explosionPosition);
		} else {
			GasolineExplosion();
			ExplodeSelf(explosionPosition);
		}
	}

	void ExplosivePush() {
		ExplosionSettings settings = GlobalSettings.Instance.explosionSettings;
		GetComponent<ExplosionPhysics>().Explode(transform.position, RocketFire.curRadius, settings.force, settings.upForce);
	}

	void GasolineExplosion () {
		ExplosionSettings settings = GlobalSettings.Instance.gasolineExplosionSettings;
		GetComponent<ExplosionPhysics>().GasolineExplosion(transform.position, settings);
	}

	void ExplodeSelf(Vector3 explosionPosition) {
		SoundManager.Instance.Play(Sounds.explosion);
		// Smokeless takes precedence over gasoline when choosing the effect.
		if(isSmokeless) {
			ExplosionPool.Pool.PlaceExplosion(ExplosionType.Smokeless, explosionPosition, true);
		} else if(isGasolineExplosion) {
			ExplosionPool.Pool.PlaceExplosion(ExplosionType.Gasoline, explosionPosition, true);
		} else {
			ExplosionPool.Pool.PlaceExplosion(ExplosionType.Regular, explosionPosition, true);
		}

		Destroy(gameObject);
	}

	static void ExplodeDestructableB (Collider other) {
		IDestructable destr = other.GetComponent<IDestructable>();
		if(destr != null) {
			// Passing true counts the destruction as the player's, which fires the prop's tally
			// event.
			destr.Destruct(true);
		}
	}

	NPCExplosion.ExplosionData ExplodeNPC (Collider other) {
		// The hit collider must have an attached Rigidbody carrying NPCExplosion.
		return other.attachedRigidbody.GetComponent<NPCExplosion>().ExplodeNPC(false);
	}
}
