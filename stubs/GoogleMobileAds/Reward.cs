// Stand-in for GoogleMobileAds.Api.Reward (Google Mobile Ads SDK): the argument of a rewarded-video payout.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
    }
}
