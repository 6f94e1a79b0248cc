// Stand-in for GoogleMobileAds.Api.MobileAds (Google Mobile Ads SDK): there is no ad network to start, so Initialize does nothing.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }
}
