/*
 * Receives drag and click pointer events on a UI object and logs them. OnDrag moves
 * dragBeginPosition to each new position, so its difference is the movement since the previous
 * drag event. OnEndDrag logs swipeDistance and resets it to zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragDetect : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler, IPointerClickHandler
 {
     private Vector2 dragBeginPosition;
     private float swipeDistance;
     public void OnBeginDrag(PointerEventData eventData)
     {
         dragBeginPosition = eventData.position;
     }

     public void OnDrag(PointerEventData eventData)
     {
         var nowPosition = eventData.position;
         var disV2 = nowPosition - dragBeginPosition;
         dragBeginPosition = nowPosition;
         
         Debugger.Log("DragDetect OnDrag:" + eventData.position.ToString());
     }

     public void OnEndDrag(PointerEventData eventData)
     {
         Debugger.Log("Vertical Swipe Distance: " + swipeDistance.ToString());
         swipeDistance = 0;
     }

     public void OnPointerClick(PointerEventData eventData)
     {
         Debugger.Log("DragDetect OnDrag:" + eventData.position.ToString());
     }
 }
