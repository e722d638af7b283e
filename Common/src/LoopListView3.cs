/*
 * Extends the SuperScrollView list with item-count helpers, visibility queries, per-frame movement
 * tracking, a coroutine that scrolls smoothly to the end, and pull-to-refresh detection during
 * drags. Update compares the container's anchored position along the scroll axis with the previous
 * frame's value to set IsMoving and MoveOffset. While the user drags, the Check methods measure
 * how far the first or last shown item has been pulled past a viewport edge. OnDrag reports a Wait
 * state through OnRefreshStateChanged once that distance reaches RefreshSafeDis, and OnEndDrag
 * promotes it to a Refresh state and then resets. Starting a drag or disabling the component
 * cancels any running auto-scroll.
 */
using System;
using System.Collections;
using SuperScrollView;
using UnityEngine;
using UnityEngine.EventSystems;

public class LoopListView3 : LoopListView2
{
    /// <summary>
    /// Gives the content container's height for vertical arrangements and its width for horizontal
    /// ones.
    /// </summary>
    public float ContentSize
    {
        get
        {
            if (ArrangeType == ListItemArrangeType.TopToBottom || ArrangeType == ListItemArrangeType.BottomToTop)
            {
                return ContainerTrans.rect.height;
            }

            return ContainerTrans.rect.width;
        }
    }

    /// <summary>
    /// Each LoopListViewItem3 reads this flag in its own Update to decide whether to poll its size
    /// and report changes.
    /// </summary>
    public bool AutoUpdateSize;

    /// <summary>
    /// SmoothScroll treats ContentSize - ViewPortSize as the end value of this offset.
    /// </summary>
    public float ContentAnpValue
    {
        get
        {
            if (ArrangeType == ListItemArrangeType.TopToBottom || ArrangeType == ListItemArrangeType.BottomToTop)
            {
                return ContainerTrans.anchoredPosition.y;
            }

            return ContainerTrans.anchoredPosition.x;
        }
    }

    /// <summary>
    /// refreshState and refreshDis hold the current drag's result; the last* fields keep the
    /// previous OnDrag values so the event fires only on a change.
    /// </summary>
    private TouchRefreshState refreshState;
    private TouchRefreshState lastRefreshState;

    private float lastRefreshDis;
    private float refreshDis;
    private float lastContentAnp;

    /// <summary>
    /// With the default RefreshSafeDis of 10, pulls shorter than 10 units are reported as None with
    /// distance 0.
    /// </summary>
    public bool RefreshStateEnable = true;
    public float RefreshSafeDis = 10f;

    public bool IsAutoScrolling { get; private set; }
    public bool IsMoving { get; private set; }
    public float MoveOffset { get; private set; }

    public event RefreshDelegate OnRefreshStateChanged;

    private Coroutine _scrollCo;
    /// <summary>
    /// This is the typed item provider supplied by the caller; OnGetItemByIndex adapts it to the
    /// base class's LoopListView2 callback signature.
    /// </summary>
    Func<LoopListView3, int, LoopListViewItem3> onGetItemByIndex;

    public void InitListView(int itemTotalCount, Func<LoopListView3, int, LoopListViewItem3> onGetItemByIndex, LoopListViewInitParam initParam = null)
    {
        this.onGetItemByIndex = onGetItemByIndex;
        // The base list receives the adapter method rather than the caller's function; the adapter
        // casts the list back to LoopListView3 before calling the provider.
        InitListView(itemTotalCount, OnGetItemByIndex, initParam);
    }

    LoopListViewItem2 OnGetItemByIndex(LoopListView2 loopList, int index)
    {
        return onGetItemByIndex?.Invoke(loopList as LoopListView3, index);
    }

    protected override LoopListViewItem2 GetOrAddLoopListViewItem(GameObject prefab)
    {
        // Gives every item built from a prefab a LoopListViewItem3 component, adding one when the
        // prefab lacks it, so items can be cast to LoopListViewItem3.
        LoopListViewItem3 viewItem3 = prefab.GetComponent<LoopListViewItem3>();
        if (viewItem3 == null)
        {
            viewItem3 = prefab.AddComponent<LoopListViewItem3>();
        }

        return viewItem3;
    }

