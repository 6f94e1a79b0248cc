/*
 * Works out a run's score and gold when the player dies and shows them later on the result screen.
 * OnPlayerDeath must run first: CalcScore fills the private fields, then the score goes to the
 * platform leaderboard and to Firebase Analytics. PresentScore, which the Lose_v2 screen triggers,
 * writes those fields to the texts, credits combo and distance coins, updates quests, and picks a
 * comment through Mansplainscore. It then starts the score counter, whose finish callback applies
 * the experience added.
 */
using UnityEngine;
using Firebase.Analytics;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager Instance;
  
    public CounterAnimator scoreValueAnim;
    public Text distance ;
    public Text combo;
    public Text totalGold;
    public Text goldForCombo , goldForDistance , goldForCars , goldForQuest;
    public Text highScoreText;
    public Mansplainscore mansplainscore;
    private int distanceBonusValue;
    private int comboValue;
    internal int totalGoldValue;
    private int goldCarsValue;
    private int goldComboValue;
    private int goldDistanceValue;
    private int goldQuestValue;
    private int scoreValue;
    private int highScore;
    private bool alreadyPresented = false;


    void Awake()
    {
        Instance = this;
    }

    public void PresentScore()
    {
        // Never reset here, so coins are credited and experience added at most once per
        // ScoreManager, even if the result screen shows again.
        if (alreadyPresented) return;
        alreadyPresented = true;

        scoreValueAnim.RegisterOnFinish(AfterScore);
        
        goldForCars.text = goldCarsValue.ToString();
        goldForCombo.text = goldComboValue.ToString();
        goldForDistance.text = goldDistanceValue.ToString();
        goldForQuest.text = goldQuestValue.ToString();
        totalGold.text = totalGoldValue.ToString();

        // Only combo and distance gold are credited here; car and quest gold are only displayed.
        CoinsManager.Instance.Add(goldComboValue, MoneySource.ComboBonus);
        CoinsManager.Instance.Add(goldDistanceValue, MoneySource.Distance);
        
        distance.text = distanceBonusValue.ToString();
        combo.text = comboValue.ToString();
        highScoreText.text = highScore.ToString();

        scoreValueAnim.Animate(scoreValue);

        if(goldComboValue> 0 || goldDistanceValue>0){
            SoundManager.Instance.Play(Sounds.coin);
        }

        QuestManager.Instance.UpdateQuests();
        LetterQuestManager.Instance.UpdateQuest();
        
        // Multiplying by 1f makes the division floating point, so 450 against a high score of 900
        // gives 0.5. A high score of 0 gives infinity, or NaN when the score is also 0.
        mansplainscore.Mainsplain((scoreValue * 1f / highScore), scoreValue);
        LevelManager.Instance.AddExpInc(scoreValue);

    }

    private void AfterScore()
    {
        LevelManager.Instance.ApplyExp();
    }

    private void CalcScore()
    {
        var iDistance = DistanceManager.Instance.GetDistance();

        // Distance is scaled by the skill coefficient and rounded, so 1234 with 0.5 gives 617. The
        // score is this value plus the rounded combo bonus.
        distanceBonusValue = Mathf.RoundToInt(iDistance * SkillManager.Instance.GetSkill(SkillType.DistanceScore).Coeff);
        comboValue = Mathf.RoundToInt(ComboManager.Instance.ComboBonus);


        goldComboValue = Mathf.RoundToInt(ComboManager.Instance.MoneyBonus);
        goldCarsValue = CoinsManager.Instance.GetCoinsBySource(MoneySource.CarExplosion);
        goldDistanceValue = Mathf.RoundToInt(iDistance * SkillManager.Instance.GetSkill(SkillType.CoinsForDistance).Coeff);
        goldQuestValue = QuestManager.Instance.PendingCoins();

        scoreValue = distanceBonusValue + comboValue;

        TallyEvents.Instance.Run(Tally.EndScore, scoreValue);
        totalGoldValue = goldCarsValue + goldComboValue + goldDistanceValue + goldQuestValue;

        highScore = SimpleTallyManager.Instance.GetTallyValue(TallyTally.HighScore);
        
        Debug.Log("Quest coins: " + goldQuestValue);
    }

    public void OnPlayerDeath()
    {
        CalcScore();

        Social.ReportScore(scoreValue, "LEADERBOARD_ID_PLACEHOLDER", (bool success) =>
        {
            Debug.Log("Score Reported: " + success);
        });

        FirebaseAnalytics.LogEvent(
            FirebaseAnalytics.EventPostScore,
            FirebaseAnalytics.ParameterScore,
            scoreValue);
    }
}
