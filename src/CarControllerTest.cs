/*
 * Drives a car body through four WheelColliders. Move clamps the driver input, steers the front
 * wheels, then runs SteerHelper, ApplyDrive, CapSpeed, the handbrake, downforce and traction
 * control in that order. Speeds are kept in km/h (velocity magnitude × 3.6) and capped at
 * m_CruiseSpeed. TractionControl lowers or raises m_CurrentTorque, and ApplyDrive reads that value
 * on the next Move. Awake caches the rigidbody and both speed settings, and Start sets the centre
 * of mass and launches the car at cruise speed. For the player car, CapSpeed also drives the
 * camera offset and engine pitch from the current speed.
 */
using System;

using UnityEngine;
using Random = UnityEngine.Random;


public class CarControllerTest : MonoBehaviour
{
    [SerializeField] private Vector3 m_CentreOfMassOffset;
    [SerializeField] private float m_MaximumSteerAngle;
    [Range(0, 1)] [SerializeField] private float m_SteerHelper; // 0 is raw physics , 1 the car will grip in the direction it is facing
    [Range(0, 1)] [SerializeField] private float m_TractionControl; // 0 is no traction control, 1 is full interference
    [SerializeField] public float m_FullTorqueOverAllWheels;
    [SerializeField] private float m_ReverseTorque;
    [SerializeField] private float m_MaxHandbrakeTorque;
    [SerializeField] private float m_SlipLimit;
    [SerializeField] private float m_BrakeTorque;
    
    [SerializeField] private CarDriveType m_CarDriveType = CarDriveType.FourWheelDrive;
    [SerializeField] private WheelCollider[] m_WheelColliders = new WheelCollider[4];
    [SerializeField] internal GameObject[] m_WheelMeshes = new GameObject[4];
    
    [SerializeField] private float m_Downforce = 100f;
    [SerializeField] private float m_RevRangeBoundary = 1f;
    [SerializeField] public float m_CruiseSpeed = 200f;
    [SerializeField] public float m_MaxSpeed = 200f;

    /// <summary>
    /// Copies taken in Awake. SetCruiseSpeed updates cruise_speed, but max_speed is never updated.
    /// ApplyCruiseSpeed, SetEnginePitch and SetCameraOffset read these copies, while CapSpeed reads
    /// the serialized m_CruiseSpeed, so writing m_CruiseSpeed directly leaves the two out of step.
    /// </summary>
    private float cruise_speed;
    private float max_speed;
    
    private Quaternion[] m_WheelMeshLocalRotations;
    private Vector3 m_Prevpos, m_Pos;
    private float m_SteerAngle;
    private int m_GearNum;
    private float m_GearFactor;
    private float m_OldRotation;
    private float m_CurrentTorque;
    private Rigidbody m_Rigidbody;
    private const float k_ReversingThreshold = 0.01f;

    public bool isPlayer;
    /// <summary>
    /// Set while the handbrake holds the wheels, so that releasing it zeroes brake torque once
    /// instead of on every Move.
    /// </summary>
    private bool braketorque;

    public bool Skidding { get; private set; }
    public float BrakeInput { get; private set; }
    public float CurrentSteerAngle{ get{ return m_SteerAngle; }}
    /// <summary>
    /// Converts m/s to km/h: 50 m/s reads as 180.
    /// </summary>
    public float CurrentSpeed{ get{ return m_Rigidbody.velocity.magnitude * 3.6f; }}
    /// <summary>
    /// Returns the cap that CapSpeed enforces, m_CruiseSpeed, not m_MaxSpeed.
    /// </summary>
    public float MaxSpeed{get{return m_CruiseSpeed; }}
    public float Revs { get; private set; }
    public float AccelInput { get; private set; }

    // Use this for initialization
    private void Awake()
    {
        m_Rigidbody = GetComponent<Rigidbody>();

        max_speed = m_MaxSpeed;
        cruise_speed = m_CruiseSpeed;
    }

