// Stand-in for the Unity engine: UnityEngine.Events (UnityEvent), UnityEngine.EventSystems (pointer
// handler interfaces and event data) and UnityEngine.UI (Text, Image, RawImage, Button, InputField,
// Outline). Nothing is drawn: the components keep their state for the host's "show" and for tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Runtime listeners (AddListener) and persistent ones, which a scene sets in the
    /// inspector: a target object and a method name, kept when the object is instantiated.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [Serializable]
        public sealed class PersistentCall
        {
            public Object target;
            public string methodName;
            /// <summary>The fixed argument the inspector sets (a bool, a number, a string), or null to
            /// pass the event's own.</summary>
            public object argument;
        }
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();

        /// <summary>As a scene's inspector does: calls target.methodName() on Invoke, or
        /// target.methodName(argument) when the inspector sets an argument.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }
        public int GetPersistentEventCount() { return persistentCalls.Count; }

        protected void InvokePersistent(object arg)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (!call.target) continue;
                MethodInfo m = call.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(x => x.Name == call.methodName && x.GetParameters().Length == (call.argument == null ? 0 : 1))
                    ?? call.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(x => x.Name == call.methodName && x.GetParameters().Length == 1);
                if (m == null) { Debug.LogError("Missing method " + call.methodName + " on " + call.target.name); continue; }
                try { m.Invoke(call.target, m.GetParameters().Length == 0 ? null : new[] { call.argument ?? arg }); }
                catch (TargetInvocationException e) { throw e.InnerException; }
            }
        }

        internal UnityEventBase CloneWith(Func<Object, Object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (PersistentCall c in persistentCalls)
                copy.persistentCalls.Add(new PersistentCall { target = remap(c.target), methodName = c.methodName, argument = c.argument });
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] UnityAction m_Calls;
        public void AddListener(UnityAction call) { m_Calls += call; }
        public void RemoveListener(UnityAction call) { m_Calls -= call; }
        public void RemoveAllListeners() { m_Calls = null; }
        public void Invoke()
        {
            InvokePersistent(null);
            if (m_Calls != null) m_Calls();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] UnityAction<T0> m_Calls;
        public void AddListener(UnityAction<T0> call) { m_Calls += call; }
        public void RemoveListener(UnityAction<T0> call) { m_Calls -= call; }
        public void RemoveAllListeners() { m_Calls = null; }
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            if (m_Calls != null) m_Calls(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public class EventSystem : Behaviour
    {
        public static EventSystem current { get { return Object.FindObjectOfType<EventSystem>(); } }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system is dropped in this stub, whereas Unity keeps it for the data's input
        /// module and selected object.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position;
        public GameObject pointerPress;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;
        public bool raycastTarget = true;
        /// <summary>
        /// Does nothing for every graphic in this stub, Image included, whereas Unity's Image
        /// resizes its RectTransform to the sprite's pixel size.
        /// </summary>
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        [SerializeField] Sprite m_OverrideSprite;
        public float fillAmount = 1f;
        public bool preserveAspect;
        /// <summary>As in Unity, reading it gives the sprite shown: the override, else the sprite.</summary>
        public Sprite overrideSprite { get { return m_OverrideSprite ? m_OverrideSprite : sprite; } set { m_OverrideSprite = value; } }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            // The event data is ignored here, so any pointer button clicks the button; Unity's
            // Button reacts only to the left button.
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [SerializeField] string m_Text = string.Empty;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        /// <summary>
        /// Only stored: the text setter below never cuts text to this limit, unlike Unity's
        /// InputField, which truncates text longer than a positive limit.
        /// </summary>
        public int characterLimit;
        /// <summary>As in Unity, setting a different text raises onValueChanged.</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? string.Empty;
                if (m_Text == value) return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Shadow : Behaviour
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance = new Vector2(1, -1);
    }

    public class Outline : Shadow { }
}
