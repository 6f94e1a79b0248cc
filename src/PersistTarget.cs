using UnityEngine;
using UnityEngine.Events;

public class PersistTarget
{
    protected string id;
    protected int maxIndex;

    private int[] targetArr;

    public PersistTarget(string baseId, int[] targetArray)
    {

        maxIndex = targetArray.Length;
        targetArr = targetArray;
        id = baseId + "_index";
        var savIndex = LoadKey(id);
        // A saved index past the end is clamped to the end, so a sequence run out before a reload
        // stays run out.
        index = (savIndex < maxIndex) ? savIndex : maxIndex;
    }

    public int index { get; protected set; }


    // Информация для ачивки
    public int lastTargetValue { get { return targetArr[maxIndex - 1]; } }

    // Достигли последнего уровня
    public virtual bool reachMaxValue
    {
        get
        {
            return index >= maxIndex;
        }
    }

    public virtual int targetValue
    {
        get
        {
            return targetArr[index];
        }
    }

    /// <summary>
    /// Advances and saves; returns false once past the final target, after which targetValue must
    /// not be read.
    /// </summary>
    public virtual bool Next()
    {
        index += 1;
        SaveKey(id, index);
        return !reachMaxValue;
    }

    protected void SaveKey(string key, int value)
    {
        Storage.SetByKey(key, value);
    }

    protected int LoadKey(string key)
    {
        return Storage.GetByKey(key, 0);
    }
}
