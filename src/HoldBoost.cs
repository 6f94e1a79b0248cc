/*
 * While enabled, pushes the car along its forward axis on every physics step in which it touches
 * the ground. EnableBoost raises cruise speed to max speed and remembers the old value.
 * DisableBoost restores it. The component's enabled flag serves as the on/off state, so repeated
 * calls do nothing.
 */
using UnityEngine;

public class HoldBoost : MonoBehaviour, ICarInit {

	private CarControllerTest carController;
	private Rigidbody carRigidBody;
	private Transform carTransform;

	[Range (-1, 1)]
	public float speedUp;

	private float cruiseSpeed;

	private float t = 0;


	public void Init (GameObject car, PlayerCarInfo carInfo) {

		carController = car.GetComponent<CarControllerTest> ();
		carRigidBody = car.GetComponent<Rigidbody> ();
		carTransform = car.GetComponent<Transform> ();
	}

	public void EnableBoost () {
		if (enabled)
			return;
		
		enabled = true;

		cruiseSpeed = carController.m_CruiseSpeed;
		carController.m_CruiseSpeed = carController.m_MaxSpeed;

		t = 0;
	}

	public void DisableBoost () {

		if (!enabled)
			return;
		
		enabled = false;
		carController.m_CruiseSpeed = cruiseSpeed;
	}


	void FixedUpdate () {

		if (carController.isTouchingGround ()) {
			// The velocity direction is replaced by forward, which drops sideways drift. Its size
			// grows by speedUp per step and is clamped between 0 and 90% of max speed, so a
			// negative speedUp slows the car down.
			carRigidBody.velocity = carTransform.forward * Mathf.Clamp (carRigidBody.velocity.magnitude + speedUp, 0, carController.m_MaxSpeed * 0.9f);
		}

	}


}
