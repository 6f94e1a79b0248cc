// Stand-in for UnityEngine.Monetization.Monetization (Unity Ads SDK): no ad network; every placement is ready once initialised.
namespace UnityEngine.Monetization
{
    public static class Monetization
    {
        static bool isInitialized;

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId) => isInitialized;

        // The placement's content, or null before Initialize.
        public static ShowAdPlacementContent GetPlacementContent(string placementId)
        {
            return isInitialized ? new ShowAdPlacementContent() : null;
        }
    }
}
