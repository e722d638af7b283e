// Stand-in of Vuplex's pointer input detector for a web view on a canvas: it turns the engine's
// drag events into points normalized to its RectTransform (0,0 at the top left, 1,1 at the
// bottom right, as a page counts them) and reports them to its listeners.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Vuplex.WebView
{
    public class CanvasPointerInputDetector : MonoBehaviour, IBeginDragHandler, IDragHandler
    {
        public event EventHandler<EventArgs<Vector2>> BeganDrag;
        public event EventHandler<EventArgs<Vector2>> Dragged;

        public void OnBeginDrag(PointerEventData eventData)
        {
            BeganDrag?.Invoke(this, new EventArgs<Vector2>(_convertToNormalizedPoint(eventData)));
        }

        public void OnDrag(PointerEventData eventData)
        {
            Dragged?.Invoke(this, new EventArgs<Vector2>(_convertToNormalizedPoint(eventData)));
        }

        protected Vector2 _convertToNormalizedPoint(PointerEventData eventData)
        {
            var rectTransform = (RectTransform)transform;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out Vector2 local);
            Rect rect = rectTransform.rect;
            float x = rect.width == 0 ? 0 : (local.x - rect.xMin) / rect.width;
            float y = rect.height == 0 ? 0 : (local.y - rect.yMin) / rect.height;
            return new Vector2(x, 1 - y);
        }

        protected virtual void Update() { }
    }
}
