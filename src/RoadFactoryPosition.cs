/*
 * A spawn snapshot taken at a road's first point or its second-to-last point, holding the heading,
 * each lane's world position, the z track position and which lanes to fill.
 */
using UnityEngine;
public class RoadFactoryPosition {

	public float trackPosition;
	public Vector3[] laneStart;
	public float carAngle;
	public int laneEndInd = RoadManager.laneCount;
	public RoadDirection roadDirection;
	public Road3d road;
	public int roadIndex;
	public int laneStartInd = 0;
	public bool isForward = false;

	public RoadFactoryPosition(Road3d road, bool isForward) {
		int length = RoadManager.laneCount;

		roadDirection = road.GetRoadDirection();
		// Backward spawning starts one point before the last point.
		roadIndex = isForward ? 0 : road.LastIndex() - 1;
		carAngle = road.GetAngle(roadIndex) ;
		laneStart = new Vector3[length];

		for(int i = 0; i < length; i++) {
			laneStart[i] = road.GetPoint(roadIndex, i);
		}
		trackPosition = road.GetPoint(roadIndex).z;
		this.road = road;
		this.isForward = isForward;

		if(road.GetRoadDirection() == RoadDirection.TwoWay) {
			// On two-way roads, forward spawning uses lanes 2 and 3 and backward spawning uses
			// lanes 0 and 1, matching Road3d's lane directions.
			laneStartInd = isForward ? 2 : 0;
			laneEndInd = isForward ? 4 : 2;
		}
	}

}
