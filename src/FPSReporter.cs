/*
 * Measures the average frame rate and logs it to Firebase Analytics. Run starts a coroutine that
 * skips the first 3 seconds and counts frames until accumulated deltaTime exceeds 3 seconds. It
 * then logs frames divided by that elapsed time under first_time_fps or fps, together with an
 * IL2CPP flag and the current quality level.
 */
using UnityEngine;
using System.Collections;
using Firebase.Analytics;

public class FPSReporter : MonoBehaviour
{
    private bool isIL2cppBuild;

    private void Awake()
    {
        isIL2cppBuild = false;
    }

    public void Run(bool isFirstTime)
    {
        Debug.Log("Running fps reporter");

        StartCoroutine(FPSCounter(isFirstTime));
    }

    private IEnumerator FPSCounter(bool isFirstTime)
    {
        float tMax = 3.0f;
        float t = 0;
        float frames = 0;

        yield return new WaitForSeconds(3.0f);

        while (t <= tMax)
        {
            t += Time.deltaTime;
            frames++;
            yield return null;
        }

        // t is the real elapsed time, slightly over 3; e.g. 181 frames over 3.01 s report about
        // 60.1.
        ReportFPS(frames / t, isFirstTime);
    }

    const string parameterName = "fps"; // Custom parameter

    void ReportFPS(float fps, bool isFirstTime)
    {
        string name = isFirstTime ? "first_time_fps" : "fps";

        FirebaseAnalytics.LogEvent(name,
            new Parameter(parameterName, fps),
            new Parameter("isIL2Cpp", isIL2cppBuild ? 1 : 0),
            new Parameter("Quality", QualitySettings.GetQualityLevel())
        );
        Debug.Log("Recorded fps: " + fps);
    }
}
