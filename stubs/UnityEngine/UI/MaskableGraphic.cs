// Stand-in of Unity's MaskableGraphic: a Graphic that a Mask or RectMask2D above it can clip;
// holds its maskable flag, clip rect and cull state.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic, IClippable, IMaskable, IMaterialModifier
    {
        [Serializable]
        public class CullStateChangedEvent : UnityEvent<bool> { }

        protected bool m_ShouldRecalculateStencil = true;
        protected Material m_MaskMaterial;
        protected bool m_IncludeForMasking;
        protected int m_StencilValue;

        private bool m_Maskable = true;
        private bool m_IsMaskingGraphic;
        private CullStateChangedEvent m_OnCullStateChanged = new CullStateChangedEvent();

        public CullStateChangedEvent onCullStateChanged
        {
            get => m_OnCullStateChanged;
            set => m_OnCullStateChanged = value;
        }

        // A copy made by Instantiate gets its own events and engine state, as a deserialized copy
        // does: listeners added at run time stay with the original.
        internal override void ResetEngineState()
        {
            base.ResetEngineState();
            m_OnCullStateChanged = new CullStateChangedEvent();
        }

        public bool maskable
        {
            get => m_Maskable;
            set
            {
                if (value == m_Maskable)
                    return;
                m_Maskable = value;
                m_ShouldRecalculateStencil = true;
                SetMaterialDirty();
            }
        }

        public bool isMaskingGraphic
        {
            get => m_IsMaskingGraphic;
            set => m_IsMaskingGraphic = value;
        }

        public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;

        public virtual void Cull(Rect clipRect, bool validRect)
        {
            bool cull = !validRect || !clipRect.Overlaps(rectTransform.rect);
            if (canvasRenderer.cull == cull)
                return;
            canvasRenderer.cull = cull;
            m_OnCullStateChanged.Invoke(cull);
            OnCullingChanged();
        }

        public virtual void SetClipRect(Rect clipRect, bool validRect)
        {
            if (validRect)
                canvasRenderer.EnableRectClipping(clipRect);
            else
                canvasRenderer.DisableRectClipping();
        }

        public virtual void SetClipSoftness(Vector2 clipSoftness) => canvasRenderer.clippingSoftness = clipSoftness;

        public virtual void RecalculateClipping() { }

        public virtual void RecalculateMasking()
        {
            m_ShouldRecalculateStencil = true;
            SetMaterialDirty();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            m_ShouldRecalculateStencil = true;
        }
    }
}
