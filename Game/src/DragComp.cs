/*
 * Turns pointer input on a UI element into numbered UIMod events for click, press and drag, where
 * a drag moves a target object in the world. During a drag, a ray from the chosen camera finds the
 * point under the pointer, and the dragged object follows that point with an offset. The point is
 * also tested against the registered bounds, and an event fires only when the bounds key under it
 * changes. Keys marked invalid are skipped until they are cleared.
 */
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;

[DisallowMultipleComponent]
public class DragComp : UIBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler,
    IPointerUpHandler
{
    public class DragInfo
    {
        public Bounds bounds;
        public int key;
        public bool valid;
    }

    public UIMod uiMod;
    public int controlID;
    public bool canDrag;
    [HideInInspector] public bool isDragValid = false;
    [HideInInspector] public Vector3 checkPointOfst;
    /// <summary>
    /// One three-slot array is reused for every drag event: phase (0 begin, 1 move, 2 end), screen
    /// position, and a bounds key. A receiver that keeps the array sees later values overwrite it.
    /// </summary>
    private object[] _value;
    private Camera _validCamera;
    private Collider _collider;
    private Transform _dragObj;
    private Vector3 _posOfst;
    public Camera valideCamera
    {
        set { _validCamera = value; }
    }

    private System.Collections.Generic.List<DragInfo> _boundsList;
    private System.Collections.Generic.Dictionary<int, bool> _invalidDic;

    protected override void Awake()
    {
        base.Awake();
        _boundsList = new System.Collections.Generic.List<DragInfo>();
        _invalidDic = new System.Collections.Generic.Dictionary<int, bool>();
        // Defaults to the UI camera; InitObj replaces it only with a non-null camera.
        _validCamera = UIRoot.instance.GetUICamera();
        _value = new object[3];
    }

    protected override void Start()
    {
        base.Start();
    }

    public void InitObj(Transform dragObj, Vector3 posOfst, Camera validCamera, GameObject colliderGo)
    {
        var coll = colliderGo.GetComponent<Collider>();
        _dragObj = dragObj;
        _posOfst = posOfst;
        if (validCamera)
            _validCamera = validCamera;
        if (coll)
            _collider = coll;
    }

    public void AddBounds(Bounds bounds, int key)
    {
        _boundsList.Add(new DragInfo() {bounds = bounds, key = key});
    }

    public void RemoveBounds(Bounds bounds)
    {
        for (int i = 0; i < _boundsList.Count; i++)
        {
            // Only the first entry with equal bounds is removed; any duplicates stay.
            if (_boundsList[i].bounds == bounds)
            {
                _boundsList.RemoveAt(i);
                break;
            }
        }
    }

    public void AddInvalid(int value)
    {
        _invalidDic[value] = true;
    }

    public void ClearInvalid()
    {
        _invalidDic.Clear();
    }

    public void ResetBounds()
    {
        _boundsList.Clear();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (uiMod == null)
            return;
        uiMod.OnEvent(91, controlID, 0);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (uiMod == null)
            return;
        uiMod.OnEvent(93, controlID, 0);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (uiMod == null)
            return;
        uiMod.OnEvent(93, controlID, 1);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (uiMod == null || !canDrag)
            return;
        // Multi-touch gestures never start a drag, so isDragValid stays false and OnDrag ignores
        // them.
        if (Input.touchCount > 1)
        {
            return;
        }

        isDragValid = true;
        if (_collider)
            _collider.gameObject.SetActive(true);
        // The collider is moved to the dragged object's depth while keeping its own x and y.
        if (_dragObj && _collider)
            _collider.transform.position = new Vector3(_collider.transform.position.x, _collider.transform.position.y,
                _dragObj.position.z);
        _value[0] = 0;
        _value[1] = eventData.position;
        _value[2] = null;
        uiMod.OnEvent(92, controlID, _value);
    }


    public void OnDrag(PointerEventData eventData)
    {
        if (uiMod == null || !canDrag || !isDragValid)
            return;
        _value[0] = 1;
        _value[1] = eventData.position;

        Vector3 worldPos = Vector3.zero;
        //获取相机射线
        Ray ray = _validCamera.ScreenPointToRay(eventData.position);
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo))
        {
            //如果射线碰撞到标签为charBox的物体，获取碰撞点坐标
            if (hitInfo.collider.gameObject.tag == "charBox")
            {
                worldPos = hitInfo.point;
            }
        }

        // Depth is dropped here, and a miss or a hit on an object not tagged charBox leaves the
        // point at the origin.
        worldPos.z = 0f;

        if (_dragObj)
        {
            Vector3 target = worldPos + _posOfst;
            // The object follows only in x and y and keeps its own depth.
            _dragObj.position = new Vector3(target.x, target.y, _dragObj.position.z);
        }

        int key = CheckBounds(worldPos + checkPointOfst);

        // Example: moving from key 3 to no bounds sends 95 with 3, the key that was left; moving
        // from 3 straight to 5 sends only 94 with 5.
        if (key != _lastPos)
        {
            if (key == -999)
            {
                _value[2] = _lastPos;
                uiMod.OnEvent(95, controlID, _value);
            }
            else
            {
                _value[2] = key;
                uiMod.OnEvent(94, controlID, _value);
            }

            _lastPos = key;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (uiMod == null || !canDrag)
            return;
        isDragValid = false;
        if (_collider)
            _collider.gameObject.SetActive(false);
        _value[0] = 2;
        _value[1] = eventData.position;
        // The end event carries the last key entered, and the sentinel is then restored so the
        // next drag starts with no key.
        _value[2] = _lastPos;
        _lastPos = -999;
        uiMod.OnEvent(92, controlID, _value);
    }

    private int CheckBounds(Vector3 worldPos)
    {
        // The point is tested at depth 0, so a bounds must span z 0 to match. The first entry in
        // insertion order that is not invalid wins, and -999 means no match.
        worldPos.z = 0;
        for (int i = 0; i < _boundsList.Count; ++i)
        {
            DragInfo info = _boundsList[i];
            if (_invalidDic.ContainsKey(info.key))
            {
                continue;
            }

            if (info.bounds.Contains(worldPos))
            {
                return info.key;
            }
        }

        return -999;
    }

    private int _lastPos = -999;
}
