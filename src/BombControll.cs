/*
 * Reacts to the bomb timer's explode event by blowing up the player's car. Init caches car
 * components and subscribes Explode to the timer. Explode applies explosion physics and a pooled
 * explosion effect at the car's position, and swaps the model. It also disables driving and rocket
 * fire, shakes the camera, reports the death and switches the sound to the explosion.
 */
using UnityEngine;

public class BombControll : MonoBehaviour, ICarInit
{
    public GameObject explosionPrefab;

    CarControllerTest carController;
    CarModelSwitcher modelSwitcher;
    BombTimer bombTimer;

    Transform carTransform;    

    public void Init(GameObject car, PlayerCarInfo carInfo)
    {
        carController = car.GetComponent<CarControllerTest>();
        modelSwitcher = car.GetComponent<CarModelSwitcher>();
        carTransform = car.transform;
        bombTimer = GetComponent<BombTimer>();
        bombTimer.OnExplode += Explode;
    }

    void Explode()
    {
        var expl = GlobalSettings.Instance.explosionSettings;
        
        GetComponent<ExplosionPhysics>().GasolineExplosion(carTransform.position, expl);
        ExplosionPool.Pool.PlaceExplosion(ExplosionType.Gasoline, carTransform.position, false);
        modelSwitcher.SwitchForExplosion();

        carController.enabled = false;

        GetComponent<RocketFire>().DisableFire();
        CameraFollow.Instance.ShakeCamera(1.0f, 0.5f);

        GameManager.Instance.ReportPlayerDeath();

        SoundManager.Instance.Play(Sounds.explosion);
        SoundManager.Instance.EngineSoundDisable();
    }
}