    public void SetCruiseSpeed(int cruiseSpeed)
    {
        // Writes the cap and the cached copy together, so CapSpeed and the sound and camera math
        // use the same value.
        cruise_speed = m_CruiseSpeed = cruiseSpeed;
    }
    
    private void Start()
    {
        int meshsCount = m_WheelMeshes.Length;
        m_WheelMeshLocalRotations = new Quaternion[meshsCount];
        for (int i = 0; i < meshsCount; i++)
        {
            m_WheelMeshLocalRotations[i] = m_WheelMeshes[i].transform.localRotation;
        }
        // Reaches the car's rigidbody through wheel 0. The offset is in the body's local space.
        m_WheelColliders[0].attachedRigidbody.centerOfMass = m_CentreOfMassOffset;
        
        // Overrides the inspector value so that the handbrake locks the wheels fully.
        m_MaxHandbrakeTorque = float.MaxValue;
        // Starts with torque reduced by the traction-control share: 2000 with a value of 0.25
        // gives 1500. AdjustTorque can then raise it back toward the full amount.
        m_CurrentTorque = m_FullTorqueOverAllWheels - (m_TractionControl*m_FullTorqueOverAllWheels);
        
        ApplyCruiseSpeed();
    }

    public void ApplyCruiseSpeed()
    {
        // Sets velocity directly, converting km/h to m/s: a cruise speed of 72 gives 20 m/s along
        // the car's forward axis.
        m_Rigidbody.velocity = transform.forward * cruise_speed / 3.6f;
    }

    public void RotateWheels(float angle)
    {
        for (int i = 0 ; i < m_WheelMeshes.Length; i++)
        {
            // Sets each mesh's world rotation to the body's rotation pitched by angle about X, so
            // steering and suspension pose are ignored.
            m_WheelMeshes[i].transform.rotation = transform.rotation * Quaternion.Euler(angle, 0, 0) ;
        }
    }

    public void Move(float steering, float accel, float footbrake, float handbrake)
    {
        // A disabled controller ignores input and leaves the torques from the last call on the
        // colliders.
        if (!enabled)
        {
            return;
        }
        
        Quaternion quat;
        Vector3 position;
        // The first four meshes copy the world pose of the collider with the same index, so at
        // least four colliders and four meshes are required.
        for (int i = 0; i < 4; i++)
        {
            m_WheelColliders[i].GetWorldPose(out position,out quat);
            m_WheelMeshes[i].transform.position = position;
            m_WheelMeshes[i].transform.rotation = quat;
        }

        // Any meshes past the fourth copy only the rotation of wheel 3 and keep their own
        // position.
        for (int i = 4; i < m_WheelMeshes.Length; i++)
        {
            m_WheelColliders[3].GetWorldPose(out position,out quat);
            m_WheelMeshes[i].transform.rotation = quat;
        }

        //clamp input values
        steering = Mathf.Clamp(steering, -1, 1);
        AccelInput = accel = Mathf.Clamp(accel, 0, 1);
        // Footbrake input is expected to be negative: -0.6 becomes a brake of 0.6, and any
        // positive input becomes 0.
        BrakeInput = footbrake = -1*Mathf.Clamp(footbrake, -1, 0);
        handbrake = Mathf.Clamp(handbrake, 0, 1);

        //Set the steer on the front wheels.
        //Assuming that wheels 0 and 1 are the front wheels.
        m_SteerAngle = steering*m_MaximumSteerAngle;
        m_WheelColliders[0].steerAngle = m_SteerAngle;
        m_WheelColliders[1].steerAngle = m_SteerAngle;
        // SteerHelper reads the steer angle just set. The handbrake block runs after ApplyDrive so
        // its brake torque overrides what ApplyDrive wrote.
        SteerHelper();
        ApplyDrive(accel, footbrake);
        CapSpeed();

        //Set the handbrake.
        if (handbrake > 0f)
        {
            var hbTorque = m_MaxHandbrakeTorque;
            m_WheelColliders[0].brakeTorque = hbTorque;
            m_WheelColliders[1].brakeTorque = hbTorque;
            m_WheelColliders[2].brakeTorque = hbTorque;
            m_WheelColliders[3].brakeTorque = hbTorque;
            braketorque = true;
        }
		else if (braketorque)
		{
			m_WheelColliders[0].brakeTorque = 0;
            m_WheelColliders[1].brakeTorque = 0;
            m_WheelColliders[2].brakeTorque = 0;
            m_WheelColliders[3].brakeTorque = 0;
            braketorque = false;
		}

        AddDownForce();
        TractionControl();
    }

