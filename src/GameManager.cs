/*
 * Drives a session's lifecycle inside one scene. Start resolves test mode and calls InitGame,
 * which builds managers, car, world and menus in a fixed order and then acts on the static restart
 * flag. StartGame begins a run, ReportPlayerDeath winds it down and shows the lose screen after a
 * delay, and RestartScene reloads the whole scene to play again. Static fields such as
 * isGameFirstStart and RestartFlagHolder.restartFlag carry state across reloads, since scene
 * objects are rebuilt each time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Analytics;
public class GameManager : MonoBehaviour {
   public Transform basePosition;
   public GameObject PlayerCar;
   public static GameManager Instance;
   public Light mainLight;
   public Image dimScreen;
   public ScoreScreenBgCapture screenBgCapture;
   Rateus rateus;
   /// <summary>
   ///  Flag of first game start. 
   /// </summary>
   public static bool isGameFirstStart = true;
   public static bool isFirstGame;
   internal bool makeTest;
   internal bool canGivePresent;
   TestCase testCase;

   public GameObject loadingPanel;

   /// <summary>
   /// Seconds between the death report and the lose screen.
   /// </summary>
   float loseScreenDelay = 2;
   
   void Awake()
   {
      canGivePresent = true;
      Instance = this;
      rateus = GetComponent<Rateus>();
   }

   // Use this for initialization
   void Start() {
      RemoteConfigManager.Instance.Fetch();
      // A test flag set on this object is persisted; otherwise the stored flag decides, so once
      // test mode is enabled it stays on across restarts.
      if (makeTest) {
         Storage.Set(KeysBool.EnableTest, true);
      }
      else {
         makeTest = Storage.Get(KeysBool.EnableTest, false);
      }
      InitGame();
   }

   public void InitGame() {
      testCase = null;
      UpgradeManager.Instance.Init();
      CarCustomManager.Instance.Init();
      GarageCarData.Instance.Init();
      if (makeTest == true) {
         TestManager.Instance.NextTestCase();
         testCase = TestManager.Instance.GetCurTestCase();
         // Seeding from the test case makes Random produce the same sequence for that case on
         // every run.
         Random.InitState(testCase.seed);
         TestManager.Instance.Init();
         CarCreator.Instance.CreateTestCar(testCase);
         mainLight.gameObject.SetActive(testCase.enableLight);
      } else {
         CarCreator.Instance.CreateCar();
      }
      RoadManager.Instance.Init(makeTest, testCase);
      LaneStall.Instance.Init(makeTest, testCase);
      SideStall.Instance.Init(makeTest, testCase);
      CameraFollow.Instance.SetBasePosition(CarCreator.Instance.car.transform.position);
      CameraFollow.Instance.SetCarToFollow(CarCreator.Instance.car.transform);
      // Everything pooled is released before the world creator spawns its initial batch of 75 at
      // basePosition.
      PoolManager.Pool.ReleaseAll();
      WorldCreator.Instance.Init(makeTest, testCase);
      WorldCreator.Instance.InitialCreateMultiple(75, basePosition.position);
      PlacesManager.Instance.LoadCurrentPlace();
      SimpleTallyManager.Instance.Init();
      QuestManager.Instance.Init();
      AchvManager.Instance.Init();
      ComboManager.Instance.Init();
      MenuManager.Instance.SetSelectorVisibility(false);

      Debug.LogFormat("Is first game start: {0} ", isGameFirstStart);
      // On a cold start the start menu is shown; after a reload the camera goes straight to the
      // in-game offset.
      if(isGameFirstStart)
         MenuManager.Instance.EnterStartMenu();
      else
         CameraSelector2.Instance.SelectGameOffset();
      if (isGameFirstStart && makeTest)
      {
         FirstStart();
      }
      
      // Runs after half a second and gives the daily gift only if the start menu is still current
      // by then.
      Invoke(nameof(GiveGiftDelayed), .5f);

      Debug.Log("GameManager Finish Game Init");
      loadingPanel.SetActive(false);
      // Runs last, so the restart action acts on a fully built scene.
      ProcessRestartFlag();
   }

   void GiveGiftDelayed() {
      if (MenuManager.Instance.CurrentMenu == GameMenu.Start) {
         DailyGiftManager.Instance.GiveDailyGift();
      }
   }

   void ProcessRestartFlag() {
      switch (RestartFlagHolder.restartFlag) {
         case RestartFlag.GoAtOnce:
            FirstStart();
            break;
         case RestartFlag.Container:
            ContainerManager.Instance.OpenContainer();
            break;
         case RestartFlag.Garage:
            MenuManager.Instance.GotoGarageMenu();
            break;
         case RestartFlag.Settings:
            MenuManager.Instance.GotoSettingsMenu();
            break;
         case RestartFlag.Road:
            MenuManager.Instance.GotoPlacesPanel();
            break;
         case RestartFlag.Home:
            rateus.ShowRateus();
            break;
         default:
            break;
      }
      // Whichever branch ran, the flag is reset to Home, so a later reload without a new flag
      // shows the rate-us prompt.
      RestartFlagHolder.restartFlag = RestartFlag.Home;
   }

   public void FirstStart() {
      MenuManager.Instance.ExitMenu();
      MenuManager.Instance.SetSelectorVisibility(false);
      CameraSelector2.Instance.SelectGameOffset();
      PlayerCar.GetComponent<DriveStartMover>().MoveProcess();
   }

   public void StartGame() {
      Debug.Log("GameManager.Startgame");
      QuestManager.Instance.RegisterTally();
      TallyEvents.Instance.Run(Tally.GameStart, 1);
      MenuManager.Instance.GotoPlayMenu();
      CoinsManager.Instance.OnGameStart();
      CarCreator.Instance.PlayerStartInit(testCase);
      RoadManager.Instance.SetGameStart();
      DistanceManager.Instance.StartCount();
      ComboManager.Instance.OnGameStart();
      
      // The index is read before the increment, so the first real game reports 0. Test games never
      // increment it, and only game 0 outside tests shows the how-to-play menu.
      int gameIndex = Storage.Get(KeysInt.GameIndex, 0);
      ReportGameIndex(gameIndex);
      if (!makeTest)
         Storage.Inc(KeysInt.GameIndex, 1);
      if (gameIndex == 0 && !makeTest) {
         MenuManager.Instance.ShowHowToPlayMenu();
         FirebaseAnalytics.SetUserProperty("Cheater", "false");
      }
      GetComponent<FPSReporter>().Run(gameIndex == 0);
      RemoteConfigManager.isFirstGameSinceOpen = false;
   }
   
   public void ReportPlayerDeath() {
      // The coroutine first waits loseScreenDelay, so the synchronous death handlers below finish
      // first: the combo streak is banked and distance is reported before any lose-screen step
      // runs.
      StartCoroutine(PlayerDeath());
      CameraFollow.Instance.StopFollowing();
      ComboManager.Instance.OnPlayerDeath();
      DistanceManager.Instance.OnPlayerDeath();
      ScoreManager.Instance.OnPlayerDeath();
      int coins = CoinsManager.Instance.GetCoinsPerGame();
      FirebaseAnalytics.LogEvent("CoinsPerGame", FirebaseAnalytics.ParameterValue, coins);
   }

   IEnumerator PlayerDeath() {
      yield return new WaitForSeconds(loseScreenDelay);
      screenBgCapture.Capture();
      yield return null;
      QuestManager.Instance.onGameEnd(1);
      AdManager.Instance.ShowAdIfNeeded(true);
      MenuManager.Instance.GotoLose_v2Menu();

      PrizePresenter.Instance.ShowRewardUI();
   }

   public void RestartScene(bool showAd = true, bool withMenuExit = true) {
      SkillManager.restartFlag = false;
      screenBgCapture.RevertPosition();
      if (showAd) {
         AdManager.Instance.ShowAdIfNeeded(false);
      }
      if(withMenuExit)
         MenuManager.Instance.ExitMenu();
      loadingPanel.SetActive(true);
      // Single mode unloads the current scene, so every manager and its Instance is recreated and
      // InitGame runs again; only static fields survive.
      UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex,
         LoadSceneMode.Single);
   }

   IEnumerator DimScreen() {
      dimScreen.enabled = true;
      Color startColor = dimScreen.color;
      Color endColor = new Color(0, 0, 0, 1);
      // t starts at 0.1 and grows by deltaTime/1.7 each frame, so the fade to opaque black takes
      // about 1.5 seconds.
      float t = 0.1f;
      while (t <= 1f) {
         t += Time.deltaTime / 1.7f;
         dimScreen.color = Color.Lerp(startColor, endColor, t);
         yield return null;
      }
   }

   IEnumerator DimLight() {
      Color startColor = RenderSettings.ambientLight;
      for (int i = 0; i < 13; i++) {
         mainLight.intensity = mainLight.intensity - 0.1f;
         // Each of the thirteen steps lasts two frames and lowers light intensity by 0.1. The
         // ambient factor is about 0.77 on the first step and above 1 from the second, where Lerp
         // clamps to black.
         RenderSettings.ambientLight = Color.Lerp(startColor, Color.black, (i + 1) / 1.3f);
         yield return null;
         yield return null;
      }
   }

   void ReportGameIndex(int index) {
      // Every start is logged with its index; only the listed milestone indices also fire a named
      // event.
      FirebaseAnalytics.LogEvent("GameStart", "game_index", index);
      switch (index) {
         case 1:
            FirebaseAnalytics.LogEvent("GI_Game_001");
            break;
         case 3:
            FirebaseAnalytics.LogEvent("GI_Game_003");
            break;
         case 5:
            FirebaseAnalytics.LogEvent("GI_Game_005");
            break;
         case 6:
            FirebaseAnalytics.LogEvent("GI_Game_006");
            break;
         case 7:
            FirebaseAnalytics.LogEvent("GI_Game_007");
            break;
         case 10:
            FirebaseAnalytics.LogEvent("GI_Game_010");
            break;
         case 25:
            FirebaseAnalytics.LogEvent("GI_Game_025");
            break;
         case 50:
            FirebaseAnalytics.LogEvent("GI_Game_050");
            break;
         case 100:
            FirebaseAnalytics.LogEvent("GI_Game_100"); 
            break;
         case 250:
            FirebaseAnalytics.LogEvent("GI_Game_250"); 
            break;
         case 500:
            FirebaseAnalytics.LogEvent("GI_Game_500");
            break;
      }
   }
}
