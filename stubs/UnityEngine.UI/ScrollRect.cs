// Stand-in for UnityEngine.UI.ScrollRect (Unity UI): a scroll position moved by drags, with its change event.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        // x: 0 left .. 1 right; y: 0 bottom .. 1 top. A new view starts at the top left.
        [SerializeField] private Vector2 m_Normalized = new Vector2(0f, 1f);

        /// <summary>Kept within 0..1 on each axis; a change fires onValueChanged with it.</summary>
        public Vector2 normalizedPosition
        {
            get { return m_Normalized; }
            set
            {
                var v = new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y));
                if (v == m_Normalized) return;
                m_Normalized = v;
                onValueChanged.Invoke(v);
            }
        }

        public void OnBeginDrag(PointerEventData eventData) { }

        /// <summary>
        /// The content follows the pointer: dragging by one pixel moves the position by one pixel of the
        /// range the content overflows this view by (no motion on an axis that does not overflow).
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (content == null) return;
            var view = transform as RectTransform;
            Vector2 viewSize = view != null ? view.sizeDelta : Vector2.zero;
            float rangeX = content.sizeDelta.x - viewSize.x, rangeY = content.sizeDelta.y - viewSize.y;
            var p = m_Normalized;
            if (horizontal && rangeX > 0f) p.x -= eventData.delta.x / rangeX;
            if (vertical && rangeY > 0f) p.y -= eventData.delta.y / rangeY;
            normalizedPosition = p;
        }

        public void OnEndDrag(PointerEventData eventData) { }
    }
}
