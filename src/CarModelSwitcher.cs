/*
 * Swaps a car between its intact, forward-collision and exploded models and controls its smoke
 * particles. Start takes the wheel meshes from CarControllerTest and the smoke system from CarUI
 * on the same object, so both components must be present. After SwitchForExplosion, alreadyBlowUp
 * blocks the collision-model swaps, the body becomes kinematic, and each exploded part and wheel
 * mesh is flung with a random impulse.
 */
using UnityEngine;

public class CarModelSwitcher : MonoBehaviour
{
	public GameObject baseModel;
	public GameObject baseColliders;
	private GameObject[] wheels;

	public GameObject forwardCollisionModel;
	public GameObject explosionModel;
    private ParticleSystem smokePart;
	public GameObject bombObject;

	public Vector3 explosionForceMin;
	public Vector3 explosionForceMax;

	private bool alreadyBlowUp;

	private Rigidbody mainRB;

	void Start()
    {
		mainRB = GetComponent<Rigidbody>();

        wheels = GetComponent<CarControllerTest>().m_WheelMeshes;

        smokePart = GetComponent<CarUI>().smokePart;
	}

	public void SwithForForwardCollision()
	{
		// Once exploded, the visible model stays as the explosion set.
		if (alreadyBlowUp)
		{
			return;
		}

		baseModel.SetActive(false);
		forwardCollisionModel.SetActive(true);
	}

	public void SwithForNoCollision()
	{
		if (alreadyBlowUp)
		{
			return;
		}

		baseModel.SetActive(true);
		forwardCollisionModel.SetActive(false);
	}

    public void SetSmokeColor(Gradient gradient)
    {
        // The module is a view onto the particle system, so changing the copy changes the system.
        var col = smokePart.colorOverLifetime;
        col.enabled = true;
        col.color = gradient;
    }

    public void EnableSmoke()
    {
        smokePart.Play();
    }

    public void DisableSmoke()
    {
        smokePart.Stop();
    }

    public void SetBlackSmoke()
	{
		// The only smoke method here that tolerates a missing particle system.
		if (smokePart != null) {
			if (!smokePart.isPlaying)
			{
				smokePart.Play();
			}
			var main = smokePart.main;
			main.startColor = Color.black;
		}
	}

	public void SwitchForExplosion()
	{
		alreadyBlowUp = true;

		// Stops physics on the main body so that only the loose parts move.
		mainRB.isKinematic = true;

		baseModel.SetActive(false);
		baseColliders.SetActive(false);
		forwardCollisionModel.SetActive(false);
		explosionModel.SetActive(true);
		FlingCarParts();
		if (bombObject != null) {
			bombObject.SetActive (false);
		} else {
			Debug.Log ("Bomb object not set!", this);
		}
	}

    private void FlingCarParts()
    {
        var expfolder = explosionModel.transform;
        for (int i = 0; i < expfolder.childCount; i++)
        {
            // Each child of the explosion model must carry a Rigidbody.
            Rigidbody rb = expfolder.GetChild(i).GetComponent<Rigidbody>();
            Vector3 force = CalcFoce();
            rb.AddForce(force, ForceMode.Impulse);
        }

        for (int i = 0; i < wheels.Length; i++)
        {
            var wheel = wheels[i];
            // Each wheel mesh gets a collider and a 10 kg body, and an impulse one fifth the size
            // of a part's.
            wheel.AddComponent<BoxCollider>();
            Rigidbody rig = wheel.AddComponent<Rigidbody>();
            rig.mass = 10f;
            var force = CalcFoce() / 5f;
            rig.AddForce(force, ForceMode.Impulse);
        }
    }

	private Vector3 CalcFoce()
	{
		// Each axis is drawn independently and uniformly between the matching components of the
		// min and max vectors.
		return new Vector3 (Random.Range (explosionForceMin.x, explosionForceMax.x), Random.Range (explosionForceMin.y, explosionForceMax.y), Random.Range (explosionForceMin.z, explosionForceMax.z));
	}
}
