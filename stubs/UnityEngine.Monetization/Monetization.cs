// Stand-in for UnityEngine.Monetization.Monetization (Unity Ads SDK): no ad network; every placement is ready from the frame after Initialize on.
namespace UnityEngine.Monetization
{
    public static class Monetization
    {
        static bool isInitialized;
        static int initFrame;

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            initFrame = Time.frameCount;
        }

        public static bool IsReady(string placementId) => isInitialized && Time.frameCount != initFrame;

        // The placement's content, or null while it is not ready.
        public static ShowAdPlacementContent GetPlacementContent(string placementId)
        {
            return IsReady(placementId) ? new ShowAdPlacementContent() : null;
        }
    }
}