    public void AddForwardForce(float force)
    {
        // Drops the vertical part, so a nose-down car gets a shorter push. VelocityChange ignores
        // mass: a force of 5 adds up to 5 m/s.
        Vector3 dir = force * transform.forward;
        dir.y = 0;
        m_Rigidbody.AddForce(dir, ForceMode.VelocityChange);
    }

    private void CapSpeed()
    {
        float speed;
        speed = m_Rigidbody.velocity.magnitude;
        speed *= 3.6f;
        // The speed is compared in km/h. Velocity keeps its direction but is rescaled to the cap:
        // a cap of 200 gives about 55.6 m/s.
        if (speed > m_CruiseSpeed)
        {
            m_Rigidbody.velocity = m_CruiseSpeed / 3.6f * m_Rigidbody.velocity.normalized;
        }

        if (isPlayer)
        {
            // Both methods receive the speed measured before the cap was applied.
            SetCameraOffset(speed);
            SetEnginePitch(speed);
        }
    }

    private void SetEnginePitch(float speed)
    {
        // Pitch is 1 at cruise speed and is clamped to the range 0 to 2. With cruise 200, max 250
        // and speed 225, the pitch is 25/250 + 1 = 1.1.
        var pitch = Mathf.Clamp((speed - cruise_speed) / max_speed, -1, 1) + 1;
        SoundManager.Instance.ChangeEnginePitch(pitch);
    }

    private void SetCameraOffset(float speed)
    {
        // Gives a value that is positive below cruise speed and negative above it. With cruise 200
        // and max 250, the denominator is 100, so a speed of 150 gives 0.5 and 250 gives -0.5.
        var denom = 2f  * (max_speed - cruise_speed);
        var value = Mathf.Clamp((cruise_speed - speed) / denom, -1f, 1f);
        CameraFollow.Instance.SetOffset(value);
    }

    private void ApplyDrive(float accel, float footbrake)
    {

        float thrustTorque;
        switch (m_CarDriveType)
        {
            case CarDriveType.FourWheelDrive:
                // Each driven wheel gets an equal share of the traction-limited torque, scaled by
                // the throttle.
                thrustTorque = accel * (m_CurrentTorque / 4f);
                for (int i = 0; i < 4; i++)
                {
                    m_WheelColliders[i].motorTorque = thrustTorque;
                }
                break;

            case CarDriveType.FrontWheelDrive:
                thrustTorque = accel * (m_CurrentTorque / 2f);
                m_WheelColliders[0].motorTorque = m_WheelColliders[1].motorTorque = thrustTorque;
                break;

            case CarDriveType.BackWheelDrive:
                thrustTorque = accel * (m_CurrentTorque / 2f);
                m_WheelColliders[2].motorTorque = m_WheelColliders[3].motorTorque = thrustTorque;
                break;

        }
        
        for (int i = 0; i < 4; i++)
        {
            // Above 5 km/h and moving within 50° of the car's facing, the footbrake brakes.
            // Otherwise, a pressed footbrake releases the brakes and replaces the drive torque
            // with reverse torque. With no footbrake in that case, the brake torque is left as it
            // was.
            if (CurrentSpeed > 5 && Vector3.Angle(transform.forward, m_Rigidbody.velocity) < 50f)
            {
                m_WheelColliders[i].brakeTorque = m_BrakeTorque*footbrake;
            }
            else if (footbrake > 0)
            {
                m_WheelColliders[i].brakeTorque = 0f;
                m_WheelColliders[i].motorTorque = -m_ReverseTorque*footbrake;
            }
        }
    }

