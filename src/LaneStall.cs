/*
 * Periodically spawns NPC cars at the start of road sections as the tracked car advances. Roads
 * register through AddLaneStart and AddLaneEnd. Forward spawn points are queued and used in order,
 * while the backward spawn point is a single slot that the latest road overwrites. Init starts a
 * coroutine that waits periodMin to periodMax seconds between waves. Each wave drops points the
 * car has passed and rolls a percentage per lane to place cars from the car pool. Awake must run
 * before roads register, because it creates the queue.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LaneStall : MonoBehaviour
{
    /// <summary>
    /// Awake sets this without a duplicate check, so the last instance to wake is the one
    /// referenced.
    /// </summary>
    public static LaneStall Instance;

    [Range(0.5f, 5f)]
    public float periodMin;
    [Range(0.5f, 5f)]
    public float periodMax;
    [Range(0, 100)]
    public int spawnPersentFrw;
    [Range(0, 100)]
    public int spawnPersentBcw;
    [Range(0, 100)]
    public int spawnTwoWayFrw;
    [Range(0, 100)]
    public int spawnTwoWayBcw;
    [Range(0f, .8f)]
    public float releaseDelayMax;

    protected Queue<RoadFactoryPosition> forwardQueue;

    private RoadFactoryPosition frwPos;
    private RoadFactoryPosition bcwPos;

    private void Awake()
    {
        Instance = this;
        forwardQueue = new Queue<RoadFactoryPosition>();
    }

    /// <summary>
    /// In test mode a single fill percentage replaces all four spawn chances. Spawning starts
    /// unless the test case turns car stalls off.
    /// </summary>
    public void Init(bool makeTest, TestCase testCase)
    {
        Debug.Log("LaneStall Init");
        if (makeTest)
        {
            spawnPersentBcw = testCase.carFillPersent;
            spawnPersentFrw= testCase.carFillPersent;
            spawnTwoWayBcw = testCase.carFillPersent;
            spawnTwoWayFrw = testCase.carFillPersent;
        }

        if(!makeTest || testCase.enableCarStalls)
        {
            StartCoroutine(CreateCarsProcess());
        }
    }

    public void AddLaneStart(Road3d road, bool isGameStarted)
    {
        RoadDirection direction = road.GetRoadDirection();
        if (direction == RoadDirection.Forward || direction == RoadDirection.TwoWay)
        {
            forwardQueue.Enqueue(new RoadFactoryPosition(road, true));
        }

        if (direction == RoadDirection.Backward || direction == RoadDirection.TwoWay)
        {
            if (isGameStarted)
            {
                //Other way the road won't be in queue forward
                bcwPos = new RoadFactoryPosition(road, false);
            }
            //otherway we are just starting at this moment
        }
    }

    public void AddLaneEnd(Road3d road)
    {
        // Roads that run only forward get no backward spawn point at their end. Backward and
        // two-way ends replace the current one.
        if (road.GetRoadDirection() == RoadDirection.Forward)
            return;

        bcwPos = new RoadFactoryPosition(road, false);
    }

    private IEnumerator CreateCarsProcess()
    {
        // The first wave waits exactly periodMin. Later waves each draw a random period within the
        // range.
        var period = periodMin;
        yield return new WaitForSeconds(period);
        
        while (enabled)
        {
            float carPos = CarCreator.Instance.GetCarPosition().z;
            UpdateFrwFactory(carPos);
            UpdateBcwFactory(carPos);

            if (frwPos != null)
            {
                CreateCars(frwPos);
            }
            if (bcwPos != null)
            {
                CreateCars(bcwPos);
            }
            period = UnityEngine.Random.Range(periodMin, periodMax);
            yield return new WaitForSeconds(period);
        }
    }

    private void UpdateBcwFactory(float carPos)
    {
        // A backward point is dropped once the car is more than 3 units past it. After that, only
        // a new AddLaneStart or AddLaneEnd call sets one again.
        if (bcwPos == null || bcwPos.trackPosition + 3 < carPos) //3 is a hack!
        {
            if(bcwPos != null)
                Debug.Log("Disabling backward factory");

            bcwPos = null;
        }
    }

    private void UpdateFrwFactory(float carPos)
    {
        // Forward points advance by at most one per wave. When the car passes the current point,
        // the next queued road replaces it even if that road is also behind. With an empty queue,
        // forward spawning pauses.
        if (frwPos == null || frwPos.trackPosition < carPos)
        {
            if (forwardQueue.Count > 0)
            {
                frwPos = forwardQueue.Dequeue();
            }
            else
            {
                frwPos = null;
            }
        }
    }

    private void CreateCars(RoadFactoryPosition factPos)
    {
        int percent;
        // Two-way roads use their own chance per direction. Each lane from laneStartInd up to
        // laneEndInd minus one rolls independently, so at 40 percent a lane gets a car in about 2
        // of 5 waves.
        if(factPos.roadDirection == RoadDirection.TwoWay)
        {
            percent = factPos.isForward ? spawnTwoWayFrw : spawnTwoWayBcw;
        }
        else
        {
            percent = factPos.isForward ? spawnPersentFrw : spawnPersentBcw;
        }

        for (int i = factPos.laneStartInd; i < factPos.laneEndInd; ++i)
        {
            if (UnityEngine.Random.Range(0, 100) < percent)
            {           
                StartCoroutine(CreateCar(i, factPos));
            }
        }
    }

    private IEnumerator CreateCar(int laneInd, RoadFactoryPosition factPos)
    {
        // Placement happens on the next frame rather than inside the CreateCars loop.
        yield return null;
        GameObject car = PoolManager.Pool.Place(factPos.laneStart[laneInd], factPos.isForward == false, factPos.carAngle);
        NPCLifeCycle npc = car.GetComponent<NPCLifeCycle>();
        // The backward flag is the inverse of isForward and is passed both to the pool, which sets
        // the rotation, and to the car's lifecycle together with its road and lane.
        npc.Init(factPos.road, factPos.roadIndex, laneInd, factPos.isForward == false);
    }
}
