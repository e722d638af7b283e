/*
 * Detects quick horizontal swipes and reports them through left and right callbacks.
 * BaseSwipeInput holds the thresholds, callbacks and pause flag, and TryHandleSwipe judges a
 * finished gesture. The mouse and touch subclasses record the start on press and judge on release.
 * SwipeInput always wraps a touch detector and forwards every call to it.
 */
using System;
using UnityEngine;

public abstract class BaseSwipeInput : ISwipeInput
{
    protected Vector2 _StartPos;
    protected float _StartTime;
    
    protected float _SwipeThreshold = 100f;    // 滑动距离阈值
    protected float _MaxSwipeTime = 0.5f;      // 最长滑动时间 s
    protected float _MaxSwipeAngle = 45f;      // 水平方向 角度偏移
    
    protected Action _OnSwipeLeft;
    protected Action _OnSwipeRight;
    
    protected bool _IsSwiping;
    
    protected bool _IsPause;

    public abstract void OnUpdateSwipe();

    /// <summary>
    /// Returns this so setup calls can be chained.
    /// </summary>
    public ISwipeInput SetThreshold(float distance , float maxDuration, float maxAngle)
    {
        _SwipeThreshold = distance;
        _MaxSwipeTime = maxDuration;
        _MaxSwipeAngle = maxAngle;
        
        return this;
    }

    public ISwipeInput SetCallbacks(Action left , Action right)
    {
        _OnSwipeLeft = left;
        _OnSwipeRight = right;
       
        return this;
    }

    public void Pause()
    {
        _IsPause = true;
    }

    public void Resume()
    {
        _IsPause = false;
    }
    
    public virtual void Update()
    {
        // While paused, no input is read, so presses and releases in that time are missed.
        if(_IsPause) return;
        
        OnUpdateSwipe();
    }

    /// <summary>
    /// A swipe counts only within _MaxSwipeTime, with at least _SwipeThreshold horizontal travel
    /// and within _MaxSwipeAngle of horizontal. With the defaults, 150 px right and 40 px up in 0.3
    /// s is about 15° and fires right; 150 px right and 200 px up is too steep.
    /// </summary>
    protected void TryHandleSwipe(Vector2 endPos)
    {
        var timeDelta = Time.time - _StartTime;
        var swipeVector = endPos - _StartPos;
        var angle = Vector2.Angle(swipeVector, Vector2.right);

        if(timeDelta > _MaxSwipeTime || Mathf.Abs(swipeVector.x) < _SwipeThreshold) return;
        
        if (swipeVector.x > 0)
        {
            if(angle > _MaxSwipeAngle) return;
            _OnSwipeRight?.Invoke();
        }

        if (swipeVector.x < 0)
        {
            // Vector2.Angle is measured from the right, so a leftward swipe needs an angle of at
            // least 180 minus the limit, 135 by default.
            if (angle < 180 - _MaxSwipeAngle) return;
            _OnSwipeLeft?.Invoke();
        }
    }
}

public class MouseSwipeInput : BaseSwipeInput
{
    public override void OnUpdateSwipe()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _IsSwiping = true;
            _StartPos = Input.mousePosition;
            _StartTime = Time.time;
        }
        else if(Input.GetMouseButtonUp(0) && _IsSwiping)
        {
            var endPos = (Vector2)Input.mousePosition;
            TryHandleSwipe(endPos);
            _IsSwiping = false;
        }
    }
}

public class TouchSwipeInput : BaseSwipeInput
{
    public override void OnUpdateSwipe()
    {
        if(Input.touchCount == 0) return;
        
        // Only the first touch is tracked, and only its Began and Ended phases are handled.
        var touch = Input.GetTouch(0);

        switch (touch.phase)
        {
            case TouchPhase.Began:
                _IsSwiping = true;
                _StartPos = touch.position;
                _StartTime = Time.time;
                break;
            case TouchPhase.Ended:
                if (_IsSwiping)
                {
                    var endPos = touch.position;
                    TryHandleSwipe(endPos);
                    _IsSwiping = false;
                }
                break;
        }
    }
}

public class SwipeInput : ISwipeInput
{
    private ISwipeInput _SwipeInput;

    public SwipeInput()
    {
        _SwipeInput = new TouchSwipeInput();
    }
    
    public void Update()
    {
        _SwipeInput.Update();
    }

    public ISwipeInput SetThreshold(float miDistance, float maxDuration, float maxAngle)
    {
        _SwipeInput.SetThreshold(miDistance,maxDuration,maxAngle);
        return this;
    }

    public ISwipeInput SetCallbacks(Action onSwipeLeft, Action onSwipeRight)
    {
        _SwipeInput.SetCallbacks(onSwipeLeft, onSwipeRight);
        return this;
    }

    public void Pause()
    {
        _SwipeInput.Pause();
    }

    public void Resume()
    {
        _SwipeInput.Resume();
    }
}
