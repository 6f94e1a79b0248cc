/*
 * Keeps the coin and crystal counters in sync through balance change callbacks registered in
 * Start. Only the two TextMeshPro fields are written.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CoinsDisplay : MonoBehaviour
{
    public Text coinsCountText;
    public Text crystalCoundText;
    public TextMeshProUGUI coinsCountTM;
    public TextMeshProUGUI crystalCountTM;

    // Start is called before the first frame update
    void Start()
    {
        CoinsManager.Instance.RegisterOnBalanceChange(OnCoinsBalanceChange);
        CrystalManager.Instance.RegisterOnBalanceChange(OnCrystalBalanceChange);
    }

    private void OnCoinsBalanceChange(int amount)
    {
        coinsCountTM.text = amount.ToString();
    }
    private void OnCrystalBalanceChange(int amount)
    {
        crystalCountTM.text = amount.ToString();
    }
}
