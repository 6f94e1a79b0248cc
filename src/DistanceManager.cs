/*
 * Tracks how far the player car has moved along z since StartCount, shows that distance on screen
 * and raises a Score tally whenever the shown value changes. OnPlayerDeath stops counting and
 * reports the final value.
 */
using UnityEngine;
using TMPro;

public class DistanceManager : MonoBehaviour {
   public TextMeshProUGUI distanceTextMP;
   public static DistanceManager Instance;
   int distanceDivider = 3;
   Transform player;
   bool enableCount;
   float startPos;
   float distance;
   int lastDistance;

   void Awake() {
      Instance = this;
      enableCount = false;
   }

   public void StartCount() {
      player = CarCreator.Instance.car.transform;
      startPos = player.position.z;
      enableCount = true;
      lastDistance = 0;
   }

   public void OnPlayerDeath() {
      enableCount = false;
      int distance = GetDistance();
      Social.ReportScore(distance, "YOUR_LEADERBOARD_ID", (bool success) => {
         Debug.Log("Distance Reported: " + success);
      });
      TallyEvents.Instance.Run(Tally.EndDistance, distance);
      TallyEvents.Instance.Run(Tally.EndGame, 1);
   }

   public int GetDistance()
   {
      // World units are divided by three and rounded up, e.g. 10 units gives 4.
      return Mathf.CeilToInt(distance / distanceDivider);
   }

   void Update() {
      if (enableCount) {
         distance = player.position.z - startPos;
         int curDistance = GetDistance();
         // The text and the tally update only when the rounded value changes, not on every frame.
         if (curDistance != lastDistance) {
            distanceTextMP.text = curDistance.ToString();
            TallyEvents.Instance.Run(Tally.Score, curDistance);
            lastDistance = curDistance;
         }
      }
   }
}
