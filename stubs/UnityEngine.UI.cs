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
        public bool raycastTarget = true;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        public void SetNativeSize() { }
        public void SetAllDirty() { }
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
    }
    public class MaskableGraphic : Graphic { public bool maskable = true; }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public float fillAmount = 1f;
        public bool preserveAspect;
        public Type type;
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Texture mainTexture { get { return sprite == null ? null : sprite.texture; } }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public FontStyle fontStyle;
        public float lineSpacing = 1f;
        public bool supportRichText = true;
        public TextAnchor alignment;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
        public bool resizeTextForBestFit;
        public float preferredWidth { get { return text.Length * fontSize; } }
        public float preferredHeight { get { return (text.Split('\n').Length) * fontSize * lineSpacing; } }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public void Select() { }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Slider : Selectable
    {
        public float value;
        public float minValue, maxValue = 1f;
    }

    public class Scrollbar : Selectable
    {
        public float value;
        public float size;
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true, vertical = true;
        public float verticalNormalizedPosition = 1f;
        public float horizontalNormalizedPosition;
        public Vector2 velocity;
        public Scrollbar verticalScrollbar;
        public void StopMovement() { velocity = Vector2.zero; }
    }

    public class Mask : MonoBehaviour
    {
        public bool showMaskGraphic = true;
    }

    public class RectMask2D : MonoBehaviour { }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform rt) { }
        public static void MarkLayoutForRebuild(RectTransform rt) { }
    }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 a);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction a) { listeners.Add(a); }
        public void RemoveListener(UnityAction a) { listeners.Remove(a); }
        public void RemoveAllListeners() { listeners.Clear(); }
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

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) { listeners.Add(a); }
        public void RemoveListener(UnityAction<T0> a) { listeners.Remove(a); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 v) { foreach (var l in listeners.ToArray()) l(v); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { public GameObject selectedObject; }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public int clickCount = 1;
        public InputButton button;
        public enum InputButton { Left, Right, Middle }
    }
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData e); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData e); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData e); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData e); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData e); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData e); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData e); }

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
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject go) { currentSelectedGameObject = go; }
    }
}
