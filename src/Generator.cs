/*
 * Feeds prefabs pack by pack: NextPrefab takes the next item of the current pack and, when it runs
 * out, advances the switcher to another pack.
 */
using UnityEngine;

public class Generator
{
    private IPack curPack;
    Switcher switcher;

    public Generator(Switcher switcher)
    {
        this.switcher = switcher;
        SetupNextPack();
    }

    void SetupNextPack()
    {
        switcher.MoveNext();
        curPack = switcher.Current;
    }

    public GameObject NextPrefab()
    {
        if (!curPack.MoveNext())
        {
            NextPack();
        }
        return curPack.Current;
    }

    public void NextPack()
    {
        SetupNextPack();
        // Reset before MoveNext makes a revisited pack start over and leaves Current on its first
        // block; the pack picked in the constructor is used without a Reset.
        curPack.Reset();
        curPack.MoveNext();
    }
}
