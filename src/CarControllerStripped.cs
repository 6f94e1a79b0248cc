/*
 * Drives a four-wheel physics car through WheelColliders and scales its Rigidbody speed to a
 * cruise limit given in km/h. Move is the per-frame entry point. It syncs the wheel meshes, clamps
 * the inputs, steers the two front colliders, then runs steer assist, drive and braking, the speed
 * cap, handbrake, downforce and traction control in that order. m_CurrentTorque is shared state:
 * traction control lowers or raises it, and ApplyDrive spreads it over the wheels. For the player
 * car, the speed cap also feeds the camera offset and engine pitch.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class CarControllerStripped : MonoBehaviour
{
    [SerializeField] private Vector3 m_CentreOfMassOffset;
    [SerializeField] private float m_MaximumSteerAngle;
    [Range(0, 1)] [SerializeField] private float m_SteerHelper; // 0 is raw physics , 1 the car will grip in the direction it is facing
    [Range(0, 1)] [SerializeField] private float m_TractionControl; // 0 is no traction control, 1 is full interference
    [SerializeField] public float m_FullTorqueOverAllWheels;
    [SerializeField] private float m_ReverseTorque;
    [SerializeField] private float m_MaxHandbrakeTorque;
    [SerializeField] private float m_Downforce = 100f;
    [SerializeField] private float m_SlipLimit;
    [SerializeField] private float m_BrakeTorque;
    public bool Skidding { get; private set; }
    public float BrakeInput { get; private set; }
    [SerializeField]
    private WheelCollider[] m_WheelColliders = new WheelCollider[4];
    [SerializeField]
    private GameObject[] m_WheelMeshes = new GameObject[4];
    [SerializeField]
    public float m_CruiseSpeed = 200;
    [SerializeField]
    public float m_MaxSpeed = 200;
    /// <summary>
    /// Copies of the serialized limits taken in Awake, used as fixed reference points for pitch and
    /// camera offset.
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
    public bool isPlayer = false;
    public float CurrentSteerAngle{ get { return m_SteerAngle; }}
    /// <summary>
    /// Rigidbody speed in m/s times 3.6, i.e. km/h; m_CruiseSpeed and m_MaxSpeed are compared in
    /// the same unit.
    /// </summary>
    public float CurrentSpeed{ get { return this.m_Rigidbody.velocity.magnitude*3.6f; }}
    public float MaxSpeed{get { return m_CruiseSpeed; }}
    public float AccelInput { get; private set; }

    // Use this for initialization
    private void Awake()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        max_speed = m_MaxSpeed;
        cruise_speed = m_CruiseSpeed;
    }
	
    private void Start()
    {
        m_WheelMeshLocalRotations = new Quaternion[4];
        for (int i = 0; i < 4; i++)
        {
            m_WheelMeshLocalRotations[i] = m_WheelMeshes[i].transform.localRotation;
        }
        // Sets the centre of mass on the rigidbody that the first wheel collider is attached to.
        m_WheelColliders[0].attachedRigidbody.centerOfMass = m_CentreOfMassOffset;

        m_MaxHandbrakeTorque = float.MaxValue;

        // Torque starts reduced by the traction share, e.g. full 2000 with traction 0.5 starts at
        // 1000, and AdjustTorque moves it from there.
        m_CurrentTorque = m_FullTorqueOverAllWheels - (m_TractionControl*m_FullTorqueOverAllWheels);
        // Initial velocity is 252 units per second along forward; the first CapSpeed call cuts it
        // to the cruise limit, e.g. 200 km/h gives about 55.6 m/s.
        m_Rigidbody.velocity = transform.forward * 70f * 3.6f;

    }

    /// <summary>
    /// Records that the handbrake set brake torque last call, so the release to zero is written
    /// once when the handbrake is let go.
    /// </summary>
    private bool braketorque = false;
    public void Move(float steering, float accel, float footbrake, float handbrake)
    {
        // Calls are ignored while the component is disabled, so nothing is driven or capped.
        if (!enabled) {
            return;
        }
        for (int i = 0; i < 4; i++)
        {
            Quaternion quat;
            Vector3 position;
            m_WheelColliders[i].GetWorldPose(out position, out quat);
            m_WheelMeshes[i].transform.position = position;
            m_WheelMeshes[i].transform.rotation = quat;
        }
        //clamp input values
        steering = Mathf.Clamp(steering, -1, 1);
        AccelInput = accel = Mathf.Clamp(accel, 0, 1);
        // Only negative input counts as footbrake and is turned positive: -0.5 gives 0.5, while
        // any positive value gives 0.
        BrakeInput = footbrake = -1*Mathf.Clamp(footbrake, -1, 0);
        handbrake = Mathf.Clamp(handbrake, 0, 1);

        //Set the steer on the front wheels.
        //Assuming that wheels 0 and 1 are the front wheels.
        m_SteerAngle = steering * m_MaximumSteerAngle;
        m_WheelColliders[0].steerAngle = m_SteerAngle;
        m_WheelColliders[1].steerAngle = m_SteerAngle;

        // Order matters: the handbrake block runs after ApplyDrive, so it overrides the footbrake
        // torque ApplyDrive just set.
        SteerHelper();
        ApplyDrive(accel, footbrake);
        CapSpeed();
        //Set the handbrake on all wheels.
        if (handbrake > 0f)
        {
            var hbTorque = m_MaxHandbrakeTorque;
            m_WheelColliders[0].brakeTorque = hbTorque;
            m_WheelColliders[1].brakeTorque = hbTorque;
            m_WheelColliders[2].brakeTorque = hbTorque;
            m_WheelColliders[3].brakeTorque = hbTorque;
            braketorque = true;
        }
        else if(braketorque)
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

    /// <summary>
    /// The impulse is flattened to the horizontal plane, so on a tilted car its size is less than
    /// force.
    /// </summary>
    public void AddForwardForce(float force){
        Vector3 ff = force*transform.forward;
        ff.y = 0;
        m_Rigidbody.AddForce(ff,ForceMode.Impulse);
    }

    private void CapSpeed(){
        float speed;
        Vector3 vel = m_Rigidbody.velocity;
        speed = vel.magnitude;
        speed *= 3.6f;
        // The check is in km/h, but the velocity is rescaled in m/s with its direction kept; e.g.
        // 220 km/h with cruise 200 becomes 55.6 m/s.
        if(speed>m_CruiseSpeed){
            m_Rigidbody.velocity = m_CruiseSpeed/3.6f * m_Rigidbody.velocity.normalized;
        }
        if(isPlayer){
            // Camera and pitch receive the speed measured before the cap.
            SetCameraOffset(speed);
            SetEnginePitch(speed);
        }
    }

    private void SetEnginePitch(float speed){
        // Pitch lies between 0 and 2 and equals 1 at cruise; with cruise 200 and max 200, a speed
        // of 100 gives 0.5.
        float pitch = Mathf.Clamp((speed-cruise_speed)/max_speed,-1,1)+1;
        SoundManager.Instance.ChangeEnginePitch(pitch);
    }

    private void SetCameraOffset(float speed){
        // The result is positive below cruise. E.g. max 300, cruise 200 gives denom = 200; speed
        // 100 gives 0.5.
        float denom = 2*(max_speed-cruise_speed);
        float offset = Mathf.Clamp((cruise_speed-speed)/denom,-1,1);
        CameraFollow.Instance.SetOffset(offset);
    }

    private void ApplyDrive(float accel, float footbrake)
    {
        float thrustTorque=0;
        // Each wheel gets a quarter of the current torque scaled by accel, so all four drive
        // equally.
        thrustTorque = accel * (m_CurrentTorque / 4f);
        for (int i = 0; i < 4; i++)
        {
            m_WheelColliders[i].motorTorque = thrustTorque;
        }

        for (int i = 0; i < 4; i++)
        {
                // Moving forward (above 5 km/h and within 50 degrees of facing), the footbrake
                // sets brake torque; with no footbrake this writes zero and so also clears
                // braking.
                if(CurrentSpeed>5 && Vector3.Angle(transform.forward, m_Rigidbody.velocity) < 50f){
                    m_WheelColliders[i].brakeTorque = m_BrakeTorque*footbrake;
                }
                else if(footbrake>0f)
                {
                    // Otherwise the footbrake acts as reverse: the brakes are released and a
                    // negative motor torque drives backward.
                    m_WheelColliders[i].brakeTorque = 0f;
                    m_WheelColliders[i].motorTorque = -m_ReverseTorque*footbrake;
                }
        }
    }

    private void SteerHelper()
    {
        for (int i = 0; i < 4; i++)
        {
            WheelHit wheelhit;
            m_WheelColliders[i].GetGroundHit(out wheelhit);
            // If any wheel has no ground contact, the method returns before m_OldRotation is
            // updated.
            if (wheelhit.normal == Vector3.zero)
                return; // wheels arent on the ground so dont realign the rigidbody velocity
        }

        // this if is needed to avoid gimbal lock problems that will make the car suddenly shift direction
        if (Mathf.Abs(m_OldRotation - transform.eulerAngles.y) < 10f)
        {
            // Turns the velocity by a share of the yaw change since the last call; a 4 degree turn
            // with helper 0.5 rotates it 2 degrees. A wrap from 359 to 1 degrees gives a
            // difference of 358 and is skipped by the check above.
            var turnadjust = (transform.eulerAngles.y - m_OldRotation) * m_SteerHelper;
            Quaternion velRotation = Quaternion.AngleAxis(turnadjust, Vector3.up);
            m_Rigidbody.velocity = velRotation * m_Rigidbody.velocity;
        }
        m_OldRotation = transform.eulerAngles.y;
    }
    private void AddDownForce()
    {
        // Downforce grows linearly with speed: 100 at 10 m/s pushes with 1000 along the car's down
        // direction.
        m_WheelColliders[0].attachedRigidbody.AddForce(-transform.up*m_Downforce*
                                                     m_WheelColliders[0].attachedRigidbody.velocity.magnitude);
    }


    // crude traction control that reduces the power to wheel if the car is wheel spinning too much
    private void TractionControl()
    {
        WheelHit wheelHit;
        {
            // loop through all wheels
            for (int i = 0; i < 4; i++)
            {
                m_WheelColliders[i].GetGroundHit(out wheelHit);

                // AdjustTorque runs once per wheel, so each Move can shift torque up to four
                // steps.
                AdjustTorque(wheelHit.forwardSlip);
            }
        }
    }


    private void AdjustTorque(float forwardSlip)
    {
        if (forwardSlip >= m_SlipLimit && m_CurrentTorque >= 0)
        {
                // Each step is 10 times the traction setting, e.g. 5 at 0.5; at 0 the torque never
                // changes. A step can take torque below zero, after which only the raise branch
                // runs.
                m_CurrentTorque -= 10 * m_TractionControl;
        }
        else
        {
            m_CurrentTorque += 10 * m_TractionControl;
            if (m_CurrentTorque > m_FullTorqueOverAllWheels)
            {
                // Raising is capped at the full torque; lowering has no floor apart from the
                // non-negative check.
                m_CurrentTorque = m_FullTorqueOverAllWheels;
            }
        }
    }
}
