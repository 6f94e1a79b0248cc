/*
 * Drives a car through its wheel colliders. Init sets the speed cap from global settings, starts
 * the body near that cap and sets the torque fade threshold at 60 percent of it. Move then steers
 * the first two wheels and puts either brake torque or motor torque on all of them. The cap and
 * threshold stay zero until Init runs, so Init must come before Move.
 */
using UnityEngine;

public class CarControllerBasic : MonoBehaviour, ICarController {
    public float enginePower;
    public float maxSteer;
    float maxVelocity;
    public WheelCollider[] wheelColliders;
    public GameObject[] wheelObjects;
    public Vector3 centerMass;

    public float brakeTorque;
    float borderVelocity;

    Rigidbody rb;
    int i;
    float lastTorque;

    private void Awake() {
        rb = GetComponent<Rigidbody>();
    }

    internal void Init(bool isBackwardCar) {
        // Cars flagged as backward take the Bcw cap, and all other cars take the Frw cap.
        maxVelocity = isBackwardCar ? GlobalSettings.Instance.maxVelocityBcw : GlobalSettings.Instance.maxVelocityFrw;
        rb.centerOfMass = centerMass;
        // Starting at 95% of the cap (19 for a cap of 20) means the car begins at one eighth of
        // full motor torque.
        rb.velocity = transform.forward * maxVelocity * 0.95f;
        borderVelocity = maxVelocity * 0.6f;
    }

    public void Move(float angle, bool isBrake) {
        // The input is scaled by maxSteer, so an input of 1 gives the full steer angle.
        float steerAngle = angle * maxSteer;
        wheelColliders[0].steerAngle = steerAngle;
        wheelColliders[1].steerAngle = steerAngle;

        if (isBrake) {
            BrakePower(brakeTorque);
        } else {
            MotorPower(enginePower);
        }
    }

    void BrakePower(float brakeTroque) {
        foreach (WheelCollider wheel in wheelColliders) {
            // Motor torque is cleared here so that braking and driving never act at the same time.
            wheel.motorTorque = 0;
            wheel.brakeTorque = brakeTroque;
        }
    }

    /// <summary>
    /// Above borderVelocity the torque fades linearly toward zero as speed nears maxVelocity. For
    /// example, with a cap of 20, torque is full up to 12, half at 16 and zero at 20.
    /// </summary>
    void MotorPower(float motorTorque) {
        float velocity = rb.velocity.magnitude;
        if (velocity > borderVelocity) {
            // Lerp clamps its fraction to the range 0 to 1, so above the cap the torque stays at
            // zero instead of turning negative.
            motorTorque = Mathf.Lerp(motorTorque, 0, (velocity - borderVelocity) / (maxVelocity - borderVelocity));
        }

        foreach (WheelCollider wheel in wheelColliders) {
            wheel.motorTorque = motorTorque;
            wheel.brakeTorque = 0;
        }
    }

    /// <summary>
    /// Uses the same fade as MotorPower, but sets motor torque and brake torque together.
    /// </summary>
    void ApplyPower(float motorTorque, float brakeTorque) {
        float velocity = rb.velocity.magnitude;
        if (velocity > borderVelocity) {
            motorTorque = Mathf.Lerp(motorTorque, 0, (velocity - borderVelocity) / (maxVelocity - borderVelocity));
        }

        foreach (WheelCollider wheel in wheelColliders) {

            wheel.motorTorque = motorTorque;
            wheel.brakeTorque = brakeTorque;
        }
    }

    private void SetTorque(float motorTorque, float brakeTorque) {
        foreach (WheelCollider wheel in wheelColliders) {
            wheel.motorTorque = motorTorque;
            wheel.brakeTorque = brakeTorque;
        }
    }
}
