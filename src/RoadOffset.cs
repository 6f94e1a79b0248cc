/*
 * Maps each road point index to the lane offset array of the segment that contains it. While every
 * segment has the same offsets, only the first array is read. When a different array arrives,
 * indexMap is filled so that each point index stores which array applies.
 */
using System.Collections.Generic;

public class RoadOffset {
	List<float[]> offsetList;
	List<int> indexMap;
	bool haveDifferentOffsets;
	int lastInd;

	public RoadOffset () {
		offsetList = new List<float[]>();
		indexMap = new List<int>();
	}

	public void RegisterFirstOffset (float[] newOffset, int lastInd) {
		offsetList.Add(newOffset);
		this.lastInd = lastInd;
	}

	public void RegisterOffset (float[] newOffset, int lastInd) {
		if(isNewOffset(newOffset)) {
			if(!haveDifferentOffsets) {
				UpdateIndexMap();
				haveDifferentOffsets = true;
			}
			offsetList.Add(newOffset);
			this.lastInd = lastInd;
			UpdateIndexMap();
		} else {
			this.lastInd = lastInd;
			if(haveDifferentOffsets) {
				UpdateIndexMap();
			}
		}
	}

	void UpdateIndexMap () {
		int ind = offsetList.Count - 1;
		// Fills every index from the current map length up to lastInd with the newest array. For
		// example, 10 points followed by a differing segment that brings the total to 20 map
		// indices 0 to 9 to array 0 and 10 to 19 to array 1.
		for(int i = indexMap.Count; i < lastInd; i++) {
			indexMap.Add(ind);
		}
	}

	private bool isNewOffset (float[] newOffset) {
		float[] curOffset = offsetList[offsetList.Count - 1];
		for(int i = 0; i < newOffset.Length; i++) {
			if(curOffset[i] != newOffset[i]) {
				return true;
			}
		}
		return false;
	}

	public float GetOffset (int roadInd, int laneInd) {
		if(!haveDifferentOffsets) {
			return offsetList[0][laneInd];
		}
		return offsetList[indexMap[roadInd]][laneInd];
	}

}
