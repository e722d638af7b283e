/*
 * Turns horizontal flicks on an EnhancedScroller into one-page tweened jumps that wrap around at
 * both ends. OnBeginDrag records where the drag started and which data index was showing.
 * OnEndDrag picks the next or previous page from the sign of the x movement. AutoJump and JumpTo
 * step through the same JumpToIndex, but only drag jumps report completion through Delegate_Jump.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.EventSystems;

public class UserMainFlickSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public delegate void JumpDelegate(int index);
    /// <summary>
    /// Starts as an empty lambda, so it can be invoked without a null check while handlers are
    /// added and removed with += and -=.
    /// </summary>
    public JumpDelegate Delegate_Jump = (index) =>
    {

    };
    public int MaxDataElements { get; set; }
    public EnhancedScroller scroller;

    public EnhancedScroller.TweenType snapTweenType;

    public float snapTweenTime;

    private bool _isDragging;

    private Vector2 _dragStartPosition = Vector2.zero;
    public int _currentIndex = 0;

    public int _currentJumpIndex = 0;
    void OnDisable()
    {
        _currentIndex = 0;
        _currentJumpIndex = 0;
    }
    public void OnBeginDrag(PointerEventData data)
    {
        // A drag that begins during a tween is ignored, because _isDragging stays false and
        // OnEndDrag then does nothing.
        if (!scroller.IsTweening)
        {
            _isDragging = true;
            _dragStartPosition = data.position;
            // The index is read back from the scroller on each drag, so jumps never need to write
            // it for the next drag.
            _currentIndex = scroller.StartDataIndex;
        }
    }

    public void OnEndDrag(PointerEventData data)
    {
        if (_isDragging)
        {
            this._isDragging = false;

            Vector2 diff = data.position - _dragStartPosition;

            int jumpToIndex = -1;

            // Moving left goes to the next page and moving right to the previous one; no x
            // movement means no jump.
            if (diff.x < 0)
            {
                jumpToIndex = _currentIndex + 1;
            }
            else if (diff.x > 0)
            {
                jumpToIndex = _currentIndex - 1;
            }

            if (diff.x != 0)
            {
                JumpToIndex(jumpToIndex, true);
            }


        }
    }
    public void JumpToIndex(int jumpToIndex, bool isDrag = true)
    {
        if (this.MaxDataElements <= 1)
        {
            return;
        }


        // Wrap-around example with 5 elements: index 5 becomes 0 and -1 becomes 4, and
        // _currentIndex follows.
        if (jumpToIndex >= this.MaxDataElements)
        {
            jumpToIndex = 0;
            _currentIndex = 0;
        }
        if (jumpToIndex < 0)
        {
            jumpToIndex = this.MaxDataElements - 1;
            _currentIndex = this.MaxDataElements - 1;
        }



        if (jumpToIndex != -1)
        {
            scroller.JumpToDataIndex(
                Mathf.Clamp(jumpToIndex, 0, this.MaxDataElements - 1), 0f, 0f, true, snapTweenType, snapTweenTime, () =>
                {
                    // Only drag jumps update _currentJumpIndex and fire Delegate_Jump, because
                    // AutoJump and JumpTo pass false.
                    if (isDrag)
                    {
                        _currentJumpIndex = jumpToIndex;
                        Delegate_Jump(jumpToIndex);
                    }
                });
        }
    }
    public void AutoJump()
    {
        if (this.MaxDataElements <= 1)
        {
            return;
        }

        // Relies on JumpToIndex to wrap the incremented index back to 0 past the last element.
        _currentIndex++;
        JumpToIndex(_currentIndex, false);
    }
    public void JumpTo(int index)
    {
        if (this.MaxDataElements <= 1)
        {
            return;
        }

        _currentIndex = index;
        JumpToIndex(_currentIndex, false);
    }
}
