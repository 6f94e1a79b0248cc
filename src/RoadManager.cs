/*
 * A singleton that turns each registered prefab carrying an ILane into road geometry. Each
 * side-road segment gets its own Road3d and filler and is passed to SideStall, but it is not
 * stored in Roads. Other segments either start a new Road3d, when the lane marks a start or no
 * road exists yet, with a fresh filler kept in the roadFiller field, or they extend the last road
 * and tell that filler to extend. Awake must run first because it fetches the params component
 * that every registration changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadManager : MonoBehaviour {
	/// <summary>
	/// Four lanes per road; two-way roads split them two and two.
	/// </summary>
	public const int laneCount = 4;
	public static RoadManager Instance;

	static public float laneWidth = 3.55f;

	public List<Road3d> Roads = new List<Road3d>(10);

	RoadFillerParams roadFillerParams;
	Transform playerCar;
	
	IRoadFiller roadFiller;
	bool isGameStarted;
	bool makeTest;
	int dirIndex;

	void Awake() {
		Instance = this;
		roadFillerParams = GetComponent<RoadFillerParams>();
		isGameStarted = false;
	}

	public void Init (bool makeTest, TestCase testCase = null) {
		Debug.Log("RoadManager Init");
		playerCar = CarCreator.Instance.car.transform;
		// Test mode copies the test case into the fill params, and SetRoadDirection then leaves
		// the direction alone.
		if(makeTest) {
			SetTestCase(testCase);
			this.makeTest = makeTest;
		}
	}

	void SetTestCase (TestCase testCase) {
		roadFillerParams.blockFillMin = testCase.carFillBlock;
		roadFillerParams.blockFillMax = testCase.carFillBlock;
		roadFillerParams.fillPersentBwd = testCase.carFillPersent;
		roadFillerParams.fillPersentFrw = testCase.carFillPersent;
		roadFillerParams.fillTwoWayBcw = testCase.carFillPersent;
		roadFillerParams.fillTwoWayFrw = testCase.carFillPersent;

		roadFillerParams.roadDirection = testCase.roadDirection;
		roadFillerParams.isEnabled = testCase.enableCarFill;
	}

	public void SetGameStart () {
		isGameStarted = true;
		for(int i = 0; i < Roads.Count; i++) {
			Road3d r = Roads[i];
			if(r == null) {
				// The loop stops at the first null entry.
				break;
			}
			r.SetGameStart();
		}
	}

	public void Register (GameObject prefab) {
		ILane curLane = GetLanes(prefab);
		if(curLane == null) {
			return;
		}
		if(curLane.isSideRoad) {
			CreateSideRoad(curLane, prefab.transform.position.y);
		} else {
			ExtendOrCreate(curLane, prefab.transform.position.y);
		}
	}

	void CreateSideRoad (ILane curLane, float yoffset) {
		Debug.Log("Adding side road");
		SetRoadDirection(roadFillerParams, curLane);

		IRoadFiller roadFiller = PartRoadFiller.MakeRoadFiller(roadFillerParams, makeTest);
		Road3d newRoad = new Road3d(curLane, roadFiller, roadFillerParams.roadDirection, yoffset);
		roadFiller.Init(newRoad, isGameStarted);

		SideStall.Instance.AddLaneStart(newRoad, isGameStarted);
		SideStall.Instance.AddLaneEnd(newRoad);
	}

	void ExtendOrCreate (ILane curLane, float yoffset) {
		Debug.Log("Adding normal road");
		int lastInd = 0;
		if(curLane.hasLaneStart || Roads.Count == 0) {
			SetRoadDirection(roadFillerParams, curLane);

			roadFiller = PartRoadFiller.MakeRoadFiller(roadFillerParams, makeTest);
			Road3d newRoad = new Road3d(curLane, roadFiller, roadFillerParams.roadDirection, yoffset);
			Roads.Add(newRoad);
			roadFiller.Init(newRoad, isGameStarted);

			LaneStall.Instance.AddLaneStart(newRoad, isGameStarted);
		} else {

			// The last index is read before Extend; a road of 10 points gives 9, so the filler is
			// told to extend from index 8.
			lastInd = Roads[Roads.Count - 1].LastIndex();
			Roads[Roads.Count - 1].Extend(curLane);
			roadFiller.ExtendRoad(lastInd - 1);

			LaneStall.Instance.AddLaneEnd(Roads[Roads.Count - 1]);
		}
	}

	void SetRoadDirection (RoadFillerParams roadParams, ILane curLane) {
		// In test mode the direction set from the test case is kept.
		if(makeTest) {
			return;
		}
		if(curLane.isTwoWayroad) {
			roadParams.roadDirection = RoadDirection.TwoWay;
		} else if(roadParams.orderedDirection) {
			// Alternates 0 and 1, giving Forward then Backward and never TwoWay; the random branch
			// picks any of the three values. If neither option is set, the previous direction
			// stays.
			roadParams.roadDirection = (RoadDirection)(dirIndex++ % 2);
		} else if(roadParams.randomDirection) {
			roadParams.roadDirection = (RoadDirection)UnityEngine.Random.Range(0, 3);
		}
	}

	ILane GetLanes (GameObject prefab) {
		return prefab.GetComponent<ILane>();
	}

	public Road3d LastRoad () {
		return Roads[Roads.Count - 1];
	}

}
