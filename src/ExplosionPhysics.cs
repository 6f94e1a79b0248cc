using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The push of a blast: roadside destructables in reach break apart and bodies in reach are thrown
/// away from it. A gasoline blast also sets off the traffic cars near it.
/// </summary>
public class ExplosionPhysics : MonoBehaviour
{
    public void Explode(Vector3 position, float radius, float force, float upForce)
    {
        Destruct(position, radius);
        Push(position, radius, force, upForce);
    }

    /// <summary>
    /// Traffic cars within radiusCar blow up, destructables within radiusBig break, bodies within
    /// radius are pushed.
    /// </summary>
    public void GasolineExplosion(Vector3 position, ExplosionSettings settings)
    {
        var done = new HashSet<NPCExplosion>();
        foreach (Collider collider in Physics.OverlapSphere(position, settings.radiusCar))
        {
            Rigidbody body = collider.attachedRigidbody;
            NPCExplosion npc = body != null ? body.GetComponent<NPCExplosion>() : null;
            if (npc != null && done.Add(npc))
            {
                npc.ExplodeNPC(true);
            }
        }
        Destruct(position, settings.radiusBig);
        Push(position, settings.radius, settings.force, settings.upForce);
    }

    /// <summary>
    /// A destructable with several colliders breaks once.
    /// </summary>
    void Destruct(Vector3 position, float radius)
    {
        var done = new HashSet<DestructableB>();
        foreach (Collider collider in Physics.OverlapSphere(position, radius))
        {
            DestructableB destructable = collider.GetComponent<DestructableB>();
            if (destructable != null && done.Add(destructable))
            {
                destructable.DestructByExplosion(position, radius);
            }
        }
    }

    /// <summary>
    /// A body with several colliders is pushed once.
    /// </summary>
    void Push(Vector3 position, float radius, float force, float upForce)
    {
        var done = new HashSet<Rigidbody>();
        foreach (Collider collider in Physics.OverlapSphere(position, radius))
        {
            Rigidbody body = collider.attachedRigidbody;
            if (body != null && done.Add(body))
            {
                body.AddExplosionForce(force, position, radius, upForce, ForceMode.Impulse);
            }
        }
    }
}
