// Stand-in of Unity's UI GraphicRaycaster: finds the graphics of its canvas under a screen point
// (raycast targets that are enabled, not culled and whose rects contain the point, passing the
// raycast filters above them), topmost first by their drawing order.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        public enum BlockingObjects { None = 0, TwoD = 1, ThreeD = 2, All = 3 }

        private bool m_IgnoreReversedGraphics = true;
        private BlockingObjects m_BlockingObjects = BlockingObjects.None;
        private Canvas m_Canvas;

        protected GraphicRaycaster() { }

        public bool ignoreReversedGraphics
        {
            get => m_IgnoreReversedGraphics;
            set => m_IgnoreReversedGraphics = value;
        }

        public BlockingObjects blockingObjects
        {
            get => m_BlockingObjects;
            set => m_BlockingObjects = value;
        }

        private Canvas canvas => m_Canvas ? m_Canvas : (m_Canvas = GetComponent<Canvas>());

        public override int sortOrderPriority => canvas != null && canvas.renderMode == RenderMode.ScreenSpaceOverlay ? canvas.sortingOrder : base.sortOrderPriority;

        public override int renderOrderPriority => canvas != null && canvas.renderMode == RenderMode.ScreenSpaceOverlay ? canvas.rootCanvas.renderOrder : base.renderOrderPriority;

        public override Camera eventCamera
        {
            get
            {
                if (canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay || (canvas.renderMode == RenderMode.ScreenSpaceCamera && canvas.worldCamera == null))
                    return null;
                return canvas.worldCamera != null ? canvas.worldCamera : Camera.main;
            }
        }

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            if (canvas == null)
                return;
            Camera cam = eventCamera;
            Graphic[] graphics = canvas.GetComponentsInChildren<Graphic>();
            var hits = new List<(Graphic graphic, int depth)>();
            for (int i = 0; i < graphics.Length; i++)
            {
                Graphic graphic = graphics[i];
                if (!graphic.raycastTarget || graphic.canvasRenderer.cull || !graphic.isActiveAndEnabled)
                    continue;
                if (graphic.GetComponentInParent<Canvas>() != canvas)
                    continue;
                if (!RectTransformUtility.RectangleContainsScreenPoint(graphic.rectTransform, eventData.position, cam, graphic.raycastPadding))
                    continue;
                if (cam != null && cam.WorldToScreenPoint(graphic.rectTransform.position).z > cam.farClipPlane)
                    continue;
                if (graphic.Raycast(eventData.position, cam))
                    hits.Add((graphic, i));
            }
            hits.Sort((a, b) => b.depth.CompareTo(a.depth));
            foreach (var hit in hits)
            {
                GameObject go = hit.graphic.gameObject;
                if (m_IgnoreReversedGraphics && Vector3.Dot(Vector3.forward, go.transform.rotation * Vector3.forward) <= 0)
                    continue;
                resultAppendList.Add(new RaycastResult
                {
                    gameObject = go,
                    module = this,
                    distance = cam == null ? 0 : Vector3.Distance(cam.transform.position, go.transform.position),
                    screenPosition = eventData.position,
                    displayIndex = 0,
                    index = resultAppendList.Count,
                    depth = hit.depth,
                    sortingLayer = canvas.sortingLayerID,
                    sortingOrder = canvas.sortingOrder,
                    worldPosition = go.transform.position,
                    worldNormal = -go.transform.forward
                });
            }
        }
    }
}
