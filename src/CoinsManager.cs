/*
 * Keeps the persisted coin balance plus, for the current run, a running total and a per-source
 * breakdown. OnGameStart must run before a run's first source-tagged Add, because it resets both
 * tallies and fetches the skill that scales end-of-game payouts.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinsManager : CurrencyBase {
   private Dictionary<MoneySource, float> moneyBySource;
   public static CoinsManager Instance;
   private ISkill coinsForCarSkill;
   private float coinsPerGame;
   
   void Awake() {
      Instance = this;
      Init(KeysInt.CoinsCount);
      moneyBySource = new Dictionary<MoneySource, float>();
   }
   
   public void OnGameStart() {
      coinsPerGame = 0;
      moneyBySource.Clear();
      coinsForCarSkill = SkillManager.Instance.GetSkill(SkillType.CoinsForCars);
   }

   public int GetCoinsPerGame() {
      return Mathf.RoundToInt(coinsPerGame);
   }

   public int GetCoinsBySource(MoneySource source) {
      return Mathf.RoundToInt(GetMoneyBySource(source));
   }

   private float GetMoneyBySource(MoneySource source) {
      if (!moneyBySource.ContainsKey(source))
         return 0;
      return moneyBySource[source];
   }
   
   public override void Add(int amount, bool sound = true) {
      coinsPerGame += amount;
      base.Add(amount, sound);
   }

   public void Add(int amount, MoneySource source) {
      if(source==MoneySource.TotalGame){
         // The end-of-run payout is scaled by the skill coefficient and rounded up, e.g. 10 coins
         // at 1.25 becomes 13, and the source tally records the scaled amount.
         amount = Mathf.CeilToInt(amount * coinsForCarSkill.Coeff);
         Add(amount, false);
      }else
         Add(amount, true);
      moneyBySource[source] = GetMoneyBySource(source)+ amount;
   }
}
