/*
 * Tracks whether an NPC is rendered by one selected camera and returns it to its pool once it
 * counts as removable. OnWillRenderObject marks it visible only for the camera whose instance id
 * comes from CameraSelector2, and OnBecameInvisible clears that flag. LateUpdate reports
 * visibility changes to NPCLifeCycle, refreshes the last-seen time while visible, and then checks
 * for removal.
 */
using UnityEngine;

public class VisibilityManager : MonoBehaviour
{
    // Время, при котором объект не показывался, а следующии условия удаления соблюдаются.
    private const float removeDelay = 10f;

    public NPCLifeCycle lifeCycle;    

    private float lastVisibleTime;

    private bool lastVisible = false;

    private bool isVisible = false;

    private bool neverSeen = true;


    private int cameraId = -1;
    
    private void Start()
    {
        cameraId = CameraSelector2.Instance.cameraId;
    }

    private void OnEnable()
    {
        if(CameraSelector2.Instance != null)
        {
            cameraId = CameraSelector2.Instance.cameraId;
        }

        // Resets all state so a pooled object starts fresh each time it is enabled.
        lastVisibleTime = Time.time;
        isVisible = false;
        lastVisible = false;        
        neverSeen = true;
    }

    private void OnBecameInvisible()
    {
        if (isVisible)
        {
            isVisible = false;
        }
    }

    private void OnWillRenderObject()
    {
        if (!isVisible && Camera.current.GetInstanceID() == cameraId)
        {
            isVisible = true;
            lastVisibleTime = Time.time;
            neverSeen = false;
        }
    }

    private bool CanRemove()
    {
        var unseenTooLong = (Time.time - lastVisibleTime) > removeDelay;
        // An object seen at least once is removed after more than 10 s out of view. A non-visible
        // object whose movement is off is removed at once, while a moving one never yet seen is
        // kept.
        return (unseenTooLong && !neverSeen) || (!isVisible && !lifeCycle.enableMovement);
    }

    private void TryRemove()
    {
        if (CanRemove())
        {
            lifeCycle.ReleaseToPool();
        }
    }

    private void LateUpdate()
    {
        if (lastVisible != isVisible)
        {
            lifeCycle.OnVisibilityChange(isVisible);
            lastVisible = isVisible;
        }

        if (isVisible)
        {
            lastVisibleTime = Time.time;                        
        }

        TryRemove();
    }
}
