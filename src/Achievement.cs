/*
 * Builds achievement objects from lists of (id, target) pairs. The static factories split each
 * `AchvData` list into two parallel arrays: ids and target values. Entry i of one array matches
 * entry i of the other. The factories then pick a per-game or running-total mode and a key prefix.
 * `AchievementMaxValue` keeps only the highest value it is given.
 */
using UnityEngine.Events;

public class Achievement : AchvBase {
    /// <summary>
    /// The base constructor takes prefix and isOneGame in the opposite order from this one. Callers
    /// reach it only through the static factories.
    /// </summary>
    protected Achievement(Tally tally, bool isOneGame, string prefix, string carId, string[] achvIdArr, int[] targetArr) : base(tally, prefix, isOneGame, carId, targetArr)
    {
        this.achvIdArr = achvIdArr;
    }

    /// <summary>
    /// Copies each pair's second item, the target, into an array of the same length and order as
    /// `CreateIdArray` produces. An empty input gives an empty array.
    /// </summary>
    public static int[] CreateTargetArray(AchvData[] achvData)
    {
        int[] res = new int[achvData.Length];
        for (int i = 0; i < achvData.Length; i++)
        {
            res[i] = achvData[i].Item2;
        }
        return res;
    }

    public static string[] CreateIdArray(AchvData[] achvData)
    {
        string[] res = new string[achvData.Length];
        for (int i = 0; i < achvData.Length; i++)
        {
            res[i] = achvData[i].Item1;
        }
        return res;
    }

    /// <summary>
    /// The per-game and total factories differ only in the isOneGame flag and the prefix they pass.
    /// The prefix keeps their stored keys apart.
    /// </summary>
    public static Achievement OneGame(Tally tally, string carId, params AchvData[] achvData)
    {
        int[] targetArr = CreateTargetArray(achvData);
        string[] achvIdArr = CreateIdArray(achvData);
        return new Achievement(tally, true, "OneGame_Achv_", carId, achvIdArr, targetArr);
    }

    public static Achievement Total(Tally tally, string carId, params AchvData[] achvData)
    {
        int[] targetArr = CreateTargetArray(achvData);
        string[] achvIdArr = CreateIdArray(achvData);
        return new Achievement(tally, false, "Total_Achv_", carId, achvIdArr, targetArr);
    }
}

public class AchievementMaxValue : Achievement
{
    protected AchievementMaxValue(Tally tally, bool isOneGame, string prefix, string carId, string[] achvIdArr, int[] targetArr) : base(tally, isOneGame, prefix, carId, achvIdArr, targetArr)
    {
    }

    /// <summary>
    /// Returning `Set` sends tally events through the max check below rather than straight to the
    /// base setter.
    /// </summary>
    public override UnityAction<int> GetTallyFunction()
    {
        return Set;
    }

    /// <summary>
    /// A smaller or equal value is dropped. With value 30, Set(20) does nothing and Set(45) goes on
    /// to the base setter.
    /// </summary>
    public override void Set(int newValue)
    {
        if (newValue > value)
            base.Set(newValue);
    }

    public static Achievement OneGameMax(Tally tally, string carId, params AchvData[] achvData)
    {
        int[] targetArr = CreateTargetArray(achvData);
        string[] achvIdArr = CreateIdArray(achvData);
        return new AchievementMaxValue(tally, true, "OneGameMax_Achv_", carId, achvIdArr, targetArr);
    }
}

/// <summary>
/// Item1 is the achievement id and Item2 is its target value.
/// </summary>
public class AchvData : System.Tuple<string,int>
{
    public AchvData(string item1, int item2) : base(item1, item2)
    {
    }
}
