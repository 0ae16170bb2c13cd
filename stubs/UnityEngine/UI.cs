// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events)
// and SceneManagement: widgets that hold their values; a slider's or field's new value and a
// scroll's new position raise their event. Nothing is drawn. A ScrollRect follows a drag that starts
// on it, as Unity's does, and a position left past either end springs back to that end (at once,
// the frame after the release; Unity's elastic eases it back); the host sends the EventSystems
// pointer handlers.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }

    public abstract class UnityEventBase
    {
        /// <summary>Instantiate's copy: the same calls, their targets mapped to the copy's.</summary>
        internal abstract UnityEventBase Copy(Func<object, object> map);
    }

    /// <summary>
    /// An event with an argument (a slider's value, a field's text) and the calls that the
    /// inspector sets on it: a target's method by name, given the event's argument or a fixed one
    /// (none where the method takes none). Instantiate points the calls at the copy's targets.
    /// </summary>
    public class UnityEvent<T0> : UnityEventBase
    {
        List<(Object target, string method, object[] args)> calls = new List<(Object, string, object[])>();

        /// <summary>Host part, not Unity API: a call as the inspector sets it; no args passes the event's argument.</summary>
        public void AddPersistentListener(Object target, string method, params object[] args) => calls.Add((target, method, args));

        public void Invoke(T0 arg0)
        {
            foreach (var (target, method, args) in calls.ToArray())
            {
                if (!target) continue;
                var m = Host.Find(target.GetType(), method);
                Host.Call(target, m, m.GetParameters().Length == 0 ? null : args.Length > 0 ? args : new object[] { arg0 });
            }
        }

        internal override UnityEventBase Copy(Func<object, object> map) =>
            new UnityEvent<T0> { calls = calls.ConvertAll(c => ((Object)map(c.target), c.method, c.args)) };
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class PointerEventData { public Vector2 position; }
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    /// <summary>A new value raises onValueChanged, as Unity's slider does.</summary>
    public class Slider : Selectable
    {
        public Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();
        float current;
        public float value { get => current; set { if (current == value) return; current = value; onValueChanged.Invoke(value); } }
    }

    /// <summary>A new text raises onValueChanged, as Unity's input field does.</summary>
    public class InputField : Selectable
    {
        public Events.UnityEvent<string> onValueChanged = new Events.UnityEvent<string>();
        string current = "";
        public string text { get => current; set { if (current == value) return; current = value; onValueChanged.Invoke(value); } }
    }

    public class Dropdown : Selectable
    {
        public int value;
    }

    public class ScrollRect : UIBehaviour
    {
        /// <summary>The scrolled content; its width beyond this view's width is the scroll range.</summary>
        public RectTransform content;
        /// <summary>Raised with the position when it changes: by a drag, the spring or code.</summary>
        public Events.UnityEvent<Vector2> onValueChanged = new Events.UnityEvent<Vector2>();
        float position;
        public float horizontalNormalizedPosition
        {
            get => position;
            set { if (position == value) return; position = value; onValueChanged.Invoke(new Vector2(value, 0)); }
        }
        [NonSerialized] bool dragging;
        [NonSerialized] float lastX;

        /// <summary>
        /// Host part: a press on this object's collider or rect starts a drag that moves the
        /// position; once released, a position past an end returns to it; the content is placed
        /// by the position (0: its left edge at the view's).
        /// </summary>
        internal void Drag(Vector2 p, List<Collider2D> hits)
        {
            var view = (RectTransform)transform;
            float range = content ? content.rect.width - view.rect.width : 0;
            if (Input.GetMouseButtonDown(0))
            {
                Collider2D own = GetComponent<Collider2D>();
                dragging = own ? hits.Contains(own) : view.rect.Contains(view.InverseTransformPoint(p));
                lastX = p.x;
            }
            else if (dragging && Input.GetMouseButton(0))
            {
                if (range > 0) horizontalNormalizedPosition -= (p.x - lastX) / range;
                lastX = p.x;
            }
            else if (!dragging) horizontalNormalizedPosition = Mathf.Clamp(horizontalNormalizedPosition, 0, 1);
            if (Input.GetMouseButtonUp(0)) dragging = false;
            if (content)
                content.localPosition = new Vector3(view.rect.x - horizontalNormalizedPosition * range - content.rect.x, content.localPosition.y, content.localPosition.z);
        }
    }
}
