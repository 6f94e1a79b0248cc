using UnityEngine;

public class CameraShakeCaller : MonoBehaviour
{
	public float ProjectileShakeDuration = 0.08f;
	public float ProjectileShakeAmount = 0.1f;
	
	// Use this for initialization
	void Start ()
    {
		// Overwrites any shake in progress. With the defaults, it fades within about 0.1 s at
		// factor 1.
		CameraShake.shakeDuration = ProjectileShakeDuration;
		CameraShake.shakeAmount = ProjectileShakeAmount;
	}

	// Update is called once per frame
	void Update ()
    {
    }
}
