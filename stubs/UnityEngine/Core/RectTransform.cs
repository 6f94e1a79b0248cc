// Stand-in for UnityEngine.RectTransform (Unity engine): takes the plain Transform's place on UI objects; UI members are in RectTransform.UI.cs.
namespace UnityEngine
{
    public partial class RectTransform : Transform
    {
        internal RectTransform() { }
    }
}
