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

        // A copy made by Instantiate gets its own events and engine state, as a deserialized copy
        // does: listeners added at run time stay with the original.
        internal override void ResetEngineState()
        {
            base.ResetEngineState();
            m_OnCullStateChanged = new CullStateChangedEvent();
        }

        public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;

        public virtual void SetClipRect(Rect clipRect, bool validRect)
        {
            if (validRect)
                canvasRenderer.EnableRectClipping(clipRect);
            else
                canvasRenderer.DisableRectClipping();
        }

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
