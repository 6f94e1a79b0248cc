/*
 * Builds an endless loading-screen road from random prefabs parented under a RoadRoot object. Init
 * places the first piece at the origin and a second at the first one's NextPos child. Later pieces
 * come from CreateNext calls made by LoadCameraTrigger.
 */
using UnityEngine;

public class LoadRoadCreator : MonoBehaviour
{
    #region Объекты 

    public GameObject[] roadPrefs;
    private Transform roadRoot;
    #endregion Объекты 

    public static LoadRoadCreator Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        roadRoot = new GameObject("RoadRoot").transform;
        GameObject road = CreateNext(Vector3.zero);
        CreateNext(GetAndDisableNextPosition(road.transform));

        
    }
    
    public GameObject CreateNext(Vector3 nextPosition)
    {
        // The integer Random.Range excludes its upper bound, so any prefab index can be picked.
        var pref = roadPrefs[Random.Range(0, roadPrefs.Length)];
        // Pieces always have identity rotation, so a NextPos position that is offset sideways
        // shifts the road but never turns it.
        return Instantiate(pref, nextPosition, Quaternion.identity, roadRoot);
        
    }

    private Vector3 GetAndDisableNextPosition(Transform prefabTransform)
    {
        // Transform.Find looks for a child named NextPos and returns null if there is none.
        Transform nextTrigger = prefabTransform.Find("NextPos");
        // A piece already sits at this position, so the marker is deactivated and no further
        // collisions reach it.
        nextTrigger.gameObject.SetActive(false);
        return nextTrigger.position;
    }
}
