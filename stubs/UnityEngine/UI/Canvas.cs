// Stand-in of Unity's Canvas: holds its sorting and render settings; nothing is drawn.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public delegate void WillRenderCanvases();

        public static event WillRenderCanvases willRenderCanvases;

        private Canvas m_Parent => transform.parent != null ? transform.parent.GetComponentInParent<Canvas>() : null;

        public RenderMode renderMode { get; }
        public Camera worldCamera { get; }
        public float scaleFactor { get; set; } = 1f;
        public float referencePixelsPerUnit { get; set; } = 100f;
        public bool pixelPerfect { get; }
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public bool isRootCanvas => m_Parent == null || overrideSorting;

        // Runs the callbacks that the engine runs before it draws the canvases.
        public static void ForceUpdateCanvases()
        {
            willRenderCanvases?.Invoke();
        }
    }
}
