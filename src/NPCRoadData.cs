using UnityEngine;

/// <summary>
/// Метаданные о пути и перемещении машины.
/// </summary>
public class NPCRoadData : MonoBehaviour {

    internal Road3d road;

    internal int pathIndex;

    internal int laneIndex;

    internal int pathIncrement;

    internal float maxVelocity;

    internal bool isBackwardCar;

    internal Vector3 lineOffsetSetting;

    // Макс. смещение от центра линии.
    const float lineOffsetMax = 0.8f;

    private NPCInfo npcInfo;

    private void Awake()
    {
        npcInfo = GetComponent<NPCInfo>();
    }

    public void Init(Road3d road, int pathIndex, int startLane, bool isBackwardCar = false)
    {
        this.road = road;
        this.pathIndex = pathIndex;
        this.isBackwardCar = isBackwardCar;
        laneIndex = startLane;

        // Forward cars take path indices upward (+1) and backward cars downward (-1), each with
        // its own speed cap from GlobalSettings.
        maxVelocity = !isBackwardCar ? GlobalSettings.Instance.maxVelocityFrw : GlobalSettings.Instance.maxVelocityBcw;
        pathIncrement = !isBackwardCar ? 1 : -1;
        SetupLineOffset();        
    }


    /// <summary>
    /// Only the X of the offset is set, as a sideways shift from the lane centre within ±0.8.
    /// </summary>
    private void SetupLineOffset()
    {
        // Не применяем к эвакуаторам.
        if (npcInfo.npc != NPCType.Normal) return;

        // На крайних линиях отступы рандомятся ближе к разделителям линий,
        // чтоб не выезжали на обочину.
        // Ближайшие линии - наоборот, чтоб не выезжали на встречку.
        if (laneIndex == 0)
        {
            // Lane 0 allows -0.4..0.8, lane 3 allows -0.8..0.4, and every other lane the full
            // ±0.8.
            lineOffsetSetting = new Vector3(Random.Range(-0.4f, lineOffsetMax), 0);
        }
        else if (laneIndex == 3)
        {
            lineOffsetSetting = new Vector3(Random.Range(-lineOffsetMax, 0.4f), 0);
        }
        else
        {
            lineOffsetSetting = new Vector3(Random.Range(-lineOffsetMax, lineOffsetMax), 0);
        }
    }

    /// <summary>
    /// Стохастический метод. В большинстве случаев машины будут выбирать сторону с наибольшим числом линий.
    /// </summary>
    /// <returns></returns>
    public int ChangeLaneDir()
    {
        // The edge lanes 0 and 3 can only move inward.
        if(laneIndex == 0)
        {
            return 1;   
        }
        else if(laneIndex == RoadManager.laneCount - 1)
        {
            return -1;
        }
        else if(road.GetRoadDirection() == RoadDirection.TwoWay)
        {
            // On a two-way road lane 1 only moves to -1 and lane 2 only to +1; any other inner
            // lane returns 0, meaning no change.
            if (laneIndex == 1)
            {
                return -1;
            }
            else if (laneIndex == 2)
            {
                return 1;
            }            

            return 0;
        }
        else
        {
            // Random.Range with ints excludes the upper bound, so Range(0, 2) picks -1 or 1.
            return new []{ -1, 1 }[Random.Range(0, 2)];
        }        
    }

    public void ChangeLane(int dir)
    {
        // A zero direction keeps the current lane and its offset.
        if (dir == 0) return;
        laneIndex += dir;
        // The offset is rolled again so it follows the edge-lane limits of the new lane.
        SetupLineOffset();
    }

}
