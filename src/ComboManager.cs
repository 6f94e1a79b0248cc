/*
 * Counts hits that land within comboTime of each other and turns each finished streak into score
 * and coin bonuses. Init subscribes AddCombo to six crush and hit tallies. Each hit raises count
 * and refills the timer, Update drains the timer, and when it runs out ComboFinish banks the
 * streak and resets count. The count and timer setters keep the counter text, fill indicator and
 * panel visibility in step.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ComboManager : MonoBehaviour {
   public static ComboManager Instance;
   public GameObject comboUI;
   public TextMeshProUGUI comboCountMP;
   public Image comboIndicator;
   public int[] comboLevel;
   public int[] comboCoeff;
   public float[] comboToGoldCoeff;
   List<int> comboList;
   public float comboTime;
   Animator anim;
   float _timeLeft;
   int _count;
   ISkill comboScoreSkill;
   ISkill comboCoinsSkill;

   public float ComboBonus { get; private set; }
   public float MoneyBonus { get; private set; }

   float timeLeft {
      get { return _timeLeft; }
      set {
         _timeLeft = value;
         comboIndicator.fillAmount = _timeLeft / comboTime;
      }
   }
   int count {
      get { return _count; }
      set {
         _count = value;
         comboCountMP.text = _count.ToString();
         if (_count > 1)
            ShowComboUI();
         else
             HideComboUI();
      }
   }
   void Awake()
   {
      Instance = this;
      anim = comboUI.GetComponent<Animator>();
   }

   public void Init() {
      TallyEvents.Instance.Register(Tally.CrushTable, AddCombo);
      TallyEvents.Instance.Register(Tally.CrushTree, AddCombo);
      TallyEvents.Instance.Register(Tally.CrushStreetlight, AddCombo);
      TallyEvents.Instance.Register(Tally.CrushBillBoard, AddCombo);
      TallyEvents.Instance.Register(Tally.BlastNPC, AddCombo);
      TallyEvents.Instance.Register(Tally.CarHit, AddCombo);
      comboList = new List<int>();
      comboScoreSkill = SkillManager.Instance.GetSkill(SkillType.ComboScore);
      comboCoinsSkill = SkillManager.Instance.GetSkill(SkillType.CoinsForCombo);
   }
   public void OnGameStart() {
      comboTime*=SkillManager.Instance.GetSkill(SkillType.ComboTime).Coeff;
   }

   void ShowComboUI() {
      comboUI.SetActive(true);
      anim.SetTrigger("Shake");
   }

   void HideComboUI() {
      comboUI.SetActive(false);
   }

   void AddCombo(int i) {
      count++;
      TallyEvents.Instance.Run(Tally.Combo, count);
      timeLeft = comboTime;
   }

   void ComboFinish() {
      // Only streaks of two or more hits pay out, as coefficient times count times skill, e.g.
      // coefficient 2, count 5 and skill 1.1 add 11 to ComboBonus.
      if (count > 1) {
         comboList.Add(count);
         int index = GetComboCoeffLevel(count);
         ComboBonus += comboCoeff[index] * count*comboScoreSkill.Coeff;
         MoneyBonus += comboToGoldCoeff[index] * count*comboCoinsSkill.Coeff;
      }
      count = 0;
   }

   int GetComboCoeffLevel(int comboCount) {
      // Picks the first level whose threshold exceeds the count, e.g. thresholds {5, 10, 20} map 3
      // to 0 and 12 to 2; any count at or above the last threshold uses the last level.
      for (int i = 0; i < comboLevel.Length; i++) {
         if (comboCount < comboLevel[i])
            return i;
      }
      return (comboLevel.Length - 1);
   }

   void Update() {
      if (timeLeft > 0) {
         timeLeft -= Time.deltaTime;
      }
      else {
         ComboFinish();
      }
   }

   internal void OnPlayerDeath() {
      // Disabling stops Update, so the streak in progress is banked once here.
      this.enabled = false;
      ComboFinish();
   }
}
