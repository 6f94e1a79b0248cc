/*
 * Counts a player collision with this car as a hit, pushes the car by the collision impulse and
 * stops its movement. If the player leaves the trigger before any hit, the box collider is turned
 * off.
 */
using UnityEngine;

public class DangerousDrivingDetector : MonoBehaviour {

	bool hasHit;
	float lastHit;

	float hitDelay = 0.5f;

    private void OnTriggerEnter(Collider other) {
    }

    private void OnTriggerExit(Collider other) {
        if (!other.CompareTag("Player"))
        {
            return;
        }

        if (!hasHit) {
        	GetComponent<BoxCollider>().enabled = false;
        }
    }

    private void OnCollisionEnter(Collision collision) {
        if (!collision.collider.CompareTag("Player")) {
            return;
        }

        ComboHit();

        GetComponent<Rigidbody>().AddForce(1f * collision.impulse, ForceMode.Impulse);
        GetComponent<NPCLifeCycle>().enableMovement = false;
        hasHit = true;
    }

    void ComboHit() {
        // A repeat contact within half a second of the last counted one adds no tally.
        if (!hasHit || Time.time - lastHit > hitDelay) {
            TallyEvents.Instance.Run(Tally.CarHit, 1);
            lastHit = Time.time;
        }
    }
}
