/*
 * Lets a vertical drag pull a mask panel down and then springs it back. OnBeginDrag records the
 * pointer position and the mask's starting top offset. OnDrag adds each movement to swipeDistance
 * and lowers the mask's top edge by that total. When the edge lands between -900 and -800, OnDrag
 * shows a toast and resets; OnEndDrag also restores the start offset.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class DetectEvent : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler,IPointerEnterHandler
{
    private float _initOffsetMaxX;
    private float _initOffsetMaxY;
    private Vector2 dragBeginPosition;
    private float swipeDistance = 0;
    public GameObject mask;
    
    public void OnBeginDrag(PointerEventData eventData)
    {
        // This start point moves forward on every OnDrag call.
        dragBeginPosition = eventData.position;
        // The top offset at drag start is the value every reset restores.
        _initOffsetMaxY = mask.transform.GetComponent<RectTransform>().offsetMax.y;
    }

    public void OnDrag(PointerEventData eventData)
    {
        var dragEndPosition = eventData.position;
        var direction = dragEndPosition - dragBeginPosition;
        // Moving the start point forward makes direction a per-event delta, so swipeDistance is
        // the running total for this drag; for example, moves of -30 then -40 give -70.
        dragBeginPosition = dragEndPosition;
        swipeDistance += direction.y;

        Debugger.Log("DetectEvent onDrag swipeDistance:" + swipeDistance + "  offsetMaxY:" +
                     mask.transform.GetComponent<RectTransform>().offsetMax.y);
        // The mask moves only while the total is downward and its top edge is still above -812.
        if (swipeDistance < 0 && mask.transform.GetComponent<RectTransform>().offsetMax.y > -812)
        {
            mask.transform.GetComponent<RectTransform>().offsetMax = new Vector2(
                mask.transform.GetComponent<RectTransform>().offsetMax.x,
                _initOffsetMaxY + swipeDistance);
        }

        // With the -812 limit above, a total of -850 from a start offset of 0 puts the edge at
        // -850 and triggers this reset.
        if (mask.transform.GetComponent<RectTransform>().offsetMax.y > -900 &&
            mask.transform.GetComponent<RectTransform>().offsetMax.y < -800)
        {
           
            UIHallUtils.ShowToast("敬请期待");
            mask.transform.GetComponent<RectTransform>().offsetMax = new Vector2(
                mask.transform.GetComponent<RectTransform>().offsetMax.x,
                _initOffsetMaxY);
            
            swipeDistance = 0;
        }
    }

    public void OnEndDrag(PointerEventData eventData)

    {
        mask.transform.GetComponent<RectTransform>().offsetMax = new Vector2(
            mask.transform.GetComponent<RectTransform>().offsetMax.x,
            _initOffsetMaxY);
        swipeDistance = 0;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        
    }
}
