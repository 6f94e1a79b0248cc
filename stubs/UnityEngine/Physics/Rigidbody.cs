// Stand-in for UnityEngine.Rigidbody, ForceMode and RigidbodyConstraints (Unity physics): a point mass with plain Euler steps.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezeRotation = 112,
    }

    public class Rigidbody : Component
    {
        internal static readonly List<Rigidbody> all = new List<Rigidbody>();
        const float MaxAngularVelocity = 7f; // rad/s, Unity's default cap

        public Rigidbody() { all.Add(this); }

        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        /// <summary>Local to the body's transform.</summary>
        public Vector3 centerOfMass { get; set; }

        [NonSerialized] Vector3 linear, angular;
        [NonSerialized] Vector3 forceSum, torqueSum; // accumulated accelerations for the next step

        public Vector3 velocity { get => linear; set => linear = value; }
        /// <summary>Radians per second, world axes.</summary>
        public Vector3 angularVelocity { get => angular; set => angular = value; }

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);

        /// <summary>Force and Acceleration act over the next physics step; Impulse and VelocityChange at once. No effect while kinematic.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: forceSum += force / mass; break;
                case ForceMode.Acceleration: forceSum += force; break;
                case ForceMode.Impulse: linear += force / mass; break;
                case ForceMode.VelocityChange: linear += force; break;
            }
        }

        /// <summary>The inertia is taken as the mass (a unit-radius body).</summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: torqueSum += torque / mass; break;
                case ForceMode.Acceleration: torqueSum += torque; break;
                case ForceMode.Impulse: angular += torque / mass; break;
                case ForceMode.VelocityChange: angular += torque; break;
            }
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - transform.TransformPoint(centerOfMass), force), mode);
        }

        /// <summary>As Unity's: a push away from the explosion (its point lowered by upwardsModifier), weaker with distance, none beyond radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
            Vector3 away = transform.position - from;
            float distance = (transform.position - explosionPosition).magnitude;
            if (explosionRadius > 0f && distance > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            AddForce((away.sqrMagnitude > 1e-12f ? away.normalized : Vector3.up) * (explosionForce * falloff), mode);
        }

        internal bool Frozen(RigidbodyConstraints c) => (constraints & c) != 0;

        /// <summary>Zeroes the components along frozen position axes.</summary>
        internal Vector3 FreezeMove(Vector3 v) => new Vector3(
            Frozen(RigidbodyConstraints.FreezePositionX) ? 0 : v.x,
            Frozen(RigidbodyConstraints.FreezePositionY) ? 0 : v.y,
            Frozen(RigidbodyConstraints.FreezePositionZ) ? 0 : v.z);

        /// <summary>One step: accumulated forces, gravity, drag, wheels, constraints, then move and turn the transform.</summary>
        internal void Step(float dt, List<WheelCollider> wheels)
        {
            linear += forceSum * dt;
            angular += torqueSum * dt;
            forceSum = torqueSum = Vector3.zero;
            if (useGravity) linear += Physics.gravity * dt;
            linear *= Math.Max(0f, 1f - drag * dt);
            angular *= Math.Max(0f, 1f - angularDrag * dt);
            if (wheels != null) WheelCollider.Drive(this, wheels, dt);

            linear = FreezeMove(linear);
            angular = new Vector3(
                Frozen(RigidbodyConstraints.FreezeRotationX) ? 0 : angular.x,
                Frozen(RigidbodyConstraints.FreezeRotationY) ? 0 : angular.y,
                Frozen(RigidbodyConstraints.FreezeRotationZ) ? 0 : angular.z);
            if (angular.magnitude > MaxAngularVelocity) angular = angular.normalized * MaxAngularVelocity;

            Transform t = transform;
            t.position += linear * dt;
            float w = angular.magnitude;
            if (w > 1e-6f) t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angular / w) * t.rotation;
        }
    }
}
