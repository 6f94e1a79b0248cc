/*
 * Filters steering input to keep the car's heading within limits, and pushes it back toward
 * straight when there is no input. Angle reads the quaternion's y component, not degrees.
 */
using UnityEngine;

public class LaneControll : MonoBehaviour
{
    [Range(0.01f, 1f)]
    public float maxAngle;
    [Range(0.01f, 1f)]
    public float deadZoneAngle;
    [Range(0.01f, 1f)]
    public float returnSpeed;
    [Range(0.001f, 0.1f)]
    public float returnSpeedInDeadZone;

	public bool isEnabled;
	private float deadZone = 0.01f;

    private float Angle()
    {
        return transform.rotation.y;
    }

	public float StearingAngle(float h)
	{
		float currentAngle = Mathf.Abs (Angle ());

		if (!isEnabled)
        {
			return h;
		}

		// Past the limit, only steering back toward centre passes through.
		if (h > deadZone || h < -deadZone)
        {
			if (Angle () > maxAngle)
            {
				return Mathf.Clamp (h, -1f, 0);
			}
            else if (Angle () < -maxAngle)
            {
				return Mathf.Clamp (h, 0, +1);
			}
            return h;
		}

		// With no input, returns a fixed steer back toward centre. An angle exactly equal to
		// deadZoneAngle gets 0.
		if (currentAngle > deadZoneAngle)
        {
			return -Mathf.Sign(Angle()) * returnSpeed;
		}

		if (currentAngle < deadZoneAngle)
        {
            return -Mathf.Sign(Angle()) * returnSpeedInDeadZone;
        }

		return 0;
	}
}
