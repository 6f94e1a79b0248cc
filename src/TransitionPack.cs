/*
 * Pack holding a single block that is yielded once per visit: the first MoveNext after
 * construction or Reset sets Current and returns true, and later calls return false.
 */
using UnityEngine;

public class TransitionPack : IPack
{
    private GameObject block;
    private GameObject current;

    public GameObject Current
    {
        get { return current; }
    }

    public TransitionPack(GameObject block)
    {
        this.block = block;
        current = null;
    }

    public bool MoveNext()
    {
        // current doubles as the used flag, so Reset setting it back to null re-arms the pack.
        if (current == null)
        {
            current = block;
            return true;
        }
        return false;
    }

    public void Reset()
    {
        current = null;
    }
}
