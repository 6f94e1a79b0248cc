/*
 * Draws a weighted random pickup index and dresses the box with that index's mesh and pickup type,
 * so Choose comes before Select. The cumulative weight table is built once in Awake and then
 * shared.
 */
using UnityEngine;

public class BoxPickUp : MonoBehaviour {
	public Mesh[] meshArr;
	public PickUpType[] pickUpTypeArr;
	public int[] pickUpProb;

	MeshFilter meshFilter;
	PickUpObject pickUpObject;

	/// <summary>
	/// Because this table is static, the first instance's weights serve every box.
	/// </summary>
	private static int[] prob;

	void Awake() {
		meshFilter = GetComponent<MeshFilter>();
		pickUpObject = GetComponent<PickUpObject>();
        if (prob == null) {
        	int n = pickUpProb.Length;
        	prob = new int[n];
        	prob[0] = pickUpProb[0];
        	for (int i = 1; i < n; i++) {
        		prob[i] = prob[i - 1] + pickUpProb[i];
        	}
        }
	}

	public void SetEnable(bool enable) {
		gameObject.SetActive(enable);
	}

	public void Select(int ind) {
		meshFilter.mesh = meshArr[ind];
		pickUpObject.Set(pickUpTypeArr[ind]);
		// A letter box carries one of the daily word's letters still to find.
		if (pickUpTypeArr[ind] == PickUpType.Letter)
			GetComponent<LetterSelector>().Select(LetterQuestManager.Instance.GetLetter());
	}

	public int Choose() {
		return GetPickUpType();
	}

	public PickUpType GetPickUpByIndex(int ind) {
		return pickUpTypeArr[ind];
	}

	int GetPickUpType() {
        int ind = 0;
        // Example: weights {5,3,2} give the table {5,8,10}, the roll is taken from 0 to 9, and a
        // roll of 6 lands at index 1.
        int ballRnd = Random.Range(0, prob[prob.Length - 1]);
        while (ballRnd >= prob[ind]) {
            ind++;
        }
        return ind;
	}
}
