// Stand-in of Unity's UI AspectRatioFitter: keeps its rect at an aspect ratio, one side following
// the other, or fitted inside or around the parent's rect.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class AspectRatioFitter : UIBehaviour, ILayoutSelfController
    {
        public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth, FitInParent, EnvelopeParent }

        private AspectMode m_AspectMode = AspectMode.None;
        private float m_AspectRatio = 1;
        private RectTransform m_Rect;

        protected AspectRatioFitter() { }

        public AspectMode aspectMode
        {
            get => m_AspectMode;
            set
            {
                if (m_AspectMode == value)
                    return;
                m_AspectMode = value;
                UpdateRect();
            }
        }

        public float aspectRatio
        {
            get => m_AspectRatio;
            set
            {
                if (m_AspectRatio == value)
                    return;
                m_AspectRatio = value;
                UpdateRect();
            }
        }

        private RectTransform rectTransform => m_Rect ? m_Rect : (m_Rect = GetComponent<RectTransform>());

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateRect();
        }

        protected override void OnRectTransformDimensionsChange() => UpdateRect();

        /// <summary>
        /// Unity's fitter also records the properties it drives in a DrivenRectTransformTracker,
        /// which locks them in the Inspector; nothing is tracked here.
        /// </summary>
        private void UpdateRect()
        {
            if (!IsActive() || m_AspectRatio <= 0)
                return;
            switch (m_AspectMode)
            {
                case AspectMode.HeightControlsWidth:
                    rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rectTransform.rect.height * m_AspectRatio);
                    break;
                case AspectMode.WidthControlsHeight:
                    rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, rectTransform.rect.width / m_AspectRatio);
                    break;
                case AspectMode.FitInParent:
                case AspectMode.EnvelopeParent:
                {
                    // Stretch to the parent, then give back the side that breaks the ratio.
                    rectTransform.anchorMin = Vector2.zero;
                    rectTransform.anchorMax = Vector2.one;
                    rectTransform.anchoredPosition = Vector2.zero;
                    Vector2 sizeDelta = Vector2.zero;
                    Vector2 parentSize = GetParentSize();
                    if ((parentSize.y * m_AspectRatio < parentSize.x) ^ (m_AspectMode == AspectMode.FitInParent))
                        sizeDelta.y = parentSize.x / m_AspectRatio - parentSize.y;
                    else
                        sizeDelta.x = parentSize.y * m_AspectRatio - parentSize.x;
                    rectTransform.sizeDelta = sizeDelta;
                    break;
                }
            }
        }

        private Vector2 GetParentSize() => rectTransform.parent is RectTransform parent ? parent.rect.size : Vector2.zero;

        public virtual void SetLayoutHorizontal() { }

        public virtual void SetLayoutVertical() { }
    }
}
