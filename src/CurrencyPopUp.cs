using System;
using UnityEngine;

public class CurrencyPopUp : MonoBehaviour
{
    [Range(0.3f, 2f)]
    public float lifeTime;
    // Start is called before the first frame update
    void Start()
    {
        // Random horizontal offset of up to 10 units so stacked popups do not overlap exactly.
        transform.Translate(UnityEngine.Random.Range(-10f, 10f),0f,0f);
        Invoke("DestroySelf", lifeTime);
    }

    void DestroySelf()
    {
        Destroy(gameObject);
    }
}
