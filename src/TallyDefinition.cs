using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's achievements by type, each counting one tally. InitAchv loads them and registers them
/// with TallyEvents; a special car's achievement is the progress the garage shows for that car, and
/// its last target wins the car.
/// </summary>
public class TallyDefinition : MonoBehaviour
{
    /// <summary>
    /// Ids of the special cars won by achievements, in the order of carAchvTypes; a car not listed
    /// has no achievement.
    /// </summary>
    public string[] specialCarIds;

    // A special car is won by blasting cars of its colour in one game.
    static readonly AchvType[] carAchvTypes = { AchvType.First_FOF_OneGame, AchvType.First_ESD_OneGame, AchvType.First_TMove_OneGame, AchvType.First_XActive_OneGame, AchvType.First_Trabant_OneGame };
    static readonly Tally[] carTallies = { Tally.BlastNPC_Red, Tally.BlastNPC_Blue, Tally.BlastNPC_Black, Tally.BlastNPC_White, Tally.BlastNPC_Yellow };

    public Dictionary<AchvType, Achievement> InitAchv()
    {
        var achvDict = new Dictionary<AchvType, Achievement>
        {
            { AchvType.Score_OneGame, AchievementMaxValue.OneGameMax(Tally.EndScore, null, new AchvData("achv_score_1000", 1000), new AchvData("achv_score_5000", 5000), new AchvData("achv_score_20000", 20000)) },
            { AchvType.NoDamage, Achievement.OneGame(Tally.NoDamageScore, null, new AchvData("achv_no_damage_300", 300)) },
            { AchvType.Forest_Fake_OneGame, Achievement.OneGame(Tally.CrushTree, null, new AchvData("achv_trees_20", 20)) },
            { AchvType.First_Coins_Total, Achievement.Total(Tally.PickUp, null, new AchvData("achv_pickups_10", 10), new AchvData("achv_pickups_100", 100), new AchvData("achv_pickups_1000", 1000)) },
            { AchvType.Score_Cont_Total, Achievement.Total(Tally.CrushTable, null, new AchvData("achv_tables_50", 50), new AchvData("achv_tables_500", 500)) },
            { AchvType.Enemies_Total, Achievement.Total(Tally.BlastNPC, null, new AchvData("achv_blast_10", 10), new AchvData("achv_blast_100", 100), new AchvData("achv_blast_1000", 1000)) },
            { AchvType.Hunter_Enemies_Total, Achievement.Total(Tally.BlastBus, null, new AchvData("achv_bus_10", 10), new AchvData("achv_bus_100", 100)) },
            { AchvType.Honorary_First_Game, Achievement.Total(Tally.EndGame, null, new AchvData("achv_games_1", 1), new AchvData("achv_games_10", 10), new AchvData("achv_games_100", 100)) },
        };
        for (int i = 0; i < specialCarIds.Length; i++)
        {
            string carId = specialCarIds[i];
            achvDict.Add(carAchvTypes[i], Achievement.OneGame(carTallies[i], carId, new AchvData("achv_" + carId, 5)));
            GarageCarData.Instance.GetCarInfo(carId).SetAchievent(carAchvTypes[i]);
        }

        foreach (var achv in achvDict.Values)
        {
            achv.Init();
            TallyEvents.Instance.Register(achv.tally, achv.GetTallyFunction());
        }
        return achvDict;
    }
}
