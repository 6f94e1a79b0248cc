// Stand-in for GoogleMobileAds.Api.InterstitialAd (Google Mobile Ads SDK): no ad network; loading succeeds at once and showing opens and closes at once.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        bool loaded;

        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        // A loaded ad is used up by showing it.
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() => loaded = false;
    }
}
