/*
 * Scene references to a car's bomb flash, gun barrel and effect particle systems.
 */
using UnityEngine;

public class CarUI : MonoBehaviour
{
    public Transform bombFlashImage;

    public Transform barrelPosition;

    public ParticleSystem boostPart, shieldPart, smokePart;
}
