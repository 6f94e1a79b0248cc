/*
 * Pack like RandomPack that draws from common and rare blocks together. Both arrays are copied
 * into one, common first. LimitedRarityRandomIndex is given both group sizes and rareCoeff to
 * choose indices into that combined array.
 */
using UnityEngine;

public class RareRandomPack : IPack
{
    private LimitedRarityRandomIndex numberProvider;
    private GameObject[] blocks;
    private GameObject current;
    private int minLen;
    private int maxLen;

    public GameObject Current
    {
        get { return current; }
    }

    public RareRandomPack(GameObject[] commonBlocks, GameObject[] rareBlocks, float rareCoeff, int minLen, int maxLen)
    {
        this.minLen = minLen;
        this.maxLen = maxLen;
        // Length is 3 or 4 for minLen 3 and maxLen 5, as Random.Range excludes the upper int
        // bound.
        int length = Random.Range(minLen, maxLen);
        SetUpBlocks(commonBlocks, rareBlocks);
        numberProvider = new LimitedRarityRandomIndex(length, commonBlocks.Length,  rareBlocks.Length, rareCoeff);
        current = null;
    }

    /// <summary>
    /// Example: 3 common and 2 rare blocks give a 5-slot array where indices 0 to 2 are common and
    /// 3 and 4 are rare.
    /// </summary>
    private void SetUpBlocks(GameObject[] commonBlocks, GameObject[] rareBlocks)
    {
        int commonLen = commonBlocks.Length;
        int rareLen = rareBlocks.Length;
        blocks = new GameObject[commonLen + rareLen];
        for (int i = 0; i < commonLen; ++i)
        {
            blocks[i] = commonBlocks[i];
        }
        for (int i = 0; i < rareLen; ++i)
        {
            blocks[commonLen + i] = rareBlocks[i];
        }
    }

    public void Reset()
    {
        // Each reset picks a new run length the same way as the constructor.
        numberProvider.ResetIndex(Random.Range(minLen, maxLen));
    }

    public bool MoveNext()
    {
        bool hasNext = numberProvider.MoveNext();
        if (hasNext)
        {
            current = blocks[numberProvider.Current];
        }
        return hasNext;
    }
}
