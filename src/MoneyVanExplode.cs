/*
 * Each Init picks coin or crystal, with coinVanProb as a percent chance, and shows the matching
 * child object. On explosion, three copies of the matching prefab are launched.
 */
using UnityEngine;

public class MoneyVanExplode : MonoBehaviour, ISpecialNPCEvent {
	public GameObject coin;
	public GameObject crystal;
	public GameObject coinPref;
	public GameObject crystalPref;

	public Vector2 force;

	public int coinVanProb;

    bool isCoinVan;

    void Start () {
		
	}

	public void Init() {
		isCoinVan = Random.Range(0, 100) < coinVanProb;
		coin.SetActive(isCoinVan);
		crystal.SetActive(!isCoinVan);
	}

	public void OnHit() {
		//Do nothing
	}

	public void OnExplode() {
		GameObject pref = isCoinVan ? coinPref : crystalPref;
		Exlode(pref);
	}

	void Exlode(GameObject pref) {
		GenerateMoneyPref(pref);
		GenerateMoneyPref(pref);
		GenerateMoneyPref(pref);
	}

	void GenerateMoneyPref(GameObject pref) {
		GameObject go = Instantiate(pref, transform.position, Quaternion.identity);
		// The impulse goes only up and along +z, each part between half and all of force.y and
		// force.x.
		Vector3 forceVector = new Vector3(0, Random.Range(force.y * 0.5f, force.y), Random.Range(force.x * 0.5f, force.x));
		go.GetComponent<Rigidbody>().AddForce(forceVector, ForceMode.Impulse);
	}
}
