// Stand-in of Unity's UI Graphic: the base of every drawn UI element. Holds colour, material and
// raycast settings, and builds its mesh into a VertexHelper (passed through the IMeshModifier
// components) when the canvases update; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour, ICanvasElement
    {
        protected static Material s_DefaultUI;
        protected static Texture2D s_WhiteTexture;
        protected static Mesh s_Mesh;
        private static readonly VertexHelper s_VertexHelper = new VertexHelper();

        protected Material m_Material;
        private Color m_Color = Color.white;
        private bool m_RaycastTarget = true;
        private Vector4 m_RaycastPadding;

        private RectTransform m_RectTransform;
        private CanvasRenderer m_CanvasRenderer;
        private Canvas m_Canvas;

        private bool m_VertsDirty;
        private bool m_MaterialDirty;

        protected UnityAction m_OnDirtyLayoutCallback;
        protected UnityAction m_OnDirtyVertsCallback;
        protected UnityAction m_OnDirtyMaterialCallback;

        // A copy made by Instantiate gets its own events and engine state, as a deserialized copy
        // does: listeners added at run time stay with the original.
        internal override void ResetEngineState()
        {
            base.ResetEngineState();
            m_Canvas = null;
            m_OnDirtyLayoutCallback = m_OnDirtyVertsCallback = m_OnDirtyMaterialCallback = null;
        }


        protected Graphic()
        {
            if (s_WhiteTexture == null)
                s_WhiteTexture = Texture2D.whiteTexture;
        }

        public static Material defaultGraphicMaterial
        {
            get
            {
                if (s_DefaultUI == null)
                    s_DefaultUI = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
                return s_DefaultUI;
            }
        }

        public virtual Color color
        {
            get => m_Color;
            set
            {
                if (m_Color.Equals(value))
                    return;
                m_Color = value;
                SetVerticesDirty();
            }
        }

        public virtual bool raycastTarget
        {
            get => m_RaycastTarget;
            // Unity's setter also adds the graphic to or removes it from the raycast registry; in
            // this stub the flag is only stored.
            set => m_RaycastTarget = value;
        }

        public RectTransform rectTransform => m_RectTransform ? m_RectTransform : (m_RectTransform = GetComponent<RectTransform>());

        public Canvas canvas
        {
            get
            {
                if (m_Canvas == null)
                    m_Canvas = GetComponentInParent<Canvas>();
                return m_Canvas;
            }
        }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                if (m_CanvasRenderer == null)
                {
                    m_CanvasRenderer = GetComponent<CanvasRenderer>();
                    if (m_CanvasRenderer == null)
                        m_CanvasRenderer = gameObject.AddComponent<CanvasRenderer>();
                }
                return m_CanvasRenderer;
            }
        }

        public virtual Material defaultMaterial => defaultGraphicMaterial;

        public virtual Material material
        {
            get => m_Material != null ? m_Material : defaultMaterial;
            set
            {
                if (m_Material == value)
                    return;
                m_Material = value;
                SetMaterialDirty();
            }
        }

        // The material after every IMaterialModifier on the object (masks, for instance) has had its say.
        public virtual Material materialForRendering
        {
            get
            {
                Material current = material;
                // Unity passes the material through every IMaterialModifier and leaves each
                // modifier to ignore itself when it is off, while this stub skips a disabled or
                // inactive behaviour before asking it.
                foreach (Component component in GetComponents<Component>())
                {
                    if (component is IMaterialModifier modifier && (!(component is Behaviour b) || b.isActiveAndEnabled))
                        current = modifier.GetModifiedMaterial(current);
                }
                return current;
            }
        }

        public virtual Texture mainTexture => s_WhiteTexture;

        protected static Mesh workerMesh => s_Mesh ?? (s_Mesh = new Mesh { name = "Shared UI Mesh" });

        public virtual void SetAllDirty()
        {
            SetLayoutDirty();
            SetVerticesDirty();
            SetMaterialDirty();
        }

        public virtual void SetLayoutDirty()
        {
            if (!IsActive())
                return;
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            m_OnDirtyLayoutCallback?.Invoke();
        }

        public virtual void SetVerticesDirty()
        {
            if (!IsActive())
                return;
            m_VertsDirty = true;
            CanvasUpdateRegistry.RegisterCanvasElementForGraphicRebuild(this);
            m_OnDirtyVertsCallback?.Invoke();
        }

        public virtual void SetMaterialDirty()
        {
            if (!IsActive())
                return;
            m_MaterialDirty = true;
            CanvasUpdateRegistry.RegisterCanvasElementForGraphicRebuild(this);
            m_OnDirtyMaterialCallback?.Invoke();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            if (gameObject.activeInHierarchy)
            {
                if (CanvasUpdateRegistry.IsRebuildingLayout())
                    SetVerticesDirty();
                else
                {
                    SetVerticesDirty();
                    SetLayoutDirty();
                }
            }
        }

        protected override void OnTransformParentChanged()
        {
            base.OnTransformParentChanged();
            m_Canvas = null;
            SetAllDirty();
        }

        protected override void OnCanvasHierarchyChanged()
        {
            m_Canvas = null;
        }

        public virtual void Rebuild(CanvasUpdate update)
        {
            // Unity also returns early here when the CanvasRenderer is culled; this stub rebuilds
            // whatever the renderer's cull state.
            if (update != CanvasUpdate.PreRender)
                return;
            if (m_VertsDirty)
            {
                UpdateGeometry();
                m_VertsDirty = false;
            }
            if (m_MaterialDirty)
            {
                UpdateMaterial();
                m_MaterialDirty = false;
            }
        }

        public virtual void LayoutComplete() { }

        public virtual void GraphicUpdateComplete() { }

        protected virtual void UpdateMaterial()
        {
            if (!IsActive())
                return;
            canvasRenderer.materialCount = 1;
            canvasRenderer.SetMaterial(materialForRendering, 0);
            canvasRenderer.SetTexture(mainTexture);
        }

        protected virtual void UpdateGeometry()
        {
            if (rectTransform == null || rectTransform.rect.width < 0 || rectTransform.rect.height < 0)
                s_VertexHelper.Clear();
            else
                OnPopulateMesh(s_VertexHelper);

            // As with the material, Unity hands the VertexHelper to every IMeshModifier, while
            // this stub passes over any modifier that is a disabled or inactive behaviour.
            foreach (Component component in GetComponents<Component>())
            {
                if (component is IMeshModifier modifier && (!(component is Behaviour b) || b.isActiveAndEnabled))
                    modifier.ModifyMesh(s_VertexHelper);
            }
            s_VertexHelper.FillMesh(workerMesh);
            canvasRenderer.SetMesh(workerMesh);
        }

        // The default mesh: one quad over the pixel-adjusted rect in the graphic's colour.
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = GetPixelAdjustedRect();
            var v = new Vector4(r.x, r.y, r.x + r.width, r.y + r.height);
            Color32 color32 = color;
            vh.Clear();
            vh.AddVert(new Vector3(v.x, v.y), color32, new Vector2(0f, 0f));
            vh.AddVert(new Vector3(v.x, v.w), color32, new Vector2(0f, 1f));
            vh.AddVert(new Vector3(v.z, v.w), color32, new Vector2(1f, 1f));
            vh.AddVert(new Vector3(v.z, v.y), color32, new Vector2(1f, 0f));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            m_Canvas = null;
            SetAllDirty();
        }

        protected override void OnDisable()
        {
            // Unity also clears the CanvasRenderer and drops the graphic from the raycast registry
            // on disable, so its mesh stops showing; this stub does neither, and the last mesh
            // stays on the renderer.
            CanvasUpdateRegistry.UnRegisterCanvasElementForRebuild(this);
            if (rectTransform != null)
                LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            CanvasUpdateRegistry.UnRegisterCanvasElementForRebuild(this);
            base.OnDestroy();
        }

        public Vector2 PixelAdjustPoint(Vector2 point)
        {
            if (!canvas || canvas.renderMode == RenderMode.WorldSpace || canvas.scaleFactor == 0f || !canvas.pixelPerfect)
                return point;
            return RectTransformUtility.PixelAdjustPoint(point, transform, canvas);
        }

        public Rect GetPixelAdjustedRect()
        {
            if (!canvas || canvas.renderMode == RenderMode.WorldSpace || canvas.scaleFactor == 0f || !canvas.pixelPerfect)
                return rectTransform.rect;
            return RectTransformUtility.PixelAdjustRect(rectTransform, canvas);
        }

        // No tween runs: the renderer takes the target at once.
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) =>
            CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            if (!useRGB && !useAlpha)
                return;
            Color current = canvasRenderer.GetColor();
            Color target = targetColor;
            if (!useRGB)
                target = new Color(current.r, current.g, current.b, targetColor.a);
            else if (!useAlpha)
                target = new Color(targetColor.r, targetColor.g, targetColor.b, current.a);
            canvasRenderer.SetColor(target);
        }

        /// <summary>
        /// As with the colour fade, the alpha is set at once and the duration and time-scale flag
        /// are ignored, where Unity tweens the alpha over the duration.
        /// </summary>
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);

        public virtual void SetNativeSize() { }
    }
}
