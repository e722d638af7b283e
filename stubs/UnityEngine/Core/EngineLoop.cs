// Not an engine type: the frame loop of the engine's stand-in, which a host (start/, tests)
// drives. Each Tick runs one frame as the engine orders it: Start of new behaviours, FixedUpdate,
// Update, coroutines and delayed invokes, LateUpdate, end-of-frame coroutines, then the
// destruction of objects destroyed during the frame. Work posted to the main thread's
// SynchronizationContext (await continuations) runs at the start of each frame.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal sealed class Invocation
        {
            public string method;
            public float at;
            public float repeat;
        }

        sealed class MainThreadContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => s_Posted.Enqueue(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread.ManagedThreadId == s_MainThreadId) d(state);
                else
                {
                    using (var done = new ManualResetEventSlim())
                    {
                        s_Posted.Enqueue(() => { try { d(state); } finally { done.Set(); } });
                        done.Wait();
                    }
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }

        static readonly List<Transform> s_Roots = new List<Transform>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<(Object obj, float at)> s_PendingDestroy = new List<(Object, float)>();
        static readonly ConcurrentQueue<Action> s_Posted = new ConcurrentQueue<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static int s_MainThreadId = Thread.CurrentThread.ManagedThreadId;
        static float s_FixedAccumulator;

        /// <summary>Set by the host: where Application's paths point.</summary>
        public static string DataPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Data");
        public static string StreamingAssetsPath = System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string PersistentDataPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Persistent");
        public static string TemporaryCachePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-standin");

        static readonly Dictionary<string, object> s_JavaClasses = new Dictionary<string, object>();

        /// <summary>Registers the C# object that stands for a native Java class (a device's
        /// plug-in), for AndroidJavaClass to call.</summary>
        public static void RegisterJavaClass(string className, object implementation) => s_JavaClasses[className] = implementation;

        internal static object FindJavaClass(string className) => s_JavaClasses.TryGetValue(className, out object o) ? o : null;

        /// <summary>True once something asked the application to quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Makes the calling thread the engine's main thread, with a synchronization
        /// context whose posts run on the frame loop.</summary>
        public static void BindMainThread()
        {
            s_MainThreadId = Thread.CurrentThread.ManagedThreadId;
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
        }

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Tick(float deltaTime)
        {
            Time.Advance(deltaTime);
            RunPosted();
            foreach (MonoBehaviour mb in Snapshot())
            {
                if (!mb.m_Started && mb.m_Awoken && mb.isActiveAndEnabled)
                {
                    mb.m_Started = true;
                    InvokeMessage(mb, "Start", null);
                }
            }
            s_FixedAccumulator += deltaTime * Time.timeScale;
            // Unlike the engine, no maximum timestep caps these catch-up steps, so a long frame
            // runs FixedUpdate once for every fixedDeltaTime of scaled time it holds.
            while (s_FixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Call("FixedUpdate");
            }
            Call("Update");
            RunCoroutines(false);
            RunInvokes();
            Call("LateUpdate");
            // The engine lays out and rebuilds the marked UI before it draws.
            Canvas.ForceUpdateCanvases();
            RunCoroutines(true);
            RunDestroys();
        }

        /// <summary>Runs what other threads posted to the main thread.</summary>
        public static void RunPosted()
        {
            while (s_Posted.TryDequeue(out Action a))
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        /// <summary>Sends OnApplicationQuit, then destroys every object.</summary>
        public static void Quit()
        {
            QuitRequested = true;
            foreach (MonoBehaviour mb in Snapshot()) InvokeMessage(mb, "OnApplicationQuit", null);
            PlayerPrefs.Save();
            foreach (Transform root in s_Roots.ToArray()) DestroyNow(root.gameObject);
        }

        /// <summary>Forgets every object, for a host that starts over (tests).</summary>
        public static void Reset()
        {
            foreach (Transform root in s_Roots.ToArray()) DestroyNow(root.gameObject);
            s_Roots.Clear();
            s_Behaviours.Clear();
            s_PendingDestroy.Clear();
            while (s_Posted.TryDequeue(out _)) { }
            QuitRequested = false;
            Time.Reset();
            PlayerPrefs.Reload();
        }

        /// <summary>Queues work for the main thread; it runs at the start of the next frame.</summary>
        public static void Post(Action action) => s_Posted.Enqueue(action);

        static MonoBehaviour[] Snapshot() => s_Behaviours.ToArray();

        static void Call(string message)
        {
            foreach (MonoBehaviour mb in Snapshot())
            {
                if (mb.m_Started && mb.isActiveAndEnabled) InvokeMessage(mb, message, null);
            }
        }

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            foreach (Transform root in s_Roots.ToArray())
            {
                foreach (GameObject go in Walk(root)) yield return go;
            }
        }

        static IEnumerable<GameObject> Walk(Transform t)
        {
            yield return t.gameObject;
            foreach (Transform c in t.m_Children.ToArray())
            {
                foreach (GameObject go in Walk(c)) yield return go;
            }
        }

        internal static void RegisterRoot(Transform t)
        {
            if (!s_Roots.Contains(t)) s_Roots.Add(t);
        }

        internal static void UnregisterRoot(Transform t) => s_Roots.Remove(t);

        internal static int RootIndex(Transform t) => s_Roots.IndexOf(t);

        internal static IEnumerable<GameObject> RootObjects() => s_Roots.Select(t => t.gameObject).ToArray();

        /// <summary>Finds a message method by name on the type or its bases (private ones too).</summary>
        static MethodInfo FindMethod(Type type, string name)
        {
            lock (s_Methods)
            {
                if (s_Methods.TryGetValue((type, name), out MethodInfo found)) return found;
                MethodInfo m = null;
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                        .OrderBy(x => x.GetParameters().Length)
                        .FirstOrDefault();
                    if (m != null) break;
                }
                s_Methods[(type, name)] = m;
                return m;
            }
        }

        /// <summary>Calls a message on a behaviour; an exception is logged, as the engine does.</summary>
        internal static object InvokeMessage(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static void OnComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            s_Behaviours.Add(mb);
            if (mb.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                InvokeMessage(mb, "Awake", null);
            }
            if (mb.enabled && !mb.m_EnabledCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.m_EnabledCalled = true;
                InvokeMessage(mb, "OnEnable", null);
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (!mb.m_EnabledCalled) return;
            mb.m_EnabledCalled = false;
            InvokeMessage(mb, "OnDisable", null);
            // Here coroutines end on every OnDisable, even when only enabled is set to false; the
            // engine keeps them running after enabled = false and stops them only when the object
            // is deactivated or the behaviour is destroyed.
            foreach (Coroutine co in mb.m_Coroutines.ToArray()) co.m_Done = true;
            mb.m_Coroutines.Clear();
        }

        internal static void OnEnabledChanged(MonoBehaviour mb, bool enabled)
        {
            if (enabled) Wake(mb);
            else Sleep(mb);
        }

        internal static void OnActiveChanged(GameObject go, bool active)
        {
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (active)
                {
                    if (mb.gameObject.activeInHierarchy) Wake(mb);
                }
                else Sleep(mb);
            }
        }

        internal static void OnParentChanged(Transform t)
        {
            // Only the moved object's own behaviours get this message here; the engine also sends
            // it to the children, whose indirect parent changed.
            foreach (MonoBehaviour mb in t.gameObject.GetComponents<MonoBehaviour>()) InvokeMessage(mb, "OnTransformParentChanged", null);
        }

        internal static void OnCloned(GameObject root)
        {
            foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                s_Behaviours.Add(mb);
            }
            if (root.activeInHierarchy)
            {
                foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(false)) Wake(mb);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroy.Add((obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            foreach (var item in s_PendingDestroy.ToArray())
            {
                if (item.at > Time.time) continue;
                s_PendingDestroy.Remove(item);
                DestroyNow(item.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (obj is GameObject go)
            {
                Sleep(go);
                go.OnEngineDestroy();
                go.m_Destroyed = true;
                return;
            }
            if (obj is MonoBehaviour mb)
            {
                Sleep(mb);
                if (mb.m_Awoken) InvokeMessage(mb, "OnDestroy", null);
                mb.m_Coroutines.Clear();
                mb.m_Invokes.Clear();
                s_Behaviours.Remove(mb);
            }
            obj.m_Destroyed = true;
            if (obj is Component c && c.gameObject != null) c.gameObject.m_Components.Remove(c);
            else if (!(obj is Component)) obj.OnEngineDestroy();
        }

        static void Sleep(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true)) Sleep(mb);
        }

        // ---- coroutines ----

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in Snapshot())
            {
                if (mb.m_Coroutines.Count == 0 || !mb.gameObject.activeInHierarchy) continue;
                foreach (Coroutine co in mb.m_Coroutines.ToArray())
                {
                    if (co.m_Done) continue;
                    if (Ready(co, endOfFrame)) Advance(co);
                }
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object wait = co.m_Wait;
            if (wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            switch (wait)
            {
                case null:
                    return true;
                case WaitForSeconds _:
                    return Time.time >= co.m_WaitUntilTime;
                case WaitForSecondsRealtime _:
                    return Time.realtimeSinceStartup >= co.m_WaitUntilTime;
                case Coroutine other:
                    return other.m_Done;
                case AsyncOperation op:
                    return op.isDone;
                case CustomYieldInstruction instruction:
                    return !instruction.keepWaiting;
                // The engine treats a yielded Task like any other object and resumes on the next
                // frame; here the coroutine waits until the task completes.
                case System.Threading.Tasks.Task task:
                    return task.IsCompleted;
                default:
                    return true;
            }
        }

        /// <summary>Runs a coroutine until its next wait; a yielded IEnumerator (a nested routine,
        /// CustomYieldInstruction, WWW) runs inside it until it ends.</summary>
        internal static void Advance(Coroutine co)
        {
            co.m_Wait = null;
            while (co.m_Stack.Count > 0 && !co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    continue;
                }
                object current = top.Current;
                // As in the engine, a yield instruction (WWW, WaitUntil ...) is first asked after the
                // next frame's Update, even when it is already done.
                if (current is CustomYieldInstruction instruction)
                {
                    co.m_Wait = instruction;
                    return;
                }
                if (current is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = current;
                if (current is WaitForSeconds ws) co.m_WaitUntilTime = Time.time + ws.m_Seconds;
                else if (current is WaitForSecondsRealtime wr) co.m_WaitUntilTime = Time.realtimeSinceStartup + wr.waitTime;
                return;
            }
            Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            co.m_Owner?.m_Coroutines.Remove(co);
        }

        static void RunInvokes()
        {
            foreach (MonoBehaviour mb in Snapshot())
            {
                if (mb.m_Invokes.Count == 0 || !mb.isActiveAndEnabled) continue;
                foreach (Invocation inv in mb.m_Invokes.ToArray())
                {
                    if (inv.at > Time.time) continue;
                    if (inv.repeat > 0f) inv.at += inv.repeat;
                    else mb.m_Invokes.Remove(inv);
                    InvokeMessage(mb, inv.method, null);
                }
            }
        }
    }
}
