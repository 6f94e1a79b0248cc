/*
 * Switches an NPC car between a kinematic dummy mode moved by LazyLaneFollow and a physics real
 * mode driven by NPCLaneFollow, following its visibility. Every Init starts in dummy mode after
 * resetting hit state and road data. Release disables both followers before returning the car to
 * the pool.
 */
using UnityEngine;

public class NPCLifeCycle : MonoBehaviour {
    /// <summary>
    /// LazyLaneFollow skips its overlap cleanup while this is true.
    /// </summary>
    internal bool realMode;

    public GameObject wheelsRoot;
    public GameObject collidersRoot;

    internal bool enableMovement;

    Rigidbody rb;
    LazyLaneFollow lazyFollow;
    NPCLaneFollow npcFollow;
    NPCController controller;
    NPCRoadData roadData;
    HitManager hitManager;
    ISpecialNPCEvent moneyVan;

    private void Awake() {
        rb = GetComponent<Rigidbody>();
        lazyFollow = GetComponent<LazyLaneFollow>();
        npcFollow = GetComponent<NPCLaneFollow>();
        controller = GetComponent<NPCController>();
        roadData = GetComponent<NPCRoadData>();
        hitManager = GetComponent<HitManager>();
        moneyVan = GetComponent<ISpecialNPCEvent>();
    }

    public void Init(Road3d road, int pathIndex, int startLane, bool isBackwardCar) {
        enableMovement = true;

        hitManager.Init();
        // Road data must be set before ToDummyMode, because CarInit copies lane, speed and path
        // from it.
        roadData.Init(road, pathIndex, startLane, isBackwardCar);
        ToDummyMode();

        if (moneyVan != null) {
            moneyVan.Init();
        }
    }

    public void StopMovment() {
        Debug.Log("Stoppiinnggg");
    }

    void ChangeSettings(bool isRealMode) {
        wheelsRoot.SetActive(isRealMode);
        collidersRoot.SetActive(isRealMode);
        rb.isKinematic = !isRealMode;
    }

    void ToRealMode() {
        realMode = true;
        ChangeSettings(true);
        // The old follower stops before the new one starts, so only one of them moves the car.
        lazyFollow.DisableFollow();
        npcFollow.CarInit();
    }

    void ToDummyMode() {
        realMode = false;
        ChangeSettings(false);
        npcFollow.DisableFollow();
        lazyFollow.CarInit();
    }

    public void ReleaseToPool() {
        npcFollow.DisableFollow();
        lazyFollow.DisableFollow();
        PoolManager.Pool.Release(gameObject);
    }

    public void OnVisibilityChange(bool isVisible) {
        if (isVisible) {
            ToRealMode();
        } else {
            ToDummyMode();
        }
    }
}
