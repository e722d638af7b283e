// Stand-in of Unity's UI Scrollbar: holds its value (0..1, in steps when numberOfSteps is set) and
// handle size, fires onValueChanged when the value changes, moves the handle anchors, and follows
// a drag of the pointer.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's Scrollbar, this stub handles no move (arrow key) events and does not turn off
    /// the drag threshold when a drag may start, so keys never change the value and a drag starts
    /// only past the threshold.
    /// </summary>
    public class Scrollbar : Selectable, IBeginDragHandler, IDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        /// <summary>
        /// Unity's Scrollbar sets the handle, direction and step count through public handleRect,
        /// direction and numberOfSteps properties. This stub has none of them, and no code in it
        /// assigns these three fields after construction.
        /// </summary>
        private RectTransform m_HandleRect;
        private Direction m_Direction = Direction.LeftToRight;
        private float m_Value;
        private float m_Size = 0.2f;
        private int m_NumberOfSteps;
        private ScrollEvent m_OnValueChanged = new ScrollEvent();

        private RectTransform m_ContainerRect;
        private Vector2 m_Offset = Vector2.zero;
        private bool isPointerDownAndNotDragging;

        protected Scrollbar() { }
        // A copy made by Instantiate gets its own events and engine state, as a deserialized copy
        // does: listeners added at run time stay with the original.
        internal override void ResetEngineState()
        {
            base.ResetEngineState();
            m_OnValueChanged = new ScrollEvent();
        }


        public float value
        {
            get
            {
                float val = m_Value;
                if (m_NumberOfSteps > 1)
                    val = Mathf.Round(val * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1);
                return val;
            }
            set => Set(value);
        }

        public float size
        {
            get => m_Size;
            set
            {
                float clamped = Mathf.Clamp01(value);
                if (m_Size == clamped)
                    return;
                m_Size = clamped;
                UpdateVisuals();
            }
        }

        /// <summary>
        /// Only a getter here; Unity's Scrollbar also lets the event be replaced through a setter.
        /// </summary>
        public ScrollEvent onValueChanged
        {
            get => m_OnValueChanged;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateCachedReferences();
            Set(m_Value, false);
            UpdateVisuals();
        }

        private void UpdateCachedReferences()
        {
            m_ContainerRect = m_HandleRect && m_HandleRect.parent != null ? m_HandleRect.parent as RectTransform : null;
        }

        private void Set(float input, bool sendCallback = true)
        {
            float currentValue = m_Value;
            m_Value = Mathf.Clamp01(input);
            if (currentValue == value)
                return;
            UpdateVisuals();
            if (sendCallback)
                m_OnValueChanged.Invoke(value);
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();
            if (!IsActive())
                return;
            UpdateVisuals();
        }

        private enum Axis { Horizontal = 0, Vertical = 1 }

        private Axis axis => (m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft) ? Axis.Horizontal : Axis.Vertical;

        private bool reverseValue => m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom;

        // The handle covers size of the track, placed by value along the free length.
        private void UpdateVisuals()
        {
            if (m_ContainerRect == null)
                return;
            Vector2 anchorMin = Vector2.zero;
            Vector2 anchorMax = Vector2.one;
            float movement = Mathf.Clamp01(value) * (1 - size);
            if (reverseValue)
            {
                anchorMin[(int)axis] = 1 - movement - size;
                anchorMax[(int)axis] = 1 - movement;
            }
            else
            {
                anchorMin[(int)axis] = movement;
                anchorMax[(int)axis] = movement + size;
            }
            m_HandleRect.anchorMin = anchorMin;
            m_HandleRect.anchorMax = anchorMax;
        }

        private void UpdateDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || m_ContainerRect == null)
                return;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(m_ContainerRect, eventData.position, eventData.pressEventCamera, out Vector2 localCursor))
                return;
            Vector2 handleCenterRelativeToContainerCorner = localCursor - m_Offset - m_ContainerRect.rect.position;
            Vector2 handleCorner = handleCenterRelativeToContainerCorner - (m_HandleRect.rect.size - m_HandleRect.sizeDelta) * 0.5f;
            float parentSize = axis == Axis.Horizontal ? m_ContainerRect.rect.width : m_ContainerRect.rect.height;
            float remainingSize = parentSize * (1 - size);
            if (remainingSize <= 0)
                return;
            switch (m_Direction)
            {
                case Direction.LeftToRight:
                    Set(handleCorner.x / remainingSize);
                    break;
                case Direction.RightToLeft:
                    Set(1f - handleCorner.x / remainingSize);
                    break;
                case Direction.BottomToTop:
                    Set(handleCorner.y / remainingSize);
                    break;
                case Direction.TopToBottom:
                    Set(1f - handleCorner.y / remainingSize);
                    break;
            }
        }

        private bool MayDrag(PointerEventData eventData) =>
            IsActive() && IsInteractable() && eventData.button == PointerEventData.InputButton.Left;

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            isPointerDownAndNotDragging = false;
            if (!MayDrag(eventData) || m_ContainerRect == null)
                return;
            m_Offset = Vector2.zero;
            if (RectTransformUtility.RectangleContainsScreenPoint(m_HandleRect, eventData.pointerPressRaycast.screenPosition, eventData.enterEventCamera))
            {
                if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_HandleRect, eventData.pointerPressRaycast.screenPosition, eventData.pressEventCamera, out Vector2 localMousePos))
                    m_Offset = localMousePos - m_HandleRect.rect.center;
            }
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!MayDrag(eventData))
                return;
            if (m_ContainerRect != null)
                UpdateDrag(eventData);
        }

        // A press off the handle steps the value one handle size towards the pointer.
        public override void OnPointerDown(PointerEventData eventData)
        {
            if (!MayDrag(eventData))
                return;
            base.OnPointerDown(eventData);
            isPointerDownAndNotDragging = true;
            if (m_ContainerRect == null || RectTransformUtility.RectangleContainsScreenPoint(m_HandleRect, eventData.position, eventData.enterEventCamera))
                return;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(m_HandleRect, eventData.position, eventData.pressEventCamera, out Vector2 localMousePos))
                return;
            // Unity keeps repeating this step every frame while a press held off the handle goes
            // on, but this stub steps once for each press.
            float axisCoordinate = axis == Axis.Horizontal ? localMousePos.x : localMousePos.y;
            float change = axisCoordinate < 0 ? size : -size;
            value += reverseValue ? change : -change;
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            isPointerDownAndNotDragging = false;
            base.OnPointerUp(eventData);
        }
    }
}
