/*
 * Holds three display pickups that all show one randomly chosen type each Init. Each counted hit
 * ejects one of them as a real physics pickup. An explosion empties the rest, as pickups or, for
 * rockets, as fired rockets. pickUpLeft counts down and also picks the display box to hide, so
 * ejection runs from the last box back to the first.
 */
using UnityEngine;

public class MoneyCar : MonoBehaviour, ISpecialNPCEvent {
	public GameObject pickUpPref;
	public Transform[] pickUpPlacement;
	public Vector3 ejectForce;

	public GameObject rocketPref;

	BoxPickUp[] pickUpArr;
    int pickUpLeft;
    int pickUpIndex;
    int N = 3; //pickups in car

    void Awake() {
    	pickUpArr = new BoxPickUp[N];

    	for (int i = 0; i < N; i++) {
    		GameObject go = Instantiate(pickUpPref, pickUpPlacement[i].position, Quaternion.identity, transform);
    		// Display copies are parented to the car and lose their physics body and collision.
    		Destroy(go.GetComponent<Rigidbody>());
    		go.GetComponent<BoxCollider>().enabled = false;
    		pickUpArr[i] = go.GetComponent<BoxPickUp>();
    	}


    }

    public void Init() {
    	Debug.Log("Money car Init");
    	pickUpLeft = N;
    	RegeneratePickUps();
    }

    void RegeneratePickUps() {
    	// One roll on the first box sets the type for all three boxes.
    	pickUpIndex = pickUpArr[0].Choose();
	    for (int i = 0; i < N; i++) {
    		pickUpArr[i].SetEnable(true);
    		pickUpArr[i].Select(pickUpIndex);
    	}
    }

    public void OnExplode() {
    	Debug.Log("Money car exploded");
    	PickUpType type = pickUpArr[0].GetPickUpByIndex(pickUpIndex);
    	while (pickUpLeft > 0) {
    		if (type != PickUpType.Rocket) {
	    		EjectPickUp();
    		} else {
    			FireRocket();
    		}
    		pickUpLeft--;
    	}
    }

    public void OnHit() {
    	Debug.Log("Money car hit");
    	if (pickUpLeft > 0) {
    		EjectPickUp();
    		pickUpLeft--;
    	}
    }

    void FireRocket() {
        Debug.Log("MoneyVan Fire rocket");
        Instantiate(rocketPref, transform.position + Vector3.up, Quaternion.Euler(0, Random.Range(0, 360), 0));
    }

    void EjectPickUp() {
    	pickUpArr[pickUpLeft - 1].SetEnable(false);

    	Vector3 pos = pickUpArr[pickUpLeft - 1].transform.position;
    	GameObject go = Instantiate(pickUpPref, pos, Quaternion.identity);

    	float spread = 10;
    	// Each axis gets up to ±10 extra impulse so that ejected boxes scatter.
    	Vector3 rnd = new Vector3(Random.Range(-spread, spread), Random.Range(-spread, spread), Random.Range(-spread, spread));

    	go.GetComponent<BoxPickUp>().Select(pickUpIndex);

    	go.GetComponent<Rigidbody>().AddForce(ejectForce + rnd, ForceMode.Impulse);
    }
}
