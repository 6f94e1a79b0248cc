// Stand-in for GoogleMobileAds.Api.RewardBasedVideoAd (Google Mobile Ads SDK): no ad network; a requested video is loaded from the next frame on, and showing it opens, rewards and closes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        bool requested;
        int requestFrame;

        public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());

        /// <summary>Host view: the request of the last LoadAd.</summary>
        public AdRequest LastRequest { get; private set; }

        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        RewardBasedVideoAd() { }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            LastRequest = request;
            requested = true;
            requestFrame = Time.frameCount;
        }

        public bool IsLoaded() => requested && Time.frameCount != requestFrame;

        // A loaded video is used up by showing it; it is watched to the end.
        public void Show()
        {
            if (!IsLoaded()) return;
            requested = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
