/*
 * Classifies a drag as horizontal or vertical from its first movement and forwards the drag
 * callbacks to the matching dragger component. It reports begin, optional move and end to the
 * parent UIMod. Start looks up the handler methods by name through reflection once. The three
 * handlers then share _dragType, which is set at begin and cleared at end.
 */
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;



public class UIDragSensorByPos : UIBehaviour,
IBeginDragHandler,
IDragHandler,
IEndDragHandler
{
    #region 变量
    public int controlID;
    public UIMod uiMod;
    public bool enableOnDragEvent = false;
    public float dragThreshold = 1.0f;
    public bool isDragValid = false;
    public UIBehaviour vicDragger;
    public UIBehaviour horDragger;

    private int _dragType = 0;
    private System.Reflection.MethodInfo _vicOnBeginDrag;
    private System.Reflection.MethodInfo _vicOnDrag;
    private System.Reflection.MethodInfo _vicOnEndDrag;
    private System.Reflection.MethodInfo _horOnBeginDrag;
    private System.Reflection.MethodInfo _horOnDrag;
    private System.Reflection.MethodInfo _horOnEndDrag;
    #endregion 变量
    #region 与draggler通过反射进行交互.

    protected override void Start()
    {
        base.Start();
        if (uiMod == null)
        {
            uiMod = gameObject.GetComponentInParent<UIMod>();
            if (uiMod == null)
            {
                // Without a UIMod the object destroys itself, since every handler reports to it.
                Debugger.LogError("Can't Find UIMod:" + gameObject.name);
                Destroy(gameObject);
                return;
            }
        }

        if (vicDragger)
        {
            System.Type vicType = vicDragger.GetType();
            // Only public methods with these names are found; a null result means that phase is
            // not forwarded.
            _vicOnBeginDrag = vicType.GetMethod("OnBeginDrag");
            _vicOnDrag = vicType.GetMethod("OnDrag");
            _vicOnEndDrag = vicType.GetMethod("OnEndDrag");
        }

        if (horDragger)
        {
            System.Type horType = horDragger.GetType();
            _horOnBeginDrag = horType.GetMethod("OnBeginDrag");
            _horOnDrag = horType.GetMethod("OnDrag");
            _horOnEndDrag = horType.GetMethod("OnEndDrag");
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Multi-touch drags and too-small first steps are skipped, which leaves _dragType at 0 so
        // OnDrag and OnEndDrag forward nothing.
        if (Input.touchCount > 1)
            return;

        if (eventData.delta.magnitude < dragThreshold)
            return;

        // Horizontal only when x motion is strictly larger; a delta of (3, -5), or a tie, goes to
        // vertical (2).
        if (Mathf.Abs(eventData.delta.x) > Mathf.Abs(eventData.delta.y))
            _dragType = 1;
        else
            _dragType = 2;

        uiMod.OnEvent((int)UIDaN.eCMD.DragSensorBeginDrag, controlID, _dragType);

        if (_dragType == 1)
        {
            if (_horOnBeginDrag != null)
                _horOnBeginDrag.Invoke(horDragger, new object[] { eventData });
        }
        else if (_dragType == 2)
        {
            if (_vicOnBeginDrag != null)
                _vicOnBeginDrag.Invoke(vicDragger, new object[] { eventData });
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Sent even when the begin was skipped.
        if (enableOnDragEvent)
            uiMod.OnEvent((int)UIDaN.eCMD.DragSensorOnDrag, controlID, eventData.position);

        if (_dragType == 1)
        {
            if (_horOnDrag != null)
                _horOnDrag.Invoke(horDragger, new object[] { eventData });
        }
        else if (_dragType == 2)
        {
            if (_vicOnDrag != null)
                _vicOnDrag.Invoke(vicDragger, new object[] { eventData });
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The end event is sent whether or not a begin was accepted.
        uiMod.OnEvent((int)UIDaN.eCMD.DragSensorEndDrag, controlID,null);
        if (_dragType == 1)
        {
            if (_horOnEndDrag != null)
                _horOnEndDrag.Invoke(horDragger, new object[] { eventData });
        }
        else if (_dragType == 2)
        {
            if (_vicOnEndDrag != null)
                _vicOnEndDrag.Invoke(vicDragger, new object[] { eventData });
        }

        // Reset so the next gesture has to be classified again.
        _dragType = 0;
    }
    #endregion 与draggler通过反射进行交互.

}
