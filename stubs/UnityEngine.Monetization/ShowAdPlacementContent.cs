// Stand-in for UnityEngine.Monetization.ShowAdPlacementContent, ShowResult and ShowAdFinishCallback (Unity Ads SDK): showing an ad ends at once, watched to the end.
namespace UnityEngine.Monetization
{
    public enum ShowResult { Finished, Skipped, Failed }

    public delegate void ShowAdFinishCallback(ShowResult result);

    public class ShowAdPlacementContent
    {
        public void Show(ShowAdFinishCallback finishCallback = null)
        {
            finishCallback?.Invoke(ShowResult.Finished);
        }
    }
}
