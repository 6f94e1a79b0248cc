/*
 * Reacts only to triggers tagged "Mine". It plays a click, spawns the explosion prefab at once,
 * and after explosionDelay applies upward acceleration at the recorded point and removes 10 health
 * through DamageSystem's property. That path updates the damage state but does not raise onDamage.
 */
using UnityEngine;

public class MineDamage : MonoBehaviour, ICarInit {

	private Rigidbody rb;

	public float explosionDelay;
	public float explosionForce;
	public GameObject explosionPref;

	private Vector3 explosionPosition;

	private Transform carTransform;
	private DamageSystem damageSystem;

	public void Init (GameObject car, PlayerCarInfo carInfo) {
		damageSystem = GetComponent<DamageSystem> ();
		rb = car.GetComponent<Rigidbody> ();

		carTransform = car.transform;

		var collisionDetector = car.GetComponent<CollisionDetector> ();
		collisionDetector.OnTrigger += OnTrigger;
	}

	public void OnTrigger (string tag, float damage, float speed) {
		if (tag != "Mine")
			return;
		Debug.LogFormat("Mine! speed: {0}", speed);
		SoundManager.Instance.Play (Sounds.mineClick);
		// The offset is in world space along -z and does not follow the car's heading.
		var posDelta = new Vector3 (0, 0, -0.5f);
		explosionPosition = carTransform.position + posDelta;
		// The delayed force reads the explosionPosition field when it fires, so a second mine
		// within the delay replaces the point for both explosions.
		Invoke ("MineExplode", explosionDelay);

		Instantiate (explosionPref, explosionPosition, Quaternion.identity);
	}


	void MineExplode () {

		rb.AddForceAtPosition (Vector3.up * explosionForce, explosionPosition, ForceMode.Acceleration);
		SoundManager.Instance.Play (Sounds.explosion);
		damageSystem.health -= 10;

	}
}
