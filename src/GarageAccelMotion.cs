/*
 * Orbits the garage camera around the selected car within angle limits and slides it between car
 * slots. Awake records the starting pose, two rows of slots (firstLine and a second row offset
 * along x) and reference directions from the first car. CameraSelector2 switches isGarageCamera
 * through a callback. While that flag is set and no slide is running, LateUpdate applies gyro and
 * touch input through RotateWithMotion2 and stores the camera's offset from its slot. Move picks
 * the row and slot for a car index, and MoveCamera pauses rotation until arrival, then makes that
 * car the pivot.
 */
using System;
using UnityEngine;

///Script for rotating garage camera position around selected car
public class GarageAccelMotion : MonoBehaviour
{
    public static GarageAccelMotion Instance;

    /// <summary>
    /// The garage camera transform
    /// </summary>
    public Transform garageCamera;

    [Range(0.5f, 5.0f)]
    public float moveSpeed;

    /// <summary>
    /// Offset the rotation point of the camera
    /// upwards so player won't see the car bottom
    /// </summary>
    public Vector3 carPosOffset;

    /// <summary>
    /// Maximum camera angle in x and y coords
    /// </summary>
    public float maxAngle;

    /// <summary>
    /// Minimum camera angle in x and y axis
    /// </summary>
    public float minAngle;

    /// <summary>
    /// Running yaw and pitch totals kept only by ClampAngleX and ClampAngleY, which
    /// RotateWithMotion and RotateWithMouse use; they are not read back from the camera's actual
    /// position.
    /// </summary>
    private float curAngleX;
    private float curAngleY;
    private bool enableRotation =true;

    private Quaternion baseRotation;
    /// <summary>
    /// Origin of the current row; a slot position is this plus the row-local index times
    /// GarageCarPosition.carOffset.
    /// </summary>
    private Vector3 cameraBasePosition;
    private Vector3 firstLine;
    private Vector3 secondLine;

    private int curCarIndex;
    private bool isGarageCamera;
    private bool isCommonLine;
    private Vector3 initialYVector;
    private Vector3 initialXVector;
    private Vector3 initialCameraPos;
    /// <summary>
    /// Camera offset from its current slot, refreshed on each rotating frame, so Move keeps the
    /// same viewing offset at the new slot.
    /// </summary>
    Vector3 posDiff = new Vector3();


    void Awake()
    {
        Instance = this;
        Debug.Log("GarageAccelMotion Awake");
        baseRotation = garageCamera.rotation;

        firstLine =cameraBasePosition = garageCamera.position;
        secondLine = firstLine + new Vector3(-14.765733f, 0,0
            );
        isCommonLine = true;

        initialCameraPos = garageCamera.position;
        // Reference direction from the first car on the common row to the starting camera;
        // initialXVector drops z for measuring pitch about the forward axis, and initialYVector
        // drops y for measuring yaw.
        var initialV = initialCameraPos - GarageCarPosition.Instance.GetCarPosition(curCarIndex, isCommonLine )+ carPosOffset;
        initialXVector = initialYVector = initialV;
        initialXVector.z = 0;
        initialYVector.y = 0;

        // Needs a CameraSelector2 on the same GameObject; until it reports the garage camera
        // enabled, LateUpdate does nothing.
        GetComponent<CameraSelector2>().OnGarageCamera = OnGarageCameraEnabledChanged;
    }

    // Use this for initialization
    void Start()
    {
        Input.gyro.enabled = true;
    }

    void LateUpdate()
    {   
        if (isGarageCamera && enableRotation)
        {
            RotateWithMotion2();
            posDiff = garageCamera.position - (cameraBasePosition + curCarIndex * GarageCarPosition.carOffset);
            var v = garageCamera.rotation.eulerAngles;
            // Rotating about the world forward axis can add roll, so z rotation is zeroed each
            // frame.
            garageCamera.rotation = Quaternion.Euler(v.x, v.y, 0);
        }
    }

    /// <summary>
    /// rotate the garage camera around selected bu phone motions
    /// </summary>
    public void RotateWithMotion()
    {
        //left-right; forw-bacw  handling
        float rot_y = -Input.gyro.rotationRate.y / 2;
        float rot_x = -Input.gyro.rotationRate.x / 2;

        // The gyro rate is halved and applied per frame without deltaTime; a touch in the right
        // two thirds of the screen adds a quarter of its drag, e.g. on a 1080-pixel-wide screen
        // only touches with x above 360 count.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.position.x > Screen.width / 3)
            {
                rot_y += touch.deltaPosition.x / 4;
                rot_x += touch.deltaPosition.y / 4;
            }
        }


        Vector3 modelRotationTarget = GarageCarPosition.Instance.GetCarPosition(curCarIndex, isCommonLine);

        // Steps pass through the running totals, so a step that brings a total to a limit is
        // dropped entirely.
        rot_y = ClampAngleX(rot_y);
        rot_x = ClampAngleY(rot_x);

