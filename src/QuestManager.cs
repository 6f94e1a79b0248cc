/*
 * Keeps a fixed list of quests and shows a few of them, one in each text slot, saving the slot
 * choices and the next quest to offer with Storage. Init must run before anything else, because it
 * builds the quests and loads the slot arrays that every other method reads. RegisterTally
 * connects the shown quests to TallyEvents for one game. onGameEnd pays for finished quests and
 * replaces them, UpdateQuests writes the texts, and SkipQuests replaces every slot without paying.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

/// <summary>
/// The quests shown on the score screen, one in each slot. A quest reached in a run pays its coins
/// when the run ends, and its slot takes the next quest not shown; a rewarded ad skips the quests
/// shown.
/// </summary>
public class QuestManager : MonoBehaviour
{
    public static QuestManager Instance;

    // One slot for each quest text.
    public Text[] questTexts;
    /// <summary>
    /// UpdateQuests indexes this array by slot, just like questTexts, so both need the same length.
    /// </summary>
    public Text[] progressTexts;
    /// <summary>
    /// Every finished quest pays the same amount: with questCoins 50 and two of three slots
    /// finished, PendingCoins returns 100.
    /// </summary>
    public int questCoins;

    private Quest[] quests;
    private int[] slots;
    /// <summary>
    /// Marks the slots replaced at the last game end, so UpdateQuests can prefix their new quest
    /// with the NextQuest text; it starts all false.
    /// </summary>
    private bool[] completed;
    private int nextQuest;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        quests = new[]
        {
            new Quest(() => ScriptLocalization.Quest.BlastNPCOne, Tally.BlastNPC, true, false, 5, 10, 20),
            new Quest(() => ScriptLocalization.Quest.CrushTreeOne, Tally.CrushTree, true, false, 5, 10, 20),
            new Quest(() => ScriptLocalization.Quest.DistanceOne, Tally.EndDistance, true, false, 300, 600, 1000),
            new Quest(() => ScriptLocalization.Quest.BlastNPCTotal, Tally.BlastNPC, false, false, 25, 50, 100),
            new Quest(() => ScriptLocalization.Quest.CrushStuffOne, Tally.CrushTable, true, false, 5, 10, 20),
            new Quest(() => ScriptLocalization.Quest.PlayNTimes, Tally.EndGame, false, false, 3, 5, 10),
            new Quest(() => ScriptLocalization.Quest.MaxCombo, Tally.Combo, true, true, 5, 10, 15),
            new Quest(() => ScriptLocalization.Quest.CrushTreeTotal, Tally.CrushTree, false, false, 25, 50, 100),
            new Quest(() => ScriptLocalization.Quest.HighScore, Tally.EndScore, true, false, 500, 1000, 2000),
            new Quest(() => ScriptLocalization.Quest.CrushStuffBigOne, Tally.CrushBillBoard, true, false, 2, 5, 10),
            new Quest(() => ScriptLocalization.Quest.BlastBusTotal, Tally.BlastBus, false, false, 3, 10, 25),
            new Quest(() => ScriptLocalization.Quest.NoDamageScore, Tally.NoDamageScore, true, false, 100, 300, 500),
            new Quest(() => ScriptLocalization.Quest.CrushStuffTotal, Tally.CrushTable, false, false, 25, 50, 100),
            new Quest(() => ScriptLocalization.Quest.DistanceTotal, Tally.EndDistance, false, false, 2000, 5000, 10000),
            new Quest(() => ScriptLocalization.Quest.CrushStuffBigTotal, Tally.CrushBillBoard, false, false, 10, 25, 50),
        };
        foreach (var quest in quests)
            quest.Init();

        slots = new int[questTexts.Length];
        completed = new bool[slots.Length];
        for (int i = 0; i < slots.Length; i++)
            slots[i] = Storage.GetByKey("QuestSlot" + i, i);
        nextQuest = Storage.GetByKey("QuestNext", slots.Length);
    }

    /// <summary>
    /// At a game's start: the quests shown count the game's tallies.
    /// </summary>
    public void RegisterTally()
    {
        // Only the quests in the slots are registered, so quests not shown make no progress during
        // a game.
        foreach (int q in slots)
            TallyEvents.Instance.Register(quests[q].tally, quests[q].GetTallyFunction());
    }

    public int PendingCoins()
    {
        int coins = 0;
        foreach (int q in slots)
        {
            if (quests[q].IsFinished())
                coins += questCoins;
        }
        return coins;
    }

    public void onGameEnd(int val)
    {
        for (int i = 0; i < slots.Length; i++)
        {
            // Every slot's flag is rewritten here, which clears the marks left by the previous
            // game.
            completed[i] = quests[slots[i]].IsFinished();
            if (completed[i])
            {
                CoinsManager.Instance.Add(questCoins, MoneySource.Quest);
                quests[slots[i]].Complete();
                // The slot is replaced right away, and the check on the later slots in this loop
                // still sees the quests currently in them.
                NextQuest(i);
            }
        }
    }

    public void UpdateQuests()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            var quest = quests[slots[i]];
            questTexts[i].text = completed[i] ? ScriptLocalization.Quest.NextQuest + " " + quest.descr() : quest.descr();
            progressTexts[i].text = quest.value + " / " + quest.target;
        }
    }

    public void SkipQuests()
    {
        for (int i = 0; i < slots.Length; i++)
            NextQuest(i);
        UpdateQuests();
    }

    /// <summary>
    /// The quests take turns in list order, skipping those shown in the other slots.
    /// </summary>
    private void NextQuest(int slot)
    {
        int quest;
        do
        {
            quest = nextQuest;
            // The index wraps: with 15 quests and nextQuest 14, quest 14 is taken and nextQuest
            // becomes 0.
            nextQuest = (nextQuest + 1) % quests.Length;
        } while (Array.IndexOf(slots, quest) >= 0);
        slots[slot] = quest;
        Storage.SetByKey("QuestSlot" + slot, quest);
        Storage.SetByKey("QuestNext", nextQuest);
    }
}
