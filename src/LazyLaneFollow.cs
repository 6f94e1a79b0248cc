/*
 * Moves a kinematic car along the road's points without physics. CarInit copies lane, speed and
 * path step from the road data and schedules UpdatePosition every 0.1 s. Each tick advances the
 * car by its speed times the real time elapsed. The car returns to the pool when the road runs
 * out. Progress is kept in the shared roadData.pathIndex, so a switch to NPCLaneFollow continues
 * from the same point.
 */
using UnityEngine;

public class LazyLaneFollow : MonoBehaviour {
    float lazyUpdateInterval = 0.1f;

    float lastSeenTime;
    float speed;
    int pathIncrement;
    int laneIndex;

    Road3d road;
    Vector3 nextPosition;
    NPCRoadData roadData;
    NPCLifeCycle lifeCycle;

    /// <summary>
    /// The lane offset added on straight segments; FindPosition subtracts it to get back the
    /// on-road point.
    /// </summary>
    Vector3 lastOffset;

    void Awake() {
        lifeCycle = GetComponent<NPCLifeCycle>();
        roadData = GetComponent<NPCRoadData>();
    }

    public void CarInit() {
        pathIncrement = roadData.pathIncrement;
        road = roadData.road;
        laneIndex = roadData.laneIndex;
        speed = roadData.maxVelocity;

        lastSeenTime = Time.time;
        lastOffset = Vector3.zero;

        if (!road.HasPoint(roadData.pathIndex + pathIncrement)) {
            Deactivate();
            return;
        }

        // A random first delay spreads many cars' ticks across the interval.
        InvokeRepeating("UpdatePosition", Random.Range(0, lazyUpdateInterval), lazyUpdateInterval);
    }

    void OnTriggerEnter(Collider other) {
        if (!other.CompareTag("AICar"))
        {
            return;
        }

        if (lifeCycle.realMode) {
            return;
        }
        // When two dummy cars overlap, the one with the greater z releases itself.
        if (transform.position.z > other.transform.position.z) {
	        lifeCycle.ReleaseToPool();//Clear after self when close to behind 
        }
    }

    public float UpdatePosition() {
        float elapsed = Time.time - lastSeenTime;
        lastSeenTime = Time.time;

        float distance = speed * elapsed;

        if (FindPosition(distance)) {
            bool isStraight = AdjustRotation();
            lastOffset = isStraight ? roadData.lineOffsetSetting : Vector3.zero;
            transform.position = nextPosition + lastOffset;
        } else {
            Deactivate();
        }

        if (!lifeCycle.enableMovement) {
            // Once movement is disabled, this tick is the last one.
            CancelInvoke();
        }

        return distance;
    }

    bool AdjustRotation() {
        float angle = road.GetAngle(roadData.pathIndex);
        if (!roadData.isBackwardCar) {
            angle = -angle;
        } else {
            // Backward cars face the other way, so their yaw is turned by 180 degrees and their
            // pitch sign is flipped below.
            angle = 180 - angle;
        }

        float slope = road.GetSlope(roadData.pathIndex);
        float rotationX = -Mathf.Asin(slope) * Mathf.Rad2Deg;
        float carRotationX = roadData.isBackwardCar? -rotationX : rotationX;
        transform.rotation = Quaternion.Euler(carRotationX, angle, 0);

        // Within one degree of straight counts as straight, which turns the lane offset on.
        bool isStraight = roadData.isBackwardCar ? Mathf.Abs(180 - angle) <= 1 : Mathf.Abs(angle) <= 1;
        return isStraight;
    }

    public void DisableFollow() {
        CancelInvoke();
    }

    void Deactivate() {
	    lifeCycle.ReleaseToPool();//Clear after self when reach end
    }

    bool FindPosition(float distance) {
        float traveled = 0;
        float nextDistance = 0;

        Vector3 prevRoadPosition = transform.position - lastOffset;
        while (traveled <= distance) {
            if (!road.HasPoint(roadData.pathIndex + pathIncrement)) {
                return false;
            }
            Vector3 nextRoadPosition = road.GetPoint(roadData.pathIndex + pathIncrement, laneIndex);

            nextDistance = Vector3.Distance(prevRoadPosition, nextRoadPosition);
            if (traveled + nextDistance >= distance) {
                float remaining = (distance - traveled);
                // Example: with 3 already traveled and a distance of 5, a next step of length 4
                // gives remaining 2, so the car stops halfway along that step.
                nextPosition = Vector3.Lerp(prevRoadPosition, nextRoadPosition, remaining / nextDistance);
                return true;
            }

            traveled += nextDistance;
            prevRoadPosition = nextRoadPosition;
            roadData.pathIndex += pathIncrement;
        }

        return false;
    }
}
