using UnityEngine;

/// <summary>
/// A pooled explosion effect: shown where ExplosionPool places it, then hidden and handed back to
/// the pool after duration seconds.
/// </summary>
public class Explosion : MonoBehaviour
{
    public ExplosionType explosionType;
    public GameObject smoke;
    public float duration = 2f;

    /// <summary>
    /// Default and Smokeless explosions share one pool queue, so the smoke is switched per call.
    /// </summary>
    public void Explode(Vector3 position, float scale, bool smokeless)
    {
        transform.position = position;
        transform.localScale = Vector3.one * scale;
        smoke.SetActive(!smokeless);
        gameObject.SetActive(true);
        foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>())
        {
            particles.Play();
        }
        Invoke(nameof(Finish), duration);
    }

    void Finish()
    {
        gameObject.SetActive(false);
        ExplosionPool.Pool.Release(this);
    }
}
