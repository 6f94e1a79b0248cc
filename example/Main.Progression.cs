// Scene 1, the progression area: the tally hub, high score, achievements, quests, levels and their
// rewards, the letter quest, the daily gift and the score screen's prize offer. Panels and pop-ups
// lie inactive under "ProgressionMenus" for MenuManager to show.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The 26 letter meshes, a-z, for the LetterSelector of a box that carries a letter.</summary>
    public static LetterArray Letters;

    static partial void Progression()
    {
        var menus = Make("ProgressionMenus").transform;
        GameObject Panel(string name) { var p = Make(name, menus); p.SetActive(false); return p; }
        GameObject Hidden(string name, Transform parent) { var go = Make(name, parent); go.SetActive(false); return go; }

        Add<TallyEvents>("TallyEvents");
        Add<SimpleTallyManager>("SimpleTallyManager");
        // The garage's special cars (example/Main.Garage.cs), won by blasting red, then blue cars in one game.
        Make("AchvManager", null, typeof(AchvManager), typeof(TallyDefinition)).GetComponent<TallyDefinition>().specialCarIds = new[] { "braketodie.zegato_money", "tank" };

        // Quests: three slots on the score screen.
        var quests = Add<QuestManager>("QuestManager", menus);
        quests.questCoins = 100;
        quests.questTexts = new Text[3];
        quests.progressTexts = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            quests.questTexts[i] = Add<Text>("Quest" + i, quests.transform);
            quests.progressTexts[i] = Add<Text>("QuestProgress" + i, quests.transform);
        }

        // Levels: the bar of the score screen, and the reward pop-ups ([0] in the big one).
        var display = Make("LevelDisplay", menus, typeof(LevelDisplay), typeof(Animator)).GetComponent<LevelDisplay>();
        display.levelAnimator = display.GetComponent<Animator>();
        display.levelText = Add<Text>("LevelBarText", display.transform);
        display.expText = Add<Text>("ExpText", display.transform);
        display.expNormImage = Add<Image>("ExpBar", display.transform);
        var level = Add<LevelManager>("LevelManager");
        level.LevelDisplay = display;
        level.levelText = Add<Text>("LevelText", menus);

        var rewards = Add<LevelRewardManager>("LevelRewardManager");
        var big = Panel("GotLevelRewardBig").transform;
        var small = Panel("GotLevelRewardSmall").transform;
        GameObject[] Icons(string name) => new[] { Hidden(name, big), Hidden(name, small) };
        rewards.containerReward = Icons("ContainerReward");
        rewards.letterContainerReward = Icons("LetterContainerReward");
        rewards.skillReward = Icons("SkillReward");
        rewards.roadReward = Icons("RoadReward");
        rewards.nextIconContainer = Hidden("NextContainer", display.transform);
        rewards.nextIconSkill = Hidden("NextSkill", display.transform);
        rewards.nextIconRoad = Hidden("NextRoad", display.transform);

        // The reward cheat: a level's rewards, or single ones, shown in the level-reward pop-up.
        var cheat = Add<RewardCheat>("RewardCheat", menus);
        cheat.levelText = Add<InputField>("CheatLevel", cheat.transform);
        Button("ClearReward", cheat.transform, cheat.ClearReward);
        Button("AddLevelReward", cheat.transform, cheat.AddLevelReward);
        Button("AddContainer", cheat.transform, cheat.AddContainer);
        Button("AddSkill", cheat.transform, cheat.AddSkill);
        Button("AddRoad", cheat.transform, cheat.AddRoad);
        Button("AddLetterContainer", cheat.transform, cheat.AddLetterContainer);
        Button("ShowRewards", cheat.transform, cheat.ShowRewards);

        // Letter quest: the day's word, and its letters shown on the HUD as they are found.
        var words = ScriptableObject.CreateInstance<WordArray>();
        words.words = new[] { "car", "road", "crash", "boost", "drive" };
        var letterQuest = Add<LetterQuestManager>("LetterQuestManager");
        letterQuest.wordArray = words;
        letterQuest.hudWordDisplay = Hidden("HUDWord", menus);
        letterQuest.lettersHolder = letterQuest.hudWordDisplay.transform;
        for (int i = 0; i < 5; i++)
            Make("Letter" + i, letterQuest.lettersHolder, typeof(Text), typeof(Animator));
        Letters = ScriptableObject.CreateInstance<LetterArray>();
        Letters.letters = new Mesh[26];
        for (int i = 0; i < 26; i++)
            Letters.letters[i] = new Mesh { name = ((char)('a' + i)).ToString() };

        var gift = Add<DailyGiftManager>("DailyGiftManager");
        gift.giftCoins = 100;
        gift.giftText = Add<Text>("GiftCoins", Panel("DailyGift").transform);

        // The prize offer of the score screen: a present, or coins or crystals for a rewarded ad.
        var offer = Hidden("PrizeOffer", menus).AddComponent<PrezentConditionalButton>();
        offer.showPresentEvery = 5;
        offer.coinsButtonProb = 0.5f;
        offer.present = Button("Present", offer.transform, offer.GetPresent).gameObject;
        offer.coinsAd = Button("CoinsForAd", offer.transform, offer.WathAdForCoins).gameObject;
        offer.crystalsAd = Button("CrystalsForAd", offer.transform, offer.WatchAdForCrystals).gameObject;
        offer.playNGames = Make("PlayNGames", offer.transform);
        offer.playNGamesText = Add<Text>("PlayNGamesText", offer.playNGames.transform);
        Add<PrizePresenter>("PrizePresenter").rewardUI = offer.gameObject;
    }
}