    public LoopListViewItem3 NewListViewItem(string itemPrefabName)
    {
        return base.NewListViewItem(itemPrefabName) as LoopListViewItem3;
    }

    // Get current visible first item
    public LoopListViewItem2 GetShownFirstItem()
    {
        return GetShownItemByIndex(0);
    }

    // Get current visible last item
    public LoopListViewItem2 GetShownLastItem()
    {
        return GetShownItemByIndex(ShownItemCount - 1);
    }

    protected virtual void OnEnable()
    {
        IsAutoScrolling = false;
    }

    protected override void Update()
    {
        base.Update();
        // Approximately keeps tiny float noise from counting as movement. Example: if the last
        // position was 100 and it is now 112, IsMoving becomes true and MoveOffset 12. If it is
        // still 112 on the next frame, the values become false and 0.
        if (Mathf.Approximately(lastContentAnp, ContentAnpValue))
        {
            IsMoving = false;
            MoveOffset = 0;
        }
        else
        {
            IsMoving = true;
            MoveOffset = ContentAnpValue - lastContentAnp;
        }

        lastContentAnp = ContentAnpValue;
    }

    protected virtual void OnDisable()
    {
        StopAutoScrolling();
    }

    public void AddItem(int addCount, bool resetPos = true, bool refreshAllShownItem = true)
    {
        // Counts of zero or less are ignored.
        if (addCount <= 0) return;
        SetListItemCount(ItemTotalCount + addCount, resetPos, refreshAllShownItem);
    }

    public void RemoveItem(int removeCount, bool resetPos = true)
    {
        if (removeCount <= 0) return;
        var afterCount = ItemTotalCount - removeCount;
        // Clamped so that removing more items than exist leaves an empty list. Example: with 3
        // items, removing 5 sets the count to 0.
        if (afterCount < 0) afterCount = 0;
        SetListItemCount(afterCount, resetPos);
        // Shown items are always redrawn after a removal, on top of SetListItemCount's default
        // refresh behaviour.
        RefreshAllShownItem();
    }

    public void ResetItemCount(int count, bool resetPos = true, bool addRefreshAllShownItem = true)
    {
        SetListItemCount(count, resetPos, addRefreshAllShownItem);
    }

    // Get first item inside the viewport
    public LoopListViewItem2 GetFirstViewItem()
    {
        return GetViewItem(true, 0);
    }

    /// <summary>
    /// Walks the shown items from the front when forward is true, otherwise from the back, and
    /// returns the index-th item that InView accepts. Example: shown items A, B, C with A scrolled
    /// out; forward index 0 returns B, index 1 returns C, and index 2 returns null.
    /// </summary>
    public LoopListViewItem2 GetViewItem(bool forward, int index)
    {
        LoopListViewItem2 view = null;
        int itemIndex;
        int viewIndex = 0;
        for (int i = 0; i < ShownItemCount; i++)
        {
            itemIndex = forward ? i : ShownItemCount - 1 - i;
            view = GetShownItemByIndex(itemIndex);
            if (InView(view))
            {
                if (index == viewIndex) 
                    return view;
                viewIndex++;
            }
        }

        return null;
    }

