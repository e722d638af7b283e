/*
 * Two ScrollRect subclasses turn overscroll into refresh actions. GiftWallScrollView checks the
 * content position when a drag ends. It calls its GiftWall's ReLoad when the content is pulled
 * down past 100, or LoadNextPage when pushed past the bottom by 100. ScrollViewPlus tracks drag
 * direction and a refresh state during the drag, raising onRefresh whenever that state changes,
 * and on release reports the final state before resetting it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GiftWallScrollView : ScrollRect
{
    GiftWall giftWall;

    const float refreshDis = 100;// 刷新的间距

    private float viewHeight => viewport == null ? 0 : viewport.rect.height;
    private float contentHeight => content == null ? 0 : content.rect.height;
    private float contentY => content.anchoredPosition.y;

    public void Init(GiftWall giftWall)
    {
        // Init must run before any drag ends, since OnEndDrag calls giftWall without a null check.
        this.giftWall = giftWall;
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);

        // A contentY below -100 means the content was pulled down past the top.
        if (contentY < -refreshDis)
        {
            // 下刷新
            giftWall.ReLoad();
            Debugger.Log("下拉刷新，刷新所有数据");
        }
        else if (contentHeight < viewHeight)
        {
            // 上刷新
            if (contentY > refreshDis )
            {
                // When the content is shorter than the viewport its bottom edge is at y 0, so
                // pushing it up more than 100 loads the next page.
                giftWall.LoadNextPage();
                Debugger.Log("上拉刷新，加载下一页数据");
            }
        }
        else
        {
            // 上刷新
            if (contentY > contentHeight - viewHeight + refreshDis)
            {
                // Otherwise the bottom sits at contentHeight - viewHeight; e.g. 1000 of content in
                // a 600 view needs y above 500.
                giftWall.LoadNextPage();
                Debugger.Log("上拉刷新，加载下一页数据");
            }
        }
        return;
    }
}

/// <summary>
/// Pairs a refresh state with the content's anchored position at the moment onRefresh fires.
/// </summary>
public struct RefreshEventData
{
    public RefreshState state;
    public Vector2 contentPos;

    public RefreshEventData(RefreshState state, Vector2 contentPos)
    {
        this.state = state;
        this.contentPos = contentPos;
    }


}



public class ScrollViewPlus : ScrollRect
{
    public VerticalState verticalState;
    private UnityEvent<PointerEventData> _onBeginDrag;
    private UnityEvent<PointerEventData> _onDrag;
    private UnityEvent<PointerEventData> _onEndDrag;

    public bool canRoll
    {
        get
        {
            return _canRoll;
        }
        set
        {
            if (value == _canRoll)
            {
                return;
            }
            _canRoll = value;
        }
    }
    private bool _canRoll = true;
    RefreshState refreshState;
    RefreshState lastRefreshState;
    bool isDrag;

    /// <summary>
    /// scrollRect.content的高度
    /// </summary>
    private float scrollContentHeight => content.rect.height;
    /// <summary>
    /// scrollRect的高度
    /// </summary>
    private float scrollViewHeight => viewport.rect.height;
    /// <summary>
    /// 滚动content的y坐标距离
    /// </summary>
    private float scrollContentY => content.anchoredPosition.y;

    private Vector2 lastPos;

    public UnityEvent<PointerEventData> onBeginDrag
    {
        get
        {
            if (_onBeginDrag == null)
            {
                _onBeginDrag = new UnityEvent<PointerEventData>();
            }
            return this._onBeginDrag;
        }
    }

    public UnityEvent<PointerEventData> onDrag
    {
        get
        {
            if (_onDrag == null)
            {
                _onDrag = new UnityEvent<PointerEventData>();
            }
            return this._onDrag;
        }
    }

    public UnityEvent<PointerEventData> onEndDrag
    {
        get
        {
            if (_onEndDrag == null)
            {
                _onEndDrag = new UnityEvent<PointerEventData>();
            }
            return this._onEndDrag;
        }

    }

    public float refreshDis = 100;

    public event RefreshEventDelegate onRefresh;

    public override void OnBeginDrag(PointerEventData eventData)//开始拖动
    {
        // With canRoll false the base scroll is skipped, but direction tracking, events and
        // refresh states still run.
        if (canRoll)
        {
            base.OnBeginDrag(eventData);
        }
        lastPos = eventData.position;//上次位置信息
        verticalState = VerticalState.None;
        isDrag = true;

        onBeginDrag?.Invoke(eventData);
        this.refreshState = this.lastRefreshState = RefreshState.None;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (canRoll)
        {
            base.OnDrag(eventData);
        }

        // Direction compares the pointer y with the previous event, so a finger moving up gives
        // SlideUp.
        if (eventData.position.y > lastPos.y)
        {
            verticalState = VerticalState.SlideUp;
        }
        else if (eventData.position.y == lastPos.y)
        {
            verticalState = VerticalState.None;
        }
        else if (eventData.position.y < lastPos.y)
        {
            verticalState = VerticalState.SlideDown;
        }

        onDrag?.Invoke(eventData);
        refreshState = RefreshState.None;

        // Thresholds are loose during the drag. Any pull past 5 down counts as Top_SlideDown. Any
        // position beyond the bottom, or any content shorter than the viewport, counts as
        // Bottom_SlideUp.
        if (scrollContentY < -5)
        {
            refreshState = RefreshState.Top_SlideDown;
        }
        else if (scrollContentHeight < scrollViewHeight)
        {
            refreshState = RefreshState.Bottom_SlideUp;
        }
        else if (scrollContentY > scrollContentHeight - scrollViewHeight)
        {
            refreshState = RefreshState.Bottom_SlideUp;
        }

        // onRefresh fires only on transitions, not on every drag frame.
        if (refreshState != lastRefreshState)
        {
            onRefresh?.Invoke(new RefreshEventData(refreshState, content.anchoredPosition));
        }
        lastRefreshState = refreshState;
        lastPos = eventData.position;
    }

    public override void OnEndDrag(PointerEventData eventData)//结束拖动
    {
        if (canRoll)
        {
            base.OnEndDrag(eventData);
        }
        isDrag = false;
        onEndDrag?.Invoke(eventData);

        // Release logic runs only if the last drag frame left a non-None state. It then uses
        // refreshDis instead of 5, so a short overscroll reports None.
        if (refreshState != RefreshState.None)
        {
            refreshState = RefreshState.None;

            if (scrollContentY < -refreshDis)
            {
                refreshState = RefreshState.Top_SlideDown_InputUp;
            }
            else if (scrollContentHeight < scrollViewHeight)
            {
                if (scrollContentY > refreshDis)
                {
                    refreshState = RefreshState.Bottom_SlideUp_InputUp;
                }
            }
            else if (scrollContentY > scrollContentHeight - scrollViewHeight + refreshDis)
            {
                refreshState = RefreshState.Bottom_SlideUp_InputUp;
            }

            onRefresh?.Invoke(new RefreshEventData(refreshState, content.anchoredPosition));

            // Both states are cleared so the next drag starts from None.
            this.refreshState = this.lastRefreshState = RefreshState.None;
        }
    }
}
