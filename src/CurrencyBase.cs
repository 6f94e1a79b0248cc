/*
 * Base for persisted currencies: subclasses call Init with a storage key in Awake, and from then
 * on every balance change is written back to Storage and pushed to subscribers.
 */
using System;
using UnityEngine;

public class CurrencyBase : MonoBehaviour {
   public GameObject pref;
   public Transform parent;

   Action<int> OnBalanceChange;

   int count;
   KeysInt key;
   
   protected void Init(KeysInt key) {
      this.key = key;
      count = Storage.Get(key, 0);
   }

   public virtual void Add(int amount, bool sound = true) {
      ChangeBallace(amount);
      if (amount > 0)
      {
         Instantiate(pref, parent);
         if(sound)
            SoundManager.Instance.Play(Sounds.coin);
      }
   }
   
   /// <summary>
   /// There is no balance check here; callers test CanAfford first.
   /// </summary>
   public void Spend(int amount) {
      ChangeBallace(-amount);
   }

   public bool CanAfford(int amount = 1) {
      return count >= amount;
   }

   public int GetCoinsCount() {
      return count;
   }

   public void RegisterOnBalanceChange(Action<int> onBalanceChange) {
      // The callback receives the current balance at once, so a display is correct before any
      // change happens.
      onBalanceChange(count);
      OnBalanceChange += onBalanceChange;
   }

   public void DeregisterOnBalanceChange(Action<int> onBalanceChange) {
      OnBalanceChange -= onBalanceChange;
   }

   protected void ChangeBallace(int amount) {
      count += amount;
      Storage.Set(key, count);
      if (OnBalanceChange != null)
         OnBalanceChange(count);
   }
}
