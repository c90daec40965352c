// Stand-in for Unity's UI package (UnityEngine.UI) and its event system (UnityEngine.EventSystems):
// the components hold their values and draw nothing; a Button click is a call of onClick.Invoke().
using System;
using System.Collections.Generic;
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
    }

    public class ScrollRect : MonoBehaviour
    {
        public bool vertical = true;
        public float verticalNormalizedPosition = 1f;
    }

    public class Mask : MonoBehaviour
    {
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
