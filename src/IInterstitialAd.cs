/// <summary>
/// An ad network's interstitial ad.
/// </summary>
public interface IInterstitialAd
{
    bool isInterstitialReady();
    bool TryShowInterstitial();
}