    public bool InView(LoopListViewItem2 item)
    {
        if (item == null) return false;

        // The corner is in viewport space. Top-to-bottom viewports run y from 0 down to
        // -ViewPortHeight, bottom-to-top ones run y from 0 up, and horizontal ones run x
        // similarly. ItemSize is applied along both axes, but only the scroll axis is tested.
        Vector2 itemPos = GetItemCornerPosInViewPort(item, ItemCornerEnum.LeftTop);
        var left = itemPos.x;
        var right = itemPos.x + item.ItemSize;
        var top = itemPos.y;
        var bottom = itemPos.y - item.ItemSize;
        if (ArrangeType == ListItemArrangeType.TopToBottom)
        {
            // Partly visible items count as in view. Example with ViewPortHeight 500 and ItemSize
            // 100: a top of -450 gives a bottom of -550, which is accepted because the top is
            // still above -500.
            if (bottom > 0 || top < -ViewPortHeight)
                return false;
            else return true;
        }
        else if (ArrangeType == ListItemArrangeType.BottomToTop)
        {
            if (bottom > ViewPortHeight || top < 0)
                return false;
            else return true;
        }
        else if (ArrangeType == ListItemArrangeType.LeftToRight)
        {
            if (right < 0 || left > ViewPortWidth)
                return false;
            else return true;
        }
        else if (ArrangeType == ListItemArrangeType.RightToLeft)
        {
            if (left > 0 || right < -ViewPortWidth)
                return false;
            else return true;
        }
        else return false;
    }

    // Get last item inside the viewport
    public LoopListViewItem2 GetLastViewItem()
    {
        return GetViewItem(false, 0);
    }

    public void ScrollToBottom(float scrollSpeed = 5, Action callBack = null)
    {
        // Does nothing while the user drags or when the object is inactive, because Unity can't
        // start a coroutine on an inactive object.
        if (IsDraging || !gameObject.activeInHierarchy) return;
        // Cancels any earlier scroll so two coroutines never move the content at the same time.
        StopAutoScrolling();
        IsAutoScrolling = true;
        _scrollCo = StartCoroutine(SmoothScroll(scrollSpeed, callBack));
    }

    IEnumerator SmoothScroll(float scrollSpeed, Action callBack = null)
    {
        if (ScrollRect == null || IsDraging)
        {
            yield break;
        }

        // When the content fits in the viewport there is nothing to scroll, so the callback runs
        // during the StartCoroutine call itself.
        if (ContentSize <= ViewPortSize)
        {
            IsAutoScrolling = false;
            callBack?.Invoke();
        }
        else
        {
            // Waits for the end of the frame before the first read of sizes and positions.
            yield return Yielders.EndOfFrame;
            // The loop stops within 1 unit of the end. The speed is scrollSpeed * 20 units per
            // second: the default 5 moves 100 units per second, which is 2 units in a 0.02 s
            // frame.
            while (ContentAnpValue < ContentSize - ViewPortSize - 1)
            {
                var value = ContentAnpValue + Time.deltaTime * scrollSpeed * 20;
                // Clamped so the final step lands exactly on the end instead of overshooting it.
                if (value > ContentSize - ViewPortSize) value = ContentSize - ViewPortSize;
                if (ArrangeType == ListItemArrangeType.TopToBottom || ArrangeType == ListItemArrangeType.BottomToTop)
                    ContainerTrans.SetAnchoredPosY(value);
                else
                    ContainerTrans.anchoredPosition = new Vector2(value, ContainerTrans.anchoredPosition.y);
                yield return Yielders.EndOfFrame;
            }

            IsAutoScrolling = false;
            callBack?.Invoke();
        }
    }

