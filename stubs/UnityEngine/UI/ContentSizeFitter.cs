// Stand-in of Unity's UI ContentSizeFitter: sizes its own rect to its minimum or preferred layout
// size on the axes it fits.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour, ILayoutSelfController
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }

        protected FitMode m_HorizontalFit = FitMode.Unconstrained;
        protected FitMode m_VerticalFit = FitMode.Unconstrained;

        private RectTransform m_Rect;

        protected ContentSizeFitter() { }

        public FitMode horizontalFit
        {
            get => m_HorizontalFit;
            set
            {
                if (m_HorizontalFit == value)
                    return;
                m_HorizontalFit = value;
                SetDirty();
            }
        }

        public FitMode verticalFit
        {
            get => m_VerticalFit;
            set
            {
                if (m_VerticalFit == value)
                    return;
                m_VerticalFit = value;
                SetDirty();
            }
        }

        private RectTransform rectTransform => m_Rect ? m_Rect : (m_Rect = GetComponent<RectTransform>());

        protected override void OnEnable()
        {
            base.OnEnable();
            SetDirty();
        }

        protected override void OnDisable()
        {
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            base.OnDisable();
        }

        protected override void OnRectTransformDimensionsChange() => SetDirty();

        private void HandleSelfFittingAlongAxis(int axis)
        {
            FitMode fitting = axis == 0 ? horizontalFit : verticalFit;
            if (fitting == FitMode.Unconstrained)
                return;
            float size = fitting == FitMode.MinSize ? LayoutUtility.GetMinSize(rectTransform, axis) : LayoutUtility.GetPreferredSize(rectTransform, axis);
            // Unlike Unity, which records the fitted axis in a DrivenRectTransformTracker and
            // clears it on disable, this stub only sets the size, so the size delta is not marked
            // as driven by the fitter.
            rectTransform.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, size);
        }

        public virtual void SetLayoutHorizontal() => HandleSelfFittingAlongAxis(0);

        public virtual void SetLayoutVertical() => HandleSelfFittingAlongAxis(1);

        protected void SetDirty()
        {
            if (!IsActive())
                return;
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        }
    }
}
