// Stand-in of Unity's UI Mask and RectMask2D: a Mask hides what lies outside its graphic (and
// optionally the graphic itself); a RectMask2D clips to its rect. Both limit raycasts to their
// rect; no stencil or clipping is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour, ICanvasRaycastFilter, IMaterialModifier
    {
        private RectTransform m_RectTransform;
        private Graphic m_Graphic;
        private bool m_ShowMaskGraphic = true;

        protected Mask() { }

        public RectTransform rectTransform => m_RectTransform ? m_RectTransform : (m_RectTransform = GetComponent<RectTransform>());

        public Graphic graphic => m_Graphic ? m_Graphic : (m_Graphic = GetComponent<Graphic>());

        protected override void OnEnable()
        {
            base.OnEnable();
            if (graphic != null)
                graphic.SetMaterialDirty();
            NotifyMaskables();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (graphic != null)
                graphic.SetMaterialDirty();
            NotifyMaskables();
        }

        private void NotifyMaskables()
        {
            foreach (IMaskable maskable in GetComponentsInChildren<IMaskable>())
                maskable.RecalculateMasking();
        }

        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled)
                return true;
            return RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
        }

        /// <summary>
        /// While the mask is enabled, Unity builds stencil materials here, and with showMaskGraphic
        /// off it stops the mask graphic from writing colour. This stub returns baseMaterial
        /// unchanged, so m_ShowMaskGraphic has no effect and the mask only limits raycasts.
        /// </summary>
        public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;
    }

    [RequireComponent(typeof(RectTransform))]
    public class RectMask2D : UIBehaviour, ICanvasRaycastFilter
    {
        private Vector4 m_Padding;
        private Vector2Int m_Softness;
        private RectTransform m_RectTransform;
        private HashSet<IClippable> m_ClipTargets = new HashSet<IClippable>();

        protected RectMask2D() { }

        public RectTransform rectTransform => m_RectTransform ? m_RectTransform : (m_RectTransform = GetComponent<RectTransform>());

        internal override void ResetEngineState()
        {
            base.ResetEngineState();
            m_ClipTargets = new HashSet<IClippable>();
        }

        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled)
                return true;
            return RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera, m_Padding);
        }

        protected override void OnDisable()
        {
            foreach (IClippable clipTarget in m_ClipTargets)
                clipTarget.SetClipRect(new Rect(), false);
            m_ClipTargets.Clear();
            base.OnDisable();
        }
    }
}
