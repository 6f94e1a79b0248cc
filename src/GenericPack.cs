/*
 * Pack that maps each index produced by an INumberProvider to a block. When the provider is
 * exhausted, MoveNext returns false and Current keeps the last block, or null before any; Reset
 * rewinds only the provider.
 */
using UnityEngine;

public class GenericPack : IPack
{
    private INumberProvider numberProvider;
    private GameObject[] blocks;
    private GameObject current;

    public GameObject Current
    {
        get { return current; }
    }

    public GenericPack(INumberProvider numberProvider,GameObject[] blocks)
    {
        this.numberProvider = numberProvider;
        this.blocks = blocks;
        current = null;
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

    public void Reset()
    {
        numberProvider.ResetIndex();
    }
}
