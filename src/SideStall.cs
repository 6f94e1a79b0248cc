/*
 * A LaneStall variant with its own singleton, used for side roads.
 */
using System.Collections.Generic;
using UnityEngine;

public class SideStall : LaneStall {
	public new static SideStall Instance;

	void Awake () {
		Instance = this;
		forwardQueue = new Queue<RoadFactoryPosition>();
	}

}
