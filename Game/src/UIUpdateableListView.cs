/*
 * Shows a vertically scrolling list of pooled rows, grouped into numbered pages, with pull-down
 * and pull-up gestures that ask for the previous or next page. The parent UISystem fills each row
 * through OnEvent(170, controlID, {pageIndex, row, transform}) and receives page requests through
 * OnEvent(171, controlID, {pageIndex}); it answers by calling AddPage. ResetContentInViewList has
 * to run first, since it builds page 0 and AddPage reads the last page. During a drag, OnScroll
 * turns the content offset into a SlideState, and Update reacts to each change by switching the
 * top and bottom effects. OnDragEnd sends the request, and UpdateBounds, a new drag, or a
 * three-second timeout returns the state to None.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIUpdateableListView : MonoBehaviour
{
    /// <summary>
    /// Passed as the second argument of every OnEvent call, so the receiver can tell which list
    /// raised it.
    /// </summary>
    public int controlID = 0;
    //是否反向列表
    public bool flip = false;
    /// <summary>
    /// Template that GetIdleTrs clones; Awake hides it so the template itself never shows as a row.
    /// </summary>
    public Transform Item;

    #region Private Fields

    /// <summary>
    /// GetIdleTrs moves rows from this pool into m_ShowList; RemoveChild2Pool and
    /// ResetContentInViewList deactivate them and move them back.
    /// </summary>
    private List<Transform> m_PoolList = new List<Transform>();
    private List<Transform> m_ShowList = new List<Transform>();
    /// <summary>
    /// Pages ordered head first; AddPage trims it so at most two pages hold rows.
    /// </summary>
    private List<PageInList> mPageLst = new List<PageInList>();
    private UIMod m_UIMod;


    private UIScrollView _scrollRect; //ScrollRect组件引用

    /// <summary>
    /// DragDown means the content is pulled down past its top (negative anchored y), DragUp past
    /// its bottom. TipShow, ReachHold and Update drive the effects through RefreshState 0, 1 and 2.
    /// </summary>
    public enum SlideState
    {
        None,
        DragDown_TipShow,
        DragDown_ReachHold,
        DragDown_Update,
        DragUp_TipShow,
        DragUp_ReachHold,
        DragUp_Update
    }

    private SlideState slideState = SlideState.None;
    /// <summary>
    /// Update compares the two to run OnSlideStateChange once per change instead of every frame.
    /// </summary>
    private SlideState lastSlideState = SlideState.None;

    public class PageInList
    {
        public int pageIndex;
        public List<Transform> childLst = new List<Transform>();
    }

    //保存最大数量页
    private const int pageCountInShow = 2;


    /// <summary>
    /// An empty list also gives 0, the same as a real page 0.
    /// </summary>
    private int GetHeadPageIndex()
    {
        if (mPageLst.Count > 0) return mPageLst[0].pageIndex;
        else return 0;
    }

    private int GetTailPageIndex()
    {
        if (mPageLst.Count > 0) return mPageLst[mPageLst.Count - 1].pageIndex;
        else return 0;
    }

    public UIUpdateEffectItem topEffect;
    public UIUpdateEffectItem bottomEffect;
    public Transform itemNoMore;

    //超时时间设置
    private const float TIME_OUT = 3f;
    /// <summary>
    /// Counted down by DoTimeFlow from TIME_OUT, which is set whenever a 171 request is sent.
    /// </summary>
    private float timeOut;
    /// <summary>
    /// Offset thresholds on the content's anchored y, set by RecalculateEndPoint; the top ones are
    /// negative, the bottom ones positive.
    /// </summary>
    private float topReachPos;
    private float topTipPos;
    private float bottomReachPos;
    private float bottomTipPos;

    private bool draging;
    /// <summary>
    /// Latch that lets OnScroll send the pull-up request only once per drag; OnDragBegin clears it.
    /// </summary>
    private bool dragUpExecute;
    /// <summary>
    /// Set by UpdateLoadMoreState; it gates only the bottom branch of OnScroll, so pull-down works
    /// regardless.
    /// </summary>
    private bool dragUpable;
    //content 容器
    private RectTransform rectTran;
    private RectTransform rectTranParent;
    private ContentSizeFitter sizeFitter;

    #endregion

    void Awake()
    {
        if (Item != null) Item.gameObject.SetActive(false);
        m_UIMod = this.gameObject.GetComponentInParent<UISystem>();
        _scrollRect = transform.GetComponentInParent<UIScrollView>();
        // A top-left pivot makes anchoredPosition.y zero at the top, negative when pulled down,
        // and positive as the content scrolls up, which is what the thresholds assume.
        _scrollRect.content.pivot = new Vector2(0, 1);

        _scrollRect.dragEventOn = true;
        _scrollRect.onValueChanged.AddListener(OnScroll);

        _scrollRect.OnDragBegin.AddListener(OnDragBegin);
        _scrollRect.OnDragEnd.AddListener(OnDragEnd);

        rectTran = transform.rectTransform();
        rectTranParent = transform.parent.rectTransform();

        sizeFitter = GetComponent<ContentSizeFitter>();
    }

    private void Update()
    {
        if (slideState != lastSlideState)
        {
            lastSlideState = slideState;
            OnSlideStateChange();
        }

        if (slideState == SlideState.DragUp_Update || slideState == SlideState.DragDown_Update)
        {
            // Only the two Update states, where a request is in flight, count down toward the
            // timeout.
            DoTimeFlow();
        }
    }

    private void OnSlideStateChange()
    {
        // Restores the normal elastic settings first, because ResetPos may have left the scroll
        // view unrestricted.
        _scrollRect.movementType = ScrollRect.MovementType.Elastic;
        _scrollRect.elasticity = 0.135f;
        _scrollRect.inertia = true;
        switch (slideState)
        {
            case SlideState.None:
                topEffect.gameObject.SetActive(false);
                bottomEffect.gameObject.SetActive(false);
                break;
            case SlideState.DragDown_TipShow:
                topEffect.gameObject.SetActive(true);
                topEffect.RefreshState(0);
                bottomEffect.gameObject.SetActive(false);
                break;
            case SlideState.DragDown_ReachHold:
                topEffect.gameObject.SetActive(true);
                topEffect.RefreshState(1);
                bottomEffect.gameObject.SetActive(false);
                break;
            case SlideState.DragDown_Update:
                topEffect.gameObject.SetActive(true);
                topEffect.RefreshState(2);
                bottomEffect.gameObject.SetActive(false);
                break;
            case SlideState.DragUp_TipShow:
                topEffect.gameObject.SetActive(false);
                bottomEffect.gameObject.SetActive(true);
                bottomEffect.RefreshState(0);
                break;
            case SlideState.DragUp_ReachHold:
                topEffect.gameObject.SetActive(false);
                bottomEffect.gameObject.SetActive(true);
                bottomEffect.RefreshState(1);
                break;
            case SlideState.DragUp_Update:
                topEffect.gameObject.SetActive(false);
                bottomEffect.gameObject.SetActive(true);
                bottomEffect.RefreshState(2);
                break;
        }

        if (!draging)
        {
            // After release, ResetPos holds the content at the tip position while a request is
            // pending, or lets it spring back.
            StartCoroutine(ResetPos());
        }
    }

    private void DoTimeFlow()
    {
        timeOut -= Time.deltaTime;
        // With TIME_OUT of 3 at 60 fps, this fires after about 180 frames. Setting None makes the
        // next Update hide both effects.
        if (timeOut <= 0)
        {
            Debugger.LogError("刷新请求超时");
            slideState = SlideState.None;
        }
    }

    public void SetMod()
    {
        if (m_UIMod == null)
            m_UIMod = this.gameObject.GetComponentInParent<UISystem>();
    }


    #region private UI method

    private System.Collections.IEnumerator ResetPos()
    {
        if (slideState == SlideState.DragDown_Update || slideState == SlideState.DragUp_Update)
        {
            // Turning off elasticity and inertia stops the scroll view from pulling the content
            // back to the edge while the tween moves it.
            _scrollRect.movementType = ScrollRect.MovementType.Unrestricted;
            _scrollRect.elasticity = 0;
            _scrollRect.inertia = false;
            _scrollRect.StopMovement();
            // Waits for the end of the frame so the stopped movement settles before the tween
            // begins.
            yield return new WaitForEndOfFrame();
            Vector2 targetPosition = Vector2.zero;
            if (slideState == SlideState.DragDown_Update)
            {
                // topTipPos is negative, so the content stays pulled down by one effect height and
                // the top effect remains visible.
                targetPosition.y = topTipPos;
            }

            if (slideState == SlideState.DragUp_Update)
            {
                targetPosition.y = bottomTipPos;
            }

            // The content moves over 0.3 s; x is always forced to 0.
            rectTran.DOAnchorPos(targetPosition, 0.3f).SetEase(Ease.OutCirc).onComplete = () =>
            {
                // DOTween有可能动画结束未把位置到目标位置，所以强制写到位置信息
                rectTran.anchoredPosition = targetPosition;
                _scrollRect.movementType = ScrollRect.MovementType.Elastic;
                _scrollRect.elasticity = 0.135f;
                _scrollRect.inertia = true;
            };
        }
        else
        {
            // Non-loading states only need the elastic settings back so the content springs to its
            // edge.
            _scrollRect.movementType = ScrollRect.MovementType.Elastic;
            _scrollRect.elasticity = 0.135f;
            _scrollRect.inertia = true;
        }
    }

    private Transform GetIdleTrs()
    {
        Transform trs = null;
        if (m_PoolList.Count > 0)
        {
            // Reuses the oldest pooled row before cloning a new one.
            trs = m_PoolList[0];
            m_PoolList.RemoveAt(0);
        }
        else
        {
            trs = GameObject.Instantiate(Item).transform;
            trs.gameObject.SetActive(false);
        }

        m_ShowList.Add(trs);
        trs.SetParent(this.transform);
        // Scale is reset to 1 on each handout, so a reused or cloned row starts at unit scale.
        trs.localScale = new Vector3(1, 1, 1);
        trs.gameObject.SetActive(true);

        return trs;
    }
    //调用者视为 数据更新所有page
    public async void ResetContentInViewList(int contentLength, bool enableLoadMore = false, bool hasMore = false)
    {
        // Polls every 100 ms until the finger lifts, so rows are not rebuilt during a drag. This
        // method is async void, so callers cannot await it.
        while (draging)
        {
            await Task.Delay(100);
        }
        
        // Every shown row goes back to the pool, and the page list is emptied, so the list
        // restarts at page 0.
        if (m_ShowList.Count > 0)
        {
            for (int i = 0; i < m_ShowList.Count; i++)
            {
                m_ShowList[i].gameObject.SetActive(false);
                m_PoolList.Add(m_ShowList[i]);
            }
        }

        m_ShowList.Clear();
        ResetPageList();
        PageInList pageOne = new PageInList();
        pageOne.pageIndex = 0;
        // A contentLength of 0 leaves page 0 with no rows, but the page is still added.
        for (int i = 0; i < contentLength; i++)
        {
            var trs = GetIdleTrs();
            m_UIMod?.OnEvent(170, controlID, new object[] {0, i, trs});
            trs.gameObject.SetActive(true);
            pageOne.childLst.Add(trs);
        }

        AddPageAfterList(pageOne);
        UpdateLoadMoreState(enableLoadMore);
        UpdateNoMoreState(hasMore);

        // UpdateNoMoreState has already rebuilt the bounds; this second pass runs after that
        // marker may have changed the height.
        UpdateBounds();
    }

    public void AddPage(int contentLength, int pageIndex, bool enableLoadMore, bool hasMore)
    {
        // Returns before UpdateBounds, so an empty answer leaves an Update state running until the
        // timeout clears it.
        if (contentLength == 0) return;
        // Only adjacent pages are expected: with pages [3,4], that is 2 or 5. Any other index is
        // logged but still added.
        if (pageIndex != GetHeadPageIndex() - 1 && pageIndex != GetTailPageIndex() + 1)
        {
            Debugger.LogError($"自动填充的页码={pageIndex} 与之前列表的页码=[{GetHeadPageIndex()}," +
                              $"{GetTailPageIndex()}]不匹配");
        }

        // Negative page indexes are ignored: no rows, no state update.
        if (pageIndex < 0)
        {
        }
        else
        {
            bool faceToHead = false;
            // Any index below the tail page goes in front; this assumes the index is adjacent to
            // one end.
            if (pageIndex < mPageLst[mPageLst.Count - 1].pageIndex)
            {
                faceToHead = true;
            }

            //向后加载
            PageInList newPage = new PageInList();
            newPage.pageIndex = pageIndex;
            for (int i = 0; i < contentLength; i++)
            {
                Transform trs = GetIdleTrs();
                m_UIMod?.OnEvent(170, controlID, new object[] {pageIndex, i, trs});
                trs.gameObject.SetActive(true);
                if (faceToHead)
                {
                    // Puts row i at sibling i, so the new page's rows sit above the existing rows
                    // in their own order.
                    trs.SetSiblingIndex(i);
                }

                newPage.childLst.Add(trs);
            }

            if (faceToHead)
            {
                mPageLst.Insert(0, newPage);
            }
            else
            {
                mPageLst.Add(newPage);
            }
            // Once a third page arrives, the page at the opposite end is dropped. [3,4] plus 5
            // becomes [4,5]; [3,4] plus 2 becomes [2,3].
            if (mPageLst.Count >= (pageCountInShow + 1))
            {
                PageInList deletePage = null;
                if (faceToHead)
                {
                    deletePage = mPageLst[mPageLst.Count - 1];
                }
                else
                {
                    deletePage = mPageLst[0];
                }

                if (deletePage != null)
                {
                    // Rows are pooled before the page is removed and its child list cleared,
                    // because RemoveChild2Pool iterates that list.
                    RemoveChild2Pool(deletePage);
                    mPageLst.Remove(deletePage);
                    deletePage.childLst.Clear();
                }
            }

            UpdateLoadMoreState(enableLoadMore);
            UpdateNoMoreState(hasMore);
            UpdateBounds();
        }
    }

    private void UpdateBounds()
    {
        // The forced rebuild makes rect.height current before RecalculateEndPoint reads it.
        // Setting None afterwards is what ends a loading state after a successful load.
        sizeFitter.SetLayoutVertical();
        //强制刷新布局，以免rectTran.rect.height没刷新
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTran);
        RecalculateEndPoint();

        slideState = SlideState.None;
    }

    private void RecalculateEndPoint()
    {
        // Example: with effects 100 high, content 1500 high and a viewport 1000 high, this gives
        // topTip -100, topReach -150, bottomTip 600 and bottomReach 650.
        topReachPos = -topEffect.rectTransform().rect.height * 1.5f;
        topTipPos = -topEffect.rectTransform().rect.height * 1f;

        bottomTipPos = bottomEffect.rectTransform().rect.height;
        bottomReachPos = bottomEffect.rectTransform().rect.height * 1.5f;

        var contentH = rectTran.rect.height;
        var viewH = rectTranParent.rect.height;
        // When the content fits in the viewport, the bottom thresholds stay at 100 and 150,
        // measured from the top.
        if (contentH > viewH)
        {
            bottomTipPos += contentH - viewH;
            bottomReachPos += contentH - viewH;
        }
    }

    #endregion

    #region slideEvent

    private void OnDragBegin(Vector2 delta)
    {
        draging = true;
        dragUpExecute = false;
        // Stops a pending ResetPos coroutine, and setting None cancels any loading state and its
        // timeout.
        this.StopAllCoroutines();
        if (slideState == SlideState.DragDown_Update || slideState == SlideState.DragUp_Update)
        {
        }

        slideState = SlideState.None;
    }

    private void OnDragEnd(Vector2 delta)
    {
        // Requests are sent here, on release, so a drag sends at most one pull-down request.
        draging = false;
        //为了向服务器请求的状态只发生一次
        switch (slideState)
        {
            case SlideState.None:
            case SlideState.DragDown_TipShow:
            case SlideState.DragUp_TipShow:
                slideState = SlideState.None;
                break;
            case SlideState.DragDown_ReachHold:
                if (mPageLst == null || mPageLst.Count == 0)
                {
                    break;
                }

                // Asks for the page before the head; from page 0 this asks for -1, which AddPage
                // ignores.
                m_UIMod?.OnEvent(171, controlID, new object[] {mPageLst[0].pageIndex - 1});
                timeOut = TIME_OUT;
                slideState = SlideState.DragDown_Update;
                break;
            case SlideState.DragUp_ReachHold:
                if (mPageLst == null || mPageLst.Count == 0)
                {
                    break;
                }

                m_UIMod?.OnEvent(171, controlID, new object[] {mPageLst[mPageLst.Count - 1].pageIndex + 1});
                timeOut = TIME_OUT;
                slideState = SlideState.DragUp_Update;
                break;
            case SlideState.DragUp_Update:
                // OnScroll already sent this request during the drag and the state has not
                // changed, so Update will not start ResetPos; it is started here instead.
                StartCoroutine(ResetPos());
                break;
            case SlideState.DragDown_Update:
                // OnScroll never sets DragDown_Update, so this state is logged when reached.
                Debugger.LogError("错误的状态设定" + slideState.ToString());
                break;
        }
    }

    private void OnScroll(Vector2 delta)
    {
        if (!draging) return;
        float nowPos = rectTran.anchoredPosition.y;
        // Example with thresholds -100 and -150: y=-160 gives ReachHold, -120 gives TipShow, -50
        // gives None, and exactly 0 keeps the current state.
        if (nowPos <= 0)
        {
            //判定在顶部的请求位置
            if (nowPos < topReachPos)
            {
                slideState = SlideState.DragDown_ReachHold;
            }
            else if (nowPos < topTipPos)
            {
                slideState = SlideState.DragDown_TipShow;
            }
            else if (nowPos < 0)
            {
                slideState = SlideState.None;
            }
        }
        else if (nowPos > 0 && dragUpable)
        {
            //判定在底部的请求位置
            if (nowPos > bottomReachPos)
            {
                slideState = SlideState.DragUp_ReachHold;
                if (!dragUpExecute)
                {
                    dragUpExecute = true;
                    m_UIMod?.OnEvent(171, controlID, new object[] {mPageLst[mPageLst.Count - 1].pageIndex + 1});
                    timeOut = TIME_OUT;
                    slideState = SlideState.DragUp_Update;
                }
            }
            else if (nowPos > bottomTipPos)
            {
                slideState = SlideState.DragUp_TipShow;
            }
            else if (nowPos > 0)
            {
                slideState = SlideState.None;
            }
        }

        // After the request, the state stays DragUp_Update for the rest of the drag, even if the
        // content is scrolled back.
        if (dragUpExecute)
        {
            slideState = SlideState.DragUp_Update;
        }

        switch (slideState)
        {
            case SlideState.None:
            case SlideState.DragDown_Update:
                break;
            case SlideState.DragDown_TipShow:
                // Progress from tip to reach. At y=-125: (-25)/(-50) = 0.5.
                topEffect.UpdateTipPos((nowPos - topTipPos) / (topReachPos - topTipPos));
                break;
            case SlideState.DragDown_ReachHold:
                // Beyond the reach position, the value grows from 1 and is capped at 2. At y=-200:
                // (-50)/(-50)/2 = 0.5, so the value is 1.5.
                topEffect.UpdateTipPos(1 + Mathf.Clamp01((nowPos - topReachPos) / (topReachPos - topTipPos) / 2));

                break;
            case SlideState.DragUp_TipShow:
                // With bottomTip 600 and bottomReach 650, y=625 gives 0.5.
                bottomEffect.UpdateTipPos((nowPos - bottomTipPos) / (bottomReachPos - bottomTipPos));
                break;
            case SlideState.DragUp_ReachHold:
            case SlideState.DragUp_Update:
                bottomEffect.UpdateTipPos(1 +
                                       Mathf.Clamp01((nowPos - bottomReachPos) / (bottomReachPos - bottomTipPos) /
                                           2));
                break;
        }
    }

    #endregion

    #region pool

    //单次页面销毁，释放到对象池的过程
    private void RemoveChild2Pool(PageInList P)
    {
        // Rows go back to the pool and leave m_ShowList; the caller removes the page from
        // mPageLst.
        for (int i = 0; i < P.childLst.Count; i++)
        {
            P.childLst[i].gameObject.SetActive(false);
            m_ShowList.Remove(P.childLst[i]);
            m_PoolList.Add(P.childLst[i]);
        }
    }

    /// <summary>
    /// 释放整个列表内的子对象
    /// </summary>
    private void Clear()
    {
        // Empties both the shown rows and the pages; the pooled rows stay for reuse.
        if (m_ShowList.Count > 0)
        {
            for (int i = 0; i < m_ShowList.Count; i++)
            {
                m_ShowList[i].gameObject.SetActive(false);
                m_PoolList.Add(m_ShowList[i]);
            }
        }

        m_ShowList.Clear();
        mPageLst.Clear();
    }

    #endregion

    private void OnDestroy()
    {
        Clear();
        m_PoolList.Clear();
        // Removes the listeners added in Awake.
        _scrollRect.onValueChanged.RemoveListener(OnScroll);

        _scrollRect.OnDragEnd.RemoveListener(OnDragEnd);
        _scrollRect.OnDragBegin.RemoveListener(OnDragBegin);
    }

    #region 其他更新UI调用

    public void UpdateNoMoreState(bool state)
    {
        slideState = SlideState.None;
        // When the content fits inside the viewport there is nothing to scroll past, so the end
        // marker is forced hidden.
        if (rectTran.rect.height <= rectTranParent.rect.height & state)
        {
            Debugger.LogError(
                $"容器大小{rectTran.rect.height},{rectTran.rect.size}小于视窗 {rectTranParent.rect.height},{rectTranParent.rect.size}，不显示没有更多提示");
            state = false;
        }

        if (itemNoMore != null)
        {
            itemNoMore.gameObject.SetActive(state);
            // Moves the marker below every row, including rows added since the last call.
            itemNoMore.SetAsLastSibling();
        }

        // Showing or hiding the marker changes the content height, so the thresholds are
        // recomputed.
        UpdateBounds();
    }

    public void UpdateLoadMoreState(bool state)
    {
        dragUpable = state;
    }

    private void ResetPageList()
    {
        mPageLst.Clear();
    }

    private void AddPageBeforeList(PageInList page)
    {
        if (mPageLst.Count < pageCountInShow)
        {
            if (mPageLst.Count == 0)
            {
                mPageLst.Add(page);
            }
            else
            {
                mPageLst.Add(mPageLst[mPageLst.Count - 1]);
                for (int i = mPageLst.Count - 1; i >= 1; i--)
                {
                    mPageLst[i] = mPageLst[i - 1];
                }

                mPageLst[0] = page;
            }
        }
        else
        {
            for (int i = mPageLst.Count - 1; i >= 1; i--)
            {
                mPageLst[i] = mPageLst[i - 1];
            }

            mPageLst[0] = page;
        }
    }

    private void AddPageAfterList(PageInList page)
    {
        if (mPageLst.Count < pageCountInShow)
        {
            mPageLst.Add(page);
        }
        else
        {
            // When two pages are already held, the pages shift one place toward the head, the head
            // drops out, and the new page takes the tail.
            for (int i = 0; i < mPageLst.Count - 1; i++)
            {
                mPageLst[i] = mPageLst[i + 1];
            }

            mPageLst[mPageLst.Count - 1] = page;
        }
    }

    #endregion
}
