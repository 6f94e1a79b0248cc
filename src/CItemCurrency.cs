/*
 * Prize that grants a random amount of one currency through the given CurrencyBase. The amount is
 * rolled once in the constructor, shown as "+amount" on the spawned view, and added in ApplyItem.
 * The item never counts as owned.
 */
using UnityEngine;

public class CItemCurrency : IContainerItem {

    private CurrencyBase currencyBase;

    private GameObject curObj;
    private GameObject prefab;

    int amount;

    public CItemCurrency(ContainerContent content, Vector2 amountBound, CurrencyBase currencyBase, GameObject prefab) {
        this.currencyBase = currencyBase;
        this.prefab = prefab;
        Content = content;

        // Both bounds are truncated to int, and the upper bound is exclusive: (10, 20) yields 10
        // to 19.
        amount = Random.Range((int)amountBound.x, (int)amountBound.y);
    }

    public ContainerContent Content { get; private set; }

    public bool CanScrap {
        get {
            return false;
        }
    }

    /// <summary>
    /// Amount is the scrap value, which is always zero here; the rolled reward is kept in amount
    /// instead.
    /// </summary>
    public int Amount {
        get { return 0; }
    }

    public bool IsAlreadyOwn {
        get {
            return false;
        }
    }

    public void ApplyItem() {
        currencyBase.Add(amount, true);
    }

    public virtual GameObject Instantiate(Transform parent, Vector3 position) {

        curObj = GameObject.Instantiate(prefab, position, Quaternion.identity, parent);
        curObj.GetComponent<CItemTextSetter>().SetText("+" + amount);

        return curObj;
    }

    public void RemoveInstObject() {
        if (curObj != null) {
            GameObject.Destroy(curObj);
        }
    }

}
