/*
 * Keeps pre-instantiated explosion objects in per-type queues, held in one instance that survives
 * scene loads. Awake fills each queue with inactive copies of the prefabs that map to it.
 * PlaceExplosion takes one object from the requested queue and triggers it, and Release puts it
 * back. An object is therefore out of its queue while it plays. A request against an empty queue
 * is dropped, and no new object is created.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplosionPool:MonoBehaviour 
{
    #region Singleton
    public static ExplosionPool Pool;

    private void Awake()
    {
        // A later copy destroys itself before touching the pool, so the first instance remains the
        // one referenced by Pool.
        if (Pool != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        InitManager();
        InitPool();
        DontDestroyOnLoad(gameObject);

    }
    #endregion

    private Dictionary<ExplosionType, Queue<Explosion>> poolDict;

    public GameObject[] explosionArr;

    /// <summary>
    /// Each prefab adds this many instances to its queue, so two prefabs that map to the shared
    /// queue give it 20.
    /// </summary>
    private int startCount =10;

    private void InitManager()
    {
        Pool = this;
        poolDict = new Dictionary<ExplosionType, Queue<Explosion>>();
        // Default, Regular and Smokeless share one queue, so a request for any can return an instance
        // of either prefab.
        poolDict[ExplosionType.Default] = poolDict[ExplosionType.Regular] = poolDict[ExplosionType.Smokeless] = new Queue<Explosion>();
        poolDict[ExplosionType.Gasoline] = new Queue<Explosion>();
    }

    private void InitPool()
    {
        for (int i = 0; i < explosionArr.Length; ++i)
        {
            Explosion expl = explosionArr[i].GetComponent<Explosion>();
            // Each prefab's own explosionType selects its queue, so prefabs of the shared types
            // are mixed in one queue.
            InitExplosion(poolDict[expl.explosionType], explosionArr[i]);
        }
    }

    private void InitExplosion(Queue<Explosion> queue, GameObject pref)
    {
        for (int i = 0; i < startCount; ++i)
        {
            GameObject instance = Instantiate(pref, transform);
            instance.SetActive(false);
            queue.Enqueue(instance.GetComponent<Explosion>());
        }
    }

    public void PlaceExplosion(ExplosionType explosionType, Vector3 position, bool isRocketExplosion = false)
    {
        if (poolDict[explosionType].Count == 0)
            return;
        bool isSmokeless = (explosionType == ExplosionType.Smokeless);

        float scaleCoef = 1f;

        if (isRocketExplosion)
        {
            ISkill skill = SkillManager.Instance.GetSkill(SkillType.RocketRadius);
            // Rocket explosions grow with the skill: Coeff 0 gives 0.5, and Coeff 7 gives 1.5.
            scaleCoef = 0.5f + skill.Coeff / 7;
        }

        Explosion explosion = poolDict[explosionType].Dequeue();
        explosion.Explode(position, scaleCoef, isSmokeless);
    }

    public void Release(Explosion explosion)
    {
        // The object goes back to the queue for its own type, which is the queue it was taken
        // from.
        poolDict[explosion.explosionType].Enqueue(explosion);
    }
}
