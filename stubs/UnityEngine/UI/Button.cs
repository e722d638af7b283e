// Stand-in of Unity's UI Button: holds its onClick event and fires it on a left click while active
// and interactable; no rendering.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        protected Button() { }
        // A copy made by Instantiate gets its own events and engine state, as a deserialized copy
        // does: listeners added at run time stay with the original.
        internal override void ResetEngineState()
        {
            base.ResetEngineState();
            m_OnClick = new ButtonClickedEvent();
        }


        public ButtonClickedEvent onClick
        {
            get => m_OnClick;
        }

        private void Press()
        {
            if (!IsActive() || !IsInteractable())
                return;
            m_OnClick.Invoke();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            Press();
        }
    }
}
