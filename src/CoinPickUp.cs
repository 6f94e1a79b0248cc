/*
 * Fires the "Left" or "Right" trigger on the assigned coin Animator.
 */
using UnityEngine;

public class CoinPickUp : MonoBehaviour {

    public Animator anim;

    public void PickUpLeft()
    {
        anim.SetTrigger("Left");
    }

    public void PickUpRight()
    {
        anim.SetTrigger("Right");
    }

}
