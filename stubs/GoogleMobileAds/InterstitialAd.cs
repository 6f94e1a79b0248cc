// Stand-in for GoogleMobileAds.Api.InterstitialAd (Google Mobile Ads SDK): no ad network; a requested ad is loaded from the next frame on, and showing it opens and closes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        bool requested;
        int requestFrame;

        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            requested = true;
            requestFrame = Time.frameCount;
        }

        public bool IsLoaded() => requested && Time.frameCount != requestFrame;

        // A loaded ad is used up by showing it.
        public void Show()
        {
            if (!IsLoaded()) return;
            requested = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() => requested = false;
    }
}
