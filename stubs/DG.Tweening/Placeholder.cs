// Stand-in for the DG.Tweening namespace (DOTween asset): src imports it but calls nothing, so only the namespace exists.
namespace DG.Tweening
{
    internal static class Placeholder
    {
    }
}
