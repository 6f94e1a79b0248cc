/*
 * Filters physics contacts on the car and reports them through two callbacks, which must be
 * assigned before any contact. Ground, pickup and no-collision tags are ignored. Hitting the front
 * of an AI car freezes Z rotation for one second. Other collisions play a sound and pass the
 * impulse magnitude on. Triggers from destructables slow the car and report scaled damage, and
 * mines are hidden and reported with 25 damage.
 */
using UnityEngine;
using System;

public class CollisionDetector : MonoBehaviour
{
    public Action<float> OnCollistion;
    public Action<string, float, float> OnTrigger;

    internal float slowDownCoeff;
    internal float damageCoeff;

    private Rigidbody rb;
    private float angularDrag;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        // Cached so that ReturnAngularDrag can restore it after a fall trigger.
        angularDrag = rb.angularDrag;
    }

    public void OnCollisionEnter(Collision collision)
    {
        var col = collision.collider;
        if (col.CompareTag ("NoCollision") || col.CompareTag ("Road") || col.CompareTag ("Grass")
		    || col.CompareTag ("PickUp"))
        {
            return;
        }

        if (col.CompareTag("AICarForward"))
        {
            // Replaces all constraints rather than adding one. RemoveConstraints then clears every
            // constraint after one second.
            rb.constraints = RigidbodyConstraints.FreezeRotationZ;
            Invoke("RemoveConstraints", 1f);
            return;
        }

        SoundManager.Instance.Play(Sounds.carCollision);

        OnCollistion.Invoke(collision.impulse.magnitude);
    }

    private void ReturnAngularDrag()
    {
        rb.angularDrag = angularDrag;
    }

    private void RemoveConstraints()
    {
        rb.constraints = RigidbodyConstraints.None;
    }

	public void OnTriggerEnter(Collider other) {
		if (other.CompareTag ("AICar")) {
			return;
		}

        if (other.CompareTag ("FreezeRotrationFall"))
        {
            rb.angularDrag = 0.8f;
            Invoke("ReturnAngularDrag", 0.9f);
            return;
        }

		IDestructable destructable = other.GetComponent<IDestructable> ();

		if (destructable != null) {
            float slowDown = destructable.GetSlowDownPersent();
            float damage = destructable.GetDamage() * damageCoeff;

    		// Slows the car by the scaled fraction: 0.4 with a coefficient of 0.5 keeps 80% of the
    		// velocity.
    		rb.velocity = (1 - slowDown * slowDownCoeff) * rb.velocity;
			OnTrigger.Invoke(other.tag, damage, rb.velocity.magnitude);
        }
		else if (other.CompareTag ("Mine")) {
			other.gameObject.SetActive (false);
			OnTrigger.Invoke(other.tag, 25f, rb.velocity.magnitude);
			Debug.LogFormat("OnTriggerEnter: {0}, tag: {1}", other.name, other.tag);
		}
	}
}
