/*
 * Drives page jumps for the banner scroller. Drag events pass through to scrollRect when one is
 * set, arrow presses jump one page from the scroller's current start index, and AutoJump advances
 * its own counter. Indices wrap at both ends, and only arrow jumps raise Delegate_Jump when the
 * tween ends.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using EnhancedUI;
using UnityEngine.EventSystems;

public class DlgWkLuxuryRoom_MidFlickSnap : MonoBehaviour,IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public ScrollRect scrollRect { get; set; }
    public EnhancedScroller scroller;

    public EnhancedScroller.TweenType snapTweenType;

    public float snapTweenTime;

    public int MaxDataElements { get; set; }
    private bool _isDragging;

    private Vector2 _dragStartPosition = Vector2.zero;

    public int _currentIndex = 0;

    /// <summary>
    /// Starts as an empty delegate, so it can be invoked while nothing subscribes.
    /// </summary>
    public DlgWkLuxuryRoom_MidFlickSnap.JumpDelegate Delegate_Jump = delegate(){ };
    
    void OnDisable()
    {
        _currentIndex = 0;
    }
    public void OnBeginDrag(PointerEventData data)
    {
        if (scrollRect != null) scrollRect.OnBeginDrag(data);
    }

    public void OnDrag(PointerEventData data)
    {
        if (scrollRect != null) scrollRect.OnDrag(data);
    }

    public void OnEndDrag(PointerEventData data)
    {
        if (scrollRect != null) scrollRect.OnEndDrag(data);
    }

    public void JumpByArrow(int arrowType)
    {
        // Resyncs the counter with the scroller, since dragging may have moved it.
        _currentIndex = scroller.StartDataIndex;
        JumpToIndex (arrowType == 0 ? _currentIndex - 1 : _currentIndex+1);
    }

    private void JumpToIndex(int jumpToIndex,bool isDrag = true)
    {
        // With one page or none, nothing moves.
        if (MaxDataElements <= 1)
        {
            return;
        }

        // Out-of-range targets wrap and the counter follows: with MaxDataElements 3, index 3
        // becomes 0 and -1 becomes 2.
        if (jumpToIndex >= MaxDataElements)
        {
            jumpToIndex = 0;
            _currentIndex = 0;
        }

        if (jumpToIndex < 0)
        {
            jumpToIndex = MaxDataElements - 1;
            _currentIndex = MaxDataElements - 1;
        }

        if (jumpToIndex != -1)
        {
            scroller.JumpToDataIndex(Mathf.Clamp(jumpToIndex, 0, MaxDataElements - 1), 0f, 0f, true, snapTweenType, snapTweenTime,
                () =>
                {
                if(isDrag)
                    Delegate_Jump();
                },EnhancedScroller.LoopJumpDirectionEnum.Closest);
        }
    }

    /// <summary>
    /// Passes isDrag false, so automatic jumps never raise Delegate_Jump.
    /// </summary>
    public void AutoJump()
    {
        if (MaxDataElements <= 1) { return; }
        _currentIndex++;
        JumpToIndex (_currentIndex,false);
    }


    public delegate void JumpDelegate();
}
