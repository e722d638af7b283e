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

        public bool showMaskGraphic
        {
            get => m_ShowMaskGraphic;
            set
            {
                if (m_ShowMaskGraphic == value)
                    return;
                m_ShowMaskGraphic = value;
                if (graphic != null)
                    graphic.SetMaterialDirty();
            }
        }

        public virtual bool MaskEnabled() => IsActive() && graphic != null;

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

        public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;
    }

    [RequireComponent(typeof(RectTransform))]
    public class RectMask2D : UIBehaviour, IClipper, ICanvasRaycastFilter
    {
        private Vector4 m_Padding;
        private Vector2Int m_Softness;
        private RectTransform m_RectTransform;
        private HashSet<IClippable> m_ClipTargets = new HashSet<IClippable>();

        protected RectMask2D() { }

        public Vector4 padding
        {
            get => m_Padding;
            set => m_Padding = value;
        }

        public Vector2Int softness
        {
            get => m_Softness;
            set => m_Softness = new Vector2Int(Mathf.Max(0, value.x), Mathf.Max(0, value.y));
        }

        public Rect canvasRect
        {
            get
            {
                Rect r = rectTransform.rect;
                return new Rect(r.x + m_Padding.x, r.y + m_Padding.y, r.width - m_Padding.x - m_Padding.z, r.height - m_Padding.y - m_Padding.w);
            }
        }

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

        public virtual void PerformClipping()
        {
            foreach (IClippable clipTarget in m_ClipTargets)
                clipTarget.SetClipRect(canvasRect, true);
        }

        public void AddClippable(IClippable clippable)
        {
            if (clippable != null)
                m_ClipTargets.Add(clippable);
        }

        public void RemoveClippable(IClippable clippable)
        {
            if (clippable == null)
                return;
            clippable.SetClipRect(new Rect(), false);
            m_ClipTargets.Remove(clippable);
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
