/// <summary>
/// A lock on content; updateLock refreshes it from the player's progress.
/// </summary>
public interface IContentLock
{
    bool isOpen { get; }

    void updateLock();
}
