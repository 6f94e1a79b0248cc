/*
 * Measures frame rate over fixed time windows during test runs. Init must come before Run: it
 * resets the counters and appends a new per-test list to testData. Run enables the component after
 * runDelay. Update then counts frames, tracks the slowest frame, and every window seconds records
 * the average and the minimum FPS. Once total time reaches testDuration it disables itself and
 * hands all collected lists to TestManager.
 */
using System.Collections.Generic;
using UnityEngine;

public struct FPSData
{
    public float avr;
    public float min;

    public FPSData(float avr, float min)
    {
        this.avr = avr;
        this.min = min;
    }

    public override string ToString()
    {
        return string.Format("FPS(min={0};avr={1})", min, avr);
    }
}

public class FPSRecorder : MonoBehaviour
{
    public float window;       // Размер окна.
    public float testDuration; // Время теста.
    public float runDelay;     // Задержка до начала теста.

    List<List<FPSData>> testData = new List<List<FPSData>>();

    List<FPSData> fpsList;

    private int frameCount;
    private int curInd;
    private float maxTime;
    private float allTime;
    private float t;
    

    /// <summary>
    /// Для разных тестов будут разные листы с результатами.
    /// </summary>
    public void ResetData()
    {
         testData = new List<List<FPSData>>();
    }

    /// <summary>
    /// Вызывать перед Run().
    /// </summary>
    public void Init()
    {
        frameCount = 0;
        maxTime = 0;
        allTime = 0;
        t = 0;
        curInd = 0;

        int count = (int)(testDuration / window);
        // This is only a capacity hint: with testDuration 30 and window 2 it is 15 + 1 = 16.
        fpsList = new List<FPSData>( count + 1 ); 

        testData.Add(fpsList);
    }

    public void Run()
    {
        Invoke("SetEnabled", runDelay);
    }

    void SetEnabled()
    {
        enabled = true;
    }

    void Update()
    {
        float dt = Time.deltaTime;

        frameCount++;

        maxTime = Mathf.Max(dt, maxTime);

        t += dt;
        allTime += dt;

        if(t >= window)
        {
            // The average is frames over the window's time and the minimum is one over the longest
            // frame. For example, 55 frames in 1.0 s with a longest frame of 0.04 s gives avr 55
            // and min 25.
            var fpsData = new FPSData(frameCount / t, 1 / maxTime);
            fpsList.Add(fpsData);
            curInd++;

            frameCount = 0;
            maxTime = 0;
            t = 0;
        }

        // Frames in a window still open when the test ends are not recorded.
        if(allTime >= testDuration)
        {
            enabled = false;
            TestManager.Instance.TestFinished(testData);
        }
    }
}
