/*
 * Snaps a horizontal scroll view to evenly spaced pages. SetPageCount fills posList with one
 * normalized position per page and must run before any drag ends, because OnEndDrag reads
 * posList[0]. OnEndDrag picks the page nearest the released position, at most one page from the
 * last one, and Update eases the view there; PageTo jumps at once. OnPageChanged fires only when
 * the page index changes, OnPageChangeFinished when the easing ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class KaiHeiPageView : MonoBehaviour, IBeginDragHandler,
    IEndDragHandler
{ 
    ScrollRect rect;



    float targethorizontal = 0;

    bool isDrag = false;

    /// <summary>
    /// 当前页码
    /// </summary>
    public Action<int> OnPageChanged;
    /// <summary>
    /// 当前页码完成表现
    /// </summary>
    public Action<int> OnPageChangeFinished;

    public float sensitivity=0;
    private float startTime;//拖拽开始时间
    private float startDragHorizontal;//拖拽开始时相对位置
    public float smooting = 1f;//平滑过渡
    private bool _isPageToState;//当前是否点击调转
    private float _lastTargetHorizontal;
    private int _lastIndex=-1;
    void Awake()
    {
        rect = transform.GetComponent<UIScrollView>();
    }

    public void SetPageCount(int pageNum)
    {
        for (int i = 0; i < pageNum; i++)
        {
            // Pages are spread over 0 to 1: three pages give 0, 0.5 and 1, and a single page gives
            // 0.
            float horizontal = pageNum > 1 ? ((float)i / (pageNum - 1)) : 0f;
            posList.Add(horizontal);
        }
        
    }

    private int currentPageIndex = -1;
    private bool stopMove = true;

    void Update()
    {
        if (!isDrag && !stopMove)
        {
            startTime += Time.deltaTime;
            // t grows with time since release, so each frame's lerp closes a larger share of the
            // gap and lands on the target once t reaches 1; with smooting 1 that takes about a
            // second.
            var t = startTime * smooting;
            rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, targethorizontal, t);
            if (t >= 1)
            {
                stopMove = true;
                OnPageChangeFinished?.Invoke(currentPageIndex);
            }
            
        } 
        
    }

    /// <summary>
    /// 跳转到某个页面
    /// </summary>
    public void PageTo(int index)
    {
        if (index >= 0 && index < posList.Count)
        {
            targethorizontal = posList[index];
            

            _isPageToState = true;
            // Recording the page lets the next drag's one-page limit count from it.
            _lastIndex = index;

            rect.horizontalNormalizedPosition = targethorizontal;
            SetPageIndex(index);
        }
        else
        {
            Debugger.LogWarning("页码不存在");
        }
    }
    

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDrag = true;
        startDragHorizontal = rect.horizontalNormalizedPosition;
    }

    private List<float> posList = new List<float>();
    public void OnEndDrag(PointerEventData eventData)
    {
        Debugger.Log("kai hei page on end drag");

        var moveValue = rect.horizontalNormalizedPosition;
        // Sensitivity extends the drag: start 0.25, release 0.4 and sensitivity 1 give 0.55, which
        // is then clamped to 0..1 and matched to the nearest page.
        moveValue += (moveValue - startDragHorizontal) * sensitivity;
        moveValue = moveValue < 1 ? moveValue : 1;
        moveValue = moveValue > 0 ? moveValue : 0;
        int index = 0;
        var min = Mathf.Abs(posList[index] - moveValue);
        Debugger.Log("kai hei page1:" + min);
        for (int i = 1; i < posList.Count; i++)
        {
            var minValue = Mathf.Abs(posList[i] - moveValue);
            if (minValue <min)
            {
                index = i;
                min = minValue;
            }
        }
        Debugger.Log("kai hei page2:" + (index-_lastIndex));
        // Caps the move at one page per drag; while _lastIndex is still -1, any index above 0 is
        // pulled back to 0.
        if (index-_lastIndex>1)
        {
            index = _lastIndex + 1;
        }
        if (_lastIndex - index > 1)
        {
            index = _lastIndex - 1;
        }
        _lastIndex = index;
        Debugger.Log(this + "page index=========== currentPage:" + currentPageIndex + " index:" + index);
        SetPageIndex(index);
        targethorizontal = posList[index];  
        isDrag = false;
        startTime = 0;
        stopMove = false;
    }

    private void SetPageIndex(int index)
    {
        if (currentPageIndex != index)
        {
            currentPageIndex = index;
            OnPageChanged?.Invoke(index);
        }
        
    }
}
