/*
 * Counts score events that happen while the car has taken no damage. `Init` clears the damaged
 * flag and subscribes to score and damage. Each later score event fires `NoDamageScore` with 1
 * until a hit above 0.01 turns the count off.
 */
using UnityEngine;
using UnityEngine.Events;

public class NoDamageTally : MonoBehaviour, ICarInit {
    private bool noDamage;

    public void Init(GameObject car, PlayerCarInfo carInfo)
    {
        noDamage = true;
        TallyEvents.Instance.Register(Tally.Score, OnScore);
        GetComponent<DamageSystem>().onDamage += SetDamaged;
    }

    private void SetDamaged(float damage)
    {
        // Damage of 0.01 or less is ignored and does not end the streak.
        if (damage > 0.01f)
            noDamage = false;
    }

    private void OnScore(int scoreInc)
    {
        if (noDamage)
            TallyEvents.Instance.Run(Tally.NoDamageScore, 1);
    }
}
