/*
 * Persisted crystal balance exposed through a static Instance, with no extra behaviour.
 */
using UnityEngine;

public class CrystalManager : CurrencyBase {
   public static CrystalManager Instance;
   void Awake()
   {
      Instance = this;
      Init(KeysInt.CrystalCount);
   }

   void Start()
   {
   }
}
