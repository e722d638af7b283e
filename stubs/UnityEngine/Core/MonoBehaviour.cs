// Stand-in of UnityEngine.MonoBehaviour: the engine loop calls its messages (Awake, OnEnable,
// Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, ...) by name, and it runs
// coroutines and delayed invokes on the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A coroutine is a stack of iterators that the engine loop advances, together with what it is
    /// waiting on. Each behaviour lists its running coroutines and pending timed invokes. Stopping
    /// a coroutine marks it done and drops it from that list. ResetEngineState gives a cloned
    /// behaviour fresh lists and clears its lifecycle flags, so the copy receives its own messages
    /// instead of sharing the original's.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal MonoBehaviour m_Owner;
        internal object m_Wait;
        internal float m_WaitUntilTime;
        internal bool m_WaitRealtime;
        internal bool m_Done;
        internal string m_MethodName;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_EnabledCalled;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal readonly List<EngineLoop.Invocation> m_Invokes = new List<EngineLoop.Invocation>();

        internal override void ResetEngineState()
        {
            m_Awoken = m_Started = m_EnabledCalled = false;
            typeof(MonoBehaviour).GetField(nameof(m_Coroutines), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(this, new List<Coroutine>());
            typeof(MonoBehaviour).GetField(nameof(m_Invokes), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(this, new List<EngineLoop.Invocation>());
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!isActiveAndEnabled && !(m_GameObject != null && m_GameObject.activeInHierarchy))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = this };
            co.m_Stack.Push(routine);
            m_Coroutines.Add(co);
            EngineLoop.Advance(co);
            return co;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = EngineLoop.InvokeMessage(this, methodName, value) as IEnumerator;
            if (routine == null) return null;
            Coroutine co = StartCoroutine(routine);
            if (co != null) co.m_MethodName = methodName;
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.m_Done = true;
            m_Coroutines.Remove(routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine == null) return;
            foreach (Coroutine co in m_Coroutines.ToArray())
            {
                if (co.m_Stack.Contains(routine)) StopCoroutine(co);
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in m_Coroutines.ToArray())
            {
                if (co.m_MethodName == methodName) StopCoroutine(co);
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in m_Coroutines.ToArray()) StopCoroutine(co);
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            m_Invokes.Add(new EngineLoop.Invocation { method = methodName, at = Time.time + time, repeat = repeatRate });
        }
    }
}
