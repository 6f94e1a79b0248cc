using UnityEngine;

public class CarCounterEnabler : MonoBehaviour
{
    public GameObject carCounter;
    // Start is called before the first frame update
    void Start()
    {
        // The counter is shown only in test builds and is never hidden from here.
        if (GameManager.Instance.makeTest)
        {
            carCounter.SetActive(true);
        }
    }
}
