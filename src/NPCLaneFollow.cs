/*
 * Steers a physics-driven NPC car toward successive road points. Update moves the target forward
 * once the car is within 5 units of it. FixedUpdate turns the heading to that target into a signed
 * steer angle for NPCController. Normal cars may change lane at most once per CarInit. The
 * component starts disabled and is enabled only by CarInit; when the road runs out, the direction
 * becomes zero, the car brakes and it is released to the pool.
 */
using UnityEngine;

public class NPCLaneFollow : MonoBehaviour {
    /// <summary>
    /// Half extents of the box checked for obstacles in the target lane.
    /// </summary>
    Vector3 size = new Vector3(1.2f, 0.5f, 3.6f);

    NPCRoadData roadData;
    NPCLifeCycle lifeCycle;
    NPCController controller;
    NPCType npcType;

    Road3d road;
    int pathIncrement;
    int laneIndex;
    float speed;

    Vector3 lineOffset;
    Vector3 direction;

    Vector3 nextPoint;

    bool hadLaneChange;
    
    Vector3 pos;
    bool lastLaneChange;

    void Awake() {
        roadData = GetComponent<NPCRoadData>();
        lifeCycle = GetComponent<NPCLifeCycle>();
        controller = GetComponent<NPCController>();

        npcType = GetComponent<NPCInfo>().npc;
        enabled = false;
    }

    public void CarInit() {
        pathIncrement = roadData.pathIncrement;
        road = roadData.road;
        laneIndex = roadData.laneIndex;
        speed = roadData.maxVelocity;
        hadLaneChange = false;

        enabled = true;

        if (!road.HasPoint(roadData.pathIndex + pathIncrement)) {
            Deactivate();
            return;
        }

        lineOffset = roadData.lineOffsetSetting;
        nextPoint = road.GetPoint(roadData.pathIndex + pathIncrement, laneIndex) + lineOffset;
        SetDirection();
        controller.Init();
    }

    public void DisableFollow() {
        enabled = false;
    }

    void Deactivate() {
	    lifeCycle.ReleaseToPool();//Clear after self when reach end
    }

    void SetDirection() {
        // The direction is recomputed each physics step from the current position, so drift away
        // from the target keeps being corrected.
        direction = (nextPoint - transform.position).normalized;
    }


    void Update() {
        Vector3 myPosition = transform.position;
        float currentDistance = Vector3.Distance(myPosition, nextPoint);

        if (currentDistance < 5) {
            roadData.pathIndex += pathIncrement;
            if (road.HasPoint(roadData.pathIndex + pathIncrement)) {
                int newPathInd = roadData.pathIndex + pathIncrement;
                float angle = road.GetAngle(newPathInd);
                // The lane offset is dropped on points that turn more than 1 degree.
                Vector3 newLineOffset =  Mathf.Abs(angle) > 1 ? Vector3.zero : lineOffset;
                nextPoint = road.GetPoint(newPathInd, laneIndex) + newLineOffset;

                SetDirection();
            } else {
                direction = Vector3.zero;
                Deactivate();
            }
        }
    }

    void ChangeLanePossibility() {
        // Range(0,1000) > 2 lets only rolls 0, 1 and 2 through, about 0.3% per physics step.
        if (hadLaneChange || !lifeCycle.enableMovement || Random.Range(0, 1000) > 2) {
            return;
        }

        int dir = roadData.ChangeLaneDir();

        bool clear = CheckClear(roadData.laneIndex + dir);

        if (dir == 0 || !clear) {
            return;
        }

        // This flag blocks further lane changes until the next CarInit.
        hadLaneChange = true;

        roadData.ChangeLane(dir);
        laneIndex = roadData.laneIndex;
        lineOffset = roadData.lineOffsetSetting;
    }

    bool CheckClear(int laneIndex) {
        // Only nearly straight points, within 0.1 degree, allow a lane change.
        bool isStraight = road.HasPoint(roadData.pathIndex) && Mathf.Abs(road.GetAngle(roadData.pathIndex)) < 0.1f;
        if (!isStraight) return false;

        // The gap between lanes at the current point is added to the car's position to test the
        // spot it would move to, raised one unit.
        Vector3 offset = road.GetPoint(roadData.pathIndex, laneIndex) - road.GetPoint(roadData.pathIndex, this.laneIndex);

        pos = transform.position + offset + Vector3.up;
        return !Physics.CheckBox(pos, size);
    }

    void DebugCast() {
        var raycast = Physics.BoxCastAll(pos, size, Vector3.forward, Quaternion.identity, 0);
        Debug.Log("Hit Count: " + raycast.Length);
        for (int i = 0; i < raycast.Length; i++) {
            Debug.Log("Hit: " + raycast[i].collider.gameObject.name, raycast[i].collider.gameObject);
        }
    }

    void OnDrawGizmos() {
        Gizmos.color = Color.blue;
        Gizmos.DrawCube(pos, size * 2);

        if (hadLaneChange && !lastLaneChange) {
            lastLaneChange = true;
        }
    }

    void FixedUpdate() {
        SetDirection();
        float angle = SignedAngle(transform.forward, direction);
        // A zero direction, set when the road ends, means brake instead of steer.
        if (direction == Vector3.zero) {
            Stop();
        } else {
            MoveForward(angle);
        }

        if (npcType == NPCType.Normal) {
            ChangeLanePossibility();
        }
    }

    

    void OnDrawGizmosSelected() {
        Gizmos.color = Color.red;
        Vector3 offset = new Vector3(0, 0.1f, 0);
        Gizmos.DrawLine(transform.position + offset, transform.position + offset + 5 * direction);
        Gizmos.DrawSphere(nextPoint + Vector3.up / 4, 0.5f);
    }

    float SignedAngle(Vector3 v1, Vector3 v2) {
        // Up crossed with forward gives the car's right, so the sign is positive when v2 leans
        // right: a target 30 degrees to the right returns 30.
        Vector3 pr1 = Vector3.Cross(Vector3.up, v1);
        float unsigned_angle = Vector3.Angle(v2, v1);
        float sign = Mathf.Sign(Vector3.Dot(v2, pr1));
        float signed_angle = sign * unsigned_angle;
        return signed_angle;
    }

    private void MoveForward(float angle) {
        if (lifeCycle.enableMovement) {
            controller.Move(angle, false);
        } else {
            Stop();
        }
    }

    void Stop() {
        // Brakes with the wheels straight; this is also used when movement is disabled.
        controller.Move(0, true);
    }
}
