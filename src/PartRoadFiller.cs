/*
 * A random road filler. For each lane it steps along in windows of spawnWindow length, and in each
 * window it rolls the lane's fill percentage to place one car at a random point inside. Per-lane
 * end positions are kept, so ExtendRoad resumes where the previous section stopped. Its static
 * MakeRoadFiller picks the filler: it returns the block filler in normal play and a filler that
 * does nothing for a disabled test case.
 */
using System;
using UnityEngine;

public class PartRoadFiller: IRoadFiller
{
    private RoadFillerParams p;
    private Road3d road;
    private int[] fillPersent;

    private float yoffset;

    //Filler states
    Vector3[] fillEndPos;

    public PartRoadFiller(RoadFillerParams fillerParams)
    {
        p = fillerParams;
        fillEndPos = new Vector3[RoadManager.laneCount];
        fillPersent = new int[RoadManager.laneCount];
    }

    public void SetGameStart()
    {
        //Do nothing
    }

    public void Init(Road3d road, bool isGameStarted)
    {
        Debug.Log("Init Road Filler");
        this.road = road;

        // Each lane's chance depends on whether the road is two-way and whether that lane runs
        // forward.
        for (int i = 0; i < RoadManager.laneCount; i++)
        {
            if (road.GetRoadDirection() == RoadDirection.TwoWay)
            {
                fillPersent[i] = road.isForwardLane(i) ? p.fillTwoWayFrw : p.fillTwoWayBcw;
            } else
            {
                fillPersent[i] = road.isForwardLane(i) ? p.fillPersentFrw : p.fillPersentBwd;
            }
        }
        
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
            FillLane(i, roadIndex, lastIndex);
        }
    }

    private void FillLane(int laneIndex, int startIndex, int endIndex)
    {
        int curIndex = startIndex;
        Vector3 curPos;
        Vector3 endPos = road.GetPoint(endIndex, laneIndex);
        // Only the first section starts at the lane's first point. Later sections continue from
        // where that lane's last window ended.
        if (startIndex == 0)
        {
            curPos = road.GetPoint(curIndex, laneIndex);
        }
        else
        {
            curPos = fillEndPos[laneIndex];
        }
        float spawnInnerPos = 0; 
        bool spawnLastTime = true;

        while (Vector3.Distance(curPos, endPos) > p.spawnWindow)
        {
            // After a car, the spot stays carHalfSize from the window start, keeping car centers
            // at least two half sizes apart. With spawnWindow 10 and carHalfSize 2, the range is 2
            // to 8 after a car and 0 to 8 after an empty window.
            if (spawnLastTime)
            {
                spawnInnerPos = UnityEngine.Random.Range(p.carHalfSize, p.spawnWindow - p.carHalfSize);
            } else
            {
                spawnInnerPos = UnityEngine.Random.Range(0, p.spawnWindow - p.carHalfSize);
            }
            // With fillPersent 30, a car is placed when the roll is 0 to 29, which is 30 of the
            // 100 possible values.
            if (fillPersent[laneIndex] > UnityEngine.Random.Range(0, 100))
            {
                curPos = FindPosition(ref curIndex, road, curPos, spawnInnerPos, laneIndex);
                CreateCar(laneIndex, curIndex, curPos);
                spawnLastTime = true;
            }
            else
            {
                spawnLastTime = false;
                // No car: curPos is still the window's start, so the whole window is passed.
                spawnInnerPos = 0;
            }

            // Advances by the rest of the window, so each iteration consumes exactly spawnWindow:
            // a car at 3 in a window of 10 moves 7 further.
            Vector3 windowEndPos = FindPosition(ref curIndex, road, curPos, p.spawnWindow - spawnInnerPos, laneIndex);
            curPos = windowEndPos;
            // Stored per lane, so the next ExtendRoad call can continue this lane.
            this.fillEndPos[laneIndex] = windowEndPos;

        }
    }


    /// <summary>
    /// Walks the path points from startPos, summing segment lengths, and interpolates within the
    /// segment that reaches spawnerInnerPos. curIndex is left in the caller at that segment's
    /// start.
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
            curIndex ++;
        }

        return Vector3.zero;
    }


    private Transform CreateCar(int laneIndex, int pathIndex, Vector3 pos)
    {
        // Angle and slope are read at the path index the walk stopped at, and backward lanes get a
        // reversed car.
        float angle = road.GetAngle(pathIndex);
        float slope = road.GetSlope(pathIndex);
        bool isForward = road.isForwardLane(laneIndex);
        GameObject car = PoolManager.Pool.Place(pos, isForward == false, angle, slope);
        NPCLifeCycle npcLifCycle = car.GetComponent<NPCLifeCycle>();
        npcLifCycle.Init(road, pathIndex, laneIndex, isForward == false);
        return car.transform;
    }

    public static IRoadFiller MakeRoadFiller(RoadFillerParams roadParams, bool makeTest)
    {
        // Only a test run whose road parameters are disabled gets the filler that does nothing.
        if (makeTest && !roadParams.isEnabled)
        {
            return new EmptyRoad();
        }
        return new BlockRoadFiller(roadParams);
    }


    private class EmptyRoad : IRoadFiller
    {
        public void ExtendRoad(int lastRoadIndex) { }
        public void Init(Road3d road, bool isGameStarted) { }
        public void SetGameStart() { }
    }
}
