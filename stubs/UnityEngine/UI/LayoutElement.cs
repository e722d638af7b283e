// Stand-in of Unity's UI LayoutElement: overrides the min, preferred and flexible sizes that the
// layout groups read (a negative value leaves the size to the other elements), or takes the object
// out of layout.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : UIBehaviour, ILayoutElement, ILayoutIgnorer
    {
        private bool m_IgnoreLayout;
        private float m_MinWidth = -1;
        private float m_MinHeight = -1;
        private float m_PreferredWidth = -1;
        private float m_PreferredHeight = -1;
        private float m_FlexibleWidth = -1;
        private float m_FlexibleHeight = -1;
        private int m_LayoutPriority = 1;

        protected LayoutElement() { }

        /// <summary>
        /// Unity gives each of these a setter. In this stub only the preferred sizes have one, so
        /// the rest keep the defaults above: not ignored, min and flexible -1, priority 1.
        /// </summary>
        public virtual bool ignoreLayout { get => m_IgnoreLayout; }
        public virtual float minWidth { get => m_MinWidth; }
        public virtual float minHeight { get => m_MinHeight; }
        public virtual float preferredWidth { get => m_PreferredWidth; set => Set(ref m_PreferredWidth, value); }
        public virtual float preferredHeight { get => m_PreferredHeight; set => Set(ref m_PreferredHeight, value); }
        public virtual float flexibleWidth { get => m_FlexibleWidth; }
        public virtual float flexibleHeight { get => m_FlexibleHeight; }
        public virtual int layoutPriority { get => m_LayoutPriority; }

        public virtual void CalculateLayoutInputHorizontal() { }

        public virtual void CalculateLayoutInputVertical() { }

        private void Set<T>(ref T field, T value)
        {
            if (Equals(field, value))
                return;
            field = value;
            SetDirty();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetDirty();
        }

        protected override void OnTransformParentChanged() => SetDirty();

        protected override void OnDisable()
        {
            SetDirty();
            base.OnDisable();
        }

        protected override void OnDidApplyAnimationProperties() => SetDirty();

        protected override void OnBeforeTransformParentChanged() => SetDirty();

        protected void SetDirty()
        {
            if (!IsActive())
                return;
            LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
        }
    }
}
