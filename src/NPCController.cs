/*
 * Applies steering and torque from the lane follower to an NPC car's wheels. Init sets the speed
 * cap from road data, starts the car at 95% of that cap and sets the 60% fade threshold.
 */
using UnityEngine;

public class NPCController : MonoBehaviour {

	public WheelCollider[] wheelColliders;
	public float enginePower;
    public float brakeTorque;
    public Vector3 centerMassOffset;

    float maxVelocity;
    float borderVelocity;

    Rigidbody rb;
    NPCRoadData roadData;

    float initStopTime;

    private void Awake() {
        roadData = GetComponent<NPCRoadData>();
        rb = GetComponent<Rigidbody>();
        rb.centerOfMass += centerMassOffset;
    }

    public void Init() {
        maxVelocity = roadData.maxVelocity;
        rb.velocity = transform.forward * maxVelocity * 0.95f; //a little less
        borderVelocity = maxVelocity * 0.6f;
        initStopTime = 1;
    }

	public void Move(float angle, bool isBrake) {
		float steerAngle = angle;
        wheelColliders[0].steerAngle = steerAngle;
        wheelColliders[1].steerAngle = steerAngle;

        if (isBrake) {
            BrakePower(brakeTorque);
        } else {
            MotorPower(enginePower);
        }
	}

    void BrakePower(float brakeTroque) {
        // Brake torque stays zero for the first second after Init, counted in fixed steps, so
        // braking only starts after that.
        initStopTime -= Time.fixedDeltaTime;
        float brakeForce = initStopTime > 0 ? 0 : brakeTorque;
        foreach (WheelCollider wheel in wheelColliders) {
            wheel.motorTorque = 0;
            wheel.brakeTorque = brakeForce;
        }
    }

    void MotorPower(float motorTorque) {
        float velocity = rb.velocity.magnitude;
        if (velocity > borderVelocity) {
            // Above the threshold, torque fades by the whole speed fraction: at a speed of 15 with
            // a cap of 20, torque falls to a quarter.
            motorTorque = Mathf.Lerp(motorTorque, 0, velocity / maxVelocity);
        }

        foreach (WheelCollider wheel in wheelColliders) {
            wheel.motorTorque = motorTorque;
            wheel.brakeTorque = 0;
        }
    }
}
