/*
 * When the player enters, stops the camera following and one second later triggers the player
 * car's BombTimer explosion.
 */
using UnityEngine;

public class ExplosionTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;

        CameraFollow.Instance.StopFollowing();
        Invoke("Explode", 1.0f);
    }

    private void Explode()
    {
        GameManager.Instance.PlayerCar.GetComponent<BombTimer>().Explode();
    }

}
