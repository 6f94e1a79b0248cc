/*
 * Pack that yields a run of blocks whose indices come from LimitedRandomIndex, with a fresh random
 * run length each time it is reset.
 */
using UnityEngine;

public class RandomPack : IPack
{
    private LimitedRandomIndex numberProvider;
    private GameObject[] blocks;
    private GameObject current;
    private int minLen;
    private int maxLen;

    public GameObject Current
    {
        get { return current; }
    }

    public RandomPack(GameObject[] blocks, int minLen, int maxLen)
    {
        this.minLen = minLen;
        this.maxLen = maxLen;
        // Random.Range with ints excludes maxLen: minLen 3 and maxLen 5 give a length of 3 or 4.
        int length = Random.Range(minLen, maxLen);
        numberProvider = new LimitedRandomIndex(length, blocks.Length, false);
        this.blocks = blocks;
        current = null;
    }

    public void Reset()
    {
        // Draws a new length too, so each visit from Generator.NextPack can differ in size.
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
