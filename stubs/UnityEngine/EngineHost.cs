// Stand-in for the Unity engine: the player loop. It keeps the scene, calls the life-cycle
// methods by name as Unity does (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate,
// OnDisable, OnDestroy), runs coroutines, Invoke timers, animation clocks and end-of-frame
// destruction, and takes work posted from other threads onto the main thread. A host program
// (the example, the tests) drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Game time of one frame; FixedUpdate runs once per frame at the same step.</summary>
        public const float FrameStep = 0.02f;
        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly HashSet<IAnimated> s_Animated = new HashSet<IAnimated>();
        static readonly ConcurrentQueue<Action> s_Posted = new ConcurrentQueue<Action>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        /// <summary>Exceptions thrown by game code that the loop caught and logged, as Unity does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        internal static bool CreatingAssets;

        class InvokeEntry { public MonoBehaviour Target; public string Method; public float At; public float Rate; }

        // ---- host API -------------------------------------------------------------------------

        /// <summary>Makes a root object outside the scene: a prefab to register with Resources.</summary>
        public static GameObject NewAsset(string name)
        {
            CreatingAssets = true;
            try { return new GameObject(name); } finally { CreatingAssets = false; }
        }

        /// <summary>Runs on the main thread at the start of the next frame (thread-safe).</summary>
        public static void Post(Action action) { s_Posted.Enqueue(action); }

        /// <summary>As the device's UnitySendMessage: the named object's method gets the string.</summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            Post(() =>
            {
                GameObject go = GameObject.Find(objectName);
                if (go == null) Debug.LogWarning("UnitySendMessage: no object named " + objectName);
                else go.SendMessage(methodName, message);
            });
        }

        public static void RunFrames(int count) { for (int i = 0; i < count; i++) Frame(); }
        public static void RunFor(float seconds) { RunFrames((int)Math.Round(seconds / FrameStep)); }

        /// <summary>Empties the scene and every timer, and starts game time again (for tests).</summary>
        public static void Reset()
        {
            Quit();
            s_Roots.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear(); s_Animated.Clear();
            Action a; while (s_Posted.TryDequeue(out a)) { }
            Exceptions.Clear();
            Time.Reset();
            Resources.Clear();
            PlayerPrefs.Reload();
        }

        /// <summary>What Unity does when the application quits: every scene object is destroyed
        /// (OnDisable, OnDestroy), and so are objects made while the scene is torn down (an
        /// OnDestroy asking a singleton).</summary>
        public static void Quit()
        {
            // Only OnDisable and OnDestroy run here; when the application quits, Unity first sends
            // OnApplicationQuit to every script, and this stub never calls it.
            while (s_Roots.Count > 0)
                foreach (GameObject go in s_Roots.ToArray()) DestroyNow(go);
        }

        public static IList<GameObject> Roots { get { return s_Roots.AsReadOnly(); } }

        /// <summary>One frame of Unity's player loop.</summary>
        public static void Frame()
        {
            Action posted;
            while (s_Posted.TryDequeue(out posted)) Guard(posted);
            RunStarts();
            // Unity runs FixedUpdate as many times as fixed steps fit into the elapsed time, so
            // zero or several times in one frame; here it always runs exactly once, before Update.
            ForEachActive(b => Call(b, "FixedUpdate"));
            RunStarts();
            ForEachActive(b => Call(b, "Update"));
            RunInvokes();
            RunCoroutines();
            foreach (IAnimated a in s_Animated.ToArray())
                if ((a is Object && !(Object)a) || !a.Advance(FrameStep)) s_Animated.Remove(a);
            ForEachActive(b => Call(b, "LateUpdate"));
            RunDestroys();
            Time.Advance(FrameStep);
        }

        // ---- pointer events, as Unity's EventSystem sends them ---------------------------------

        /// <summary>Pointer down, up and click on the object, each sent to the first object from
        /// it upwards that handles that event (a Button handles clicks).</summary>
        public static void Tap(GameObject target)
        {
            var data = new EventSystems.PointerEventData(EventSystems.EventSystem.current);
            data.pointerPress = target;
            Send<EventSystems.IPointerDownHandler>(target, h => h.OnPointerDown(data));
            Send<EventSystems.IPointerUpHandler>(target, h => h.OnPointerUp(data));
            Send<EventSystems.IPointerClickHandler>(target, h => h.OnPointerClick(data));
        }

        static void Send<T>(GameObject target, Action<T> call)
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.GetComponents<T>()
                    .Where(h => !(h is Behaviour) || ((Behaviour)(object)h).isActiveAndEnabled).ToArray();
                if (handlers.Length == 0) continue;
                foreach (T h in handlers) Guard(() => call(h));
                return;
            }
        }

        // ---- scene ----------------------------------------------------------------------------

        internal static void AddRoot(GameObject go) { if (!go.m_IsAssetRoot && !s_Roots.Contains(go)) s_Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject root in s_Roots.ToArray())
                foreach (GameObject go in Subtree(root)) yield return go;
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.m_Children.ToArray())
                foreach (GameObject g in Subtree(child.gameObject)) yield return g;
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy || go.m_Destroyed) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.m_Components.ToArray())
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed) yield return c;
            }
        }

        static void ForEachActive(Action<MonoBehaviour> action)
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_Components)
                        if (c is MonoBehaviour && ((MonoBehaviour)c).m_Enabled && ((MonoBehaviour)c).m_Started) list.Add((MonoBehaviour)c);
            foreach (MonoBehaviour b in list)
                if (b && b.isActiveAndEnabled) action(b);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var pending = new List<MonoBehaviour>();
                foreach (GameObject go in SceneObjects())
                    if (go.activeInHierarchy)
                        foreach (Component c in go.m_Components)
                        {
                            var b = c as MonoBehaviour;
                            if (b != null && b.m_Enabled && b.m_Awoken && !b.m_Started) pending.Add(b);
                        }
                if (pending.Count == 0) return;
                foreach (MonoBehaviour b in pending)
                {
                    if (!b || b.m_Started || !b.isActiveAndEnabled) continue;
                    b.m_Started = true;
                    Call(b, "Start");
                }
            }
        }

        // ---- life cycle -------------------------------------------------------------------------

        internal static void ComponentAdded(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null || !c.gameObject.isInScene || !c.gameObject.activeInHierarchy) return;
            Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Call(b, "Awake");
            }
            if (b && b.m_Enabled && !b.m_OnEnableCalled && b.gameObject.activeInHierarchy)
            {
                b.m_OnEnableCalled = true;
                Call(b, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour b)
        {
            StopCoroutines(b, null);
            if (b.m_OnEnableCalled)
            {
                b.m_OnEnableCalled = false;
                Call(b, "OnDisable");
            }
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (!go.isInScene) return;
            if (active) Activate(go); else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            if (!go.m_ActiveSelf || go.m_Destroyed) return;
            foreach (MonoBehaviour b in go.m_Components.OfType<MonoBehaviour>().ToArray())
                if (b && go.activeInHierarchy) Wake(b);
            foreach (Transform child in go.transform.m_Children.ToArray())
                Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour b in go.m_Components.OfType<MonoBehaviour>().ToArray()) Sleep(b);
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) Deactivate(child.gameObject);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            var b = behaviour as MonoBehaviour;
            if (b == null || !b.gameObject.isInScene || !b.gameObject.activeInHierarchy) return;
            if (b.m_Enabled) Wake(b);
            else if (b.m_OnEnableCalled) { b.m_OnEnableCalled = false; Call(b, "OnDisable"); }
        }

        internal static void ParentChanged(GameObject go, bool wasActive, bool wasInScene)
        {
            bool now = go.isInScene && go.activeInHierarchy, before = wasInScene && wasActive;
            if (now && !before) Activate(go);
            else if (before && !now) Deactivate(go);
        }

        /// <summary>Puts a finished copy (made out of the scene) into the scene.</summary>
        internal static void EnterScene(GameObject root)
        {
            root.m_IsAssetRoot = false;
            if (root.transform.parent == null) AddRoot(root);
            if (root.isInScene && root.activeInHierarchy) Activate(root);
        }

        internal static void DestroyLater(Object obj, float delay) { s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

        static void RunDestroys()
        {
            var due = s_Destroys.Where(d => d.Value <= Time.time + 1e-4f).ToList();
            s_Destroys.RemoveAll(d => d.Value <= Time.time + 1e-4f);
            foreach (var d in due) if (d.Key) DestroyNow(d.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            var c = obj as Component;
            if (go != null)
            {
                bool live = go.isInScene && go.activeInHierarchy;
                foreach (GameObject g in Subtree(go).ToArray())
                    foreach (MonoBehaviour b in g.m_Components.OfType<MonoBehaviour>().ToArray())
                    {
                        if (live && g.activeInHierarchy) Sleep(b);
                        if (b.m_Awoken) Call(b, "OnDestroy");
                    }
                Transform t = go.transform;
                if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t); else RemoveRoot(go);
                t.m_Parent = null;
                foreach (GameObject g in Subtree(go).ToArray())
                {
                    foreach (Component k in g.m_Components) Forget(k);
                    g.m_Destroyed = true;
                }
            }
            else if (c != null)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
                var b = c as MonoBehaviour;
                if (b != null && c.gameObject.isInScene && c.gameObject.activeInHierarchy) Sleep(b);
                if (b != null && b.m_Awoken) Call(b, "OnDestroy");
                c.gameObject.m_Components.Remove(c);
                Forget(c);
            }
            else obj.m_Destroyed = true;
        }

        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            var b = c as MonoBehaviour;
            if (b != null) { StopCoroutines(b, null); CancelInvoke(b, null); }
            var a = c as IAnimated;
            if (a != null) s_Animated.Remove(a);
        }

        // ---- calling by name ---------------------------------------------------------------------

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo m;
            if (s_Methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            s_Methods[key] = m;
            return m;
        }

        static void Call(MonoBehaviour b, string name) { CallByName(b, name, null, false); }

        /// <summary>Calls the named method (any visibility); a coroutine method is started as a
        /// coroutine. With a value, a one-parameter method is preferred.</summary>
        internal static bool CallByName(MonoBehaviour b, string name, object value, bool allowArgument)
        {
            MethodInfo m = null;
            object[] args = null;
            if (allowArgument) { m = FindMethod(b.GetType(), name, 1); args = new[] { value }; }
            if (m == null) { m = FindMethod(b.GetType(), name, 0); args = null; }
            if (m == null) return false;
            Guard(() =>
            {
                object result;
                try { result = m.Invoke(b, args); }
                catch (TargetInvocationException e) { throw e.InnerException; }
                if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
            });
            return true;
        }

        /// <summary>Runs game code; an exception is logged and kept, and the loop goes on.</summary>
        public static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exceptions.Add(e);
                Debug.LogException(e);
            }
        }

        // ---- Invoke ------------------------------------------------------------------------------

        internal static void AddInvoke(MonoBehaviour b, string method, float delay, float rate)
        {
            s_Invokes.Add(new InvokeEntry { Target = b, Method = method, At = Time.time + delay, Rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour b, string method)
        {
            s_Invokes.RemoveAll(e => e.Target == b && (method == null || e.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour b, string method) { return s_Invokes.Any(e => e.Target == b && e.Method == method); }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e) || e.At > Time.time + 1e-4f) continue;
                if (!e.Target) { s_Invokes.Remove(e); continue; }
                if (e.Rate > 0) e.At = Math.Max(e.At + e.Rate, Time.time + 1e-3f);
                else s_Invokes.Remove(e);
                if (!CallByName(e.Target, e.Method, null, false))
                    Debug.LogError("Trying to Invoke method: " + e.Target.GetType().Name + "." + e.Method + " couldn't be called.");
            }
        }

        // ---- coroutines --------------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, object which)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (co.m_Owner == owner && (which == null || which == co || which == co.m_Root))
                {
                    co.m_Done = true;
                    s_Coroutines.Remove(co);
                }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done || !co.m_Owner || !co.m_Owner.gameObject.activeInHierarchy) { s_Coroutines.Remove(co); co.m_Done = true; continue; }
                if (co.Ready()) Step(co);
            }
        }

        static void Step(Coroutine co)
        {
            try
            {
                while (!co.m_Done)
                {
                    IEnumerator top = co.m_Stack.Peek();
                    if (!top.MoveNext())
                    {
                        co.m_Stack.Pop();
                        if (co.m_Stack.Count == 0) { co.m_Done = true; s_Coroutines.Remove(co); }
                        continue;
                    }
                    object current = top.Current;
                    if (current is IEnumerator) { co.m_Stack.Push((IEnumerator)current); continue; }
                    co.Wait(current);
                    return;
                }
            }
            catch (Exception e)
            {
                co.m_Done = true;
                s_Coroutines.Remove(co);
                Exceptions.Add(e);
                Debug.LogException(e);
            }
        }

        /// <summary>Advances the clock of a playing animation or tween every frame until it ends.</summary>
        public static void Animate(IAnimated a) { s_Animated.Add(a); }
    }

    /// <summary>A component whose clock the player loop advances (Animation, Animator, tweens).</summary>
    public interface IAnimated
    {
        /// <summary>Advances by dt; false once it has nothing more to play.</summary>
        bool Advance(float dt);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        object m_WaitFor;
        float m_ResumeAt;
        int m_ReadyFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Root = routine;
            m_Stack.Push(routine);
        }

        internal void Wait(object what)
        {
            m_WaitFor = what;
            m_ReadyFrame = Time.frameCount + 1;
            if (what is WaitForSeconds) m_ResumeAt = Time.time + ((WaitForSeconds)what).m_Seconds;
        }

        internal bool Ready()
        {
            if (m_WaitFor is WaitForSeconds) return Time.time + 1e-4f >= m_ResumeAt;
            if (m_WaitFor is WWW) return ((WWW)m_WaitFor).isDone;
            if (m_WaitFor is Coroutine) return ((Coroutine)m_WaitFor).m_Done;
            // Any other yielded value, WaitForEndOfFrame and WaitForFixedUpdate included, resumes
            // in the next frame's coroutine step. Unity resumes WaitForEndOfFrame at the end of
            // the same frame, and WaitForFixedUpdate after the next FixedUpdate.
            return Time.frameCount >= m_ReadyFrame;
        }
    }
}
