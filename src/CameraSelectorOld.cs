/*
 * Blends the menu camera toward a chosen game camera over several frames, and switches camera
 * objects on and off for menu and garage views. The blend drives CameraFollow's offset and the
 * menu camera's rotation together, using the same curve-shaped factor for both. gameCameraIndex is
 * the single index shared by selection, the blend and deactivation. A static Instance is kept for
 * global access.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CameraSelectorOld : MonoBehaviour
    {
        public GameObject mainCamera;
        public GameObject menuCamera;
        public GameObject garageCamera;
        public GameObject buyRandomCamera;
        public GameObject[] gameCamera;

        /// <summary>
        /// Rate at which the blend parameter t moves per second; 0.5 gives about two seconds from 0
        /// to 1.
        /// </summary>
        [Range(0.1f,2.0f)]public float cameraLerpSpeed;
        /// <summary>
        /// Maps linear progress t to the blend factor, so the curve shapes easing while
        /// cameraLerpSpeed sets duration.
        /// </summary>
        public AnimationCurve cameraLerpCurve;
        public Transform basePosition;
        public Transform playerBasePosition;
        private Vector3[] cameraOffsets;
        private Vector3 menuCameraOffset;
        private int gameCameraIndex;

        private Transform creatorTrigger;

        public static CameraSelectorOld Instance;


        void Awake2()
        {
            Instance = this;
        }

        /// <summary>
        /// Переключение на игровую камеру
        /// </summary>
        public void SelectGameCamera(){
            Debug.Log("Selecting Camera: " + gameCameraIndex);
            StartCoroutine(LerpToCamera(gameCameraIndex));
        }

        /// <summary>
        /// The parameter shadows the field; the coroutine uses the index it was started with.
        /// </summary>
        IEnumerator LerpToCamera(int gameCameraIndex){
            Vector3 newOffset = cameraOffsets[gameCameraIndex];
            Quaternion newRotation = gameCamera[gameCameraIndex].transform.rotation;
            // The start rotation is the menu camera's own, captured once, so the blend always runs
            // from the pose at the moment of the call.
            Quaternion oldRotation = menuCamera.transform.rotation;
            float t = 0;
            float tcurve = 0;
            // t rises by cameraLerpSpeed times the frame time, so at 60 fps and speed 0.5 the loop
            // runs about 120 frames.
            while (t <= 1.0f) {
                tcurve = cameraLerpCurve.Evaluate(t);
                CameraFollow.Instance.SetOffets(Vector3.Lerp(menuCameraOffset, newOffset, tcurve));
                menuCamera.transform.rotation = Quaternion.Lerp(oldRotation, newRotation, tcurve);
                t += cameraLerpSpeed * Time.deltaTime;
                yield return null;
            }
            // t usually overshoots 1, so the exact target offset and rotation are applied after
            // the loop.
            CameraFollow.Instance.SetOffets(newOffset);
            menuCamera.transform.rotation = newRotation;
            yield return null;
        }

        /// <summary>
        /// Переключение на камеру меню
        /// </summary>
        public void SelectMenuCamera(){

            // Only the game camera at the current index is deactivated; the other entries in the
            // array are left as they are.
            gameCamera[gameCameraIndex].SetActive(false);
            menuCamera.SetActive(true);
            garageCamera.SetActive(false);
            CameraFollow.Instance.currentCamera = menuCamera.transform;
        }


        /// <summary>
        /// Переключение на камеру ОБРЕЮ
        /// </summary>
        public void SelectGarageCamera(){
            // Only the garage camera is turned on here; the menu and game cameras keep their
            // current state.
            garageCamera.SetActive(true);
        }
    }
