// Stand-in of Unity's UI CanvasScaler: works out its canvas's scale factor from the screen size
// (constant, scaled to a reference resolution, or physical size) and sizes a root screen-space
// canvas's rect to the screen divided by that factor.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }

        public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }

        public enum Unit { Centimeters, Millimeters, Inches, Points, Picas }

        private Canvas m_Canvas;
        private float m_PrevScaleFactor = 1;
        private float m_PrevReferencePixelsPerUnit = 100;

        /// <summary>
        /// This is settable in Unity but fixed here, like the other get-only settings. So the base
        /// Handle always uses constant pixel size, factor 1 and 100 pixels per unit.
        /// </summary>
        public ScaleMode uiScaleMode { get; } = ScaleMode.ConstantPixelSize;
        public float referencePixelsPerUnit { get; } = 100;
        public float scaleFactor { get; } = 1;
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public ScreenMatchMode screenMatchMode { get; } = ScreenMatchMode.MatchWidthOrHeight;
        public float matchWidthOrHeight { get; }
        public Unit physicalUnit { get; } = Unit.Points;
        public float fallbackScreenDPI { get; } = 96;
        public float defaultSpriteDPI { get; } = 96;
        public float dynamicPixelsPerUnit { get; } = 1;

        protected CanvasScaler() { }

        /// <summary>
        /// Unity also resets the canvas to factor 1 and 100 pixels per unit on disable; with no
        /// OnDisable here, the canvas keeps its last values.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            m_Canvas = GetComponent<Canvas>();
            Handle();
        }

        protected virtual void Update() => Handle();

        protected virtual void Handle()
        {
            if (m_Canvas == null || !m_Canvas.isRootCanvas)
                return;
            if (m_Canvas.renderMode == RenderMode.WorldSpace)
            {
                SetScaleFactor(dynamicPixelsPerUnit);
                SetReferencePixelsPerUnit(referencePixelsPerUnit);
                return;
            }
            switch (uiScaleMode)
            {
                case ScaleMode.ConstantPixelSize:
                    SetScaleFactor(scaleFactor);
                    SetReferencePixelsPerUnit(referencePixelsPerUnit);
                    break;
                case ScaleMode.ScaleWithScreenSize:
                    HandleScaleWithScreenSize();
                    break;
                case ScaleMode.ConstantPhysicalSize:
                    HandleConstantPhysicalSize();
                    break;
            }
            // A root screen-space canvas covers the screen in its own units.
            var rect = transform as RectTransform;
            // Unity's canvas sizes its own root rect; here the scaler does it. For example, a 1920
            // by 1080 screen at factor 2 gives a 960 by 540 rect, scaled by 2.
            if (rect != null && m_Canvas.scaleFactor > 0)
            {
                rect.anchorMin = Vector2.zero;
                rect.anchorMax = Vector2.zero;
                rect.pivot = new Vector2(0.5f, 0.5f);
                rect.sizeDelta = new Vector2(Screen.width, Screen.height) / m_Canvas.scaleFactor;
                rect.localScale = new Vector3(m_Canvas.scaleFactor, m_Canvas.scaleFactor, m_Canvas.scaleFactor);
                rect.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
            }
        }

        // Width and height scales are mixed in log space by the match weight, or the larger or
        // smaller one is taken.
        protected virtual void HandleScaleWithScreenSize()
        {
            var screenSize = new Vector2(Screen.width, Screen.height);
            float factor = 0;
            switch (screenMatchMode)
            {
                case ScreenMatchMode.MatchWidthOrHeight:
                {
                    float logWidth = Mathf.Log(screenSize.x / referenceResolution.x, 2);
                    float logHeight = Mathf.Log(screenSize.y / referenceResolution.y, 2);
                    float logWeightedAverage = Mathf.Lerp(logWidth, logHeight, matchWidthOrHeight);
                    factor = Mathf.Pow(2, logWeightedAverage);
                    break;
                }
                case ScreenMatchMode.Expand:
                    factor = Mathf.Min(screenSize.x / referenceResolution.x, screenSize.y / referenceResolution.y);
                    break;
                case ScreenMatchMode.Shrink:
                    factor = Mathf.Max(screenSize.x / referenceResolution.x, screenSize.y / referenceResolution.y);
                    break;
            }
            SetScaleFactor(factor);
            SetReferencePixelsPerUnit(referencePixelsPerUnit);
        }

        protected virtual void HandleConstantPhysicalSize()
        {
            float currentDpi = Screen.dpi;
            float dpi = currentDpi == 0 ? fallbackScreenDPI : currentDpi;
            float targetDPI = 1;
            switch (physicalUnit)
            {
                case Unit.Centimeters: targetDPI = 2.54f; break;
                case Unit.Millimeters: targetDPI = 25.4f; break;
                case Unit.Inches: targetDPI = 1; break;
                case Unit.Points: targetDPI = 72; break;
                case Unit.Picas: targetDPI = 6; break;
            }
            SetScaleFactor(dpi / targetDPI);
            SetReferencePixelsPerUnit(referencePixelsPerUnit * targetDPI / defaultSpriteDPI);
        }

        protected void SetScaleFactor(float scaleFactor)
        {
            if (scaleFactor == m_PrevScaleFactor)
                return;
            m_Canvas.scaleFactor = scaleFactor;
            m_PrevScaleFactor = scaleFactor;
        }

        protected void SetReferencePixelsPerUnit(float referencePixelsPerUnit)
        {
            if (referencePixelsPerUnit == m_PrevReferencePixelsPerUnit)
                return;
            m_Canvas.referencePixelsPerUnit = referencePixelsPerUnit;
            m_PrevReferencePixelsPerUnit = referencePixelsPerUnit;
        }
    }
}
