using UnityEngine;

/// <summary>
/// An achievement: a limited tally whose targets, once reached, are reported by their ids and kept
/// reached. Reaching the last target of a car's achievement wins that car.
/// </summary>
public abstract class AchvBase : LimitedTally
{
    public string[] achvIdArr;

    private string carId;

    public AchvBase(Tally tally, string prefix, bool isOneGame, string carId, int[] targetArr) : base(tally, true, prefix + carId, isOneGame, targetArr)
    {
        this.carId = carId;
    }

    public override void Set(int newValue)
    {
        base.Set(newValue);
        while (!pIndex.reachMaxValue && value >= pIndex.targetValue)
        {
            string achvId = achvIdArr[pIndex.index];
            Social.ReportProgress(achvId, 100, (bool success) =>
            {
                Debug.Log("Achievement " + achvId + " reported: " + success);
            });
            if (!pIndex.Next() && carId != null)
            {
                GarageCarData.Instance.RegisterCarPurchase(GarageCarData.Instance.GetCarInfo(carId));
            }
        }
    }
}
