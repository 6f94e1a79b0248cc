/*
 * Train carriage that fires its Open animation trigger with a sound and exposes the transform
 * where prize views are placed.
 */
using UnityEngine;

public class CarrigeContainer : MonoBehaviour {

    public Animator animator;
    public Transform placementBase;

    public void Open() {
        animator.SetTrigger("Open");
        SoundManager.Instance.Play(Sounds.openContainer);
    }

    public Transform GetPlacement() {
        return placementBase;
    }

}
