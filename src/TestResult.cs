using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the benchmark's results table: the test case's name, its average FPS over all
/// recorded windows and the lowest FPS of any window.
/// </summary>
public class TestResult : MonoBehaviour
{
    public Text testName;
    public Text avrFps;
    public Text minFps;

    public void SetData(List<FPSData> data, string name)
    {
        float sum = 0;
        float min = data.Count > 0 ? float.MaxValue : 0;
        for (int i = 0; i < data.Count; i++)
        {
            sum += data[i].avr;
            min = Mathf.Min(min, data[i].min);
        }

        testName.text = name;
        avrFps.text = (data.Count > 0 ? sum / data.Count : 0).ToString("0.0");
        minFps.text = min.ToString("0.0");
    }
}