        garageCamera.RotateAround(modelRotationTarget, Vector3.up, rot_y);
        garageCamera.RotateAround(modelRotationTarget, Vector3.forward, rot_x);              
    }

    /// <summary>
    /// rotate the garage camera around selected by mouse
    /// </summary>
    public void RotateWithMouse()
    {

        if (!Input.GetMouseButton(0))
            return;

        float halfScreenWidth = Screen.width / 2;
        // Turn speed grows with the cursor's distance from the screen centre; e.g. width 1920,
        // cursor x 1760 and deltaTime 0.016 give mx -800 and a yaw step of -0.4 degrees.
        float mx = halfScreenWidth - Input.mousePosition.x;

        float halfScreenHeight = Screen.height / 2;
        float my = halfScreenHeight - Input.mousePosition.y;

        float rot_y = mx * Time.deltaTime / 32f;
        float rot_x = -my * Time.deltaTime / 32f;

        rot_y = ClampAngleX(rot_y);
        rot_x = ClampAngleY(rot_x);


        Vector3 modelRotationTarget = GarageCarPosition.Instance.GetCarPosition(curCarIndex, isCommonLine) +carPosOffset;

        garageCamera.RotateAround(modelRotationTarget, Vector3.up, rot_y);
        garageCamera.RotateAround(modelRotationTarget, Vector3.forward, rot_x);
    }


    public void RotateWithMotion2()
    {
        //left-right; forw-bacw  handling
        float rot_y = -Input.gyro.rotationRate.y / 2;
        float rot_x = -Input.gyro.rotationRate.x / 2;

        // Same gyro and touch mix as RotateWithMotion.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.position.x > Screen.width / 3)
            {
                rot_y += touch.deltaPosition.x / 4;
                rot_x += touch.deltaPosition.y / 4;
            }
        }


        Vector3 modelRotationTarget = GarageCarPosition.Instance.GetCarPosition(curCarIndex, isCommonLine)+carPosOffset;

        Vector3 currentPosVector = garageCamera.position - modelRotationTarget;
        currentPosVector.y = 0;
        // Vector3.Angle is unsigned (0 to 180), so the sign of the cross product's y decides which
        // side of the reference the camera is on.
        float yAngle = Vector3.Angle(initialYVector, currentPosVector);
        float signedYAngle = yAngle * (Vector3.Cross(initialYVector, currentPosVector).y > 0 ? 1 : -1);


        //Yangle 

        float newAngle = Mathf.Clamp(signedYAngle + rot_y, minAngle, maxAngle);
        // Clamping the target angle and rotating only by the difference keeps yaw inside
        // minAngle..maxAngle whatever the input; e.g. limits -30..30, current 25 and input 10 give
        // target 30 and a 5-degree turn.
        rot_y = newAngle - signedYAngle;
        garageCamera.RotateAround(modelRotationTarget, Vector3.up, rot_y);


        // Pitch is measured after the yaw turn has been applied, in the XY plane against
        // initialXVector, and is clamped the same way about world forward.
        Vector3 currentPosVectorZ = garageCamera.position - modelRotationTarget;
        currentPosVectorZ.z = 0;
        float zAngle = Vector3.Angle(initialXVector, currentPosVectorZ);
        float signedZAngle = zAngle * (Vector3.Cross(initialXVector, currentPosVectorZ).z > 0 ? 1 : -1);


        //Zangle
        {
            float newZAngle = Mathf.Clamp(signedZAngle + rot_x, minAngle, maxAngle);
            rot_x = newZAngle - signedZAngle; 
            garageCamera.RotateAround(modelRotationTarget, Vector3.forward, rot_x);

        }      
    }

    /// <summary>
    /// rotate the garage camera around selected by mouse
    /// </summary>
    public void RotateWithMouse2()
    {

        // Right-button variant that pairs RotateWithMouse's cursor-offset speed with
        // RotateWithMotion2's measured-angle clamping.
        if (!Input.GetMouseButton(1))
            return;

        float halfScreenWidth = Screen.width / 2;
        float mx = halfScreenWidth - Input.mousePosition.x;

        float halfScreenHeight = Screen.height / 2;
        float my = halfScreenHeight - Input.mousePosition.y;

        float rot_y = mx * Time.deltaTime / 32f;
        float rot_x = -my * Time.deltaTime / 32f;

        Vector3 modelRotationTarget = GarageCarPosition.Instance.GetCarPosition(curCarIndex, isCommonLine) + carPosOffset;



        Vector3 currentPosVector = garageCamera.position - modelRotationTarget;
        currentPosVector.y = 0;
        float yAngle = Vector3.Angle(initialYVector, currentPosVector);
        float signedYAngle = yAngle * (Vector3.Cross(initialYVector, currentPosVector).y > 0 ? 1 : -1);


        //Yangle 
        float newAngle = Mathf.Clamp(signedYAngle + rot_y, minAngle, maxAngle);
        rot_y = newAngle - signedYAngle;     
        garageCamera.RotateAround(modelRotationTarget, Vector3.up, rot_y);


        Vector3 currentPosVectorZ = garageCamera.position - modelRotationTarget;
        currentPosVectorZ.z = 0;
        float zAngle = Vector3.Angle(initialXVector, currentPosVectorZ);
        float signedZAngle = zAngle * (Vector3.Cross(initialXVector, currentPosVectorZ).z > 0 ? 1 : -1);


        //Zangle
        {
            float newZAngle = Mathf.Clamp(signedZAngle + rot_x, minAngle, maxAngle);
            rot_x = newZAngle - signedZAngle;
            garageCamera.RotateAround(modelRotationTarget, Vector3.forward, rot_x);
        }

    }


    /// <summary>
    /// Protect camera from unnecesarry rotating
    /// by checking maximum and minimum angles
    /// </summary>
    /// <param name="rotAngle"></param>
    private float ClampAngleX(float rotAngle)
    {
        // Once the total reaches a limit the step is zeroed, including the step that reached it;
        // e.g. limit 30, total 25 and step 10 set the total to 30 and return 0, while a later step
        // of -5 returns -5.
        curAngleX = Mathf.Clamp(curAngleX + rotAngle, minAngle, maxAngle);
        if (curAngleX >= maxAngle || curAngleX <= minAngle)
            rotAngle = 0;
        return rotAngle;
    }

    /// <summary>
    /// Protect camera from unnecesarry rotating
    /// by checking maximum and minimum angles
    /// </summary>
    /// <param name="rotAngle"></param>
    private float ClampAngleY(float rotAngle)
    {
        curAngleY = Mathf.Clamp(curAngleY + rotAngle, minAngle, maxAngle);
        if (curAngleY >= maxAngle || curAngleY <= minAngle)
            rotAngle = 0;
        return rotAngle;
    }

    /// <summary>
    /// Check if garage camera enabled
    /// </summary>
    /// <param name="isEnabled"></param>
    public void OnGarageCameraEnabledChanged(bool isEnabled)
    {
        isGarageCamera = isEnabled;
    }

    /// <summary>
    /// Save last line camera position and set camera new position
    /// </summary>
    /// <param name="index"></param>
    public void Move(int index)
    {      
        // Stopping a running MoveCamera leaves rotation disabled until the new slide finishes. The
        // target is the row-local slot plus posDiff, so the current viewing offset carries over.
        StopAllCoroutines();
        StartCoroutine(MoveCamera(garageCamera.position, cameraBasePosition + index * GarageCarPosition.carOffset+posDiff, index));
    }

    public void Move(int index, int maxCommonCars, Action<bool> onAchiveLaneChange)
    {       
        // index is global: cars below maxCommonCars sit on the first row and the rest on the
        // second, at index - maxCommonCars; e.g. maxCommonCars 5 and index 7 give second-row slot
        // 2.
        AchiveLaneChange(index, maxCommonCars, onAchiveLaneChange);

        if (isCommonLine)
        {
            cameraBasePosition = firstLine;
            Move(index);
        }
        else
        {         
            cameraBasePosition = secondLine;
            Move(index - maxCommonCars);            
        }       
    }

    private void AchiveLaneChange(int index, int maxCommonCars,Action<bool> onAchiveLaneChange)
    {
        bool newLine = index < maxCommonCars;
        // The callback fires only when the row changes, with true on entering the second row and
        // false on returning; it must be non-null at that point.
        if(isCommonLine!= newLine)
        {
            isCommonLine = newLine;
            onAchiveLaneChange(!isCommonLine);
        }
    }

    /// <summary>
    /// Store camera first line position at prev base position
    /// </summary>
    public void GoToFirstLine()
    {       
         // Only the row origin changes; the camera stays where it is until the next Move.
         cameraBasePosition = firstLine;
    }

    /// <summary>
    /// Store camera second line position at prev base positon
    /// </summary>
    public void GoToSecondLine()
    {       
         cameraBasePosition = secondLine;  
    }

    /// <summary>
    /// Move camera slowly for showing improved or initial car
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    System.Collections.IEnumerator MoveCamera(Vector3 from, Vector3 to, int index)
    {
        // Rotation is paused so LateUpdate neither turns the camera nor rewrites posDiff during
        // the slide.
        enableRotation = false;
        float t = 0;
        while (t < 1)
        {
            garageCamera.position = Vector3.Lerp(from, to, t);
            // The slide lasts about 1/moveSpeed seconds, e.g. 0.5 s at moveSpeed 2; the position
            // is then set to to because the last lerp step stops short of t = 1.
            t += Time.deltaTime * moveSpeed;
            yield return null;
        }
        garageCamera.position = to;

        // The pivot switches to the new car only after arrival.
        curCarIndex = index;

        enableRotation = true;
    }
}
