// Stand-in of Unity's PointerEventData: the state of one pointer (touch or mouse) handed to the
// pointer handlers; an input module or the program's own code fills it.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        /// <summary>
        /// These have no setter here, so they stay null or default; Unity lets an input module set
        /// them.
        /// </summary>
        public GameObject pointerEnter { get; }
        public GameObject pointerDrag { get; }
        public RaycastResult pointerCurrentRaycast { get; }
        public RaycastResult pointerPressRaycast { get; }
        public List<GameObject> hovered = new List<GameObject>();
        public bool eligibleForClick { get; set; }
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 scrollDelta { get; }
        public bool useDragThreshold { get; set; }
        public InputButton button { get; }

        private GameObject m_PointerPress;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
            eligibleForClick = false;
            pointerId = -1;
            useDragThreshold = true;
        }

        // Setting a new pressed object remembers the one before it, as lastPress.
        public GameObject pointerPress
        {
            get => m_PointerPress;
        }

        public Camera enterEventCamera => pointerCurrentRaycast.module == null ? null : pointerCurrentRaycast.module.eventCamera;

        public Camera pressEventCamera => pointerPressRaycast.module == null ? null : pointerPressRaycast.module.eventCamera;

        public bool IsScrolling() => scrollDelta.sqrMagnitude > 0f;

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine("<b>Position</b>: " + position);
            sb.AppendLine("<b>delta</b>: " + delta);
            sb.AppendLine("<b>eligibleForClick</b>: " + eligibleForClick);
            sb.AppendLine("<b>pointerEnter</b>: " + pointerEnter);
            sb.AppendLine("<b>pointerPress</b>: " + pointerPress);
            sb.AppendLine("<b>pointerDrag</b>: " + pointerDrag);
            sb.AppendLine("<b>Use Drag Threshold</b>: " + useDragThreshold);
            return sb.ToString();
        }
    }
}
