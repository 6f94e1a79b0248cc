// Host side of the Unity EventSystem (Unity UI): the example and tests press, hold and drag UI objects through it.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public static class PointerHost
    {
        /// <summary>Presses the Button on go (or flips its Toggle), if the object is active and the control interactable.
        /// As Unity's EventSystem, a handler's exception is logged (Debug.LogException) and the game goes on.</summary>
        public static void Click(GameObject go)
        {
            var button = go.GetComponent<Button>();
            if (button != null && button.isActiveAndEnabled && button.interactable)
                try { button.onClick.Invoke(); } catch (System.Exception e) { Debug.LogException(e); }
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null && toggle.isActiveAndEnabled && toggle.interactable)
                try { toggle.isOn = !toggle.isOn; } catch (System.Exception e) { Debug.LogException(e); }
        }

        /// <summary>Pointer goes down on go: OnPointerDown on each of its handlers.</summary>
        public static void Down(GameObject go)
        {
            var data = At(go);
            foreach (var h in Handlers<IPointerDownHandler>(go)) h.OnPointerDown(data);
        }

        /// <summary>Finger lifts off go: OnPointerUp, then OnPointerExit, on each of its handlers.</summary>
        public static void Up(GameObject go)
        {
            var data = At(go);
            foreach (var h in Handlers<IPointerUpHandler>(go)) h.OnPointerUp(data);
            foreach (var h in Handlers<IPointerExitHandler>(go)) h.OnPointerExit(data);
        }

        /// <summary>One drag of go by delta: OnBeginDrag, OnDrag (position advanced by delta), OnEndDrag.</summary>
        public static void Drag(GameObject go, Vector2 delta)
        {
            var data = At(go);
            foreach (var h in Handlers<IBeginDragHandler>(go)) h.OnBeginDrag(data);
            data.delta = delta;
            data.position = data.pressPosition + delta;
            foreach (var h in Handlers<IDragHandler>(go)) h.OnDrag(data);
            foreach (var h in Handlers<IEndDragHandler>(go)) h.OnEndDrag(data);
        }

        // The pointer starts on the object's own position.
        static PointerEventData At(GameObject go)
        {
            Vector3 p = go.transform.position;
            var at = new Vector2(p.x, p.y);
            return new PointerEventData { position = at, pressPosition = at, delta = Vector2.zero };
        }

        // As Unity's EventSystem: only enabled behaviours on an active object receive events.
        static List<T> Handlers<T>(GameObject go)
        {
            var list = new List<T>();
            foreach (var h in go.GetComponents<T>())
                if (!(h is Behaviour b) || b.isActiveAndEnabled) list.Add(h);
            return list;
        }
    }
}
