/*
 * Turns a drag on an EnhancedScroller into a tweened jump of one cell, wrapping from the last cell
 * to the first and back. AutoJump moves forward one cell the same way without a drag.
 * Delegate_Jump is raised when a drag-triggered tween completes, not after automatic jumps.
 */
using EnhancedUI.EnhancedScroller;
using Game;
using UnityEngine;
using UnityEngine.EventSystems;

public class MidFlickSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public delegate void JumpDelegate();
    public JumpDelegate Delegate_Jump = delegate { };

    public EnhancedScroller scroller;
    public EnhancedScroller.TweenType snapTweenType;
    public float snapTweenTime;
    public int MaxDataElements { get; set; }

    private Vector2 _dragStartPosition = Vector2.zero;
    private bool _isDragging;
    public int _currentIndex =0;

    void OnDisable()
    {

        _currentIndex = 0;
    }

    public void OnBeginDrag(PointerEventData data)
    {
        // A drag begun during a tween is ignored entirely: _isDragging stays false, so OnEndDrag
        // then does nothing.
        if (scroller.IsTweening)
        {
            return;
        }

        _isDragging = true;
        _dragStartPosition = data.position;
        
        _currentIndex = scroller.StartDataIndex;
    }

    public void OnEndDrag(PointerEventData data)
    {
        if (_isDragging)
        {
            _isDragging = false;

            // 计算拖拽方向是向左还是先有
            Vector2 dragDelta = data.position - _dragStartPosition;

            // 默认跳跃索引
            int jumpToIndex = -1;
            // Only the sign of the horizontal movement counts: dragging left advances one cell,
            // dragging right goes back one.
            if (dragDelta.x < 0)
            {
                
                jumpToIndex = _currentIndex + 1;
                _currentIndex = jumpToIndex;
            }
            else if (dragDelta.x > 0)
            { 
                jumpToIndex = _currentIndex - 1;
                _currentIndex = jumpToIndex;
            }
            
            JumpToIndex(jumpToIndex);
        }
    }

    void JumpToIndex(int jumpToIndex,bool isDrag=true)
    {
        // With one cell or none there is nothing to move to.
        if (MaxDataElements <= 1)
        {
            return;
        }
        // Wraps around: with three cells, index 3 becomes 0 and index -1 becomes 2, and
        // _currentIndex is kept in step.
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
            // 平滑移动到目标位置
            scroller.JumpToDataIndex(
                Mathf.Clamp(jumpToIndex, 0, MaxDataElements - 1), // clamp a valid element index
                0f,
                0f,
                true,
                snapTweenType,
                snapTweenTime,
                () =>
                {
                    if (isDrag)
                    {
                        Delegate_Jump();
                    }

                }
            );
        }
    }

    public void AutoJump()
    {
        if (MaxDataElements <= 1)
        {
            return;
        } 
        _currentIndex++;
        JumpToIndex(_currentIndex,false);
    }
}
