// Stand-in of Unity's UI GraphicRaycaster: names the camera that its canvas's events use (nothing
// here asks it for a raycast).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        private Canvas m_Canvas;

        protected GraphicRaycaster() { }

        private Canvas canvas => m_Canvas ? m_Canvas : (m_Canvas = GetComponent<Canvas>());

        public override Camera eventCamera
        {
            get
            {
                if (canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay || (canvas.renderMode == RenderMode.ScreenSpaceCamera && canvas.worldCamera == null))
                    return null;
                return canvas.worldCamera != null ? canvas.worldCamera : Camera.main;
            }
        }
    }
}
