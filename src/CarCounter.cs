/*
 * Shows the number of active pooled cars in a Text on the same GameObject. A coroutine checks the
 * count every 0.1 seconds and rewrites the text only when the count changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarCounter : MonoBehaviour
{
    Text carCounter;
    bool enableCount;
    /// <summary>
    /// Starts at 0, so an initial count of 0 never writes the text.
    /// </summary>
    int lastCount;
    WaitForSeconds shortWait = new WaitForSeconds(0.1f);

    // Start is called before the first frame update
    void Start()
    {
        carCounter = GetComponent<Text>();
        enableCount = true;
        StartCoroutine(CountCars());
    }

    IEnumerator CountCars()
    {
        while (enableCount)
        {
            // While carParent is null the loop waits one extra tick before reading the count.
            if (AutoCarRepository.carParent == null)
            {
                yield return shortWait;
            }

            var count = PoolManager.Pool.ActiveCount;
            if (count != lastCount)
            {
                carCounter.text = count.ToString();
                lastCount = count;
            }

            yield return shortWait;
        }
    }

}
