/*
 * On a player collision, counts a hit unless it repeats within 0.5 s, knocks the car away and
 * upward, and stops its movement. An attached special event reacts only to counted hits. Init
 * clears the hit flag when the car is reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HitManager : MonoBehaviour {

	bool wasHit;
	float lastHit;

	float hitDelay = 0.5f;

	Rigidbody rb;

	ISpecialNPCEvent moneyVan;

	void Awake() {
		rb = GetComponent<Rigidbody>();
		moneyVan = GetComponent<ISpecialNPCEvent>();
	}

	public void Init() {
		wasHit = false;
	}

	void OnCollisionEnter(Collision collision) {
		if (!collision.collider.CompareTag("Player")) {
			return;
		}

		bool comboHit = ComboHit();

		Vector3 dir = collision.impulse.normalized;
		// Flipping the direction keeps the push pointing along +z, whichever side the contact came
		// from.
		if (dir.z < 0)
		    dir = - dir;

		// An impulse of magnitude 10 is raised to 50, and anything above 20000 is capped.
		float forceMag = Mathf.Clamp(collision.impulse.magnitude, 50, 20000);
		rb.AddForce(dir * forceMag + Vector3.up * 500 , ForceMode.Impulse);
		GetComponent<NPCLifeCycle>().enableMovement = false;
        wasHit = true;

		if (moneyVan != null) {
			if (comboHit) {
			moneyVan.OnHit();
			}
		}
	}

    IEnumerator TempDisableRotation() {
        rb.constraints = RigidbodyConstraints.FreezeRotationX;
        yield return new WaitForSeconds(0.2f);
        rb.constraints = RigidbodyConstraints.None;
    }

    bool ComboHit() {
        if (!wasHit || Time.time - lastHit > hitDelay)
        {
            TallyEvents.Instance.Run(Tally.CarHit, 1);
            lastHit = Time.time;
            return true;
        }
        return false;
    }
}
