// Stand-in for UnityEngine.Physics (Unity physics): box queries, and the step the frame loop runs (bodies, wheels, contacts, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        const float Touch = 0.01f; // boxes this close still count as touching

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        internal struct Box
        {
            public Collider collider;
            public Rigidbody body;
            public Vector3 min, max;
        }

        static Dictionary<(int, int), (Collider, Collider)> triggers = new Dictionary<(int, int), (Collider, Collider)>();
        static Dictionary<(int, int), (Collider, Collider)> touching = new Dictionary<(int, int), (Collider, Collider)>();

        // ---- queries (triggers count, as Unity's default) ----

        /// <summary>True if the ray hits a collider within maxDistance; colliders the ray starts inside are not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity)
        {
            if (direction.sqrMagnitude < 1e-12f) return false;
            Vector3 dir = direction.normalized;
            foreach (Box b in Boxes())
                if (RayBox(origin, dir, b.min, b.max, maxDistance, false, out _, out _)) return true;
            return false;
        }

        /// <summary>True if any collider overlaps the axis-aligned box.</summary>
        public static bool CheckBox(Vector3 center, Vector3 halfExtents)
        {
            foreach (Box b in Boxes())
                if (Overlap(b.min, b.max, center - halfExtents, center + halfExtents, 0f)) return true;
            return false;
        }

        /// <summary>Every collider whose box comes within radius of the position.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var found = new List<Collider>();
            foreach (Box b in Boxes())
            {
                var nearest = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z));
                if ((nearest - position).sqrMagnitude <= radius * radius) found.Add(b.collider);
            }
            return found.ToArray();
        }

        /// <summary>Every collider the box meets while swept along direction for maxDistance; those it starts in have distance 0.
        /// The orientation is not used: the box stays axis-aligned.</summary>
        public static RaycastHit[] BoxCastAll(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            foreach (Box b in Boxes())
                if (RayBox(center, dir, b.min - halfExtents, b.max + halfExtents, maxDistance, true, out float d, out Vector3 n))
                    hits.Add(new RaycastHit { collider = b.collider, distance = d, normal = n, point = d == 0f ? Vector3.zero : center + dir * d });
            return hits.ToArray();
        }

        // ---- the step ----

        /// <summary>Called by the frame loop after FixedUpdate: moves the bodies, then sends trigger and collision messages.</summary>
        internal static void Simulate(float dt)
        {
            if (dt <= 0f) return;
            Collider.all.RemoveAll(c => c == null);
            Rigidbody.all.RemoveAll(r => r == null);

            List<Box> solids = Boxes();
            var wheels = new Dictionary<Rigidbody, List<WheelCollider>>();
            foreach (Collider c in Collider.all)
            {
                if (!(c is WheelCollider w) || !w.Live) continue;
                Rigidbody rb = w.attachedRigidbody;
                if (rb == null) continue;
                if (!wheels.TryGetValue(rb, out var list)) wheels[rb] = list = new List<WheelCollider>();
                list.Add(w);
            }
            foreach (Rigidbody rb in Rigidbody.all.ToArray())
            {
                if (rb == null || !rb.gameObject.activeInHierarchy) continue;
                wheels.TryGetValue(rb, out var list);
                if (list != null) foreach (WheelCollider w in list) w.Probe(solids, rb);
                if (!rb.isKinematic) rb.Step(dt, list);
            }
            Contacts();
        }

        /// <summary>Live colliders other than wheels, with their world boxes.</summary>
        static List<Box> Boxes()
        {
            var boxes = new List<Box>();
            foreach (Collider c in Collider.all)
            {
                if (c is WheelCollider || !c.Live) continue;
                c.WorldBox(out Vector3 min, out Vector3 max);
                boxes.Add(new Box { collider = c, body = c.attachedRigidbody, min = min, max = max });
            }
            return boxes;
        }

        static bool Dynamic(Rigidbody rb) => rb != null && !rb.isKinematic;

        /// <summary>Pairs that need a Rigidbody on one side: triggers (enter/exit), and solids with a moving body
        /// (pushed apart along the axis of least overlap, velocities along it made equal; OnCollisionEnter on first touch).</summary>
        static void Contacts()
        {
            // Only OnTriggerEnter, OnTriggerExit and OnCollisionEnter are ever sent from this
            // step; Unity also sends OnTriggerStay, OnCollisionStay and OnCollisionExit, which
            // never arrive here.
            List<Box> boxes = Boxes();
            boxes.Sort((p, q) => p.min.z.CompareTo(q.min.z));
            var nowTriggers = new Dictionary<(int, int), (Collider, Collider)>();
            var nowTouching = new Dictionary<(int, int), (Collider, Collider)>();
            var events = new List<Action>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count && boxes[j].min.z <= boxes[i].max.z + Touch; j++)
                {
                    Collider a = boxes[i].collider, b = boxes[j].collider;
                    Rigidbody ra = boxes[i].body, rb = boxes[j].body;
                    if (ra == null && rb == null) continue;
                    if (ra != null && ra == rb) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a.GetInstanceID(), b.GetInstanceID()) : (b.GetInstanceID(), a.GetInstanceID());
                    a.WorldBox(out Vector3 amin, out Vector3 amax);
                    b.WorldBox(out Vector3 bmin, out Vector3 bmax);
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (!Overlap(amin, amax, bmin, bmax, 0f)) continue;
                        nowTriggers[key] = (a, b);
                        if (!triggers.ContainsKey(key)) events.Add(() => { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); });
                    }
                    else if ((Dynamic(ra) || Dynamic(rb)) && Overlap(amin, amax, bmin, bmax, Touch))
                    {
                        nowTouching[key] = (a, b);
                        Resolve(a, b, ra, rb, amin, amax, bmin, bmax, touching.ContainsKey(key) ? null : events);
                    }
                }
            foreach (var pair in triggers)
            {
                if (nowTriggers.ContainsKey(pair.Key)) continue;
                var (a, b) = pair.Value;
                if (a.Live && b.Live) events.Add(() => { Tell(a, "OnTriggerExit", b); Tell(b, "OnTriggerExit", a); });
            }
            triggers = nowTriggers;
            touching = nowTouching;
            foreach (Action e in events) e();
        }

        static void Resolve(Collider a, Collider b, Rigidbody ra, Rigidbody rb, Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax, List<Action> events)
        {
            int axis = 0;
            float depth = float.MaxValue;
            for (int k = 0; k < 3; k++)
            {
                float p = Math.Min(At(amax, k), At(bmax, k)) - Math.Max(At(amin, k), At(bmin, k));
                if (p < depth) { depth = p; axis = k; }
            }
            float side = At(amin, axis) + At(amax, axis) < At(bmin, axis) + At(bmax, axis) ? -1f : 1f;
            Vector3 n = Unit(axis) * side; // from b towards a
            float ia = Dynamic(ra) ? 1f / ra.mass : 0f, ib = Dynamic(rb) ? 1f / rb.mass : 0f;
            Vector3 va = ra != null ? ra.velocity : Vector3.zero, vb = rb != null ? rb.velocity : Vector3.zero;

            if (depth > 0f)
            {
                if (ia > 0f) ra.transform.position += ra.FreezeMove(n * (depth * ia / (ia + ib)));
                if (ib > 0f) rb.transform.position -= rb.FreezeMove(n * (depth * ib / (ia + ib)));
            }
            // Only the closing speed along the normal is removed and no friction acts on the
            // sliding part, unlike Unity, whose default physics material has friction that slows
            // bodies sliding against each other.
            float closing = Vector3.Dot(va - vb, n);
            float j = closing < 0f ? -closing / (ia + ib) : 0f;
            if (ia > 0f) ra.velocity = va + n * (j * ia);
            if (ib > 0f) rb.velocity = vb - n * (j * ib);

            if (events == null) return;
            var toA = new Collision(b, vb - va, n * j);
            var toB = new Collision(a, va - vb, n * -j);
            events.Add(() => { Tell(a, "OnCollisionEnter", toA); Tell(b, "OnCollisionEnter", toB); });
        }

        /// <summary>Sends to the collider's object and, if elsewhere, to its Rigidbody's object.</summary>
        static void Tell(Collider self, string message, object arg)
        {
            if (self == null) return;
            GameObject go = self.gameObject;
            go.Message(message, arg);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != go) rb.gameObject.Message(message, arg);
        }

        // ---- geometry ----

        static float At(Vector3 v, int k) => k == 0 ? v.x : k == 1 ? v.y : v.z;
        static Vector3 Unit(int k) => k == 0 ? Vector3.right : k == 1 ? Vector3.up : Vector3.forward;

        static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax, float slack) =>
            amin.x < bmax.x + slack && bmin.x < amax.x + slack &&
            amin.y < bmax.y + slack && bmin.y < amax.y + slack &&
            amin.z < bmax.z + slack && bmin.z < amax.z + slack;

        /// <summary>Slab test of a ray (unit dir) against a box, up to maxDistance. A ray starting inside hits at 0 only if insideHits.</summary>
        internal static bool RayBox(Vector3 o, Vector3 dir, Vector3 min, Vector3 max, float maxDistance, bool insideHits, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = -dir;
            float near = 0f, far = maxDistance;
            int axis = -1;
            for (int k = 0; k < 3; k++)
            {
                float ok = At(o, k), dk = At(dir, k), lo = At(min, k), hi = At(max, k);
                if (Math.Abs(dk) < 1e-9f)
                {
                    if (ok < lo || ok > hi) return false;
                    continue;
                }
                float t1 = (lo - ok) / dk, t2 = (hi - ok) / dk;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > near) { near = t1; axis = k; }
                if (t2 < far) far = t2;
                if (near > far) return false;
            }
            if (axis < 0) return insideHits;
            distance = near;
            normal = Unit(axis) * -Math.Sign(At(dir, axis));
            return true;
        }
    }
}
