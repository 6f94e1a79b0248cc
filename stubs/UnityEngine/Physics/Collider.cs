// Stand-in for UnityEngine.Collider and BoxCollider (Unity physics): every collider is an axis-aligned box in world space.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        internal static readonly List<Collider> all = new List<Collider>();

        protected Collider() { all.Add(this); }

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>The Rigidbody on this object or the nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal bool Live => this && enabled && gameObject.activeInHierarchy;

        /// <summary>
        /// A collider subclass that doesn't override these is treated as a unit box at its origin,
        /// unlike Unity, where sphere, capsule and mesh colliders keep their own shapes.
        /// </summary>
        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 LocalSize => Vector3.one;

        /// <summary>World axis-aligned box around the collider's (scaled, rotated) local box.</summary>
        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            Quaternion q = t.rotation;
            Vector3 s = t.lossyScale, c = Vector3.Scale(LocalCenter, s), h = Vector3.Scale(LocalSize, s) * 0.5f;
            // rows of q's rotation matrix
            float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z, xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z, wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
            var r0 = new Vector3(1 - 2 * (yy + zz), 2 * (xy - wz), 2 * (xz + wy));
            var r1 = new Vector3(2 * (xy + wz), 1 - 2 * (xx + zz), 2 * (yz - wx));
            var r2 = new Vector3(2 * (xz - wy), 2 * (yz + wx), 1 - 2 * (xx + yy));
            Vector3 mid = t.position + new Vector3(Vector3.Dot(r0, c), Vector3.Dot(r1, c), Vector3.Dot(r2, c));
            var e = new Vector3(Extent(r0, h), Extent(r1, h), Extent(r2, h));
            min = mid - e;
            max = mid + e;
        }

        static float Extent(Vector3 row, Vector3 h) => Math.Abs(row.x * h.x) + Math.Abs(row.y * h.y) + Math.Abs(row.z * h.z);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
    }
}
