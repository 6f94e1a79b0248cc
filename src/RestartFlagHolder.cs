/*
 * Holds a static restart flag that outlives scene reloads; the language selector sets it before
 * restarting.
 */
using UnityEngine;

public class RestartFlagHolder : MonoBehaviour {

    public static RestartFlag restartFlag;
}
