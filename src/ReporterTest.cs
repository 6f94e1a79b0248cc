/*
 * Produces one test log after one second and one runtime error after two seconds, scheduled by
 * method name.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReporterTest : MonoBehaviour
{

    private List<int> list;

    // Use this for initialization
    void Start()
    {
        Invoke("MakeLog", 1f);
        Invoke("MakeError", 2f);
    }

    void MakeLog()
    {
        LogCallback.Log("Test condition", "ReporterTest.Start", LogType.Log);
    }

    void MakeError()
    {
        // list is never assigned, so Add throws a NullReferenceException.
        list.Add(3);
    }
}
