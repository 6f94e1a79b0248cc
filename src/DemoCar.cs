using System.Collections;
using UnityEngine;

/// <summary>
/// The car of the BuyRandom demonstration: drives out of its crate along the curves, as the player's
/// car drives in at the start of a run, and blows up once the next crate lands on it.
/// </summary>
public class DemoCar : MonoBehaviour
{
    float speed;
    AnimationCurve accelCurve;
    AnimationCurve directionPath;
    GameObject explosion;

    bool contactExplosion;

    public void Init(float speed, AnimationCurve accelCurve, AnimationCurve directionPath, GameObject explosion)
    {
        this.speed = speed;
        this.accelCurve = accelCurve;
        this.directionPath = directionPath;
        this.explosion = explosion;
    }

    /// <summary>
    /// Lasts until the last key time of the direction curve, scaled by speed; the heading is the
    /// curve's angle from the car's starting heading.
    /// </summary>
    public IEnumerator Move()
    {
        Quaternion startRotation = transform.rotation;
        float maxT = directionPath.keys[directionPath.length - 1].time;
        float t = 0;
        while (t < maxT)
        {
            transform.rotation = startRotation * Quaternion.Euler(0, directionPath.Evaluate(t), 0);
            transform.position += transform.forward * accelCurve.Evaluate(t) * Time.deltaTime;
            t += Time.deltaTime * speed;
            yield return null;
        }
    }

    /// <summary>
    /// The crates are moved by their transforms, so the car carries the trigger and the body that
    /// notice the next one landing.
    /// </summary>
    public void EnableContactExlosion()
    {
        gameObject.AddComponent<BoxCollider>().isTrigger = true;
        if (GetComponent<Rigidbody>() == null)
        {
            gameObject.AddComponent<Rigidbody>().isKinematic = true;
        }
        contactExplosion = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (!contactExplosion)
            return;
        // Only another crate sets it off, not the one it came in.
        for (Transform t = other.transform; t != null; t = t.parent)
        {
            if (t.GetComponent<Container>() != null && t != transform.parent)
            {
                Instantiate(explosion, transform.position, Quaternion.identity);
                Destroy(gameObject);
                return;
            }
        }
    }
}
