/*
 * Jitters the camera around the local position saved in OnEnable while the static shakeDuration
 * counts down. Because the shake settings are static, every instance shares them, so any script
 * can start a shake by assigning them.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public Transform camTransform;

    // How long the object should shake for.
    public static float shakeDuration = 0f;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public static float shakeAmount = 0.7f;

    public float decreaseFactor = 1.0f;

	Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
		originalPos = camTransform.localPosition;
    }

    void Update()
    {
		if (shakeDuration > 0)
        {
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			
			shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        // Amplitude fades at the same rate as duration; for example, 0.7 at a factor of 1 lasts
        // about 0.7 s. Once it reaches zero, both values reset and the camera returns to rest.
        if (shakeAmount > 0)
        {
			shakeAmount -= Time.deltaTime * decreaseFactor;
		}
        else
        {
			shakeAmount = 0.0f;
			shakeDuration = 0f;
			camTransform.localPosition = originalPos;
		}
    }
}
