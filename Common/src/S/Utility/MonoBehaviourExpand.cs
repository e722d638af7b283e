/*
 * Gives plain classes access to Unity coroutines and to application pause and quit callbacks
 * through one hidden, persistent MonoBehaviour. The static constructor creates that object on
 * first use of MonoBehaviourFunc. Every static call forwards to it, and the MonoBehaviourExpand
 * extensions forward to MonoBehaviourFunc. Pause and quit listeners are held in sets and notified
 * from a snapshot array when Unity sends the messages.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace S.Utility
{
    public static class MonoBehaviourFunc
    {
        /// <summary>
        /// Unity calls OnApplicationPause and OnApplicationQuit on this component by message name,
        /// so these private methods are its entry points.
        /// </summary>
        class CommonMonoBehaviour : MonoBehaviour
        {
            /// <summary>
            /// Sets ignore duplicate registrations and do not keep registration order, so listeners
            /// are notified in no guaranteed order.
            /// </summary>
            HashSet<IApplicationPause> pauseList = new HashSet<IApplicationPause>();
            HashSet<IApplicationQuit> quitList = new HashSet<IApplicationQuit>();

            public void AddPause(IApplicationPause pause)
            {
                pauseList.Add(pause);
            }

            public void RemovePause(IApplicationPause pause)
            {
                pauseList.Remove(pause);
            }

            public bool HasPause(IApplicationPause pause)
            {
                return pauseList.Contains(pause);
            }

            public void ClearPause()
            {
                pauseList.Clear();
            }

            public void AddQuit(IApplicationQuit quit)
            {
                quitList.Add(quit);
            }

            public void RemoveQuit(IApplicationQuit quit)
            {
                quitList.Remove(quit);
            }

            public bool HasQuit(IApplicationQuit quit)
            {
                return quitList.Contains(quit);
            }

            public void ClearQuit()
            {
                quitList.Clear();
            }

            void OnApplicationPause(bool pauseStatus)
            {
                // Taking a snapshot lets a listener add or remove itself during the callback;
                // enumerating the set while it changes would throw InvalidOperationException.
                IApplicationPause[] pauses = pauseList?.ToArray();
                if (pauses == null || pauses.Length == 0)
                {
                    return;
                }
                // A listener that throws ends the loop, so listeners after it miss this
                // notification.
                foreach (var a in pauses)
                {
                    a.OnApplicationPause(pauseStatus);
                }
                System.Array.Clear(pauses, 0, pauses.Length);
            }

            void OnApplicationQuit()
            {
                IApplicationQuit[] quits = quitList?.ToArray();
                if (quits == null || quits.Length == 0)
                {
                    return;
                }
                foreach (var a in quits)
                {
                    a.OnApplicationQuit();
                }
                System.Array.Clear(quits, 0, quits.Length);
            }
        }

        static CommonMonoBehaviour instance;
        /// <summary>
        /// Runs once, on first access to any member of MonoBehaviourFunc. It creates a GameObject,
        /// so that first access must happen on Unity's main thread.
        /// </summary>
        static MonoBehaviourFunc()
        {
            var obj = new GameObject("MonoBehaviourFunc");
            // Keeps the object, and the coroutines and listeners it holds, across scene loads.
            GameObject.DontDestroyOnLoad(obj);
            instance = obj.AddComponent<CommonMonoBehaviour>();
            // Hides the object from the Hierarchy window only; it still exists in the scene.
            obj.hideFlags = HideFlags.HideInHierarchy;
        }

        /// <summary>
        /// Every coroutine started here runs on the same shared object, whoever asked for it.
        /// </summary>
        public static Coroutine StartCoroutine(IEnumerator enumerator)
        {
            return instance.StartCoroutine(enumerator);
        }

        public static void StopCoroutine(IEnumerator enumerator)
        {
            instance.StopCoroutine(enumerator);
        }

        public static void StopCoroutine(Coroutine coroutine)
        {
            instance.StopCoroutine(coroutine);
        }

        /// <summary>
        /// Stops every coroutine started through this class or MonoBehaviourExpand, not just the
        /// caller's.
        /// </summary>
        public static void StopAllCoroutines()
        {
            instance.StopAllCoroutines();
        }

        public static void AddPause(IApplicationPause pause)
        {
            instance.AddPause(pause);
        }

        public static void RemovePause(IApplicationPause pause)
        {
            instance.RemovePause(pause);
        }

        public static bool HasPause(IApplicationPause pause)
        {
            return instance.HasPause(pause);
        }

        public static void ClearPause()
        {
            instance.ClearPause();
        }

        public static void AddQuit(IApplicationQuit quit)
        {
            instance.AddQuit(quit);
        }

        public static void RemoveQuit(IApplicationQuit quit)
        {
            instance.RemoveQuit(quit);
        }

        public static bool HasQuit(IApplicationQuit quit)
        {
            return instance.HasQuit(quit);
        }

        public static void ClearQuit()
        {
            instance.ClearQuit();
        }
    }

    public static class MonoBehaviourExpand
    {
        /// <summary>
        /// The owner only serves as the extension receiver and is not linked to the coroutine, so
        /// the coroutine keeps running after the owner is gone unless it is stopped.
        /// </summary>
        public static Coroutine StartCoroutine<T>(this T owner, IEnumerator enumerator) where T : class
        {
            return MonoBehaviourFunc.StartCoroutine(enumerator);
        }

        public static void StopCoroutine<T>(this T owner, IEnumerator enumerator) where T : class
        {
            MonoBehaviourFunc.StopCoroutine(enumerator);
        }

        public static void StopCoroutine<T>(this T owner, Coroutine coroutine) where T : class
        {
            MonoBehaviourFunc.StopCoroutine(coroutine);
        }

        /// <summary>
        /// Enabling twice registers once because of the set; disabling a listener that is not
        /// registered does nothing.
        /// </summary>
        public static void SetApplicationPauseActive(this IApplicationPause appPause, bool active)
        {
            if (active)
            {
                MonoBehaviourFunc.AddPause(appPause);
            }
            else
            {
                MonoBehaviourFunc.RemovePause(appPause);
            }
        }

        public static void SetApplicationQuitActive(this IApplicationQuit appQuit, bool active)
        {
            if (active)
            {
                MonoBehaviourFunc.AddQuit(appQuit);
            }
            else
            {
                MonoBehaviourFunc.RemoveQuit(appQuit);
            }
        }

        /// <summary>
        /// Reports whether this listener is currently registered for pause notifications.
        /// </summary>
        public static bool GetApplicationPauseActive(this IApplicationPause appPause)
        {
            return MonoBehaviourFunc.HasPause(appPause);
        }

        /// <summary>
        /// Reports whether this listener is currently registered for quit notifications.
        /// </summary>
        public static bool GetApplicationQuitActive(this IApplicationQuit appQuit)
        {
            return MonoBehaviourFunc.HasQuit(appQuit);
        }
    }
}
