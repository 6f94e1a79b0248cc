/*
 * On start, constructs a FirstOpenTime and keeps no reference to it.
 */
using UnityEngine;

public class FirstOpenTimeSaver : MonoBehaviour
{
    void Start()
    {
        FirstOpenTime firstOpenTime = new FirstOpenTime();
    }

}
