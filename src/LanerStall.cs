/*
 * Fills road sections with NPC cars on a block pattern. BlockRandom chooses a car count between
 * its min and max for each block of 16 spots, then picks that many sorted spot positions.
 * BlockRoadFiller steps through the lanes in turn, advancing each by one window, and places a car
 * when the shared spot counter reaches the next chosen position. LaneFiller keeps each lane's
 * progress, so ExtendRoad resumes where the previous section stopped. Cars come from PoolManager
 * and are given their road, path index and lane.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class BlockRandom
{
    private int block;

    private int min;
    private int max;
    private int cur;

    private List<int> shuffled;
    private List<int> numbers;

    public BlockRandom(int blockSize, int minSize, int maxSize)
    {
        block = blockSize;
        min = minSize;
        max = maxSize;
        numbers = new List<int> (blockSize);
        shuffled = new List<int>(blockSize);
        Reset();
    }

    public void Reset()
    {
        numbers.Clear();
        // shuffled becomes a permutation of 0 to block minus 1, and cur becomes the number of
        // spots to use in this block.
        PoolManager.ShuffledList(shuffled, block);
        cur = UnityEngine.Random.Range(min, max + 1);
        int bias = UnityEngine.Random.Range(0, block);
        PrepareList(bias);
    }

    private void PrepareList(int bias)
    {
        // Takes cur consecutive entries of the permutation, wrapping at the end: with block 16,
        // cur 3 and bias 14, it takes the entries at 14, 15 and 0. Sorting lets the rising spot
        // counter meet them in order.
        for(int i = 0;i < cur;++i)
        {
            int index = (i + bias) % block;
            numbers.Add(shuffled[index]);
        }
        numbers.Sort();
    }

    public bool MoveNext()
    {
        // cur counts down the remaining numbers in the block. With a block of {2, 7, 11},
        // successive MoveNext and Current calls give 2, 7, 11, and the next call starts a new
        // block.
        cur--;
        if(cur < 0)
        {
            Reset();
            // The fresh block starts at its first number after this decrement; false tells that a
            // block has ended.
            cur--; //Move to 0
            return false;
        }
        return true;
    }

    public int Current {
        get
        {
            // With min or max set to 0, Current is -1, which never equals a spot index, so no cars
            // are placed.
            if(min == 0 || max == 0)
                return -1;

            // Reads from the front: after the first MoveNext of a block, cur is Count minus 1, so
            // this yields index 0.
            return numbers[numbers.Count - cur - 1];
        }
    }
}

public class BlockRoadFiller : IRoadFiller
{
    private RoadFillerParams p;
    private Road3d road;
    private int[] fillPersent;

    private BlockRandom blockRandom;
    
    private const int blockSize = 16;
    /// <summary>
    /// nextSpot and spot persist across ExtendRoad calls, so the block pattern continues from one
    /// section to the next.
    /// </summary>
    private int nextSpot;

    private int spot;

    private LaneFiller[] laneFiller;

    public BlockRoadFiller(RoadFillerParams fillerParams)
    {
        p = fillerParams;
        blockRandom = new BlockRandom(blockSize, p.blockFillMin, p.blockFillMax);
        fillPersent = new int[RoadManager.laneCount];
        laneFiller = new LaneFiller[RoadManager.laneCount];
    }

    public void Init(Road3d road, bool isGameStarted)
    {
        Debug.Log("Init Road Filler");
        this.road = road;

        for (int i = 0; i < RoadManager.laneCount; i++)
        {
            // A new LaneFiller per lane on each Init discards any progress kept for the previous
            // road.
            laneFiller[i] = new LaneFiller(road, i, p.spawnWindow, p.carHalfSize);
        }

        for (int i = 0; i < RoadManager.laneCount; i++)
        {
            if (road.GetRoadDirection() == RoadDirection.TwoWay)
            {
                fillPersent[i] = road.isForwardLane(i) ? p.fillTwoWayFrw : p.fillTwoWayBcw;
            }
            else
            {
                fillPersent[i] = road.isForwardLane(i) ? p.fillPersentFrw : p.fillPersentBwd;
            }
        }

        nextSpot = NextSpotToFill();
        ExtendRoad(0);
    }

    public void ExtendRoad(int roadIndex)
    {
        int lastIndex = road.LastIndex();
        FillAllLanes(roadIndex, lastIndex);
    }

    private void FillAllLanes(int roadIndex, int lastIndex)
    {
        for (int i = 0; i < RoadManager.laneCount; i++)
        {
            // Each lane starts at its road's first point when roadIndex is 0, and otherwise at the
            // end of its last window.
            laneFiller[i].InitFill(roadIndex, lastIndex);
        }

        bool canMoving = true;
        while (canMoving)
        {
            canMoving = false;
            for (int i = 0; i < RoadManager.laneCount; i++)
            {
                // Spot advances only for a lane that had room; the pass goes on while any lane has.
                bool moved = laneFiller[i].FillSpot(spot == nextSpot);
                canMoving |= moved;
                if(moved) //if something was filled! move to next position!
                {
                    if (spot == nextSpot)
                        nextSpot = NextSpotToFill();
                    
                    // The spot counter is shared across lanes, so with four lanes the spots 0 to 3
                    // fall to lanes 0 to 3 in the first round.
                    spot = (spot + 1) % blockSize;
                }
            }
        }
    }

    private int NextSpotToFill()
    {
        blockRandom.MoveNext();
        return blockRandom.Current ;
    }
    
    public void SetGameStart()
    {
    }
}

public class LaneFiller
{
    private Vector3 fillEndPos;
    private Road3d road;
    private int laneIndex;

    private float spawnWindow;
    private float fillPersent;
    private float carHalfSize;

    //Current values
    private Vector3 curPos;
    private Vector3 endPos;
    private float spawnInnerPos;
    private int curIndex;

    private bool spawnLastTime = true;

    public LaneFiller(Road3d road, int laneIndex, float spawnWindow, float carHalfSize)
    {
        this.road = road;
        this.laneIndex = laneIndex;
        this.spawnWindow = spawnWindow;
        this.carHalfSize = carHalfSize;
    }

    /// <summary>
    /// endIndex sets the lane point where filling stops, and only startIndex 0 restarts from the
    /// road's beginning.
    /// </summary>
    public void InitFill(int startIndex, int endIndex)
    {
        curIndex = startIndex;
        endPos = road.GetPoint(endIndex, laneIndex);
        if (startIndex == 0)
        {
            curPos = road.GetPoint(curIndex, laneIndex);
        }
        else
        {
            curPos = fillEndPos;
        }
    }

    public bool FillSpot(bool fill)
    {
        // Returns false once the remaining lane length is within one window, which tells the
        // caller that this lane is full.
        if (Vector3.Distance(curPos, endPos) <= spawnWindow)
        {
            return false;
        }

        if (spawnLastTime)
        {
            spawnInnerPos = UnityEngine.Random.Range(carHalfSize, spawnWindow - carHalfSize);
        }
        else
        {
            spawnInnerPos = UnityEngine.Random.Range(0, spawnWindow - carHalfSize);
        }
        spawnInnerPos = spawnWindow / 2; //Centered car for block road
        // One call covers exactly one window: with spawnWindow 10, the car sits 5 units in and the
        // lane advances to 10.
        curPos = FindPosition(ref curIndex, road, curPos, spawnInnerPos, laneIndex);

        if(fill)
        {
            CreateCar(laneIndex, curIndex, curPos);
            spawnLastTime = true;
        }
        else
            spawnLastTime = false;

        Vector3 windowEndPos = FindPosition(ref curIndex, road, curPos, spawnWindow - spawnInnerPos, laneIndex);
        curPos = windowEndPos;
        fillEndPos = windowEndPos;
        return true;
    }


    /// <summary>
    /// Walks along the lane's path points from startPos, summing segment lengths, and interpolates
    /// inside the segment that reaches the target distance. With segments of 3 and 4 and a target
    /// of 5, it moves past the first segment and returns halfway along the second. curIndex is
    /// advanced in the caller to the start of that segment.
    /// </summary>
    public static Vector3 FindPosition(
      ref int curIndex,
      Road3d road,
      Vector3 startPos,
      float spawnerInnerPos, int laneIndex)
    {
        float curDist = 0;
        float dist = 0;
        Vector3 prevPoint = startPos;

        while (curDist <= spawnerInnerPos)
        {
            Vector3 point = road.GetPoint(curIndex + 1, laneIndex);
            dist = Vector3.Distance(prevPoint, point);
            if (curDist + dist >= spawnerInnerPos)
            {
                float extraDist = spawnerInnerPos - curDist;
                return Vector3.Lerp(prevPoint, point, extraDist / dist);

            }
            curDist += dist;
            prevPoint = point;
            curIndex++;
        }

        return Vector3.zero;
    }


    /// <summary>
    /// Angle and slope come from the path index just before the car, and backward lanes get a
    /// reversed car from the pool.
    /// </summary>
    private Transform CreateCar(int laneIndex, int pathIndex, Vector3 pos)
    {
        float angle = road.GetAngle(pathIndex);
        float slope = road.GetSlope(pathIndex);
        bool isForward = road.isForwardLane(laneIndex);
        GameObject car = PoolManager.Pool.Place(pos, isForward == false, angle, slope);
        NPCLifeCycle npcLifCycle = car.GetComponent<NPCLifeCycle>();
        npcLifCycle.Init(road, pathIndex, laneIndex, isForward == false);
        return car.transform;
    }
}
