/*
 * Maps each customisation type to its "new" badge object and exposes the most recently awakened
 * instance as Instance. Other code can then show one badge or hide all of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomisationNewBadge : MonoBehaviour
{
    public static CustomisationNewBadge Instance;
    public CustomisationType[] customisationType;
    public GameObject[] newBadges;

    private Dictionary<CustomisationType, GameObject> badges = null;

    private void Awake()
    {
        badges = new Dictionary<CustomisationType, GameObject>();
        // Pairs the two inspector arrays by index, so newBadges must be at least as long as
        // customisationType. If a type appears twice, its last badge wins.
        for(int i = 0; i < customisationType.Length; i++)
        {
            badges[customisationType[i]] = newBadges[i];
        }

        Instance = this;
    }

    void Start()
    {

    }

    public void SetNew(CustomisationType customType)
    {
        Debug.Log($"Set new bage for {customType}");
        // Throws KeyNotFoundException for a type that is not listed in customisationType.
        badges[customType].SetActive(true);
    }

    public void ResetAllNew()
    {
        Debug.Log("Resseting new badges");
        foreach (var badge in badges)
        {
            badge.Value.SetActive(false);
        }
    }
}
