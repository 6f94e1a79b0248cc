/*
 * Reads the keyboard each time Process is called. Space fires a rocket, and a positive vertical
 * axis boosts. The horizontal axis is reduced to plus or minus sensitivity, or to 0 inside a 0.01
 * deadzone. Sensitivity stays 0 until Enable is called.
 */
using UnityEngine;

public class KeyboardControlls : MonoBehaviour, IPlayerControlls {

	float h;

	public RocketFire rocketFire;
	public CarFiniteBoost carBoost;


	float sensitivity = 0;

	public KeyboardControlls () {

    }

	public void Enable (float s) {
		this.sensitivity = s;
	}

	public void Disable () {

	}

	public float Process () {

		h = Input.GetAxis("Horizontal");
		var v = Input.GetAxis ("Vertical");

		if (Input.GetKeyDown (KeyCode.Space)) {
			rocketFire.Fire ();
		}

		if (v > 0) {
			carBoost.Boost ();
		}

		if (h > 0.01f) {
			h = 1f * sensitivity;
		} else if (h < -0.01f) {
			h = -1f * sensitivity;
		} else {
			h = 0;
		}

		return h;
	}
}
