// Stand-in for UnityEngine.WheelCollider and WheelHit (Unity vehicle physics): a downward probe that holds, drives, brakes and steers its body.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct WheelHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        /// <summary>Always 0: tyres don't slip here.</summary>
        public float forwardSlip;
    }

    public class WheelCollider : Collider
    {
        const float Grip = 10f;       // share of sideways speed the tyres remove per second
        const float Reach = 0.01f;    // ground this far past the radius still counts

        public float radius { get; set; } = 0.5f;
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }
        /// <summary>Degrees about the wheel's up axis; positive turns right.</summary>
        public float steerAngle { get; set; }

        [NonSerialized] bool grounded;
        [NonSerialized] WheelHit hit;
        [NonSerialized] float hitDistance, spin;

        public bool isGrounded => grounded;

        public bool GetGroundHit(out WheelHit wheelHit)
        {
            wheelHit = grounded ? hit : default;
            return grounded;
        }

        /// <summary>The wheel's centre, turned by the steer angle and rolled by the distance driven.</summary>
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation * Quaternion.Euler(0, steerAngle, 0) * Quaternion.Euler(spin, 0, 0);
        }

        Vector3 Forward => transform.rotation * (Quaternion.Euler(0, steerAngle, 0) * Vector3.forward);

        /// <summary>Looks down from the wheel's centre for a solid collider of another body within the radius.</summary>
        internal void Probe(List<Physics.Box> solids, Rigidbody body)
        {
            grounded = false;
            Vector3 origin = transform.position, down = -transform.up;
            float best = radius + Reach;
            foreach (Physics.Box b in solids)
            {
                if (b.collider.isTrigger || (b.body != null && b.body == body)) continue;
                if (!Physics.RayBox(origin, down, b.min, b.max, best, true, out float d, out Vector3 n)) continue;
                best = d;
                grounded = true;
                hitDistance = d;
                hit = new WheelHit { collider = b.collider, point = origin + down * d, normal = n };
            }
        }

        /// <summary>For grounded wheels: hold the body up and level, push along each wheel's forward (motorTorque / radius),
        /// brake the forward speed, damp the sideways speed, and yaw by speed and mean steer angle over the wheelbase.</summary>
        internal static void Drive(Rigidbody rb, List<WheelCollider> wheels, float dt)
        {
            Transform body = rb.transform;
            Vector3 fwd = body.forward, right = body.rotation * Vector3.right;
            float front = float.MinValue, back = float.MaxValue, lift = 0f, brake = 0f, steer = 0f;
            int onGround = 0, steering = 0;
            foreach (WheelCollider w in wheels)
            {
                float along = Vector3.Dot(w.transform.position - body.position, fwd);
                front = Math.Max(front, along);
                back = Math.Min(back, along);
                if (!w.grounded) continue;
                onGround++;
                lift = Math.Max(lift, w.radius - w.hitDistance);
                rb.velocity += w.Forward * (w.motorTorque / w.radius / rb.mass * dt);
                brake += w.brakeTorque / w.radius;
                if (w.steerAngle != 0f) { steer += w.steerAngle; steering++; }
                w.spin = (w.spin + Vector3.Dot(rb.velocity, w.Forward) / w.radius * Mathf.Rad2Deg * dt) % 360f;
            }
            if (onGround == 0) return;

            Vector3 v = rb.velocity;
            float forward = Vector3.Dot(v, fwd);
            float slow = Math.Min(Math.Abs(forward), brake / rb.mass * dt);
            v -= fwd * (Math.Sign(forward) * slow);
            v -= right * (Vector3.Dot(v, right) * Math.Min(1f, Grip * dt));
            if (steering > 0 && !rb.Frozen(RigidbodyConstraints.FreezeRotationY))
            {
                float wheelbase = front - back < 0.5f ? 2.5f : front - back;
                float yaw = Vector3.Dot(v, fwd) * (float)Math.Tan(steer / steering * Mathf.Deg2Rad) / wheelbase * Mathf.Rad2Deg * dt;
                Quaternion turn = Quaternion.AngleAxis(yaw, body.up);
                body.rotation = turn * body.rotation;
                v = turn * v;
            }
            if (lift > 0f) body.position += rb.FreezeMove(Vector3.up * lift);
            rb.angularVelocity = body.up * Vector3.Dot(rb.angularVelocity, body.up); // the wheels hold it level: only yaw is left
            if (v.y < 0f) v.y = 0f; // the wheels hold the body
            rb.velocity = v;
        }
    }
}
