/*
 * On Start, hides defaultChild if it is active and activates one child chosen at random.
 */
using UnityEngine;
public class RandomChildEnabler : MonoBehaviour
{
    public GameObject defaultChild;

    // Use this for initialization
    void Start()
    {
        if (defaultChild != null && defaultChild.activeSelf)
            defaultChild.SetActive(false);

        int childCount = transform.childCount;

        if (childCount > 0)
        {
            // If defaultChild is itself a child, it can be the one picked and re-enabled.
            int rnd = UnityEngine.Random.Range(0, childCount);
            transform.GetChild(rnd).gameObject.SetActive(true);
        }

    }
}
