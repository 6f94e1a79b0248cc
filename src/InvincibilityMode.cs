/*
 * When the flag is set at player start, lifts the car 15 units, turns off gravity, freezes its
 * height and rotation, and then drives it forward at a fixed speed every frame. One second later
 * it disables the bomb timer.
 */
using UnityEngine;

public class InvincibilityMode : MonoBehaviour, ICarInit, IPlayerStart {

	public bool enableInvicibilityMode = false;
	[Range(0, 40)]
	public float speed;

	private CarUserControl carControl;

	private GameObject car;
	private Rigidbody rb;

	public void Init (GameObject car, PlayerCarInfo carInfo) {
		this.car = car;


	}

	public void OnPlayerStart () {
		if (enableInvicibilityMode) {
			SetInvisibility ();
		}
	}

	void SetInvisibility () {
		var pos = car.transform.position;
		pos.y += 15;
		car.transform.position = pos;

		rb = car.GetComponent<Rigidbody> ();
		rb.useGravity = false;
		rb.constraints = RigidbodyConstraints.FreezePositionY |
		RigidbodyConstraints.FreezeRotation;

		carControl = GetComponent<CarUserControl> ();

		Invoke ("DisableTimer", 1f);
		// Update uses rb, which is only assigned above, so the component is enabled here after rb
		// is ready.
		enabled = true;
	}

	void DisableTimer () {
		GetComponent<BombTimer> ().enabled = false;
	}

	void Update () {
		rb.velocity = car.transform.forward * speed;
	}
}
