/*
 * Collects the pickups the player car touches. Start fetches RocketFire, DamageSystem and
 * CarFiniteBoost from CarCreator.Instance. Solid contacts handle coins (5 money) and crystals (1)
 * directly, and triggers handle letters. Both paths send rockets, health and nitro to PickUp. An
 * object is hidden only when accepted, and only the trigger path records a tally event.
 */
using UnityEngine;

public class PickerUp : MonoBehaviour {

	private RocketFire rocketFire;
	private DamageSystem damageSystem;
	private CarFiniteBoost boost;

    private void Start()
    {
        var playerCar = CarCreator.Instance;

        rocketFire = playerCar.GetComponent<RocketFire>();
        damageSystem = playerCar.GetComponent<DamageSystem>();
        boost = playerCar.GetComponent<CarFiniteBoost>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!collision.collider.CompareTag("PickUp"))
        {
            return;
        }

        PickUpObject pickedObject = collision.transform.GetComponent<PickUpObject>();
        PickUpType type = pickedObject.pickUp;

        var isPickedUp = false;
        
        if (type == PickUpType.Coin)
        {
            isPickedUp = true;
            CoinsManager.Instance.Add(5, MoneySource.CoinPickUp);
        } else if (type == PickUpType.Crystal)
        {
            isPickedUp = true;
            CrystalManager.Instance.Add(1, true);
        } else
        {
            // Any type other than rocket, health or nitro returns false, so it stays in the scene.
            isPickedUp = PickUp(type);
        }

        if (isPickedUp)
        {
            collision.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each component reports whether it accepted the item, and the sound plays only when it did.
    /// </summary>
    private bool PickUp(PickUpType pickUp)
    {
        var isPickedUp = false;
        if (pickUp == PickUpType.Rocket)
        {
            isPickedUp = rocketFire.AddRocket();
            if (isPickedUp)
            {
                SoundManager.Instance.Play(Sounds.PickUpRocket);
            }
        } else if (pickUp == PickUpType.Health)
        {
            isPickedUp = damageSystem.AddHealth();
            if (isPickedUp)
            {
                SoundManager.Instance.Play(Sounds.PickUpHealth);
            }
        } else if (pickUp == PickUpType.Nitro)
        {
            isPickedUp = boost.AddBoost();
            if (isPickedUp)
            {
                SoundManager.Instance.Play(Sounds.PickUpNitros);
            }
        }

        return isPickedUp;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("PickUp"))
        {
            return;
        }

        PickUpObject pickedObject = other.GetComponent<PickUpObject>();
        PickUpType type = pickedObject.pickUp;

        var isPickedUp = false;
        if (type == PickUpType.Letter)
        {
            var data = other.GetComponent<LetterSelector>().GetLetterData();
            // Only the second item of the letter data is passed to the quest manager.
            isPickedUp = LetterQuestManager.Instance.AddLetter(data.Item2);
            if (isPickedUp)
            {
                SoundManager.Instance.Play(Sounds.PickUpLetter);
            }
        } else {
            isPickedUp = PickUp(type);
        }
        
        if (isPickedUp) {
            TallyEvents.Instance.Run(Tally.PickUp, 1);
            other.gameObject.SetActive(false);
        }

    }
}
