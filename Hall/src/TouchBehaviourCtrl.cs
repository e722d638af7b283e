/*
 * Turns pointer callbacks and raw touch input into named events dispatched through LE_Event_Mgr:
 * pinch scaling, drag begin, drag and end with a direction, and click. Update reads
 * Input.touchCount every frame and steps the zoom state from None to Begin to Zooming, then back
 * to None once two fingers are no longer down. A drag or a pinch clears isClickDown, so releasing
 * after either does not count as a click.
 */
using Game;
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchBehaviourCtrl : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    private int touchCount
    {
        get
        {
            return this.GetTouchCount();
        }
    }

    private void Start()
    {
        this.zoomState = TouchBehaviourCtrl.ZoomState.None;
    }

    protected virtual void OnBeginZoom()
    {
        // The first two-finger frame only records the starting distance; scale events begin on the
        // next frame.
        this.lastTouchDistance = Vector2.Distance(this.GetTouchPosition(0), this.GetTouchPosition(1));
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(TouchBehaviour.OnBeginScale.ToString(), null);
    }

    protected virtual void OnZooming()
    {
        // While zooming, drag and click tracking are cancelled, so a drag already under way sends
        // no more OnDrag or OnDragEnd events.
        this.isDraging = false;
        this.isClickDown = false;
        this.touchDistance = Vector2.Distance(this.GetTouchPosition(0), this.GetTouchPosition(1));
        // The ratio is relative to the previous frame, not to the start of the pinch. For example,
        // a distance of 300 after 200 gives 1.5, and a value below 1 means the fingers moved
        // closer together.
        float arg = this.touchDistance / this.lastTouchDistance;
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(TouchBehaviour.OnScale.ToString(), arg);
        this.lastTouchDistance = this.touchDistance;
    }

    protected virtual void OnEndZoom()
    {
        this.zoomState = TouchBehaviourCtrl.ZoomState.None;
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(TouchBehaviour.OnEndScale.ToString(), null);
    }

    protected virtual void OnClick()
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(TouchBehaviour.OnClick.ToString(), null);
    }

    private void Update()
    {
        if (this.touchCount == 2)
        {
            this.UpdateScale();
            return;
        }
        // Begin and Zooming are both ended here, so a pinch that lasted a single frame also sends
        // OnEndScale.
        if (this.zoomState == TouchBehaviourCtrl.ZoomState.Begin || this.zoomState == TouchBehaviourCtrl.ZoomState.Zooming)
        {
            this.OnEndZoom();
        }
    }

    private void UpdateScale()
    {
        if (this.zoomState == TouchBehaviourCtrl.ZoomState.None)
        {
            this.zoomState = TouchBehaviourCtrl.ZoomState.Begin;
            this.OnBeginZoom();
            return;
        }
        if (this.zoomState == TouchBehaviourCtrl.ZoomState.Begin || this.zoomState == TouchBehaviourCtrl.ZoomState.Zooming)
        {
            this.zoomState = TouchBehaviourCtrl.ZoomState.Zooming;
            this.OnZooming();
        }
    }

    private Vector2 GetTouchPosition(int id)
    {
        return Input.GetTouch(id).position;
    }

    private int GetTouchCount()
    {
        return Input.touchCount;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        this.pos.x = eventData.position.x;
        this.pos.y = eventData.position.y;
        this.isDraging = true;
        this.isClickDown = false;
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(TouchBehaviour.OnBeginDrag.ToString(), new object[] { eventData, null });
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!this.isDraging)
        {
            return;
        }
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(TouchBehaviour.OnDrag.ToString(), new object[] { eventData, null });
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!this.isDraging)
        {
            return;
        }
        // OnDragEnd gets 1 when the pointer ended left of where the drag began, and -1 otherwise.
        // For example, a start x of 500 and an end x of 420 gives 1, and an unchanged x gives -1.
        int arg = -1;
        if (eventData.position.x < this.pos.x)
        {
            arg = 1;
        }
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(TouchBehaviour.OnDragEnd.ToString(), new object[]
        {
            eventData,
            arg
        });
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        this.isClickDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The click is reported only if no drag or zoom has cleared isClickDown since the pointer
        // went down.
        if (this.isClickDown)
        {
            this.isClickDown = false;
            this.OnClick();
        }
    }

    private TouchBehaviourCtrl.ZoomState zoomState;

    private float lastTouchDistance;

    private float touchDistance;

    private Vector2 pos;

    private bool isDraging;

    private bool isClickDown;

    /// <summary>
    /// Only None, Begin and Zooming are ever assigned in this class.
    /// </summary>
    private enum ZoomState
    {
        None,
        Begin,
        Zooming,
        End
    }
}
