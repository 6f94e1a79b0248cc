/*
 * Pools NPC cars as inactive children of one instance that survives scene loads. The prefab table
 * lists each common prefab twice and each rare one once, so common cars come up twice as often.
 * The queue holds the sibling indices of free cars in shuffled order. Place dequeues one, first
 * creating a child from a random prefab when none are free, and Release re-enqueues a car by its
 * sibling index. That index lookup depends on the children staying in creation order.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PoolManager : MonoBehaviour
{
    #region Singleton
    public static PoolManager Pool;
    #endregion

    #region Inspector
    [SerializeField] private GameObject[] commonArr;
    [SerializeField] private GameObject[] rareArr;

    [SerializeField]
    [Range(1, 5)]
    private int initCarSetCount;
    #endregion

    private GameObject[] carPrefArr;

    private Queue<int> orderQueue;
    private int curCount;

    private List<int> list;


    private void Awake()
    {
        if (Pool != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        InitManager();
        InitPool();
        DontDestroyOnLoad(gameObject);
        
    }

    /// <summary>
    /// The number of cars created minus the number waiting in the queue.
    /// </summary>
    public int ActiveCount
    {
        get
        {
            return curCount - orderQueue.Count;
        }
    }

    public void ReleaseAll()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.activeSelf)
            {
                // Release is left to each car's lifecycle component rather than done here.
                child.GetComponent<NPCLifeCycle>().ReleaseToPool();
            }
        }
    }

    private void InitManager()
    {
        Pool = this;
        // With 3 common and 2 rare prefabs, this gives 8 slots: common at 0 to 2 and again at 3 to
        // 5, rare at 6 and 7.
        int poolSize = 2 * commonArr.Length + rareArr.Length;
        orderQueue = new Queue<int>(poolSize);
        carPrefArr = new GameObject[poolSize];

        list = new List<int>();

        int commonCount = commonArr.Length;
        for (int i = 0; i < commonCount; i++)
        {
            carPrefArr[i] = commonArr[i];
            carPrefArr[i  + commonCount] = commonArr[i];
        }
        for (int i = 0; i < rareArr.Length; i++)
        {
            carPrefArr[i + commonCount * 2] = rareArr[i];
        }
    }

    private void InitPool()
    {
        // With 8 slots and initCarSetCount 2, this creates 16 children, and child i uses slot i
        // modulo 8.
        int initialCount = initCarSetCount * carPrefArr.Length;
        for (int i = 0; i < initialCount; ++i)
        {
            CreateObject(i % carPrefArr.Length);
            curCount++;
        }
        EnqueInitialValues(initialCount);
    }

    private void EnqueInitialValues(int count)
    {
        // Queuing the child indices in shuffled order makes the first cars placed come out in
        // random order.
        ShuffledList(list, count);

        for (int i = 0; i < count; i++)
        {
            orderQueue.Enqueue(list[i]);
        }


    }

    #region Shuffled list
    /// <summary>
    /// Rebuilds the list as 0 to count minus 1, then permutes it in place by swapping each position
    /// from the end down with a random earlier one.
    /// </summary>
    public static void ShuffledList(List<int> list, int count)
    {
        list.Clear();
        for (int i = 0; i < count; i++)
        {
            list.Add(i);
        }

        //Knuth shuffle algorithm
        int n = count;
        while (n > 1)
        {
            n--;
            int k = UnityEngine.Random.Range(0, n);
            int tmp = list[n];
            list[n] = list[k];
            list[k] = tmp;
        }
    }
    #endregion

    private void CreateObject()
    {
        CreateObject(UnityEngine.Random.Range(0, carPrefArr.Length));
        // A new child is appended last, so its sibling index equals curCount before the increment.
        orderQueue.Enqueue(curCount++);
    }

    private GameObject CreateObject(int ind)
    {
        GameObject car = GameObject.Instantiate(carPrefArr[ind], transform);
        NPCMeshSelector npcMeshSelector = car.GetComponent<NPCMeshSelector>();
        if (npcMeshSelector != null)
            npcMeshSelector.Select();
        car.name = "npc_"+ind;
        car.SetActive(false);
        return car;
    }

    //for building level
    public GameObject Place(Vector3 position, bool isBackwardCar, float roadAngle, float slope = 0)
    {
        if (orderQueue.Count == 0)
            CreateObject();

        // The slope is read as the sine of the pitch: slope 0.5 gives -30 degrees. Backward cars
        // face 180 degrees around and take the opposite pitch.
        float anguleOffset = -Mathf.Asin(slope) * Mathf.Rad2Deg;
        Quaternion rotation = !isBackwardCar ?
            Quaternion.Euler(anguleOffset, -roadAngle, 0)
            : Quaternion.Euler(-anguleOffset, 180.0f - roadAngle, 0);


        int poolIndex = orderQueue.Dequeue();
        Transform childT = transform.GetChild(poolIndex);
        GameObject child = childT.gameObject;
        childT.position = position;
        childT.rotation = rotation;
        child.SetActive(true);
        return child;
    }

    public void Release(GameObject gameObject)
    {
        gameObject.SetActive(false);
        // The sibling index is the key Place uses with GetChild.
        int ind = gameObject.transform.GetSiblingIndex();
        orderQueue.Enqueue(ind);
    }
}
