/*
 * Steers from the device's sideways acceleration. Readings within ±0.04 give 0, and others are
 * scaled by 3×sensitivity and clamped to ±1. Enable keeps the screen awake, and Disable restores
 * the system setting.
 */
using UnityEngine;

public class TiltControlls : MonoBehaviour, IPlayerControlls {

	private float tiltSensitivity;

	float h;


	public TiltControlls () {
		
	}

	public void Enable (float sensitivity) {
		this.tiltSensitivity = 3f * sensitivity;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public void Disable () {
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	public float Process () {

		var accel = Input.acceleration;
		if (Mathf.Abs (accel.x) > 0.04f) {
			// Sensitivity 1 with accel.x 0.2 gives 0.6.
			return Mathf.Clamp (accel.x *  tiltSensitivity, -1, 1);
		} else {
			return 0f;
		}
	}
}
