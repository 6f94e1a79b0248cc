/*
 * Container prize that awards a random car of a given rarity, or pays crystals when that car is
 * already owned. The constructor picks the car right away, and ownership is read from the shared
 * car info each time the item is applied or displayed. Instantiate shows the prefab with the car
 * model and flags duplicates; RemoveInstObject destroys that view.
 */
using UnityEngine;
using System;

public class CItemCar : IContainerItem {

    private const int scrapCoeff = 5;

    int scrapCost;

    private GameObject prefab;
    GameObject curObj;

    int rarity;
    int index;

    PlayerCarInfo carInfo;
    
    public CItemCar(int rarity, GameObject prefab) {
        this.prefab = prefab;
        this.rarity = rarity;
        // Scrap value grows with rarity: rarity 0 gives 5, and rarity 2 gives (2+1)*5 = 15.
        scrapCost = (rarity + 1) * scrapCoeff;
        Generate();
    }

    public ContainerContent Content {
        get { return ContainerContent.Car; }
    }

    public int Amount {
        get { return scrapCost; }
    }

    public bool IsAlreadyOwn {
        get {
            return carInfo.isOwned;
        }
    }

    public Tuple<int, int> RarityIndex {
        get {
            return new Tuple<int, int>(rarity, index);
        }
    }

    void Generate() {
        // For rarity 0 the draw starts at index 1, so the first car of that rarity is never
        // picked. The upper bound of Random.Range is exclusive.
        int minIndex = rarity == 0 ? 1 : 0;
        index = UnityEngine.Random.Range(minIndex, GarageCarData.Instance.GetRarityCount(rarity));
        carInfo = GarageCarData.Instance.GetRarityCarInfo(rarity, index);
    }

    public void ApplyItem() {
        // A car that is already owned pays out scrapCost as crystals instead of granting ownership
        // again.
        if (IsAlreadyOwn) {
            CrystalManager.Instance.Add(scrapCost, true);
        }
        else {
            carInfo.SetOwnership();
            GarageCarCounter.Instance.OnCarBuy(carInfo.Rarity);
        }
    }

    public GameObject Instantiate(Transform parent, Vector3 position) {
        curObj = GameObject.Instantiate(prefab, position, Quaternion.identity, parent);
        curObj.GetComponent<CItemCarSetter>().SetCarPref(carInfo.garagePref);

        ProcessDublicateFlag();

        return curObj;
    }

    private void ProcessDublicateFlag() {
        // Only duplicates get the duplicate marker, labelled with the scrap value.
        if (!IsAlreadyOwn) return;

        curObj.GetComponent<CItemDublicate>().SetDuplicate(scrapCost);
    }

    public void RemoveInstObject() {
        if (curObj != null) {
            GameObject.Destroy(curObj);
        }
    }
}
