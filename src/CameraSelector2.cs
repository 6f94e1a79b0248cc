/*
 * Drives the scene's cameras. Awake caches the main camera, applies the start field of view and
 * picks the gameplay offset from the stored camera setting; Start then hands the main camera to
 * CameraFollow and applies the start offset. The Select methods enable one of the main, garage or
 * buy-random cameras and report the garage state through OnGarageCamera. SelectGameOffset runs a
 * coroutine that blends position, rotation and field of view from the start offset to the gameplay
 * offset, each along its own curve. A second coroutine slides the buy-random camera by a given
 * offset, and RandomCameraMoveToStart returns it to the position recorded in Start.
 */
using UnityEngine;
using System.Collections;
using System;

public class CameraSelector2 : MonoBehaviour
{
    public GameObject mainCamera;
    public GameObject garageCamera;
    public GameObject buyRandomCamera;
    public CameraOffset startCameraOffset;
    [HideInInspector]
    private CameraOffset playCameraOffset;
    public CameraOffset topdownCameraOffset;
    public CameraOffset thirdCameraOffset;
    public Transform randomCameraEndTranf;
    [Range(0.1f, 2.0f)]
    public float cameraLerpSpeed;
    public AnimationCurve cameraLerpCurve;
    public AnimationCurve cameraRotateCurve;
    public AnimationCurve cameraFovCurve;

    Transform creatorTrigger;
    public static CameraSelector2 Instance;

    /// <summary>
    /// Called with the garage camera's new state on every switch; a null value means there are no
    /// listeners.
    /// </summary>
    public Action<bool> OnGarageCamera;

    private Vector3 randomCameraStartPos;

    Color bgColor;
    Camera mCamera;
    internal int cameraId;

    void Awake() {
        Instance = this;
        // mCamera must be cached before SetCameraOffet runs, because that method writes its far
        // clip plane.
        mCamera = mainCamera.GetComponent<Camera>();
        cameraId = mCamera.GetInstanceID();
        mCamera.fieldOfView = startCameraOffset.fov;
        SetCameraOffet();
    }

    public void SetCameraOffet() {
        // A stored 0 selects topdown; any other value, including the default of 1 when nothing is
        // stored, selects third person.
        if (Storage.Get(KeysInt.CameraSettings, 1) == 0) {
            playCameraOffset = topdownCameraOffset;
        }
        else {
            playCameraOffset = thirdCameraOffset;
        }

        RenderSettings.fogStartDistance = playCameraOffset.fogDistance;
        // Fog always fades over 20 units: with a fogDistance of 40, fog starts at 40 and is full
        // at 60.
        RenderSettings.fogEndDistance = playCameraOffset.fogDistance + 20f;
        mCamera.farClipPlane = playCameraOffset.clipingPlane;
    }

    private void Start() {
        // CameraFollow must hold the main camera before SetOffset moves it through SetOffets.
        CameraFollow.Instance.currentCamera = mainCamera.transform;
        SetOffset(startCameraOffset);
        // Recorded once here; RandomCameraMoveToStart restores the camera to this position.
        randomCameraStartPos = buyRandomCamera.transform.position;
    }

    public void SetBgColor(Color bgColor) {
        this.bgColor = bgColor;
        SetBgColor();
    }

    void SetBgColor() {
        Debug.Log("Setting bgColors");
        mCamera.backgroundColor = bgColor;
        buyRandomCamera.GetComponent<Camera>().backgroundColor = bgColor;
    }

    void SetOffset(CameraOffset offset) {
        CameraFollow.Instance.SetOffets(offset.position);
        mainCamera.transform.rotation = Quaternion.Euler(offset.rotation);
    }

    public void ResetOffset() {
        Debug.Log("ResetOffset");
        Debug.Log(startCameraOffset.position);
        SetOffset(startCameraOffset);
    }

    public void RandomCameraMoveToStart() {
        buyRandomCamera.transform.position = randomCameraStartPos;
    }

    public void RandomCameraMove(Vector3 posDiff) {
        // Each call starts its own coroutine, and the offset is measured from wherever the camera
        // is when that coroutine begins.
        StartCoroutine(LerpRandomCameraToPostion(posDiff));
    }

    IEnumerator LerpRandomCameraToPostion(Vector3 posDiff) {
        float t = 0;
        Quaternion oldRotation = buyRandomCamera.transform.rotation;
        // The target rotation equals the start rotation, so the Slerp below leaves the rotation
        // unchanged.
        Quaternion newRotation = oldRotation;
        Vector3 oldPosition = buyRandomCamera.transform.position;
        Vector3 newPosition = oldPosition + posDiff;

        // The last frame inside the loop uses a t at or just below 1, so the two lines after the
        // loop snap the camera to the exact target.
        while (t <= 1.0f) {
            buyRandomCamera.transform.position = Vector3.Lerp(oldPosition, newPosition, t);
            buyRandomCamera.transform.rotation = Quaternion.Slerp(oldRotation, newRotation, t);
            t += cameraLerpSpeed * Time.deltaTime;
            yield return null;
        }
        buyRandomCamera.transform.position = newPosition;
        buyRandomCamera.transform.rotation = newRotation;
    }

    private IEnumerator LerpToCamera(CameraOffset oldOffset, CameraOffset newOffset) {
        float t = 0;
        float tcurve = 0;
        float tcurveR = 0;
        float tfov = 0;
        Quaternion newRotation = Quaternion.Euler(newOffset.rotation);
        Quaternion oldRotation = Quaternion.Euler(oldOffset.rotation);
        while (t <= 1.0f) {
            tcurve = cameraLerpCurve.Evaluate(t);
            tcurveR = cameraRotateCurve.Evaluate(t);
            tfov = cameraFovCurve.Evaluate(t);

            CameraFollow.Instance.SetOffets(Vector3.Lerp(oldOffset.position, newOffset.position, tcurve));

            mainCamera.transform.rotation = Quaternion.Slerp(oldRotation, newRotation, tcurveR);

            // The field of view always blends from the start offset's fov to the gameplay offset's
            // fov, whatever offsets are passed in.
            mCamera.fieldOfView = Mathf.Lerp(startCameraOffset.fov, playCameraOffset.fov, tfov);
            t += cameraLerpSpeed * Time.deltaTime;
            yield return null;
        }
        // Only position and rotation are snapped after the loop; the field of view keeps its last
        // evaluated curve value.
        CameraFollow.Instance.SetOffets(newOffset.position);
        mainCamera.transform.rotation = newRotation;
    }

    public void SelectGameOffset() {
        StartCoroutine(LerpToCamera(startCameraOffset, playCameraOffset));
    }

    public void SelectMenuCamera() {
        mainCamera.SetActive(true);
        buyRandomCamera.SetActive(false);
        SetGarageCameraActive(false);
    }
    public void SelectGarageCamera() {
        mainCamera.SetActive(false);
        buyRandomCamera.SetActive(false);
        SetGarageCameraActive(true);
    }
    public void SelectBuyRandomCamera() {
        mainCamera.SetActive(false);
        buyRandomCamera.SetActive(true);
        SetGarageCameraActive(false);
    }

    /// <summary>
    /// Listeners are told about every switch, including switches away from the garage.
    /// </summary>
    void SetGarageCameraActive(bool isEnabled) {
        garageCamera.SetActive(isEnabled);
        if (OnGarageCamera != null) {
            OnGarageCamera(isEnabled);
        }
    }

}
