// Stand-in of Unity's UnityEventBase: keeps the listeners added at run time and calls them in the
// order they were added; there are no persistent (editor-set) listeners without scenes.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_Calls = new List<Delegate>();

        protected void AddCall(Delegate call)
        {
            if (call != null)
                m_Calls.Add(call);
        }

        protected void RemoveCall(Delegate call)
        {
            if (call == null)
                return;
            m_Calls.RemoveAll(c => c.Equals(call));
        }

        // A copy is handed out, so a listener may add or remove listeners while the event runs.
        protected Delegate[] Calls => m_Calls.ToArray();

        public void RemoveAllListeners() => m_Calls.Clear();

        public override string ToString() => base.ToString() + " " + GetType().FullName;
    }
}
