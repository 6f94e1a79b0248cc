/*
 * Keeps per-rarity owned and total car counts and writes them to UI texts as "owned / total".
 * GarageCarData passes both arrays to Init, which holds them by reference; OnCarBuy increments one
 * count and redraws every label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageCarCounter : MonoBehaviour
{
    public static GarageCarCounter Instance;
    
    public Text[] carCounterText;

    int maxRarity;
    int[] rarityCarCount;
    int[] rarityCarMaxCount;

    void Awake()
    {
        Instance = this;
    }

    public void Init(int maxRarity, int[] carCount, int[] maxCarCount)
    {
        rarityCarCount = carCount;
        rarityCarMaxCount = maxCarCount;
        this.maxRarity = maxRarity;
        UpdateCounters();
    }

    public int GetCount(int rarity)
    {
        return rarityCarCount[rarity];
    }

    public int GetMaxCount(int rarity)
    {
        return rarityCarMaxCount[rarity];
    }

    public void OnCarBuy(int rarity)
    {
        rarityCarCount[rarity]++;
        UpdateCounters();
    }

    public void UpdateCounters()
    {
        // carCounterText needs at least maxRarity entries, or the indexing throws.
        for (int i = 0; i < maxRarity; i++)
        {
            carCounterText[i].text = string.Format("{0} / {1}", rarityCarCount[i], rarityCarMaxCount[i]);
        }
    }
}
