/*
 * Lets a nested ScrollRect share one drag with an outer ScrollRect. OnBeginDrag forwards to the
 * outer scroll and saves the inner scroll's axis flags. On the first moved OnDrag, the drag stays
 * with the inner scroll or both inner axes are switched off and later OnDrag calls go to the outer
 * scroll. OnEndDrag forwards and restores the saved flags, so these calls must arrive in begin,
 * drag, end order.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ReportEventToUpLevelScroll : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public ScrollRect upLevelScrollRect;
    private ScrollRect mScrollRect;
    Vector2 _originalPosition;
    Vector2 pos;
    bool isReset = false;
    bool draging = false;
    bool recordHorzontal = false;
    bool recordVertical = false;

    void Awake()
    {
        mScrollRect = GetComponent<ScrollRect>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (upLevelScrollRect != null)
        {
            upLevelScrollRect.OnBeginDrag(eventData);
        }
        
        recordHorzontal = mScrollRect.horizontal;
        recordVertical = mScrollRect.vertical;

        pos.x = eventData.position.x;
        pos.y = eventData.position.y;

        isReset = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        float dx = Mathf.Abs(eventData.position.x - pos.x);
        float dy = Mathf.Abs(eventData.position.y - pos.y);

        // The direction is decided once per drag, on the first event that moved at all. A diagonal
        // move with dx equal to dy, or a move along an axis the inner scroll lacks, hands the drag
        // to the outer scroll.
        if (!isReset)
        {
            if (dx > 0 || dy > 0)
            {
                isReset = true;
                if (dx > dy && mScrollRect.horizontal)
                {
                    draging = true;
                }
                else if (dy > dx && mScrollRect.vertical)
                {
                    draging = true;
                }
                else
                {
                    draging = false;
                    mScrollRect.horizontal = false;
                    mScrollRect.vertical = false;
                }
            }
        }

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
}
