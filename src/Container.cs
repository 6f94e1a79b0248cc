/*
 * Drops a crate and opens it. Drop clears the dust flag and waits on a chain that lowers the
 * object at dropSpeed until it sits at groundLevel, waits doorsDelay, then fires the door
 * explosion and throws both door rigidbodies out with impulses v1 and v2. The dust effect and thud
 * play once, on the first frame the falling height is below dustLevel.
 */
using UnityEngine;
using System.Collections;

public class Container : MonoBehaviour
{
    public Transform carPosition;

    public GameObject dustEffect;
    public GameObject doorExplosion;
    public Rigidbody leftDoor;
    public Rigidbody rightDoor;

    public Vector3 v1;
    public Vector3 v2;

    public float groundLevel;
    public float dustLevel;
    public float dropSpeed;
    public float doorsDelay;

    private bool showedDustEffect;

    public IEnumerator Drop()
    {
        showedDustEffect = false;
        yield return StartCoroutine(ContainerAnimation());
    }

    IEnumerator ContainerAnimation()
    {
        yield return StartCoroutine(DropContainer()); 

        yield return new WaitForSeconds(doorsDelay);

        OpenDoors();
    }

    IEnumerator DropContainer()
    {
        while (transform.position.y > groundLevel)
        {
            Vector3 pos = transform.position;
            // Mathf.Max lands the last step exactly on groundLevel so the loop ends; e.g. with
            // groundLevel 0, y 0.3, dropSpeed 20 and deltaTime 0.02, the step would reach -0.1 and
            // is clamped to 0.
            pos.y = Mathf.Max(groundLevel, pos.y - dropSpeed * Time.deltaTime);
            transform.position = pos;

            DustEffect(pos.y);

            yield return null;
        }
        yield return null;
    }

    void OpenDoors()
    {
        doorExplosion.SetActive(true);
        SoundManager.Instance.Play(Sounds.explosion);
        // The doors stop being kinematic first so that the impulses that follow move them.
        leftDoor.isKinematic = false;
        rightDoor.isKinematic = false;
        leftDoor.AddForce(v1, ForceMode.Impulse);
        rightDoor.AddForce(v2, ForceMode.Impulse);
    }

    void DustEffect(float y)
    {
        if (!showedDustEffect && y < dustLevel)
        {
            dustEffect.SetActive(true);
            SoundManager.Instance.Play(Sounds.thud);
            showedDustEffect = true;
        }
    }
}
