/*
 * Keeps a set of open H5Window instances, so callers can count them and ask whether any is on
 * screen; H5Window adds itself in OnLoad and removes itself in Close. DefaultMsgHandler is a base
 * class for page-message handlers: H5Window.SetMsgHandler passes the window in as ICallJS, and the
 * handler replies through it.
 */
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Common
{
    public static class H5Mgr
    {
        /// <summary>
        /// A HashSet, so reloading a window that is already tracked does not count it twice.
        /// </summary>
        static HashSet<H5Window> activeH5;
        public static bool EnableGUI;
        static GUIDrawer drawer;

        static H5Mgr()
        {
            activeH5 = new HashSet<H5Window>();
            EnableGUI = false;
            if (EnableGUI)
            {
                GameObject obj = new GameObject("H5GUIDrawer");
                obj.AddComponent<GUIDrawer>();
                GameObject.DontDestroyOnLoad(obj);
            }
        }

        public static void AddActive(H5Window h5)
        {
            activeH5.Add(h5);
        }

        public static void RemoveActive(H5Window h5)
        {
            activeH5.Remove(h5);
        }

        public static int GetActiveCount()
        {
            return activeH5.Count;
        }

        /// <summary>
        /// Returns true as soon as one tracked window's rect overlaps the UI camera viewport; with
        /// no windows it is false.
        /// </summary>
        public static bool ViewHasH5()
        {
            if (GetActiveCount() == 0)
            {
                return false;
            }
            foreach (var item in activeH5)
            {
                if (item.IsViewArea())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Debug overlay that draws the active count and the visibility check in red each GUI
        /// frame.
        /// </summary>
        class GUIDrawer : MonoBehaviour
        {
            void OnGUI()
            {
                var s = new GUIStyle();
                s.normal.textColor = Color.red;
                s.fontSize = 20;
                GUILayout.Label($"H5 ActiveCount:{GetActiveCount()}", s);
                GUILayout.Label($"视野中是否有H5:{ViewHasH5()}", s);
            }
        }
    }

    public abstract class DefaultMsgHandler : IH5MsgHandler
    {
        protected ICallJS callJsObj { get; private set; }

        public abstract void OnReceive(JSONNode jsonNode);

        /// <summary>
        /// Explicit interface member, so only code holding IH5MsgHandler (such as
        /// H5Window.SetMsgHandler) can set the target.
        /// </summary>
        void IH5MsgHandler.Init(ICallJS callJs)
        {
            callJsObj = callJs;
        }

        /// <summary>
        /// Until Init has run, callJsObj is null and outgoing messages are dropped without notice.
        /// </summary>
        public virtual void CallJs(string data)
        {
            callJsObj?.CallJs(data);
        }

        public virtual void CallJs(JSONNode jsonNode)
        {
            callJsObj?.CallJs(jsonNode);
        }
    }
}
