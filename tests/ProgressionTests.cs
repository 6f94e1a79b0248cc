/*
 * Exercises the progression systems on scene 1, all fed through TallyEvents. They cover
 * achievements, the high score, level rewards, the letter quest, quests, the daily gift, the
 * rate-us prompt, special cars and the reward cheat. Tests that pass the prefs string back to
 * LoadMain reopen the scene on what was saved. This checks that rewards are granted once and that
 * progress survives a restart.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ProgressionTests
{
    /// <summary>Scene 1 on these prefs, with the other areas' objects the progression pays into.</summary>
    static string LoadMain(string prefs = null) => Play.MainScene(prefs);

    [Fact]
    public void AchievementsReachTheirTargetsAndStayReachedAfterARestart()
    {
        string prefs = LoadMain();
        AchvManager.Instance.Init();
        // The one-game score keeps the higher of 1200 and 800, and GameStart then resets it to 0.
        TallyEvents.Instance.Run(Tally.EndScore, 1200);
        TallyEvents.Instance.Run(Tally.EndScore, 800);
        Assert.Equal("1200 / 20000", AchvManager.Instance.GetProgress(AchvType.Score_OneGame));
        TallyEvents.Instance.Run(Tally.GameStart, 1);
        Assert.Equal("0 / 20000", AchvManager.Instance.GetProgress(AchvType.Score_OneGame));
        TallyEvents.Instance.Run(Tally.CrushTree, 20);
        TallyEvents.Instance.Run(Tally.EndGame, 1);
        // Two EndGame events count two games toward Honorary_First_Game.
        TallyEvents.Instance.Run(Tally.EndGame, 1);

        LoadMain(prefs);
        var achvs = GameObject.Find("AchvManager").GetComponent<TallyDefinition>().InitAchv();
        Assert.Equal(5000, achvs[AchvType.Score_OneGame].target);
        // After the restart, the forest achievement reached with 20 trees reads as finished, with
        // its stored value 0.
        Assert.True(achvs[AchvType.Forest_Fake_OneGame].IsFinished());
        Assert.Equal(0, achvs[AchvType.Forest_Fake_OneGame].value);
        Assert.Equal(2, achvs[AchvType.Honorary_First_Game].value);
        Assert.Equal(10, achvs[AchvType.Honorary_First_Game].target);
    }

    [Fact]
    public void HighScoreHoldsTheBestEndScoreAsSoonAsItIsRaised()
    {
        LoadMain();
        SimpleTallyManager.Instance.Init();
        TallyEvents.Instance.Run(Tally.EndScore, 300);
        // HighScore takes the first end score and ignores the lower 200.
        Assert.Equal(300, SimpleTallyManager.Instance.GetTallyValue(TallyTally.HighScore));
        TallyEvents.Instance.Run(Tally.EndScore, 200);
        Assert.Equal(300, SimpleTallyManager.Instance.GetTallyValue(TallyTally.HighScore));
    }

    [Fact]
    public void SeveralLevelUpsGrantEachLevelsRewardOnceAndShowThemTogether()
    {
        LoadMain();
        EngineHost.Seconds(1);
        MenuManager.Instance.GoBack();   // past the day's gift
        MenuManager.Instance.losePanel_v2.SetActive(true);   // the level bar lies on the score screen
        LevelManager.Instance.AddExpInc(1800);   // level 1 to 4: a container, a skill point, a road
        Assert.Equal("0 / 500", GameObject.Find("ExpText").GetComponent<Text>().text);   // the bar starts from none
        Assert.Equal(4, LevelManager.Instance.CurLevel);
        // One container and one skill point show that each level's reward is granted once; winter
        // is open while summer stays locked.
        Assert.Equal(1, ContainerManager.Instance.GetCoinsCount());
        Assert.Equal(1, SkillManager.Instance.GetCoinsCount());
        Assert.True(ContentLockManager.Instance.GetLockOpenStatus(LockedContent.Places_Winter));
        Assert.False(ContentLockManager.Instance.GetLockOpenStatus(LockedContent.Places_Summer));

        EngineHost.Seconds(15);   // the bar runs through the three levels, then the pop-up shows them
        // The reward pop-up comes only after the bar has run through all three levels.
        Assert.Equal(GameMenu.GotLevelRewardSmall, MenuManager.Instance.CurrentMenu);
        Assert.True(LevelRewardManager.Instance.roadReward[1].activeSelf);
        Assert.Equal("4", GameObject.Find("LevelText").GetComponent<Text>().text);

        LevelManager.Instance.AddExpInc(10);
        // Ten more experience points reach no new level, so both counts stay at 1.
        Assert.Equal(1, ContainerManager.Instance.GetCoinsCount());
        Assert.Equal(1, SkillManager.Instance.GetCoinsCount());
    }

    [Fact]
    public void TheDaysLettersFinishTheLetterQuestWhichPaysAContainerOnce()
    {
        string prefs = LoadMain();
        var box = Scenes.Make("LetterBox", null, typeof(MeshFilter), typeof(LetterSelector)).GetComponent<LetterSelector>();
        box.letterArray = Scenes.Letters;
        box.meshFilter = box.GetComponent<MeshFilter>();
        int found = 0;
        // GetLetter returns the day's next letter, and its second item turns negative once none is
        // left; each letter is shown on the box and carried to the quest.
        for (var letter = LetterQuestManager.Instance.GetLetter(); letter.Item2 >= 0; letter = LetterQuestManager.Instance.GetLetter())
        {
            box.Select(letter);
            // The box shows the letter's mesh, which is named after the letter.
            Assert.Equal(letter.Item1.ToString(), box.meshFilter.mesh.name);
            Assert.True(LetterQuestManager.Instance.AddLetter(box.GetLetterData().Item2));
            found++;
        }
        Assert.True(found >= 3);
        box.Select(LetterQuestManager.Instance.GetLetter());   // the word is found: nothing left to carry
        Assert.False(LetterQuestManager.Instance.AddLetter(box.GetLetterData().Item2));

        LetterQuestManager.Instance.UpdateQuest();
        // After UpdateQuest, the next experience brings the letter quest's container and the big
        // reward pop-up.
        LevelManager.Instance.AddExpInc(10);
        Assert.Equal(1, ContainerManager.Instance.GetCoinsCount());
        Assert.Equal(GameMenu.GotLevelRewardBig, MenuManager.Instance.CurrentMenu);

        LoadMain(prefs);
        // After a restart the quest is still done, so no letter is offered and no second container
        // is paid.
        Assert.Equal(-1, LetterQuestManager.Instance.GetLetter().Item2);
        LetterQuestManager.Instance.UpdateQuest();
        LevelManager.Instance.AddExpInc(10);
        Assert.Equal(1, ContainerManager.Instance.GetCoinsCount());
    }

    [Fact]
    public void QuestsCompletePayOnceAtGameEndAndCanBeSkipped()
    {
        string prefs = LoadMain();
        var quests = QuestManager.Instance;
        quests.Init();
        quests.RegisterTally();
        TallyEvents.Instance.Run(Tally.BlastNPC, 5);   // slot 0: blast 5 cars in one game
        TallyEvents.Instance.Run(Tally.CrushTree, 4);  // slot 1: 4 of 5 trees
        // Only the five-car quest is done, so 100 coins wait to be paid.
        Assert.Equal(100, quests.PendingCoins());
        quests.onGameEnd(1);
        quests.UpdateQuests();
        // The 100 coins arrive through onGameEnd. UpdateQuests then moves slot 0 to its next
        // quest, while slot 1 keeps 4 of 5.
        Assert.Equal(100, CoinsManager.Instance.GetCoinsCount());
        Assert.Equal("0 / 25", quests.progressTexts[0].text);   // the next quest: blast 25 in all
        Assert.Equal("4 / 5", quests.progressTexts[1].text);

        LoadMain(prefs);   // a one-game count starts again; the slots are kept
        quests = QuestManager.Instance;
        quests.Init();
        quests.RegisterTally();
        TallyEvents.Instance.Run(Tally.CrushTree, 4);
        TallyEvents.Instance.Run(Tally.BlastNPC, 5);
        // Four more trees on a fresh one-game count reach only 4 of 5, so nothing is pending.
        Assert.Equal(0, quests.PendingCoins());
        quests.UpdateQuests();
        Assert.Equal("5 / 25", quests.progressTexts[0].text);
        Assert.Equal("4 / 5", quests.progressTexts[1].text);

        quests.SkipQuests();
        Assert.Equal("0 / 5", quests.progressTexts[0].text);     // crush 5 tables in one game
        Assert.Equal("0 / 3", quests.progressTexts[1].text);     // play 3 games
        quests.onGameEnd(1);
        // The skipped quests have no progress, so the game end pays nothing and coins stay at 100.
        Assert.Equal(100, CoinsManager.Instance.GetCoinsCount());
    }

    [Fact]
    public void TheDailyGiftComesOnceADay()
    {
        string prefs = LoadMain();
        DailyGiftManager.Instance.GiveDailyGift();
        // The first gift of the day pays 100 coins and opens its menu showing the amount.
        Assert.Equal(100, CoinsManager.Instance.GetCoinsCount());
        Assert.Equal(GameMenu.DailyGift, MenuManager.Instance.CurrentMenu);
        Assert.Equal("100", DailyGiftManager.Instance.giftText.text);

        LoadMain(prefs);
        DailyGiftManager.Instance.GiveDailyGift();
        Assert.Equal(100, CoinsManager.Instance.GetCoinsCount());
        // A second load on the same day gives nothing and stays on Start.
        Assert.Equal(GameMenu.Start, MenuManager.Instance.CurrentMenu);

        // Storing yesterday's date as DateTime.ToBinary text makes the saved gift date old, so the
        // next call pays another 100.
        Storage.Set(KeysStr.DailyGiftDate, DateTime.Today.AddDays(-1).ToBinary().ToString());
        DailyGiftManager.Instance.GiveDailyGift();
        Assert.Equal(200, CoinsManager.Instance.GetCoinsCount());
    }

    [Fact]
    public void RateUsAsksElevenGamesApartAtMostThreeTimes()
    {
        LoadMain();
        var rateus = Scenes.Make("Rateus", null, typeof(Rateus)).GetComponent<Rateus>();
        int shown = 0;
        for (int game = 5; game <= 60; game++)
        {
            Storage.Set(KeysInt.GameIndex, game);
            // Over games 5 to 60, the prompt shows at 16, 27 and 38, eleven games apart, and not
            // again after the third.
            rateus.ShowRateus();
            if (MenuManager.Instance.CurrentMenu == GameMenu.RateUs)
            {
                Assert.Equal(16 + 11 * shown++, game);
                MenuManager.Instance.GoBack();
            }
        }
        Assert.Equal(3, shown);
    }

    [Fact]
    public void ASpecialCarShowsItsAchievementsProgressAndIsWonWhenItIsDone()
    {
        LoadMain();
        for (int i = 0; i < 4; i++) TallyEvents.Instance.Run(Tally.BlastNPC_Red, 1);   // as NPCExplosion tallies a red car
        MenuManager.Instance.GotoGarageMenu();
        // Eight presses pass the common cars and reach the special car.
        for (int i = 0; i < 8; i++) PointerHost.Click(GameObject.Find("NextCar"));   // past the common cars
        Assert.Equal("4 / 5", GameObject.Find("AchvProgress").GetComponent<Text>().text);
        TallyEvents.Instance.Run(Tally.BlastNPC_Red, 1);
        // The fifth red car meets the target of 5, so the car becomes owned and its count reads 1
        // of 2.
        Assert.True(Storage.GetCar("braketodie.zegato_money"));
        Assert.Equal("1 / 2", GameObject.Find("CarCount4").GetComponent<Text>().text);
    }

    [Fact]
    public void TheRewardCheatPreviewsALevelsRewardsInThePopUp()
    {
        LoadMain();
        // The three buttons read the cheat level field in order: clear the rewards, add the
        // level's rewards, then show them.
        GameObject.Find("CheatLevel").GetComponent<InputField>().text = "5";
        foreach (string button in new[] { "ClearReward", "AddLevelReward", "ShowRewards" })
            PointerHost.Click(GameObject.Find(button));
        Assert.Equal(GameMenu.GotLevelRewardSmall, MenuManager.Instance.CurrentMenu);   // two rewards: a skill point and a container
        Assert.True(LevelRewardManager.Instance.containerReward[1].activeSelf);
        Assert.True(LevelRewardManager.Instance.skillReward[1].activeSelf);
        Assert.False(LevelRewardManager.Instance.roadReward[1].activeSelf);
        // The rewards are only shown; no container is added.
        Assert.Equal(0, ContainerManager.Instance.GetCoinsCount());
    }
}
