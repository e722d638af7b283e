// Stand-in of Unity's Canvas: holds its sorting and render settings; nothing is drawn.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    [System.Flags]
    public enum AdditionalCanvasShaderChannels
    {
        None = 0,
        TexCoord1 = 1,
        TexCoord2 = 2,
        TexCoord3 = 4,
        Normal = 8,
        Tangent = 16
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public delegate void WillRenderCanvases();

        public static event WillRenderCanvases preWillRenderCanvases;
        public static event WillRenderCanvases willRenderCanvases;

        private Canvas m_Parent => transform.parent != null ? transform.parent.GetComponentInParent<Canvas>() : null;

        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public float scaleFactor { get; set; } = 1f;
        public float referencePixelsPerUnit { get; set; } = 100f;
        public bool pixelPerfect { get; set; }
        public bool overrideSorting { get; set; }
        public bool overridePixelPerfect { get; set; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int targetDisplay { get; set; }
        public float normalizedSortingGridSize { get; set; } = 0.1f;
        public AdditionalCanvasShaderChannels additionalShaderChannels { get; set; }
        public int renderOrder => 0;
        public bool isRootCanvas => m_Parent == null || overrideSorting;

        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (Canvas parent = m_Parent; parent != null; parent = parent.m_Parent)
                    root = parent;
                return root;
            }
        }

        public Rect pixelRect => new Rect(0f, 0f, Screen.width, Screen.height);

        public Vector2 renderingDisplaySize => new Vector2(Screen.width, Screen.height);

        public int cachedSortingLayerValue => sortingLayerID;

        // Runs the callbacks that the engine runs before it draws the canvases.
        public static void ForceUpdateCanvases()
        {
            preWillRenderCanvases?.Invoke();
            willRenderCanvases?.Invoke();
        }

        public static Material GetDefaultCanvasMaterial() => UI.Graphic.defaultGraphicMaterial;

        public static Material GetETC1SupportedCanvasMaterial() => UI.Graphic.defaultGraphicMaterial;
    }
}
