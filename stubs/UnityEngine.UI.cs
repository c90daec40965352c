// Stand-in for Unity's UI package (UnityEngine.UI) and its event system (UnityEngine.EventSystems):
// the components hold their values and draw nothing; a pointer press over a Button invokes its onClick.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        public void SetNativeSize() { }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public float lineSpacing = 1f;
        public TextAnchor alignment;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// The event system's part: a press of the left button over active Buttons clicks the one
        /// drawn on top (the last in hierarchy order); an exception from its listener is logged.
        /// </summary>
        internal static void ClickUnderPointer()
        {
            if (!Input.GetMouseButtonDown(0)) return;
            Button top = null;
            foreach (var root in Engine.objects.Where(o => o.transform.parent == null).ToList())
                foreach (var go in root.transform.SelfAndDescendants())
                    foreach (var b in go.GetComponents<Button>())
                        if (b.isActiveAndEnabled && RectTransformUtility.RectangleContainsScreenPoint((RectTransform)b.transform, Input.mousePosition, null)) top = b;
            try { top?.onClick.Invoke(); }
            catch (Exception ex) { Debug.LogException(ex); }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public bool vertical = true;
        public float verticalNormalizedPosition = 1f;
    }

    public class Mask : MonoBehaviour
    {
    }

    /// <summary>Lays its active children out in a column from its top, each below the last.</summary>
    public class VerticalLayoutGroup : MonoBehaviour
    {
        void LateUpdate()
        {
            float y = 0;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf) continue;
                float h = ((RectTransform)child).sizeDelta.y;
                child.localPosition = new Vector3(child.localPosition.x, y - h / 2, 0);
                y -= h;
            }
        }
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform rt) { }
    }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction a) { listeners.Add(a); }
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }

        /// <summary>Instantiate points a copied listener at the copy of its target, as the engine does.</summary>
        internal UnityEvent CloneFor(Func<object, object> map)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (var l in listeners)
            {
                object target = l.Target == null ? null : map(l.Target);
                copy.listeners.Add(target == l.Target ? l : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, l.Method));
            }
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData e); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData e); }

    public class EventSystem : MonoBehaviour
    {
        static EventSystem fallback;
        public static EventSystem current
        {
            get
            {
                var e = FindObjectOfType<EventSystem>();
                if (e != null) return e;
                if (fallback == null) fallback = new GameObject("EventSystem").AddComponent<EventSystem>();
                return fallback;
            }
        }
        public void SetSelectedGameObject(GameObject go) { }
    }
}
