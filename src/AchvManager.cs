/*
 * Holds all achievements, keyed by `AchvType`. `Awake` only publishes the instance. `Init` must
 * then run to get the dictionary from the `TallyDefinition` component on the same GameObject. It
 * also subscribes to the game-start tally. On each game start, every per-game achievement gets
 * `OnGameStart`, while totals are left alone. `GetProgress` reads one achievement's current value
 * and last target as text.
 */
using System.Collections.Generic;
using UnityEngine;

public enum AchvType
{
    Score_OneGame = 0,

    // FOF
    First_FOF_OneGame,
    Fugas_FOF_OneGame,
    NoDamage,
    UseBoost,

    // ESD_Classic
    First_ESD_OneGame,
    Head_ESD_OneGame,

    // BMW_TMove
    First_TMove_OneGame,
    Tmoving_BMW_OneGame,

    // BMW_Xactive
    First_XActive_OneGame,
    VSync_BMW_OneGame,

    // Trabant
    First_Trabant_OneGame,
    Big_Trabant_OneGame,

    // Coins
    First_Coins_Total,
    Holder_Coins_Total,
    Dump_Coins_Total,

    // Boxes / Barrels
    Score_Cont_Total,
    Syndrom_Cont_Total,
    Forty_Cont_Total,

    // Zombie / Enemies
    Hunter_Enemies_Total,
    Enemies_Total,
    Zombies_Total,

    // Rag race
    Jump_RagRace_OneGame,
    Race_RagRace_Total,
    Murderer_RagRace_Total,

    License_Fake_Total,
    Forest_Fake_OneGame,
    Passionary_Fake_Total,

    // Счетчики игр
    Honorary_First_Game,
    Knight_Total_Games_Count,
    First_Total_Games_Count,
    Regular_Total_Games_Count,
    Hero_Total_Games_Count,
    MotorSich_License_Total,
    Official_License_Total,

    /// <summary>
    /// The last member, after all real achievement kinds.
    /// </summary>
    None
}

public enum AchvSet
{
    Main,
    Second,
}

public class AchvManager : MonoBehaviour {

    /// <summary>
    /// Stays null until `Init` runs, so `GetProgress` and the game-start handler depend on `Init`
    /// having been called.
    /// </summary>
    private Dictionary<AchvType, Achievement> achvDict;

    public static AchvManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        achvDict = GetComponent<TallyDefinition>().InitAchv();
        TallyEvents.Instance.Register(Tally.GameStart, onGameStart);
    }

    private void onGameStart(int val)
    {
        // Неоптимально, в самом цикле $isOneGame проверяет
        foreach (var p in achvDict)
        {
            var achv = p.Value;
            if (achv.isOneGame)
                achv.OnGameStart();
        }
    }

    // Вернуть прогресс GO или T
    public string GetProgress(AchvType achvType)
    {
        // The Dictionary indexer throws KeyNotFoundException for a type that `TallyDefinition` did
        // not register.
        var achv = achvDict[achvType];
        // The current value shown over the final target, for example "3 / 10".
        return string.Format("{0} / {1}", achv.value, achv.lastTarget);
    }
}
