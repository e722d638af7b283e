/*
 * Turns horizontal drags on an EnhancedScroller into one-page snaps and hands vertical or
 * held-still drags to a UIDragger. OnBeginDrag records the start position and current data index
 * and starts the hold timer that Update advances. OnDrag decides whether to hand off and disables
 * the ScrollRect when it does. OnEndDrag either snaps one page in the drag direction or restores
 * the ScrollRect and snaps back. AutoJump advances one page for timed paging, and indexes wrap at
 * both ends.
 */
using EnhancedUI.EnhancedScroller;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FloatActivityFlickSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public delegate void JumpDelegate();

    // 滑动后调用的Delegate
    public JumpDelegate Delegate_Jump = ()=>{};

    // EnhancedScroller reference
    public EnhancedScroller scroller;

    //tweenTypes enum specifying easing function to use in tweens
    public EnhancedScroller.TweenType snapTweenType;

    public UIDragger _Dragger;

    // time in seconds to complete snap
    public float snapTweenTime;

    /// <summary>
    /// Property to know if we are dragging
    /// </summary>
    private bool _isDragging;
    /// <summary>
    /// Used in calculating change in x position during drag
    /// </summary>
    private Vector2 _dragStartPosition = Vector2.zero;

    public int MaxDataElements { get; set; }

    public int _currentIndex;

    private void OnDisable()
    {
        _currentIndex = 0;
    }

    // start drag
    public void OnBeginDrag(PointerEventData data)
    {
        // 如果滚动中则不处理
        if (scroller.IsTweening)
            return;

        isChildScroll = false;
            
        incrementThisFrame = 0;

        // 正在drag
        _isDragging = true;

        // 记录拖动开始时的位置
        _dragStartPosition = data.position;

        // 当前跳转到的索引
        _currentIndex = scroller.StartDataIndex;

        // Accumulates time since the drag began, so OnDrag can detect a press held still for over
        // half a second.
        isUpdateTime = true;
        
    }

    private float incrementThisFrame;

    private bool isUpdateTime;

    private bool isChildScroll;

    private void Update()
    {
        if (isUpdateTime)
        {
            incrementThisFrame += Time.deltaTime;
        }
    }

    // 拖动中
    public void OnDrag(PointerEventData data)
    {
        var dis = data.position - _dragStartPosition;

        var x = Mathf.Abs(dis.x);
        var y = Mathf.Abs(dis.y);
        // 进行上下滑动
        if (y > x && !isChildScroll)
        {
            // Mostly vertical movement hands the drag to _Dragger and stops the ScrollRect from
            // following; once isChildScroll is set, neither check runs again this drag.
            _isDragging = false;

            isChildScroll = true;

            scroller.gameObject.GetComponent<ScrollRect>().enabled = false;
        }
        // 进行停滞滑动
        else if(!isChildScroll && x < 3 && y < 3 && incrementThisFrame > 0.5)
        {
            // A drag that has moved under 3 units on each axis after more than 0.5 s counts as a
            // hold and is handed off the same way.
            isChildScroll = true;
            
            isUpdateTime = false;

            _isDragging = false;

            scroller.gameObject.GetComponent<ScrollRect>().enabled = false;
        }
        
        if (isChildScroll)
        {
            _Dragger.OnDrag(data);
        }
    }

    // 结束drag
    public void OnEndDrag(PointerEventData data)
    {
        // 当正在劫持拖拉事件，进行调转判断
        if (_isDragging)
        {
            // 本阶段锁定拖拽状态为false
            _isDragging = false;

            // 获取差值
            var difference = data.position - _dragStartPosition;

            // 默认值
            var jumpToIndex = -1;

            // 根据拖动方向进行索引位置加减，并进行跳转
            if (difference.x < 0)
            {
                // Dragging left goes to the next index and dragging right to the previous one.
                jumpToIndex = _currentIndex + 1;
            }
            else if (difference.x > 0)
            {
                jumpToIndex = _currentIndex - 1;
            }

            // 跳转
            JumpToIndex(jumpToIndex);
        }
        else
        {
            // After a handoff, the ScrollRect is turned back on, _Dragger gets the drag end, and
            // the scroller snaps back to the page held at drag start without firing Delegate_Jump.
            scroller.gameObject.GetComponent<ScrollRect>().enabled = true;
            _Dragger.OnEndDrag(data);
            JumpToIndex(_currentIndex, false);
        }

        isUpdateTime = false;
        incrementThisFrame = 0;
    }

    /// <summary>
    /// Wraps out-of-range indexes: with 5 elements, 5 becomes 0 and -1 becomes 4. _currentIndex
    /// follows, so AutoJump keeps counting from the wrapped value. Delegate_Jump fires after the
    /// tween only when isDrag is true.
    /// </summary>
    private void JumpToIndex(int jumpToIndex,bool isDrag = true)
    {
        // 不大于1时跳过
        if (MaxDataElements <= 1)
        {
            return;
        }

        // 跳转索引值处理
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


        // 跳转
        if (jumpToIndex != -1)
        {
            scroller.JumpToDataIndex(Mathf.Clamp(jumpToIndex, 0, MaxDataElements - 1), 0, 0, true,
                snapTweenType, snapTweenTime,()=>{
                    if (isDrag)
                    {
                        Delegate_Jump();
                    }
                });
        }
    }


    public void AutoJump()
    {
        // 不大于1时跳过
        if (MaxDataElements <= 1)
        {
            return;
        }
        // Increments before jumping, so from index 4 of 5 the next call wraps to 0.
        _currentIndex++;

        JumpToIndex(_currentIndex,false);
    }
}
