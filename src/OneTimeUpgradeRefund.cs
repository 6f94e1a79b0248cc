/*
 * On a run where the flag key is still 0, adds coins and crystals worth a per-level price for each
 * stored upgrade level, then shows a notice with the amounts. GetCost reads the level saved under
 * the item name plus "_level" and uses it as an index into a price list. The flag is set once both
 * grants are made, so later starts skip the whole block.
 */
using UnityEngine;
using UnityEngine.UI;
using KeysInt = SettingsPrefs.KeysInt;

public class OneTimeUpgradeRefund : MonoBehaviour
{
    public GameObject refundNotice;
    public Text crystalRefund;
    public Text coinsRefund;

    string key = "IsUpgRr";

    void Start()
    {
        if (Storage.GetByKey(key, 0) == 0)
        {
            //first refund Coins
            int coinsRefund = GetCoinsRefund();
            CoinsManager.Instance.Add(coinsRefund, false);
            //then Crystal
            int crystalRefund = GetCrystalRefund();
            CrystalManager.Instance.Add(crystalRefund, false);
            //notify that refund is made
            Storage.SetByKey(key, 1);
            // When every level is 0 the refund is 0 and no notice appears, though the flag is
            // still set.
            if (coinsRefund > 0 || crystalRefund > 0)
            {
                // The locals shadow the Text fields of the same names, so this. is needed to reach
                // the fields.
                this.coinsRefund.text = coinsRefund.ToString();
                this.crystalRefund.text = crystalRefund.ToString();
                refundNotice.SetActive(true);
            }
        }
    }

    public void CloseNotice()
    {
        refundNotice.SetActive(false);
    }

    int GetCoinsRefund()
    {
        int refund = 0;
        // The stored level picks the entry: Ammo at level 3 adds 500, level 0 adds nothing.
        refund += GetCost(Item.Ammo, 0, 250, 375, 500, 750, 1000, 1250, 1500, 2000, 2500, 2500);
        refund += GetCost(Item.Health, 0, 375, 500, 750, 1000, 1250, 1500, 2000, 2500, 2500, 2500);
        refund += GetCost(Item.Boost, 0, 500, 750, 1500, 2500);
        refund += GetCost(Item.Fugas, 0, 10000);
        refund += GetCost(Item.Shield, 0, 15000);
        return refund;
    }

    int GetCrystalRefund()
    {
        return GetCost(Item.Timer, 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100);
    }

    int GetCost(Item item, params int[] costArr)
    {
        string key = item.ToString() + "_level";
        int level = Storage.GetByKey(key, 0);
        // Example: Boost has five entries, so level 4 gives 2500 and level 5 or higher gives 0.
        if (level < costArr.Length)
        {
            return costArr[level];
        }
        return 0;
    }
}
