/*
 * Snaps a horizontal UIScrollView on the same object to evenly spaced pages. SetPageCount fills
 * the normalized position of each page, and it must run before any drag ends, because OnEndDrag
 * reads posList[0]. PageTo jumps straight to a page. A drag end picks the nearest page, optionally
 * extrapolated by sensitivity, limits the move to one page from the last one and raises
 * OnPageChanged. Update then lerps toward that page until the blend factor reaches 1 and raises
 * OnPageChangeFinished.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShopPageView : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// 控制的滚动视图
    /// </summary>
    private ScrollRect rect;

    /// <summary>
    /// 目标横向轴值
    /// </summary>
    private float targethorizontal;

    /// <summary>
    /// 每一页对应的value值
    /// </summary>
    private List<float> posList = new List<float>();

    /// <summary>
    /// 是否在拖拽
    /// </summary>
    private bool isDrag = false;

    /// <summary>
    /// 当前页改变事件
    /// </summary>
    public Action<int> OnPageChanged;

    /// <summary>
    /// 当前页改变已经结束
    /// </summary>
    public Action<int> OnPageChangeFinished;

    /// <summary>
    /// 当前页码
    /// </summary>
    private int currentPageIndex = -1;

    /// <summary>
    /// 是否移动
    /// </summary>
    private bool stopMove = true;

    /// <summary>
    /// 拖动灵敏度
    /// </summary>
    public float sensitivity = 0.0f;

    /// <summary>
    /// 滑动顺滑度 
    /// </summary>
    public float smooting = 1;

    /// <summary>
    /// Seconds since the drag ended. Multiplied by smooting it gives the lerp factor, so with
    /// smooting 1 the snap finishes after 1 s.
    /// </summary>
    private float startTime;
    private float startDragHorizontal;

    //解决点左下角回弹左滑后卡住的问题
    private bool _isPageToState;
    private float _lastTargetHorizontal;
    /// <summary>
    /// Reference page for the one-page step limit. Both PageTo and OnEndDrag update it.
    /// </summary>
    private int _lastIndex;

    void Awake()
    {
        // Requires a UIScrollView on the same object.
        rect = transform.GetComponent<UIScrollView>();
    }


    /// <summary>
    /// 设置页码数量，两页或者以上
    /// </summary>
    /// <param name="pageNum"></param>
    public void SetPageCount(int pageNum)
    {
        // Each call appends. With 4 pages the positions are 0, 0.333, 0.667 and 1.
        for (int i = 0; i < pageNum; i++)
        {
            float temp = ((float) i) / ((float) (pageNum - 1));
            posList.Add(temp);
        }
    }

    void Update()
    {
        if (!isDrag && !stopMove)
        {
            startTime += Time.deltaTime;
            float t = startTime * smooting;

            // The lerp starts from the current position with a growing factor, so the motion eases
            // out. Once the factor reaches 1, Lerp lands exactly on the target.
            rect.horizontalNormalizedPosition =
                Mathf.Lerp(rect.horizontalNormalizedPosition, targethorizontal, t);

            if (t >= 1)
            {
                stopMove = true;

                if (OnPageChangeFinished != null)
                    OnPageChangeFinished(currentPageIndex);
            }
        }
    }

    /// <summary>
    /// 跳转到指定页
    /// </summary>
    /// <param name="index"></param>
    public void PageTo(int index)
    {
        // Out-of-range indices only log a warning; nothing moves.
        if (0 <= index && index < posList.Count)
        {
            targethorizontal = posList[index];
            _isPageToState = true;
            _lastIndex = index;
            // Sets the position directly without animation. A snap still running in Update keeps
            // heading for this new target.
            rect.horizontalNormalizedPosition = targethorizontal;
            SetPageIndex(index);
        }
        else
        {
            Debugger.LogWarning("页码不存在");
        }
    }

    /// <summary>
    /// 开始拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        isDrag = true;
        startDragHorizontal = rect.horizontalNormalizedPosition;
    }


    /// <summary>
    /// 结束拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        Debugger.Log("kai hei page on end drag");

        float horizontal = rect.horizontalNormalizedPosition;
        // 增加一个滑动距离加速度
        horizontal += (horizontal - startDragHorizontal) * sensitivity;
        // 不允许horizontal数值大于1
        horizontal = horizontal < 1 ? horizontal : 1;
        // 不允许horizontal数值小于0
        horizontal = horizontal > 0 ? horizontal : 0;

        // 计算最靠近现在位置的更新内容区域索引
        int index = 0;
        // 获取当前位置离默认容器中那个区域最近
        float offset = Mathf.Abs(posList[index] - horizontal);
        Debugger.Log("kai hei page1:" + offset);

        // Because the comparison is strict, a tie keeps the lower index.
        for (int i = 1; i < posList.Count; i++)
        {
            float temp = Mathf.Abs(posList[i] - horizontal);
            if (temp < offset)
            {
                index = i;
                offset = temp;
            }
        }

        Debugger.Log("kai hei page2:" + (index - _lastIndex));

        // With the last page 1 and a nearest page of 3, the index becomes 2, so one drag never
        // moves more than one page.
        if (index - _lastIndex > 1)
        {
            index = _lastIndex + 1;
        }

        if (_lastIndex - index > 1)
        {
            index = _lastIndex - 1;
        }

        _lastIndex = index;

        Debugger.Log(this + "page index=========== currentPage:" + currentPageIndex + " index:" + index);

        // OnPageChanged fires here at drag end, before the snap animation runs.
        SetPageIndex(index);

        // 使得滚动视图自动滚动到上面根据算法计算出来的位置
        targethorizontal = posList[index];
        isDrag = false;

        // Restarts the lerp timer so the blend factor begins again from 0.
        startTime = 0;
        // 设置可以自动滑动了，在update会滚动到targethorizontal的
        stopMove = false;
    }

    /// <summary>
    /// 设置当前页索引
    /// </summary>
    /// <param name="index"></param>
    private void SetPageIndex(int index)
    {
        // Raises OnPageChanged only when the page actually differs.
        if (currentPageIndex != index)
        {
            currentPageIndex = index;
            if (OnPageChanged != null)
                OnPageChanged(index);
        }
    }
}
