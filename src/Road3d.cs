/*
 * Holds one road as a growing list of world points, each carrying its heading angle in radians in
 * the w component, along with per-lane direction flags and lateral lane offsets. A lane position
 * is the centre point pushed sideways by that lane's offset along the stored angle. Extend appends
 * another segment's points and registers its offsets with RoadOffset against the new point count,
 * so each index finds the offsets of its own segment.
 */
using System.Collections.Generic;
using UnityEngine;

public class Road3d {
	public List<Vector4> path;
	bool[] laneDirection;
	IRoadFiller roadFiller;
	RoadDirection roadDirection;
	RoadOffset roadOffset;
	float yoffset;

	public Road3d (ILane lane, IRoadFiller roadFiller, RoadDirection roadDirection, float yoffset) {
		this.path = new List<Vector4>(lane.PathToWorldPostion3d());

		this.roadFiller = roadFiller;
		this.roadDirection = roadDirection;
		this.yoffset = yoffset;

		SetLaneDirection();
		Debug.LogFormat("New Road at Yoffset: {0}", yoffset);

		float[] offsetArr = lane.GetLaneOffset();
		roadOffset = new RoadOffset();
		roadOffset.RegisterFirstOffset(offsetArr, this.path.Count);
	}

	void SetLaneDirection () {
		laneDirection = new bool[RoadManager.laneCount];
		for(int i = 0; i < RoadManager.laneCount; i++) {
			laneDirection[i] = GetLaneDirection(i);
		}
	}

	public void Extend (ILane lane) {
		path.AddRange(lane.PathToWorldPostion3d());
		roadOffset.RegisterOffset(lane.GetLaneOffset(), path.Count);
	}

	public RoadDirection GetRoadDirection () {
		return roadDirection;
	}

	bool GetLaneDirection (int laneIndex) {
		if(roadDirection == RoadDirection.Forward) {
			return true;
		}
		if(roadDirection == RoadDirection.Backward) {
			return false;
		}
		if(roadDirection == RoadDirection.TwoWay) {
			// On a two-way road lanes 0 and 1 run backward and lanes 2 and 3 run forward.
			return laneIndex >= 2;
		}
		return true;
	}

	public bool isForwardLane (int laneIndex) {
		return laneDirection[laneIndex];
	}

	public Vector3 GetPoint (int index) {
		return path[index];
	}

	public Vector3 GetPoint (int index, int laneIndex) {
		Vector4 point = path[index];
		float angle = point.w;
		float offset = roadOffset.GetOffset(index, laneIndex);

		// The offset is applied along (cos, sin) of the angle in the xz plane; with angle 0 and
		// offset 3.55, x grows by 3.55 and z stays the same.
		return new Vector3(
			point.x + offset * Mathf.Cos(angle),
			point.y,
			point.z + offset * Mathf.Sin(angle)
		);
	}

	public float GetAngle (int index) {
		return path[index].w * Mathf.Rad2Deg;
	}

	public float GetSlope (int index) {
		if(index + 1 < path.Count) {
			float ydiff = path[index + 1].y - path[index].y;
			if(Mathf.Abs(ydiff) > 0.01f) {
				// Rise divided by the z difference only; the result is 0 at the last point or when
				// the height change is 0.01 or less.
				return ydiff / (path[index + 1].z - path[index].z);
			}
		}
		return 0;
	}

	public bool HasPoint (int index) {
		return index >= 0 && index < path.Count;
	}

	public int LastIndex () {
		return path.Count - 1;
	}

	public Vector3 LastPoint () {
		return path[LastIndex()];
	}

	public void SetGameStart () {
		roadFiller.SetGameStart();
	}

}
