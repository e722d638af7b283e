/*
 * Shows a paged list with pull-down refresh at the top and pull-up load-more at the bottom,
 * filling rows through List_Page_ItemOnUpdate events that carry page, row and transform. ReSize
 * replaces everything with page 0, and AddPage appends further pages. Drag callbacks from the
 * parent scroll view feed OnScroll, which turns the content's anchored y into a SlideState using
 * thresholds derived from the two effect heights. Update reacts to each state change by switching
 * the effect visuals and snapping the content, and counts down a timeout while a request is
 * pending. Requests go out as List_Page_TopUpdate with -1 for a refresh or the next page index,
 * and the pending state ends when AddPage, ResetSlideState or the timeout sets it back to None.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using SRF;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rows that belong to one loaded page.
/// </summary>
public class LstIndexP
{
    public int pageIndex;
    public List<Transform> childLst = new List<Transform>();
}


public class UIListViewPage : MonoBehaviour
{
    public int controlID = 0;
    /// <summary> 是否翻转顺序 </summary>
    public bool flip = false;

    /// <summary> 记录的加载数量 </summary>
    public int EveryNum = 10;

    /// <summary> 不算进加载数量的数量 </summary>
    public int ExcludeNum = 0;

    /// <summary>
    /// Down states mean the content is pulled below its top (y negative), and Up states mean it is
    /// pulled past its bottom. TipShow starts past the tip distance, ReachHold past the reach
    /// distance, and Update waits for a reply.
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

    List<Transform> m_PoolList = new List<Transform>();
    List<Transform> m_ShowList = new List<Transform>();
    List<LstIndexP> mPageLst = new List<LstIndexP>();
    public Transform Item;
    private UIMod m_UIMod;
    private UIScrollView _scrollRect;

    /// <summary>
    /// Comparing the two lets Update run OnSlideStateChange once per change instead of every frame.
    /// </summary>
    SlideState slideState = SlideState.None;
    SlideState lastSlideState = SlideState.None;
    /// <summary> 防止极短时间重复操作 </summary>
    private float upTime = 0;
    /// <summary> 请求加载超时时间 </summary>
    private const float TIME_OUT = 3f;
    /// <summary> 请求加载计时器 </summary>
    private float timeOut;

    public UIUpdateEffectItem topEffect;
    /// <summary>
    /// Both top values are negative. With an effect height of 80, tip is -80 and reach is -120.
    /// </summary>
    private float topReachPos;
    private float topTipPos;

    public UIUpdateEffectItem bottomEffect;
    public Transform itemNoMore;
    private float bottomReachPos;
    private float bottomTipPos;
    /// <summary>
    /// Recomputed on every read so it follows the current content height. Example: effect 60,
    /// content 1000, parent 800 gives 90 + 200 = 290, and the tip property below gives 60 + 200 =
    /// 260. The overflow term is added because anchored y equals that overflow when the content is
    /// scrolled to its end.
    /// </summary>
    private float BottomReachPos
    {
        get
        {
            bottomReachPos = bottomEffect.rectTransform().rect.height * 1.5f;
            if (rectTran.rect.height > rectTranParent.rect.height)
            {
                bottomReachPos += rectTran.rect.height - rectTranParent.rect.height;
            }
            return bottomReachPos;
        }
    }
    private float BottomTipPos
    {
        get
        {
            bottomTipPos = bottomEffect.rectTransform().rect.height;
            if (rectTran.rect.height > rectTranParent.rect.height)
            {
                bottomTipPos += rectTran.rect.height - rectTranParent.rect.height;
            }
            return bottomTipPos;
        }
    }
    /// <summary>
    /// dragUpExecute allows one next-page request per drag, and dragUpable gates all bottom pulls.
    /// </summary>
    private bool draging;
    private bool dragUpExecute;

    private bool dragUpable;

    private RectTransform rectTran;
    /// <summary>
    /// The parent's height is used as the visible viewport when computing overflow.
    /// </summary>
    private RectTransform rectTranParent;
    ContentSizeFitter sizeFitter;

    /// <summary>
    /// Static, so all paged lists share one counter, and every ReSize resets it to 0.
    /// </summary>
    static int rowNameIndex = 0;

    void Awake()
    {
        if (Item != null) Item.gameObject.SetActive(false);
        m_UIMod = gameObject.GetComponentInParent<UISystem>();
        _scrollRect = transform.GetComponentInParent<UIScrollView>();
        _scrollRect.content.pivot = new Vector2(0, 1);
        _scrollRect.dragEventOn = true;

        _scrollRect.onValueChanged.AddListener(OnScroll);
        _scrollRect.OnDragBegin.AddListener(OnDragBegin);
        _scrollRect.OnDragEnd.AddListener(OnDragEnd);

        rectTran = (transform as RectTransform);
        rectTranParent = (transform.parent as RectTransform);
        sizeFitter = GetComponent<ContentSizeFitter>();
        // topEffect and bottomEffect must already be assigned here, because their heights set the
        // thresholds.
        RecalculateEndPoint();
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
            DoTimeFlow();
        }
    }

    void OnSlideStateChange()
    {
        switch (slideState)
        {
            case SlideState.None:
                topEffect.gameObject.SetActive(false);
                bottomEffect.gameObject.SetActive(false);
                break;
            case SlideState.DragDown_TipShow:
                topEffect.gameObject.SetActive(true);
                topEffect.RefreshState(UIUpdateEffectItem.StateType.Relase);
                bottomEffect.gameObject.SetActive(false);
                break;
            case SlideState.DragDown_ReachHold:
                topEffect.gameObject.SetActive(true);
                topEffect.RefreshState(UIUpdateEffectItem.StateType.TopDragOk);
                bottomEffect.gameObject.SetActive(false);
                break;
            case SlideState.DragDown_Update:
                topEffect.gameObject.SetActive(true);
                topEffect.RefreshState(UIUpdateEffectItem.StateType.Updating);
                bottomEffect.gameObject.SetActive(false);

                break;
            case SlideState.DragUp_TipShow:
                topEffect.gameObject.SetActive(false);
                bottomEffect.gameObject.SetActive(true);
                bottomEffect.RefreshState(UIUpdateEffectItem.StateType.Relase);
                break;
            case SlideState.DragUp_ReachHold:
                topEffect.gameObject.SetActive(false);
                bottomEffect.gameObject.SetActive(true);
                bottomEffect.RefreshState(UIUpdateEffectItem.StateType.TopDragOk);
                break;
            case SlideState.DragUp_Update:
                topEffect.gameObject.SetActive(false);
                bottomEffect.gameObject.SetActive(true);
                bottomEffect.RefreshState(UIUpdateEffectItem.StateType.Updating);
                break;
        }
        // During a drag the snap is skipped. Releasing the drag changes the state, which runs it
        // then; a bottom request sent during the drag keeps its state, so OnDragEnd runs it.
        if (!draging)
        {
            StartCoroutine(ResetPos());
        }
    }

    /// <summary>
    /// Example: with TIME_OUT 3 at 60 fps, about 180 frames pass before the state falls back to
    /// None, which hides the effects and lets the content spring back.
    /// </summary>
    void DoTimeFlow()
    {
        timeOut -= Time.deltaTime;
        if (timeOut <= 0f)
        {
            Debugger.LogError("刷新请求超时");
            slideState = SlideState.None;
        }
    }

    public void SetMod()
    {
        // Binds to a parent UISystem only if none was found in Awake.
        if (m_UIMod == null) m_UIMod = gameObject.GetComponentInParent<UISystem>();
    }

    IEnumerator ResetPos()
    {
        // While waiting for a reply, bouncing is disabled and the content is tweened to the tip
        // position over 0.3 seconds, which keeps the refresh effect in view. The tween's
        // completion callback sets the position exactly.
        if (slideState == SlideState.DragDown_Update || slideState == SlideState.DragUp_Update)
        {
            _scrollRect.movementType = UIScrollView.MovementType.Unrestricted;
            _scrollRect.elasticity = 0f;
            _scrollRect.inertia = false;
            _scrollRect.StopMovement();
            yield return new WaitForEndOfFrame();
            var targetPosition = Vector2.zero;
            if (slideState == SlideState.DragDown_Update)
            {
                targetPosition.y = topTipPos;
            }
            if (slideState == SlideState.DragUp_Update)
            {
                targetPosition.y = bottomTipPos;
            }
            this.rectTran.DOAnchorPos(targetPosition, 0.3f).SetEase(Ease.OutCirc).onComplete = ()=> rectTran.anchoredPosition = targetPosition;
        }
        else
        {
            // Any other state restores elastic movement, so the scroll view springs the content
            // back by itself.
            _scrollRect.movementType = UIScrollView.MovementType.Elastic;
            _scrollRect.elasticity = 0.135f;
            _scrollRect.inertia = true;
        }
    }

    Transform GetIdleTrs()
    {
        Transform trs = null;
        if (m_PoolList.Count > 0)
        {
            trs = m_PoolList[0];
            m_PoolList.RemoveAt(0);
        }
        else
        {
            trs = Instantiate(Item).transform;
            trs.gameObject.SetActive(false);
            trs.name = (rowNameIndex++).ToString();
        }
        m_ShowList.Add(trs);
        // Detaching first makes the reattach append the row as the last child, so reused rows
        // follow the order they are handed out.
        trs.parent = null;
        trs.SetParent(transform);
        trs.localScale = new Vector3(1, 1, 1);
        trs.gameObject.SetActive(true);
        return trs;
    }

    /// <summary>
    /// async void: the method first waits in 100 ms steps until no drag is in progress, so rows are
    /// never rebuilt under the user's finger.
    /// </summary>
    public async void ReSize(int N, bool Repos = false)
    {
        while (draging)
        {
            await Task.Delay(100);
        }
        itemNoMore.gameObject.SetActive(false);
        rowNameIndex = 0;
        // 循环池子
        if (m_ShowList.Count > 0)
        {
            for (int i = 0; i < m_ShowList.Count; i++)
            {
                m_ShowList[i].gameObject.SetActive(false);
                m_PoolList.Add(m_ShowList[i]);
            }
        }
        m_ShowList.Clear();
        // With Repos set, every row is destroyed and the pool emptied, so later rows are new
        // clones of Item.
        if (Repos)
        {
            for (int i = 0; i < mPageLst.Count; i++)
            {
                for (int j = 0; j < mPageLst[i].childLst.Count; j++)
                {
                    if (mPageLst[i].childLst[j] != null)
                    {
                        DestroyImmediate(mPageLst[i].childLst[j].gameObject);
                    }
                }
                mPageLst[i].childLst.Clear();
            }
            m_PoolList.Clear();
        }
        mPageLst.Clear();
        // All rows from ReSize form page 0, and each is reported as (0, row, transform).
        LstIndexP ap = new LstIndexP(); ap.pageIndex = 0;

        for (int i = 0; i < N; i++)
        {
            Transform trs = GetIdleTrs();
            m_UIMod?.OnEvent(((int)MessageUGUI.List_Page_ItemOnUpdate), controlID, new object[] { 0, i, trs });

            trs.gameObject.SetActive(true);
            ap.childLst.Add(trs);
        }
        mPageLst.Add(ap);
        // Keeps the no-more marker below every row.
        itemNoMore.SetAsLastSibling();
        if (gameObject.activeInHierarchy)
            StartCoroutine(UpdateBounds());
        // Example: EveryNum 10 and ExcludeNum 2 enable load-more for 8 or more rows; fewer rows
        // show the no-more marker.
        if (ExcludeNum > 0)
        {
            UpdateLoadMoreState(N >= EveryNum - ExcludeNum);
            UpdateNoMoreState(N < EveryNum - ExcludeNum);
        }
        else
        {
            UpdateLoadMoreState(N >= EveryNum);
            UpdateNoMoreState(N < EveryNum);
        }
        // The active check is needed because a coroutine cannot start on an inactive object.
        if (Repos && gameObject.activeInHierarchy)
        {
            StartCoroutine(ResetPos());
        }
    }

    IEnumerator UpdateBounds()
    {
        // The size fitter is forced to resize now, and the end thresholds are recomputed after the
        // frame so they use the new content height.
        sizeFitter.SetLayoutVertical();
        yield return new WaitForEndOfFrame();
        RecalculateEndPoint();
        // Clearing the state ends any pending request and hides both effects.
        slideState = SlideState.None;
    }

    public void ResetSlideState()
    {
        // Lets the owner end a pending refresh without adding rows.
        slideState = SlideState.None;
    }

    void RecalculateEndPoint()
    {
        topReachPos = -topEffect.rectTransform().rect.height * 1.5f;
        topTipPos = -topEffect.rectTransform().rect.height * 1f;

        bottomTipPos = bottomEffect.rectTransform().rect.height;
        bottomReachPos = bottomEffect.rectTransform().rect.height * 1.5f;
        if (rectTran.rect.height > rectTranParent.rect.height)
        {
            bottomTipPos += rectTran.rect.height - rectTranParent.rect.height;
            bottomReachPos += rectTran.rect.height - rectTranParent.rect.height;
        }
    }

    private void OnDragBegin(Vector2 delta)
    {
        draging = true;
        dragUpExecute = false;
        // Stops pending snaps and bound updates from an earlier release; a running DOTween tween
        // is not a coroutine and is not stopped. Resetting to None abandons any pending request
        // and its timeout.
        StopAllCoroutines();
        if (slideState == SlideState.DragDown_Update || slideState == SlideState.DragUp_Update)
        {
        }
        slideState = SlideState.None;
    }

    private void OnDragEnd(Vector2 delta)
    {
        draging = false;
        switch (slideState)
        {
            case SlideState.None:
            case SlideState.DragDown_TipShow:
            case SlideState.DragUp_TipShow:
                slideState = SlideState.None;
                break;
            // Releasing past the top reach point asks for a refresh, tagged -1.
            case SlideState.DragDown_ReachHold:
                //请求向下刷新
                m_UIMod?.OnEvent(((int)MessageUGUI.List_Page_TopUpdate), controlID, new object[] { -1, transform });
                timeOut = TIME_OUT;
                slideState = SlideState.DragDown_Update;
                break;
            case SlideState.DragUp_ReachHold:
                //请求向上刷新
                m_UIMod?.OnEvent(((int)MessageUGUI.List_Page_TopUpdate), controlID, new object[] { mPageLst[mPageLst.Count - 1].pageIndex + 1, transform });
                timeOut = TIME_OUT;
                slideState = SlideState.DragUp_Update;
                break;
            case SlideState.DragUp_Update:
                StartCoroutine(ResetPos());
                break;
            case SlideState.DragDown_Update:
                Debugger.LogError("错误的状态设定" + slideState.ToString());
                break;
        }
    }

    void OnScroll(Vector2 delta)
    {
        if (!draging) return;
        float y = rectTran.anchoredPosition.y;

        if (y <= 0)
        {
            // Between topTipPos and 0 the state is None. At exactly 0 none of these branches
            // match, so the state stays as it was.
            if (y < topReachPos)
            {
                slideState = SlideState.DragDown_ReachHold;
            }
            else if (y < topTipPos)
            {
                slideState = SlideState.DragDown_TipShow;
            }
            else if (y < 0)
            {
                slideState = SlideState.None;
            }
        }
        else if (y > 0 && dragUpable)//有底部条
        {
            // Past the bottom reach point the next page is requested at once, without waiting for
            // release, provided this drag has not requested yet and 0.5 seconds have passed.
            if (y > BottomReachPos)
            {
                slideState = SlideState.DragUp_ReachHold;
                if (!dragUpExecute && Time.time - upTime > 0.5f)
                {
                    dragUpExecute = true;
                    upTime = Time.time;
                    //请求向上刷新
                    m_UIMod?.OnEvent(((int)MessageUGUI.List_Page_TopUpdate), controlID, new object[] { mPageLst[mPageLst.Count - 1].pageIndex + 1, transform });
                    timeOut = TIME_OUT;
                    slideState = SlideState.DragUp_Update;
                }
            }
            else if (y > bottomTipPos)
            {
                slideState = SlideState.DragUp_TipShow;
            }
            else if (y > 0)
            {
                slideState = SlideState.None;
            }
        }
        // After a request in this drag, the state stays DragUp_Update even if the user pulls back.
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
                // The effect gets a progress value: 0 at the tip and 1 at the reach point. With
                // tip -80, reach -120 and y -100, it gets 0.5.
                topEffect.UpdateTipPos((y - topTipPos) / (topReachPos - topTipPos));
                break;
            case SlideState.DragDown_ReachHold:
                // Past the reach point the value grows from 1 and is capped at 2. With y -160 it
                // is 1 + 0.5 = 1.5.
                topEffect.UpdateTipPos(1 + Mathf.Clamp01((y - topReachPos) / (topReachPos - topTipPos) / 2));
                break;

            case SlideState.DragUp_TipShow:
                bottomEffect.UpdateTipPos((y - BottomTipPos) / (BottomReachPos - BottomTipPos));
                break;
            case SlideState.DragUp_ReachHold:
            case SlideState.DragUp_Update:
                // With bottom tip 260, reach 290 and y 305, this gives 1 + 0.25 = 1.25.
                bottomEffect.UpdateTipPos(1 + Mathf.Clamp01((y - BottomReachPos) / (BottomReachPos - BottomTipPos) / 2));
                break;
        }
    }

    /// <summary>
    /// A negative page number (the refresh reply) adds nothing. Load-more stays on only when
    /// exactly EveryNum rows arrive; with no rows (AddPage()) the pull ends with no more to load.
    /// </summary>
    public void AddPage(int N = 0, int pIndex = 0)
    {
        if (pIndex < 0)
        {
            return;
        }
        bool less = false;
        if (pIndex < mPageLst[mPageLst.Count - 1].pageIndex)
        {
            less = true;
        }
        // Restarts the 0.5 second gap before the next automatic bottom request.
        upTime = Time.time;
        LstIndexP ap = new LstIndexP(); ap.pageIndex = pIndex;

        for (int i = 0; i < N; i++)
        {
            Transform trs = GetIdleTrs();
            m_UIMod?.OnEvent(((int)MessageUGUI.List_Page_ItemOnUpdate), controlID, new object[] { pIndex, i, trs });

            trs.gameObject.SetActive(true);
            if (less)
            {
            }
            ap.childLst.Add(trs);
        }
        // Pages are appended in arrival order whatever their page number, and the next request
        // uses the last one's number.
        mPageLst.Add(ap);
        UpdateLoadMoreState(N == EveryNum);
        UpdateNoMoreState(N < EveryNum);
        StartCoroutine(UpdateBounds());
    }
    /// <summary>
    /// Moves one page's rows from shown to pool and hides them; the page keeps its own list.
    /// </summary>
    void RemoveChild2Pool(LstIndexP P)
    {
        for (int i = 0; i < P.childLst.Count; i++)
        {
            m_ShowList.Remove(P.childLst[i]);
            m_PoolList.Add(P.childLst[i]);
            P.childLst[i].gameObject.SetActive(false);
        }
    }

    void Clear()
    {
        if (m_ShowList.Count > 0)
        {
            for (int i = 0; i < m_ShowList.Count; i++)
            {
                m_ShowList[i].gameObject.SetActive(false);
                m_PoolList.Add(m_ShowList[i]);
            }
        }
        m_ShowList.Clear();
        // Pages are forgotten but their rows stay in the pool as children.
        mPageLst.Clear();
    }

    void OnDestroy()
    {
        Clear();
        m_PoolList.Clear();
        _scrollRect.onValueChanged.RemoveListener(OnScroll);
        _scrollRect.OnDragEnd.RemoveListener(OnDragEnd);
        _scrollRect.OnDragBegin.RemoveListener(OnDragBegin);
    }


    public void UpdateNoMoreState(bool state)
    {
        slideState = SlideState.None;
        // When the content fits inside the viewport, the marker stays hidden even if requested.
        // For example, 600 of content in an 800 viewport hides it.
        if (rectTran.rect.height <= rectTranParent.rect.height & state)
        {
            state = false;
        }
        itemNoMore.gameObject.SetActive(state);
        itemNoMore.SetAsLastSibling();
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(UpdateBounds());
        }
    }

    /// <summary>
    /// False stops OnScroll from reacting to bottom pulls.
    /// </summary>
    public void UpdateLoadMoreState(bool state)
    {
        dragUpable = state;
    }
}
