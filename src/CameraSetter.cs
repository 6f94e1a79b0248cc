/*
 * On a run with no stored camera setting, it picks the top or the third-person camera with equal
 * chance. It stores that choice, applies it through CameraSelector2 and records it as a Firebase
 * user property. Later runs find the stored value and change nothing.
 */
using Firebase.Analytics;
using UnityEngine;

public class CameraSetter : MonoBehaviour
{
    private const int INVALID_CAMERA_SETTING = -1;
    private const int TOP_CAMERA_SETTING = 0;
    private const int THIRD_CAMERA_SETTING = 1;

    // Start is called before the first frame update
    void Start()
    {
        int camera = Storage.Get(KeysInt.CameraSettings, INVALID_CAMERA_SETTING);
        if (camera == INVALID_CAMERA_SETTING)
        {
            bool isTopCamera = UnityEngine.Random.Range(0, 2) == 0;
            Storage.Set(KeysInt.CameraSettings, isTopCamera ? TOP_CAMERA_SETTING : THIRD_CAMERA_SETTING);
            CameraSelector2.Instance.SetCameraOffet();
            FirebaseAnalytics.SetUserProperty("starting_camera", isTopCamera ? "top_camera" : "3rdPerson_camera");
        }
    }
}
