/*
 * Provides a central per-frame dispatcher and two singleton helpers. GameLooper keeps three
 * callback lists that it invokes from Unity's Update, LateUpdate and FixedUpdate. Removals go into
 * a matching queue that is applied at the start of the next tick, so a callback can unregister
 * itself or another during dispatch without disturbing the loop index. Singleton<T> creates a
 * plain instance lazily under a lock, while SingletonMono<T> finds or creates the component each
 * time Instance is read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IxsaRa
{
    /// <summary>
    /// Publishes itself as Inst in Awake; the registration methods are reached through that
    /// instance.
    /// </summary>
    public class GameLooper : MonoBehaviour
    {
        public static GameLooper Inst { get; private set;}

        void Awake()
        {
            Inst = this;
        }

        /// <summary>
        /// Pending removals are applied before dispatch, so a callback removed mid-frame still runs
        /// for the rest of that frame and stops from the next. The count is taken before the loop,
        /// so callbacks added during dispatch first run next frame. An exception in one callback is
        /// logged and the rest still run. When updateList is empty the method returns early and
        /// leaves queued removals in place.
        /// </summary>
        void Update()
        {
            if (updateList.Count <= 0)
                return;
            if (delUpdateList.Count > 0)
            {
                int i = 0;
                int length = delUpdateList.Count;
                for (; i < length; i++)
                {
                    updateList.Remove(delUpdateList[i]);
                }

                delUpdateList.Clear();
            }

            int index = 0;
            int count = updateList.Count;
            while (index < count)
            {
                try
                {
                    updateList[index].Invoke();
                }
                catch (Exception e)
                {
                    Debugger.LogException(e);
                }

                index++;
            }
        }

        /// <summary>
        /// Runs the same queue-then-dispatch cycle as Update over the late-update lists.
        /// </summary>
        void LateUpdate()
        {
            if (lateUpdateList.Count <= 0)
                return;
            if (delLateUpdateList.Count > 0)
            {
                int i = 0;
                int length = delLateUpdateList.Count;
                for (; i < length; i++)
                {
                    lateUpdateList.Remove(delLateUpdateList[i]);
                }

                delLateUpdateList.Clear();
            }

            int index = 0;
            int count = lateUpdateList.Count;
            while (index < count)
            {
                try
                {
                    lateUpdateList[index].Invoke();
                }
                catch (Exception e)
                {
                    Debugger.LogException(e);
                }

                index++;
            }
        }

        /// <summary>
        /// Runs the same queue-then-dispatch cycle as Update over the fixed-update lists.
        /// </summary>
        void FixedUpdate()
        {
            if (fixedUpdateList.Count <= 0)
                return;
            if (delFixedUpdateList.Count > 0)
            {
                int i = 0;
                int length = delFixedUpdateList.Count;
                for (; i < length; i++)
                {
                    fixedUpdateList.Remove(delFixedUpdateList[i]);
                }

                delFixedUpdateList.Clear();
            }

            int index = 0;
            int count = fixedUpdateList.Count;
            while (index < count)
            {
                try
                {
                    fixedUpdateList[index].Invoke();
                }
                catch (Exception e)
                {
                    Debugger.LogException(e);
                }

                index++;
            }

        }

        /// <summary>
        /// Each callback list is paired with a queue of pending removals, drained at the start of
        /// that list's next tick.
        /// </summary>
        private List<Action> updateList = new List<Action>();
        private List<Action> delUpdateList = new List<Action>();

        private List<Action> lateUpdateList = new List<Action>();
        private List<Action> delLateUpdateList = new List<Action>();

        private List<Action> fixedUpdateList = new List<Action>();
        private List<Action> delFixedUpdateList = new List<Action>();

        /// <summary>
        /// A callback already registered is not added twice; instead, one queued removal of it is
        /// cancelled, so calling Remove and then Register within one frame keeps it running.
        /// Delegate equality compares target and method, so a new delegate for the same method and
        /// object matches.
        /// </summary>
        public void RegisterUpdate(Action action)
        {
            if (action == null)
                return;
            for (int i = updateList.Count - 1; i >= 0; i--)
            {
                if (updateList[i] == action)
                {
                    delUpdateList.Remove(action);
                    return;
                }
            }
            updateList.Add(action);
        }

        public void RemoveUpdate(Action action)
        {
            if (action == null)
                return;
            delUpdateList.Add(action);
        }

        /// <summary>
        /// No duplicate check here: registering twice adds two entries, and each queued removal
        /// takes out one of them.
        /// </summary>
        public void RegisterLateUpdate(Action action)
        {
            if (action == null)
                return;
            lateUpdateList.Add(action);
        }

        public void RemoveLateUpdate(Action action)
        {
            if (action == null)
                return;
            delLateUpdateList.Add(action);
        }

        /// <summary>
        /// Like RegisterLateUpdate, this appends without checking for an existing entry.
        /// </summary>
        public void RegisterFixedUpdate(Action action)
        {
            if (action == null)
                return;
            fixedUpdateList.Add(action);
        }

        public void RemoveFixedUpdate(Action action)
        {
            if (action == null)
                return;
            delFixedUpdateList.Add(action);
        }


        /// <summary>
        /// Drops every callback and pending removal, and does nothing when no GameLooper has run
        /// Awake.
        /// </summary>
        public static void Clear()
        {
            if (Inst == null)
                return;

            Inst.updateList.Clear();
            Inst.delUpdateList.Clear();

            Inst.lateUpdateList.Clear();
            Inst.delLateUpdateList.Clear();

            Inst.fixedUpdateList.Clear();
            Inst.delFixedUpdateList.Clear();
        }
    }

    /// <summary>
    /// 类单例
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Singleton<T> where T : class, new()
    {
        /// <summary>
        /// Guards lazy creation so concurrent first reads of Inst build only one instance.
        /// </summary>
        private static object mLocker = new object();
        private static T mInstance;

        public static T Inst
        {
            get
            {
                lock (mLocker)
                {
                    if (mInstance == null)
                    {
                        mInstance = new T();
                    }
                }

                return mInstance;
            }
        }

        /// <summary>
        /// After Clear, the next read of Inst constructs a fresh T.
        /// </summary>
        public static void Clear()
        {
            mInstance = null;
        }
    }

    /// <summary>
    /// 组件单例
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SingletonMono<T> : MonoBehaviour where T : Component
    {
        private static T mInstance;

        /// <summary>
        /// Scans the loaded objects of type T on every read instead of returning the stored field,
        /// so the cost grows with the scene. With one match it uses that match. With several it
        /// logs an error and takes the first in instance-ID order. With none it creates a
        /// GameObject named after T and keeps it across scene loads. FindObjectsByType skips
        /// inactive objects by default, so an inactive instance leads to a new one being created.
        /// </summary>
        public static T Instance
        {
            get
            {

                T[] instances = FindObjectsByType<T>(FindObjectsSortMode.InstanceID);

                if (instances.Length == 1)
                {
                    mInstance = instances[0];
                }

                if (instances.Length > 1)
                {
                    Debugger.LogError("Find Multiply Instance");
                    mInstance = instances[0];
                }

                if (instances.Length == 0)
                {
                    GameObject _instance = new GameObject();
                    mInstance = _instance.AddComponent<T>();
                    _instance.name = typeof(T).Name;
                    DontDestroyOnLoad(_instance);
                }

                return mInstance;
            }
        }

        void OnDestroy()
        {
            mInstance = null;
        }
    }
}