    private void SteerHelper()
    {
        // When both front wheels are airborne, steering turns the body and its velocity about the
        // car's up axis by 3% of the steer angle per call: 30° turns by 0.9°.
        if (!isTouchingGround())
        {
            var turnAngle = m_SteerAngle * 0.03f;
            var localVelocity = Quaternion.AngleAxis(turnAngle, transform.up);
            m_Rigidbody.velocity = localVelocity * m_Rigidbody.velocity;
            transform.rotation *= localVelocity;
            return;
        }
        
        // On the ground, velocity is turned by a fraction of the yaw change since the last call.
        // Changes of 10° or more are skipped, which also covers the wrap between 359° and 0°.
        if (Mathf.Abs (m_OldRotation - transform.eulerAngles.y) < 10f)
        {
            var turnadjust = (transform.eulerAngles.y - m_OldRotation)*m_SteerHelper;
            Quaternion velRotation = Quaternion.AngleAxis(turnadjust, Vector3.up);
            m_Rigidbody.velocity = velRotation * m_Rigidbody.velocity;
        }

        // The airborne branch returns before this line, so after landing the stored yaw is the one
        // from before take-off.
        m_OldRotation = transform.eulerAngles.y;

    }
    
    private void AddDownForce()
    {
        // Downforce grows with speed in m/s: 100 × 20 m/s pushes with 2000 along the car's down
        // axis.
        m_WheelColliders[0].attachedRigidbody.AddForce(-transform.up*m_Downforce*
                                                     m_WheelColliders[0].attachedRigidbody.velocity.magnitude);
    }

    private void TractionControl()
    {
        WheelHit wheelHit;
        // AdjustTorque runs once per driven wheel, so with four-wheel drive the torque moves four
        // steps per Move.
        switch (m_CarDriveType)
        {
            case CarDriveType.FourWheelDrive:
                for (int i = 0; i < 4; i++)
                {
                    m_WheelColliders[i].GetGroundHit(out wheelHit);
                    AdjustTorque(wheelHit.forwardSlip);
                }
                break;
                
            case CarDriveType.BackWheelDrive:
                m_WheelColliders[2].GetGroundHit(out wheelHit);
                AdjustTorque (wheelHit.forwardSlip);
                m_WheelColliders[3].GetGroundHit(out wheelHit);
                AdjustTorque (wheelHit.forwardSlip);
                break;

            case CarDriveType.FrontWheelDrive:
                m_WheelColliders[0].GetGroundHit(out wheelHit);
                AdjustTorque (wheelHit.forwardSlip);
                m_WheelColliders[1].GetGroundHit(out wheelHit);
                AdjustTorque (wheelHit.forwardSlip);
                break;
        }
    }


    private void AdjustTorque(float forwardSlip)
    {
        // Each step is 10 × m_TractionControl: 5 when the setting is 0.5. Torque is only lowered
        // while it is zero or more, so it can end up just below zero and stop there. Raising is
        // capped at the full torque.
        if (forwardSlip >= m_SlipLimit && m_CurrentTorque >= 0)
        {
            m_CurrentTorque -= 10 * m_TractionControl;
        }
        else
        {
            m_CurrentTorque += 10 * m_TractionControl;
            if (m_CurrentTorque > m_FullTorqueOverAllWheels)
            {
                m_CurrentTorque = m_FullTorqueOverAllWheels;
            }
        }
    }

    public bool isTouchingGround()
    {
        var isTouchingGround = false;
        // Checks only the front wheels, 0 and 1. The car counts as grounded if either one touches
        // the ground.
        for (int i = 0; i < 2; i++)
        {
            isTouchingGround = isTouchingGround || m_WheelColliders[i].isGrounded;
        }
        return isTouchingGround; 
    }
}
