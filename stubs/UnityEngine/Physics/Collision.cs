// Stand-in for UnityEngine.Collision and RaycastHit (Unity physics): what a contact or a cast reports.
namespace UnityEngine
{
    public class Collision
    {
        internal Collision(Collider other, Vector3 relativeVelocity, Vector3 impulse)
        {
            collider = other;
            rigidbody = other.attachedRigidbody;
            this.relativeVelocity = relativeVelocity;
            this.impulse = impulse;
        }

        /// <summary>The other collider.</summary>
        public Collider collider { get; }
        public Rigidbody rigidbody { get; }
        /// <summary>The other's Rigidbody object if it has one, else the other collider's object.</summary>
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
        public Transform transform => gameObject.transform;
        /// <summary>Velocity of the other body relative to the receiver, at first touch.</summary>
        public Vector3 relativeVelocity { get; }
        /// <summary>Momentum the contact gave the receiver (along the contact normal).</summary>
        public Vector3 impulse { get; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
    }
}
