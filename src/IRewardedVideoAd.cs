/// <summary>
/// An ad network's rewarded video.
/// </summary>
public interface IRewardedVideoAd
{
    bool isVideoReady();
    bool TryShowVideo();
}
