using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TestCase : MonoBehaviour
{
    public bool enableTest = false;
    public string Name;
    public PackExit startPack;
    public PackDifinition pack;
    public bool enableCarStalls = false;
    public bool enableCarFill = false;
    public bool enablePlayerControls = false;
    public bool enableLight = false;
    [Range(0, 100)]
    public int carFillPersent = 0;
    [Range(0, 16)]
    public int carFillBlock = 0;
    public RoadDirection roadDirection;
    public int seed;
}

/// <summary>
/// Класс, который управляет тестами.
/// Инициализирует первый тест, запускает тест, фиксирует данные о FPS, переключается на другие тесты, параметры которых
/// хранятся в TestCase компонентнах. Эти компоненты вешаются на пустой объект, который лежит тут в поле testsObject
/// После завершения всех испытаний, создаются результирующие записи в таблице результатов. Результаты для каждого теста
/// хранятся в компоненте TestResult каждой записи. 
/// </summary>
public class TestManager : MonoBehaviour {

    /// <summary>
    /// A value of -1 means no case yet, so the first NextTestCase picks the first enabled case.
    /// </summary>
    int curCase = -1;
    int testCount;
    int testFinished;


    FPSRecorder fpsRecorder;

    /// <summary>
    /// Все тесты хранятся в компонентах на одном обьекте.
    /// </summary>
    public GameObject testsObject;
    public GameObject resultPref;

    public GameObject gameLight;

    static TestCase[] testCaseArr;

    public static TestManager Instance;

    // Initialization.
    void Awake()
    {
        // This object survives scene restarts; copies made on reload leave Instance alone.
        if (Instance == null)
        {
            Instance = this;
            testCaseArr = testsObject.GetComponents<TestCase>();
            testCount = CountTests();
            testFinished = 0;
            fpsRecorder = GetComponent<FPSRecorder>();

            // The test flag is cleared at startup so an old saved value does not restart the
            // benchmark.
            Storage.Set(KeysBool.EnableTest, false);

            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Вызывать в Awake перед всей инициализацией.
    /// Сбрасывает тестовую состязательную среду.
    /// </summary>
    public void Init()
    {
        // Case 0 starts a fresh run, so earlier results and the finished count are reset.
        if (curCase == 0)
        {
            testFinished = 0;
            fpsRecorder.ResetData();
        }

        fpsRecorder.Init();
    }

    /// <summary>
    /// Перед перезапуском игры нужно вызывать next test case,
    /// чтоб не перезапускать тот же кейс.
    /// </summary>
    public void NextTestCase()
    {
        curCase = NextEnabledTestIndex(curCase);
        Debug.Log("CurTest case: "+ curCase);
    }

    public TestCase GetCurTestCase()
    {
        return testCaseArr[curCase];
    }   
    
    /// <summary>
    /// Вызывается после окончания текущего теста.
    /// </summary>
    /// <param name="testData"></param>
    public void TestFinished(List<List<FPSData>> testData)
    {
        Debug.Log("Finished Test "+ curCase);
        testFinished++;

        // The run ends on the last array index or once every enabled case has finished.
        if(curCase >= testCaseArr.Length - 1 || testFinished >= testCount)
        {
            DisplayResults(testData);
            Storage.Set(KeysBool.EnableTest, false);

            GameManager.Instance.makeTest = false;
            gameLight.SetActive(true);
        }
        else
        {
            GameManager.Instance.RestartScene(false, true);
        }        
    }
    /// <summary>
    /// После окончания всех испытаний создаются и заполняются данными строки таблицы.
    /// </summary>
    /// <param name="testData"></param>
    private void DisplayResults(List<List<FPSData>> testData)
    {
        Debug.Log("Finished All Tests");
        MenuManager.Instance.ShowTestResults();


        var resultContent = GameObject.Find("ResultContent");
        int testInd = -1;

        for (int i = 0; i < testData.Count; i++)
        {
            var data = testData[i];

            var resGo = Instantiate(resultPref, resultContent.transform);

            // Result rows are matched to names by walking enabled cases in order, the same order
            // they were run in.
            testInd = NextEnabledTestIndex(testInd);

            resGo.GetComponent<TestResult>().SetData(data, testCaseArr[testInd].Name);
        }
    }

    private int NextEnabledTestIndex(int lastInd)
    {
        for (int i = lastInd + 1; i < testCaseArr.Length; i++)
        {
            if (testCaseArr[i].enableTest)
                return i;
        }

        // Past the end this wraps to index 0, even if case 0 is not enabled.
        return 0;
    }

    private int CountTests()
    {
        int count = 0;
        for (int i = 0; i < testCaseArr.Length; i++)
        {
            if (testCaseArr[i].enableTest)
                count++;
        }

        return count;
    }

    /// <summary>
    /// Запускает запись FPS, если включено тестирование.
    /// </summary>
    public void OnPlayerStart()
    {
        if (GameManager.Instance.makeTest)
        {
            fpsRecorder.Run();
        }
    }
}
