/// <summary>
/// An NPC special-event handler whose only action switches the Psychedelic effect on when exploded.
/// </summary>
public class PsychoCar : UnityEngine.MonoBehaviour, ISpecialNPCEvent
{
    private void Awake()
    {
    }

    public void Init()
    {
    }

    public void OnExplode()
    {
        Psychedelic.Instance.SetPsycho();
    }

    public void OnHit()
    {
    }
}
