/*
 * A single cross-scene cache of prefabs loaded from Resources by path. Get returns the cached
 * prefab or loads it and stores it under its id.
 */
using UnityEngine;
using System.Collections.Generic;

//singleton for loading resources

public class ResourceLoader : MonoBehaviour
{
    public static ResourceLoader Instance;

    private void Awake()
    {
        if (Instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        Instance = this;
        resources = new Dictionary<string, GameObject>();
        DontDestroyOnLoad(gameObject);
    }

    public Dictionary<string, GameObject> resources;

    //read from cashe
    //load from resource repository and save it
    public GameObject Get(string resId)
    {
        if (resources.ContainsKey(resId))
            return resources[resId];

        return LoadResource(resId);
    }

    private GameObject LoadResource(string resId)
    {
        GameObject prefab = Resources.Load<GameObject>(resId);
        // A missing resource is stored as null too, so later calls for that id return null without
        // trying to load again.
        resources[resId] = prefab;
        return prefab;
    }

}
