/*
 * Spins the Trs transform about its own Y axis while the pointer is dragged sideways over this
 * object, each drag event turning it by the horizontal movement since the previous event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIScrollObj : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public Transform Trs;

    float axisX;
    Vector3 startRotate;

    Vector3 prePos;
    Vector3 nowPos;

    public void OnDrag(PointerEventData d)
    {
        if (Trs == null)
        {
            return;
        }

        nowPos = d.position;
        if (Mathf.Abs(nowPos.x - prePos.x) > 0)
        {
            // Negated, so a rightward drag gives a negative turn.
            axisX = -(nowPos.x - prePos.x) * Time.deltaTime * 30;
        }
        else
            axisX = 0;
        Trs.Rotate(new Vector3(0, axisX, 0), Space.Self);

        prePos = d.position;
    }

    public void OnBeginDrag(PointerEventData d)
    {
        prePos = d.position;
    }

    public void OnEndDrag(PointerEventData d)
    {
    }
}