    /// <summary>
    /// Does nothing when no scroll is running. Otherwise it stops the coroutine and clears the
    /// handle and the flag; the scroll's callback is not invoked.
    /// </summary>
    void StopAutoScrolling()
    {
        if (_scrollCo == null) return;
        StopCoroutine(_scrollCo);
        _scrollCo = null;
        IsAutoScrolling = false;
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        // A user drag takes over from any auto-scroll.
        StopAutoScrolling();
        if (RefreshStateEnable)
        {
            // Each gesture starts from None, so values left over from the previous gesture can't
            // raise events.
            refreshState = lastRefreshState = TouchRefreshState.None;
            lastRefreshDis = refreshDis = 0;
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        if (RefreshStateEnable)
        {
            refreshState = TouchRefreshState.None;
            var refreshing = false;
            refreshDis = 0f;

            // The bottom pull, or the left pull for horizontal lists, is checked first; the other
            // side is tested only when the first finds nothing, so at most one state is set per
            // call.
            if (ArrangeType == ListItemArrangeType.TopToBottom || ArrangeType == ListItemArrangeType.BottomToTop)
            {
                CheckBottomRefresh(out refreshing, out refreshDis);
                if (refreshing)
                {
                    refreshState = TouchRefreshState.Bottom_WaitRefresh;
                }
                else
                {
                    CheckTopRefresh(out refreshing, out refreshDis);
                    if (refreshing)
                    {
                        refreshState = TouchRefreshState.Top_WaitRefresh;
                    }
                }
            }
            else
            {
                CheckLeftRefresh(out refreshing, out refreshDis);
                if (refreshing)
                {
                    refreshState = TouchRefreshState.Left_WaitRefresh;
                }
                else
                {
                    CheckRightRefresh(out refreshing, out refreshDis);
                    if (refreshing)
                    {
                        refreshState = TouchRefreshState.Right_WaitRefresh;
                    }
                }
            }

            // Example with RefreshSafeDis 10: a 6-unit pull reports None with 0, and a 14-unit
            // pull reports the Wait state with 14.
            if (refreshDis < RefreshSafeDis)
            {
                refreshState = TouchRefreshState.None;
                refreshDis = 0f;
            }

            // Fires only when the state or distance differs from the previous call, so a finger
            // held still repeats nothing. Dropping back below the safe distance fires a single
            // None event.
            if (refreshState != lastRefreshState || refreshDis != lastRefreshDis)
            {
                RefreshStateChanged(refreshState, refreshDis);
            }

            lastRefreshState = refreshState;
            lastRefreshDis = refreshDis;
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        if (RefreshStateEnable)
        {
            // refreshDis is non-zero here only when the last OnDrag found a pull that passed the
            // RefreshSafeDis check.
            if (refreshDis > 0)
            {
                //等待刷新状态 改为正在刷新
                var canRefresh = false;
                switch (refreshState)
                {
                    case TouchRefreshState.Top_WaitRefresh:
                    {
                        refreshState = TouchRefreshState.Top_Refresh;
                        canRefresh = true;
                        break;
                    }
                    case TouchRefreshState.Bottom_WaitRefresh:
                    {
                        refreshState = TouchRefreshState.Bottom_Refresh;
                        canRefresh = true;
                        break;
                    }
                    case TouchRefreshState.Left_WaitRefresh:
                    {
                        refreshState = TouchRefreshState.Left_Refresh;
                        canRefresh = true;
                        break;
                    }
                    case TouchRefreshState.Right_WaitRefresh:
                    {
                        refreshState = TouchRefreshState.Right_Refresh;
                        canRefresh = true;
                        break;
                    }
                }

                if (canRefresh)
                {
                    RefreshStateChanged(refreshState, refreshDis);
                }
            }

            // OnEndDrag sends no None event, so after a successful pull the Refresh state is the
            // last one listeners see for this gesture.
            refreshState = lastRefreshState = TouchRefreshState.None;
            lastRefreshDis = refreshDis = 0;
        }
    }

    /// <summary>
    /// Subclasses can override this to react to state changes; the base version only raises
    /// OnRefreshStateChanged.
    /// </summary>
    protected virtual void RefreshStateChanged(TouchRefreshState state, float dis)
    {
        OnRefreshStateChanged?.Invoke(state, dis);
    }

    /// <summary>
    /// Measures the gap opened at the list's start edge when it is dragged past the viewport's
    /// start. Example for top-to-bottom: the first item's top corner at y -30 gives dis 30.
    /// </summary>
    private void CheckTopRefresh(out bool refreshing, out float dis)
    {
        refreshing = false;
        dis = 0;
        LoopListViewItem2 viewItem = null;

        if (ArrangeType == ListItemArrangeType.TopToBottom)
        {
            viewItem = GetShownFirstItem();
            if (viewItem == null)
                return;
            var pos = GetItemCornerPosInViewPort(viewItem, ItemCornerEnum.LeftTop);
            if (pos.y < 0)
            {
                dis = -pos.y;
            }
        }
        else if (ArrangeType == ListItemArrangeType.BottomToTop)
        {
            viewItem = GetShownLastItem();
            if (viewItem == null)
                return;
            var pos = GetItemCornerPosInViewPort(viewItem, ItemCornerEnum.LeftTop);
            // Bottom-to-top viewports measure y upward from 0, so the last item's top below
            // ViewPortHeight leaves a gap at the top.
            if (pos.y < ViewPortHeight)
            {
                dis = ViewPortHeight - pos.y;
            }
        }

        refreshing = dis > 0;
    }

    private void CheckBottomRefresh(out bool refreshing, out float dis)
    {
        refreshing = false;
        dis = 0;

        // Content shorter than the viewport never reports a bottom pull.
        if (ContentSize < ViewPortSize) return;
        LoopListViewItem2 viewItem = null;

        if (ArrangeType == ListItemArrangeType.TopToBottom)
        {
            viewItem = GetShownLastItem();
            if (viewItem == null)
                return;

            var pos = GetItemCornerPosInViewPort(viewItem, ItemCornerEnum.LeftBottom);
            // Example with ViewPortHeight 600: the last item's bottom at -550 leaves a 50-unit gap
            // below it, so dis is -550 + 600 = 50.
            if (pos.y > -ViewPortHeight)
            {
                dis = pos.y + ViewPortHeight;
            }
            
        }
        else if (ArrangeType == ListItemArrangeType.BottomToTop)
        {
            viewItem = GetShownFirstItem();
            if (viewItem == null)
                return;
            var pos = GetItemCornerPosInViewPort(viewItem, ItemCornerEnum.LeftBottom);
            if (pos.y > 0)
            {
                dis = pos.y ;
            }
        }

        refreshing = dis > 0;
    }

    /// <summary>
    /// For left-to-right lists x runs from 0 to ViewPortWidth, so the first item's left edge at x
    /// 20 gives dis 20. Right-to-left lists run x from 0 down to -ViewPortWidth.
    /// </summary>
    private void CheckLeftRefresh(out bool refreshing, out float dis)
    {
        refreshing = false;
        dis = 0;

        LoopListViewItem2 viewItem = null;
        if (ArrangeType == ListItemArrangeType.LeftToRight)
        {
            viewItem = GetShownFirstItem();
            if (viewItem == null)
                return;
            var pos = GetItemCornerPosInViewPort(viewItem, ItemCornerEnum.LeftBottom);
            if (pos.x > 0)
            {
                dis = pos.x;
            }
        }
        else if (ArrangeType == ListItemArrangeType.RightToLeft)
        {
            viewItem = GetShownLastItem();
            if (viewItem == null)
                return;
            var pos = GetItemCornerPosInViewPort(viewItem, ItemCornerEnum.LeftBottom);
            if (pos.x > -ViewPortWidth)
            {
                dis = pos.x + ViewPortWidth;
            }
            
        }

        refreshing = dis > 0;
    }

    private void CheckRightRefresh(out bool refreshing, out float dis)
    {
        refreshing = false;
        dis = 0;

        LoopListViewItem2 viewItem = null;

        if (ArrangeType == ListItemArrangeType.LeftToRight)
        {
            viewItem = GetShownLastItem();
            if (viewItem == null)
                return;
            var pos = GetItemCornerPosInViewPort(viewItem, ItemCornerEnum.RightBottom);
            // Example with ViewPortWidth 400: the last item's right edge at x 370 gives dis 30.
            if (pos.x < ViewPortWidth)
            {
                dis = ViewPortWidth - pos.x;
            }
        }
        else if (ArrangeType == ListItemArrangeType.RightToLeft)
        {
            viewItem = GetShownFirstItem();
            if (viewItem == null)
                return;
            var pos = GetItemCornerPosInViewPort(viewItem, ItemCornerEnum.RightBottom);
            if (pos.x < 0)
            {
                dis = -pos.x;
            }
        }

        refreshing = dis > 0;
    }
}
