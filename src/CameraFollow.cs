/*
 * Places the camera in LateUpdate, after targets have moved. Its position is the followed car plus
 * fixed offsets, a smoothed extra z offset and a decaying random shake. While following, it also
 * drags creatorTrigger along the car's z at fixed x and y. SetCarToFollow must be called before
 * the first LateUpdate, since both branches read target. StopFollowing disables the component, so
 * the camera stays where it last was.
 */
using System.Collections;
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public static CameraFollow Instance;
    public Transform currentCamera;
    public Transform creatorTrigger;
    private Transform target;
    private float XOffset;
    private float YOffset;
    private float ZOffset;
    private Vector3 creatorOffset;
    public bool freezeX;

    private bool isFolowing;

    public bool enableOffset;
    float carCenterOffset;
    [Range(-10f, 10f)]
    public float carMaxOffset;

    [Range(0.1f, 10f)]
    public float dampFactor;
    [Range(0f, 0.1f)]
    public float offsetDeadZone;

    float curOffset;

    Vector3 basePosition;
    Vector3 shakeVector;
    private void Awake()
    {
        Instance = this;
        // basePosition is still zero here unless SetBasePosition already ran, so creatorOffset
        // starts as the trigger's own scene position; SetCreatorOffset later overrides only x and
        // y.
        creatorOffset = creatorTrigger.position - basePosition;
        shakeVector = Vector3.zero;
    }

    public void SetBasePosition(Vector3 basePosition)
    {
        Debug.Log("CameraFollow SetBasePos:" + basePosition);
        this.basePosition = basePosition;
    }
    public void SetCarToFollow ( Transform car )
    {
        Debug.Log("CameraFollow SetCarToFollow:" + car);
        target = car;
        isFolowing = true;
    }

    public void SetOffets(Vector3 offset)
    {
        XOffset = offset.x;
        YOffset = offset.y;
        ZOffset = offset.z;
    }

    public void SetCreatorOffset(float x, float y)
    {
        creatorOffset.x = x;
        creatorOffset.y = y;
    }

    public void StopFollowing()
    {
        isFolowing = false;
        enabled = false;
    }

    public void SetOffset(float offset)
    {
        // Scales a steering value into a z shift: offset 0.5 with carMaxOffset 4 gives 2. A value
        // inside the dead zone, such as 0.05 with offsetDeadZone 0.1, leaves the previous shift in
        // place rather than resetting it. With enableOffset off, nothing changes.
        if (enableOffset && Mathf.Abs(offset) > offsetDeadZone)
            carCenterOffset = offset * carMaxOffset;
    }

    public void ShakeCamera(float amplitude, float duration)
    {
        StartCoroutine(ShakeEnumerator(amplitude, duration));
    }

    IEnumerator ShakeEnumerator(float amplitude, float duration)
    {
        float t = 0;
        // t goes from 0 to 1 over duration seconds: with amplitude 1 and duration 0.5, the shake
        // radius is about 0.5 after 0.25 s. A zero duration makes shakeSpeed infinite, so the
        // shake lasts a single frame.
        float shakeSpeed = 1f / duration;
        while (t < 1)
        {
            float dump = Mathf.Lerp(amplitude, 0, t);
            // Random.onUnitSphere gives a new direction each frame, so the camera jitters on all
            // three axes with radius dump.
            shakeVector = Random.onUnitSphere * dump;
            t += Time.deltaTime * shakeSpeed;
            yield return null;
        }
        // Zeroing after the loop removes the last frame's jitter once the shake ends.
        shakeVector = Vector3.zero;
    }
    private void LateUpdate()
    {
        // Eases curOffset toward carCenterOffset every frame at a rate set by dampFactor, even
        // when not following, so z shifts glide instead of jumping.
        curOffset = Mathf.Lerp(curOffset, carCenterOffset, Time.deltaTime * dampFactor);
        if (isFolowing)
        {
            currentCamera.position = new Vector3(target.position.x + XOffset, target.position.y + YOffset, ((target.position.z + ZOffset) + curOffset)) + shakeVector;
            // The trigger's x and y come straight from creatorOffset as world coordinates, while
            // its z tracks the car plus creatorOffset.z.
            creatorTrigger.position = new Vector3(creatorOffset.x, creatorOffset.y, target.position.z + creatorOffset.z);
        }
        else
        {
            currentCamera.position = new Vector3(target.position.x + XOffset, target.position.y + YOffset, (target.position.z + ZOffset) + curOffset) + shakeVector;
        }
    }
}
