// Stand-in for UnityEngine.RectTransform's layout members (Unity UI): plain size, pivot and anchored position.
namespace UnityEngine
{
    public partial class RectTransform
    {
        /// <summary>Width and height of the rectangle (a new UI object is 100 x 100).</summary>
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        /// <summary>The point of the rectangle that sits at its position: (0.5, 0.5) is the centre.</summary>
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        /// <summary>The position within the parent: the x and y of localPosition.</summary>
        public Vector2 anchoredPosition
        {
            get { Vector3 p = localPosition; return new Vector2(p.x, p.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>The rectangle in local space, around the pivot.</summary>
        public Rect rect
        {
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }
    }
}
