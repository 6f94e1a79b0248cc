/*
 * Gates content behind player level. Each ContentLock stores a target level and, when refreshed,
 * reads the current level from LevelManager. ContentLockManager keeps one lock per content kind
 * and refreshes all of them before reporting whether a lock is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class ContentLock : IContentLock {
    /// <summary>
    /// Until updateLock runs, curLevel is 0, so any lock with a positive target reads as locked.
    /// </summary>
    public bool isLocked => curLevel < targetLevel;
    public bool isOpen => curLevel >= targetLevel;

    private int targetLevel;
    private int curLevel;

    public ContentLock(int unlockPlayerLevel) {
        this.targetLevel = unlockPlayerLevel;
    }

    public void updateLock() {
        curLevel = LevelManager.Instance.CurLevel;
    }
}

public class ContentLockManager : MonoBehaviour {

    public static ContentLockManager Instance;

    Dictionary<LockedContent, IContentLock> lockDict;

    public ContentLockManager() {
        lockDict = new Dictionary<LockedContent, IContentLock>(){
            { LockedContent.Places_Winter, new ContentLock(4) },
            { LockedContent.Places_Summer, new ContentLock(7) }
        };
    }

    void Awake() {
        Instance = this;
    }

    public bool GetLockOpenStatus(LockedContent lockType) {
        UpdateLocks();
        // A content kind with no entry in the dictionary throws KeyNotFoundException.
        return lockDict[lockType].isOpen;
    }

    void UpdateLocks() {
        foreach (var lockContent in lockDict) {
            lockContent.Value.updateLock();
        }
    }
}
