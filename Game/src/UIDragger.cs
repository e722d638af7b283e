/*
 * Moves a target object under a pointer drag and reports each phase to the parent UIMod through
 * one shared eight-slot array. In follow mode the target tracks the pointer's world position. In
 * offset mode it moves by the pointer's displacement from the drag start, times scale. Movement
 * can be limited to a box (moveLimit) and to a circle around this object (radius). The drag also
 * reports entering and leaving tagged UIDropper objects, and drops onto them at the end.
 */
using UnityEngine.EventSystems;
using UnityEngine;



public class UIDragger : UIBehaviour,
IBeginDragHandler,
IDragHandler,
IEndDragHandler
{
    public enum Navigation
    {
        follow, offset
    }
    #region 变量
    public UIMod uiMod;
    public Navigation navigation = Navigation.follow;
    public int controlID;
    public Vector2 moveLimit;
    public float scale = 1.0f;
    public float radius;
    public Vector2 offset;
    public Transform dragObj;
    public bool isAutoHideDrag = false;
    public bool dragEventOn = false;
    public string dropperTag;
    public bool checkDropper = false;
    public bool isDragValid = false;
    /// <summary>
    /// When false, all three drag handlers return at once.
    /// </summary>
    [HideInInspector]
    public bool canDrag = true;
    public bool normalization = false;
    private Vector3 _dragObjStartPos;
    private Vector3 _startPos ;
    private Vector2 _startScreenPos ;
    /// <summary>
    /// Slots as filled below: 0 is the phase (0 begin, 1 drag, -1 end), 1 a dropper controlID or 0,
    /// 2 this object's screen position, 3 the start world position, 4 the current world position, 5
    /// the current screen position, 6 the start screen position, and 7 the distance from this
    /// object after the radius limit. The array is reused, so slots that are not refreshed keep
    /// older values.
    /// </summary>
    private object[] value;
    private GameObject _lastGo;
    private UIDropper _lastDropper;
    private Vector3 rootPos;
    #endregion 变量
    #region 点坐标变换:参照条件去建立:1.start 2.


    protected override void Awake()
    {
        base.Awake();
        value = new object[8];
    }

    protected override void Start()
    {
        base.Start();
        if (uiMod == null)
        {
            uiMod = gameObject.GetComponentInParent<UIMod>();
        }
        value = new object[8];
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!canDrag)
            return;
        _startScreenPos = eventData.position;
        _startPos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
        if(dragObj != null)
        _dragObjStartPos = dragObj.position;
        else
        {
            // With no dragObj the start position is this object's own position, but OnDrag then
            // moves nothing.
            _dragObjStartPos = base.transform.position;  
        }
        if (isAutoHideDrag&& dragObj!=null)
        {
            dragObj.gameObject.SetActive(true);
        }

        // Screen position of this object at drag start, later turned back into world space as the
        // centre for the radius limit.
        rootPos = eventData.pressEventCamera.WorldToScreenPoint(base.transform.position);
        value[0] = 0;
        value[1] = 0;
        value[2] = rootPos;
        value[3] = _startPos;
        value[4] = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
        value[5] = eventData.position;
        value[6] = _startScreenPos;
        if (uiMod != null)
            uiMod.OnEvent((int)UIDaN.eCMD.Drag, controlID, value);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!canDrag)
            return;
        Vector3 newPos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
        // Flattened to z 0 before the limits; the final z comes from the target's start position.
        newPos.z = 0;
        value[0] = 1;

        Vector2 curPosOffset = newPos;
        // Follow with a limit clamps the pointer's world position to within moveLimit of this
        // object, and offset with a limit clamps the displacement from the start. Offset without a
        // limit uses the raw displacement, and follow without one keeps the pointer position.
        if (moveLimit != Vector2.zero && navigation == Navigation.follow)
            curPosOffset = new Vector2(Mathf.Clamp(newPos.x, base.transform.position.x - moveLimit.x, base.transform.position.x + moveLimit.x)
                , Mathf.Clamp(newPos.y, base.transform.position.y - moveLimit.y, base.transform.position.y + moveLimit.y));
        else if (moveLimit != Vector2.zero && navigation == Navigation.offset)
            curPosOffset = new Vector2(Mathf.Clamp(newPos.x - _startPos.x, -moveLimit.x, moveLimit.x)
                , Mathf.Clamp(newPos.y - _startPos.y, -moveLimit.y, moveLimit.y));
        else if (navigation == Navigation.offset)
            curPosOffset = new Vector2(newPos.x - _startPos.x, newPos.y - _startPos.y);
        
        switch (navigation)
        {
            case Navigation.follow:
                newPos = new Vector3(curPosOffset.x + offset.x, curPosOffset.y + offset.y, _dragObjStartPos.z);

                break;
            case Navigation.offset:
                // normalization takes absolute values, so the target only moves toward positive x
                // and y from its start.
                if (normalization == false)
                    newPos = new Vector3(_dragObjStartPos.x + scale * curPosOffset.x, _dragObjStartPos.y + scale * curPosOffset.y, _dragObjStartPos.z);
                else
                    newPos = new Vector3(_dragObjStartPos.x + scale * Mathf.Abs( curPosOffset.x), _dragObjStartPos.y + scale * Mathf.Abs(curPosOffset.y), _dragObjStartPos.z);

                break;
            default:
                break;
        }

        //偏移量
        Vector3 vec = Vector3.zero;
        if (radius > 0)
        {
            Vector3 origin = eventData.pressEventCamera.ScreenToWorldPoint(rootPos);
            origin = new Vector3(origin.x, origin.y, newPos.z);
            vec = newPos - origin;

            if (vec.magnitude > radius)
            {
                // Keeps the target on the circle's edge: radius 2 and vec (3, 4, 0), of length 5,
                // give (1.2, 1.6, 0).
                vec = vec.normalized * radius;
                newPos = origin + vec;
            }

            if (dragObj != null)
                dragObj.position = newPos;
        }
        else
        {
            if (dragObj != null)
                dragObj.position = newPos;
        }
        if (dragEventOn)
        {
            value[1] = 0;
            value[2] = rootPos;
            value[3] = _startPos;
            value[4] = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
            value[5] = eventData.position;
            value[6] = _startScreenPos;
            value[7] = vec.magnitude;
            if (uiMod != null)
                uiMod.OnEvent((int)UIDaN.eCMD.Drag, controlID, value);
        }
        if (checkDropper)
        {
            GameObject go = eventData.pointerCurrentRaycast.gameObject;
            //消息检测处理
            if (_lastDropper != null && go != _lastGo)
            {
                if (uiMod != null)
                {
                    value[1] = _lastDropper.controlID;
                    uiMod.OnEvent((int)UIDaN.eCMD.DropOver, controlID, value);
                }
                _lastDropper = null;
                _lastGo = null;
            }

            // Only objects with dropperTag and a UIDropper count as entered; the go != _lastGo
            // check stops repeated DropIn while the pointer stays on one.
            if (go != null && go != _lastGo && go.tag == dropperTag)
            {
                UIDropper dropper = eventData.pointerCurrentRaycast.gameObject.GetComponent<UIDropper>();
                if (dropper != null)
                {
                    _lastGo = go;
                    _lastDropper = dropper;

                    if (uiMod != null)
                    {
                        value[1] = _lastDropper.controlID;
                        uiMod.OnEvent((int)UIDaN.eCMD.DropIn, controlID, value);
                    }
                }
            }
        }

        // An extra Drag event whose slot 0 is still 1 and whose slot 1 holds whatever was last
        // set.
        if (moveLimit != Vector2.zero && IsOutRect(curPosOffset, moveLimit))
        {
            value[2] = rootPos;
            value[3] = _startPos;
            value[4] = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
            value[5] = eventData.position;
            value[6] = _startScreenPos;
            if (uiMod != null)
                uiMod.OnEvent((int)UIDaN.eCMD.Drag, controlID, value);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!canDrag)
            return;
        if (isAutoHideDrag && dragObj != null)
        {
            dragObj.gameObject.SetActive(false);
        }
        value[0] = -1;
        value[1] = 0;
        value[2] = rootPos;
        value[3] = _startPos;
        value[4] = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
        value[5] = eventData.position;
        if (eventData.pointerCurrentRaycast.gameObject != null)
        {
            UIDropper dropper = eventData.pointerCurrentRaycast.gameObject.GetComponent<UIDropper>();
            if (dropper != null)
            {
                value[1] = dropper.controlID;
                // The dropper sends its DropEffect before the final Drag event below.
                dropper.OnDrop(this);
            }
        }
        if (uiMod != null)
        {

            uiMod.OnEvent((int)UIDaN.eCMD.Drag, controlID, value);
        }
        // Hover state is cleared so the next drag starts with no dropper.
        _lastDropper = null;
        _lastGo = null;
    }

    private bool IsOutRect(Vector2 point, Vector3 RectPoint)
    {
        // True only when both axes reach the limit; reaching one edge alone does not count.
        if (Mathf.Abs(point.x) >= Mathf.Abs(RectPoint.x) && Mathf.Abs(point.y) >= Mathf.Abs(RectPoint.y))
        {
            return true;
        }
        else
            return false;
    }
    #endregion 点坐标变换:参照条件去建立:1.start 2.
}
