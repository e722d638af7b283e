/*
 * Lets a ScrollRect nested inside another ScrollRect pass drags along to the outer one. The first
 * movement of a drag decides the owner. When the movement runs along an axis this ScrollRect can
 * scroll, it keeps the drag. Otherwise it turns both of its axes off and forwards every later drag
 * event to upLevelScrollRect. The outer rect is always told when a drag begins and ends, and the
 * original axis flags are restored at the end.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WKReportEventToUpLevelScroll : MonoBehaviour, IBeginDragHandler
    , IEventSystemHandler, IDragHandler, IEndDragHandler
{
    public ScrollRect upLevelScrollRect;//快捷挪移用的ScrollRect

    private ScrollRect mScrollRect;

    private Vector2 _originalPosition;
    private Vector2 pos;

    bool isReset;
    bool draging;
    bool recordHorzontal;
    bool recordVertical;

    void Awake()
    {
        // Requires a ScrollRect on the same GameObject; its axis flags are switched off and
        // restored during drags.
        mScrollRect = GetComponent<ScrollRect>();
    }

    #region 实现ScrollRect事件
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (upLevelScrollRect != null)
        {
            upLevelScrollRect.OnBeginDrag(eventData);
        }
        // Saves the axis flags before OnDrag may switch them off, so OnEndDrag can restore them.
        recordHorzontal = mScrollRect.horizontal;
        recordVertical = mScrollRect.vertical;
        pos.x = eventData.position.x;
        pos.y = eventData.position.y;
        isReset = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        float offsetX = Mathf.Abs(eventData.position.x - pos.x);
        float offsetY = Mathf.Abs(eventData.position.y - pos.y);
        if (!isReset)
        {
            // The decision is made once per drag, at the first event whose position differs from
            // the start point.
            if (offsetX > 0 || offsetY > 0)
            {
                isReset = true;
                // Equal horizontal and vertical offsets, such as a diagonal of (5, 5), fall
                // through to the last branch and hand the drag to the outer rect.
                if (offsetX > offsetY && mScrollRect.horizontal)
                {
                    draging = true;
                }
                else if (offsetY > offsetX && mScrollRect.vertical)
                {
                    draging = true;
                }
                else
                {
                    draging = false;
                    // Switching off both axes keeps this ScrollRect's content still while the
                    // outer rect scrolls.
                    mScrollRect.horizontal = false;
                    mScrollRect.vertical = false;
                }
            }
        }

        // The outer rect receives drag events only when this rect has not kept the drag.
        if (!draging && upLevelScrollRect != null)
        {
            upLevelScrollRect.OnDrag(eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (upLevelScrollRect != null)
        {
            upLevelScrollRect.OnEndDrag(eventData);
        }

        mScrollRect.horizontal = recordHorzontal;
        mScrollRect.vertical = recordVertical;
    }
    #endregion
}
