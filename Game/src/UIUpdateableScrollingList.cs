/*
 * Implements a vertically recycling list: a fixed pool of clones of a template row, one more than
 * is needed to cover the view, is moved by pointer drags, and any row pushed past one end is
 * wrapped to the other with its data index shifted by the pool size. Each frame Update turns the
 * current mode (dragging, releasing with decaying speed, or aligning back to a rest point) into
 * one movement through GetDistance and applies it with UpdateBoxes. Rows hold no data here; each
 * visible row is filled by raising an event on the parent UI system with its index. Pulls past set
 * thresholds drive a SlideState machine that shows header or footer effects and raises refresh and
 * load-more events. UpdatePage, called back with results, sets the row count and clears pending
 * states, and while loading is Loading a three-second countdown marks it failed if no answer
 * arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// Pointer drag callbacks from the EventSystem feed SetMovement; OnScroll receives wheel events but
/// applies nothing.
/// </summary>
public class UIUpdateableScrollingList : MonoBehaviour,
    IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
{
    /// <summary>
    /// Phase of a pointer step as passed to GetInputInfo and SetMovement; SetMovement treats
    /// Scrolled and None as no-ops.
    /// </summary>
    public enum InputPhase
    {
        None,
        Began,
        Moved,
        Ended,
        Scrolled
    }

    /// <summary>
    /// Snapshot of one pointer step; SetMovement reads only Phase and the y of DeltaLocalPos.
    /// </summary>
    public struct InputInfo
    {
        public InputPhase Phase;
        public Vector2 DeltaLocalPos;
        public Vector2 DeltaLocalPosNormalized;
        public float DeltaTime;

        public override string ToString() => $"Phase: {Phase}, " +
                                             $"DeltaLocalPos: {DeltaLocalPos}, " +
                                             $"DeltaLocalPosNormalized: {DeltaLocalPosNormalized}, " +
                                             $"DeltaTime: {DeltaTime}";
    }


    /// <summary>
    /// Result of moving one row: whether it wrapped from the bottom anchor to the top (JumpToTop)
    /// or the reverse.
    /// </summary>
    public enum BoxPositionState
    {
        Nothing,
        JumpToTop,
        JumpToBottom
    }

    /// <summary>
    /// A pooled row and the data index it currently shows; the index goes below 0 or above
    /// maxContentIndex when the row is scrolled beyond the data, and such rows are hidden.
    /// </summary>
    public class ScrollingItem
    {
        public int index;
        public RectTransform item;
    }

    /// <summary>
    /// Drives the loading, failure and empty overlays through OnLoadingStateChange; Loading also
    /// runs the timeout countdown in Update.
    /// </summary>
    public enum EDataLoadingState
    {
        None ,
        Loading,
        LoadFailed
    }

    /// <summary>
    /// Pull state: TipShow past the tip threshold, ReachHold past the reach threshold, Update while
    /// a refresh or load-more is pending and the list is held open by the header or footer height.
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

    private UIMod m_UIMod;
    /// <summary>
    /// Resolved lazily from the parent UISystem on first use; Awake fills it as well.
    /// </summary>
    private UIMod UIMod
    {
        get
        {
            if (m_UIMod == null) m_UIMod = gameObject.GetComponentInParent<UISystem>();
            return m_UIMod;
        }
    }

    /// <summary>
    /// Sent with every event raised on UIMod.
    /// </summary>
    public int controlID = 0;

    // 瞬时滑动状态
    private SlideState slideState = SlideState.None;
    /// <summary>
    /// Last slideState handed to OnSlideStateChange; Update compares the two so effects are toggled
    /// once per change, in the frame after the state is set.
    /// </summary>
    private SlideState lastSlideState = SlideState.None;

    // 矩形容器
    private RectTransform rectTran;

    // 元素物体
    public Transform item;

    // 元素物体之间的间距
    public float itemSpace;

    // 元素节点容器
    private List<ScrollingItem> itemList;

    // 加载状态
    public EDataLoadingState curLoadingState = EDataLoadingState.None;

    /// <summary>
    /// Last loading state handed to OnLoadingStateChange, compared in Update the same way as
    /// lastSlideState.
    /// </summary>
    private EDataLoadingState recordLoadingState = EDataLoadingState.None;

    // 是否允许下拉加载更多数据
    private bool dragDownable;

    // 是否允许上拉加载更多
    private bool dragUpable;

    // 防止无穷加载数据
    private bool dragUpExecute;

    // 顶部元素
    public UIUpdateEffectItem topEffect;

    // 底部元素
    public UIUpdateEffectItem bottomEffect;

    // 底部无更多的文本
    public Transform itemNoMore;

    // 加载中显示的动画
    public GameObject loadingEffect;

    // 无数据显示的界面
    public GameObject emptyEffect;

    // 加载失败的界面
    public GameObject loadFailedEffect;

    // 请求超时
    private const float TIME_OUT = 3f;

    /// <summary>
    /// Seconds left before a pending request counts as failed; reset to TIME_OUT on each loading
    /// state change and when a pull event is raised, and counted down only while Loading.
    /// </summary>
    private float timeOut;

    // 事件阈值
    private float topReachPos;

    /// <summary>
    /// Tip thresholds sit one effect height beyond the rest position and reach thresholds one and a
    /// half heights; RecalculateEndPoint sets all four.
    /// </summary>
    private float topTipPos;

    private float bottomReachPos;

    private float bottomTipPos;

    // 元素最大可视尺寸
    private float anchorHeight;

    // 元素最大可视尺寸的一半
    private float anchorHeightHalf;

    // 元素的尺寸高度
    private float itemHeight;

    // 元素最大边界锚点位置
    private float anchorTopPos;

    /// <summary>
    /// Rows wrap when they pass either anchor; the gap between the two equals the pool size times
    /// one row plus spacing, so wrapping keeps the spacing even.
    /// </summary>
    private float anchorBottomPos;


    // 元素自动对齐的锚点
    private float firstItemAlignPos;

    /// <summary>
    /// Rest position of the last content row, one spacing above the bottom edge; firstItemAlignPos
    /// is the first pooled row's starting y.
    /// </summary>
    private float lastItemAlignPos;

    // 下拉加载数据对齐的锚点
    private float dragDownAlignPos;

    // 上拉加载数据对齐的锚点
    private float dragUpAlignPos;

    /// <summary>
    /// Index of the last content row, contentLength - 1 after a successful UpdatePage, so -1 for
    /// empty content; starts at 0.
    /// </summary>
    private int maxContentIndex;

    // 用于表示容器移动的状态参数
    private Vector2 pos = new Vector2();

    // 是否重置拖拽状态
    private bool isReset = false;


    // 设备快速滑动的默认速度
    [Header("设备快速滑动的默认速度")]
    public float _maxMovingDistance = 200;

    /// <summary>
    /// Below this absolute per-frame speed a release stops and alignment begins.
    /// </summary>
    private float _stopVelocityThreshold = 1f;
    private float _snap = 0.06f;
    /// <summary>
    /// Upper bound on how far one frame of alignment can move the rows.
    /// </summary>
    private float aligningVelocity = 200f;


    /// <summary>
    /// Running sum of every movement applied since the last ResetList; passed to each hook below.
    /// </summary>
    public float virtualPos = 0;

    /// <summary>
    /// Optional hooks taking virtualPos and a proposed amount and returning the amount to use:
    /// AlignProcess rewrites every movement in UpdateBoxes, EdgeProcess replaces the 0.3 damping
    /// when dragging past an edge.
    /// </summary>
    public Func<float, float, float> AlignProcess;
    public Func<float, float, float> EdgeProcess;

    /// <summary>
    /// Supplies the step taken on the frame a release turns into alignment.
    /// </summary>
    public Func<float, float, float> ReleaseProcess;

    /// <summary>
    /// Replaces the offset computed by CalculateCurrentAlign.
    /// </summary>
    public Func<float, float, float> OverrideAlignProcess;

    private bool _inited;

    // 是否处于拖动状态
    public bool draging;

    // 是否进入自动对齐状态
    public bool aligning;

    // 拖动结束后容器是否处于非自动对齐状态下滑动
    public bool releasing;

    // 返回顶部
    public bool backToTop;

    // 是否进入容器内的组件移动状态
    private bool _moving;

    // 当前机器输入的相对时间
    private float _lastInputTime;

    // 局部坐标
    private Vector2 _lastLocalInputPos;

    // 超出限制后单次拖动的有效距离
    private float _exceedingDistanceLimit;

    // 拖动的距离
    private float _draggingDistance;

    /// <summary>
    /// Scratch list reused by UpdateBoxes to collect wrapped rows; cleared after each use.
    /// </summary>
    private List<ScrollingItem> _itemNeedUpdated = new List<ScrollingItem>();
    /// <summary>
    /// lastVelocity is the per-frame release distance, decayed each frame in GetDistance;
    /// baseVelocity keeps the starting value.
    /// </summary>
    private float baseVelocity;
    private float lastVelocity;


    /// <summary>
    /// 获取排头元素
    /// </summary>
    /// <returns></returns>
    private ScrollingItem GetHeadItem()
    {
        // Linear scan for the smallest index; on equal indexes the error is logged and the earlier
        // row kept. Once built, the list is expected to be non-empty.
        if (itemList == null)
        {
            return null;
        }

        ScrollingItem target = itemList[0];
        for (int i = 1; i < itemList.Count; i++)
        {
            if (itemList[i].index < target.index)
            {
                target = itemList[i];
            }
            else if (itemList[i].index == target.index)
            {
                Debugger.LogError("元素的序号设定不对");
            }
        }

        return target;
    }

    /// <summary>
    /// 获取队尾元素
    /// </summary>
    /// <returns></returns>
    private ScrollingItem GetTailItem()
    {
        // Mirror of GetHeadItem, keeping the largest index.
        if (itemList == null)
        {
            return null;
        }

        ScrollingItem target = itemList[0];
        for (int i = 1; i < itemList.Count; i++)
        {
            if (itemList[i].index > target.index)
            {
                target = itemList[i];
            }
            else if (itemList[i].index == target.index)
            {
                Debugger.LogError("元素的序号设定不对");
            }
        }

        return target;
    }

    private void OnLoadingStateChange()
    {
        // Any state change restarts the countdown.
        timeOut = TIME_OUT;
        switch (recordLoadingState)
        {
            case EDataLoadingState.None:
                // None leaves emptyEffect alone; UpdatePage sets it from the row count.
                loadingEffect.SetActive(false);
                loadFailedEffect.SetActive(false);
                break;
            case EDataLoadingState.Loading:
                // While a pull refresh or load-more is pending its own header or footer effect is
                // showing, so the loading effect stays hidden.
                if (slideState is SlideState.DragUp_Update or SlideState.DragDown_Update || dragUpExecute)
                {
                    loadingEffect.SetActive(false);
                }
                else
                {
                    loadingEffect.SetActive(true);
                }

                loadFailedEffect.SetActive(false);
                emptyEffect.SetActive(false);
                break;
            case EDataLoadingState.LoadFailed:
                loadingEffect.SetActive(false);
                loadFailedEffect.SetActive(true);
                emptyEffect.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// True once no drag, release or alignment remains; Update then stops per-frame movement.
    /// </summary>
    public bool IsMovementEnded()
    {
        return !draging && !releasing && !aligning;
    }


    private void Awake()
    {
        // The template is only cloned, never shown itself.
        if (item != null)
        {
            item.gameObject.SetActive(false);
        }

        m_UIMod = gameObject.GetComponentInParent<UISystem>();

        rectTran = transform.rectTransform();
        // The retry button on the failure view switches back to Loading, which restarts the
        // countdown, and raises event 183 with this transform.
        loadFailedEffect.GetComponentInChildren<UIButton>().onClick.AddListener(() =>
        {
            curLoadingState = EDataLoadingState.Loading;
            UIMod?.OnEvent(183, controlID, transform);
        });
    }

    private void Start()
    {
        InitItems();
    }


    /// <summary>
    /// 初始化容器内的元素
    /// </summary>
    private void InitItems()
    {
        // _inited prevents repeated builds; Update clears it when the view height changes so the
        // pool is rebuilt for the new height.
        if (_inited) return;
        _inited = true;
        if (item == null)
        {
            Debugger.LogError(gameObject.name + " 元素未设定!");
            return;
        }

        // A zero-height template could never fill the view in the loop below.
        if (Mathf.Approximately(item.rectTransform().rect.height, 0))
        {
            Debugger.LogError(gameObject.name + " 元素尺寸不合理!");
            return;
        }

        // Rebuild path: old clones are destroyed before the new pool is made.
        if (itemList != null && itemList.Count > 0)
        {
            Debugger.Log("容器尺寸变化");
            for (int i = 0; i < itemList.Count; i++)
            {
                Destroy(itemList[i].item.gameObject);
            }

            itemList.Clear();
        }

        anchorHeight = rectTran.rect.height;
        anchorHeightHalf = anchorHeight * 0.5f;
        itemList = new List<ScrollingItem>();

        // 生成可充满容器的足够的元素
        var sizeOffset = itemSpace;

        // Example: view 500 high, rows 100 with spacing 10: offsets 10, 120, 230, 340 and 450 each
        // add a row, 560 ends the loop, and the extra call after it gives six rows with sizeOffset
        // ending at 670.
        while (sizeOffset <= anchorHeight)
        {
            AddItemToList(ref sizeOffset);
        }

        AddItemToList(ref sizeOffset);


        // 计算各个锚点位置
        var rect = item.rectTransform();
        itemHeight = rect.rect.height;
        // With that example and pivot 0.5, anchorTopPos = 250 + 50 = 300 and anchorBottomPos = 250
        // - 660 + 50 = -360, a span of 660, exactly six rows of 110.
        anchorTopPos = anchorHeightHalf + rect.pivot.y * itemHeight;
        anchorBottomPos = anchorHeightHalf - (sizeOffset - itemSpace) + rect.pivot.y * itemHeight;
        _exceedingDistanceLimit = itemHeight * 0.3f;

        // With the example, firstItemAlignPos = 190 and lastItemAlignPos = -250 + 10 + 50 = -190;
        // the drag align points sit out by the header and footer heights so those effects stay
        // visible while a request is pending.
        firstItemAlignPos = itemList[0].item.anchoredPosition.y;
        lastItemAlignPos = -anchorHeightHalf + itemSpace + itemHeight * rect.pivot.y;
        dragDownAlignPos = firstItemAlignPos - topEffect.rectTransform().rect.height;
        dragUpAlignPos = lastItemAlignPos + bottomEffect.rectTransform().rect.height;

        RecalculateEndPoint();
    }

    /// <summary>
    /// 计算终点的位置
    /// </summary>
    private void RecalculateEndPoint()
    {
        // Example with a header 80 high and firstItemAlignPos 190: topTipPos = 110 and topReachPos
        // = 70; the bottom pair mirrors this above lastItemAlignPos.
        topReachPos = firstItemAlignPos - topEffect.rectTransform().rect.height * 1.5f;
        topTipPos = firstItemAlignPos - topEffect.rectTransform().rect.height;
        bottomTipPos = lastItemAlignPos + bottomEffect.rectTransform().rect.height;
        bottomReachPos = lastItemAlignPos + bottomEffect.rectTransform().rect.height * 1.5f;
    }

    private void AddItemToList(ref float curSize)
    {
        // Clones the template under the container, hidden until UpdateBoxContent decides, gives it
        // the next index, places it curSize below the top and advances curSize by its height plus
        // spacing.
        ScrollingItem scrollingItem = new ScrollingItem();

        var offsetItem = Instantiate(item, rectTran).rectTransform();
        offsetItem.localScale = Vector3.one;
        scrollingItem.index = itemList.Count;
        offsetItem.name = $"item_{scrollingItem.index}";
        scrollingItem.item = offsetItem;
        offsetItem.gameObject.SetActive(false);

        itemList.Add(scrollingItem);

        SetInitPos(offsetItem, curSize);

        curSize += offsetItem.rect.height;
        curSize += itemSpace;
    }

    private void SetInitPos(RectTransform tr, float offset)
    {
        // Places the row so its top edge sits offset below anchorHeightHalf, allowing for the
        // pivot: height 100, pivot 0.5, offset 10 in a 500 view gives y = 250 - 10 - 50 = 190.
        var itemHeight = tr.rect.height * (1 - tr.pivot.y);
        tr.anchoredPosition = new Vector2(0, anchorHeightHalf - offset - itemHeight);
    }

    /// <summary>
    /// 重新排序整个列表元素
    /// </summary>
    private void ResetList()
    {
        // Returns every row to its starting slot with indexes 0 upward in list order and zeroes
        // virtualPos; visibility and content are left to the caller.
        if (!_inited) InitItems();
        float offset = itemSpace;
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].index = i;
            SetInitPos(itemList[i].item, offset);
            offset += itemList[i].item.rect.height;
            offset += itemSpace;
        }

        // Keeps the loading effect drawn above the rows.
        loadingEffect.transform.SetAsLastSibling();
        virtualPos = 0;
    }


    /// <summary>
    /// 刷新所有元素
    /// </summary>
    private void RefreshAllList()
    {
        // Re-evaluates visibility and raises the fill event for every row, used after the row
        // count changes.
        for (int i = 0; i < itemList.Count; i++)
        {
            UpdateBoxContent(itemList[i]);
        }
    }

    private void Update()
    {
        // A height change invalidates every anchor, so the pool is rebuilt before anything else.
        if (rectTran.rect.height != anchorHeight)
        {
            _inited = false;
            InitItems();
        }
        else
        {
            // Changes made by the drag code are applied here; OnSlideStateChange may set _moving
            // so this same frame starts aligning.
            if (slideState != lastSlideState)
            {
                lastSlideState = slideState;
                OnSlideStateChange();
            }

            if (curLoadingState != recordLoadingState)
            {
                recordLoadingState = curLoadingState;
                OnLoadingStateChange();
            }

            if (curLoadingState == EDataLoadingState.Loading)
            {
                DoTimeFlow();
            }


            // Movement runs only from input until release and alignment end; _moving is cleared
            // once all three flags are off.
            if (!_inited || !_moving) return;
            float deltaPos = GetDistance(Time.deltaTime);
            UpdateBoxes(deltaPos);
            if (!IsMovementEnded()) return;
            _moving = false;
        }
    }


    /// <summary>
    /// 按移动量更新所有元素的位置
    /// </summary>
    /// <param name="movementValue"></param>
    public void UpdateBoxes(float movementValue)
    {
        // virtualPos takes the movement even when it ends up near zero and no row moves.
        if (AlignProcess != null)
            movementValue = AlignProcess(virtualPos, movementValue);

        virtualPos += movementValue; //这个值用于后续获取节点真正位置

        if (Mathf.Approximately(movementValue, 0)) return;

        var boxPositionState = BoxPositionState.Nothing;
        // Every row moves by the same signed amount, so rows wrapping in one call share a
        // direction and the last state seen stands for all of them.
        foreach (var box in itemList)
        {
            var tempBoxState = UpdateLocalTransform(box, movementValue);
            if (tempBoxState == BoxPositionState.Nothing) continue;


            _itemNeedUpdated.Add(box);
            boxPositionState = tempBoxState;
        }

        // Indexes and contents are updated after every row has moved, so sorting by y sees final
        // positions.
        UpdateBoxesInOrder(_itemNeedUpdated, boxPositionState);
        _itemNeedUpdated.Clear();
    }


    private void UpdateBoxesInOrder(List<ScrollingItem> boxes, BoxPositionState positionState)
    {
        if (positionState == BoxPositionState.Nothing) return;
        switch (positionState)
        {
            case BoxPositionState.JumpToTop:
                // Rows that wrapped to the top now show data one pool length earlier: with six
                // rows, index 7 becomes 1. They are refreshed in ascending y order.
                boxes.Sort((a, b) => a.item.anchoredPosition.y.CompareTo(b.item.anchoredPosition.y));
                foreach (var box in boxes)
                {
                    box.index -= itemList.Count;
                    UpdateBoxContent(box);
                }

                break;
            case BoxPositionState.JumpToBottom:
                // Rows wrapped to the bottom move one pool length later and are refreshed from the
                // highest row down.
                boxes.Sort((a, b) => b.item.anchoredPosition.y.CompareTo(a.item.anchoredPosition.y));
                foreach (var box in boxes)
                {
                    box.index += itemList.Count;
                    UpdateBoxContent(box);
                }

                break;
        }
    }

    /// <summary>
    /// 刷新元素数据
    /// </summary>
    /// <param name="box"></param>
    private void UpdateBoxContent(ScrollingItem box)
    {
        
        // Rows outside 0..maxContentIndex are hidden and raise no event; visible rows raise event
        // 180 with their index and transform for the owner to fill.
        var active = box.index >= 0 && box.index <= maxContentIndex;
        box.item.gameObject.SetActive(active);
        box.item.name = $"item_{box.index}";

        if (active)
        {
            UIMod?.OnEvent(180, controlID, box.index, box.item);
        }
    }


    /// <summary>
    /// 更新元素的位置
    /// </summary>
    /// <param name="box"></param>
    /// <param name="deltaPos"></param>
    /// <returns></returns>
    public BoxPositionState UpdateLocalTransform(ScrollingItem box, float deltaPos)
    {
        // Only y changes; x is kept.
        var currentPos = box.item.anchoredPosition.y;
        var majorPos = GetMajorPosition(currentPos + deltaPos, out var isJumpingToTop,
            out var isJumpingToBottom);
        box.item.anchoredPosition = new Vector2(box.item.anchoredPosition.x, majorPos);
        return (isJumpingToTop ? BoxPositionState.JumpToTop :
            isJumpingToBottom ? BoxPositionState.JumpToBottom : BoxPositionState.Nothing);
    }

    private float GetMajorPosition(float positionValue, out bool isJumpingToTop, out bool isJumpingToBottom)
    {
        // Wraps a position that left the span between the anchors to the other end, carrying the
        // overshoot: with anchors -360 and 300, y = 310 overshoots by 10 and becomes -350 with
        // isJumpingToBottom set.
        isJumpingToTop = false;
        isJumpingToBottom = false;
        float jumpDistance = 0;
        var majorPosition = positionValue;

        if (positionValue < anchorBottomPos)
        {
            jumpDistance = anchorBottomPos - positionValue;
            majorPosition = anchorTopPos - jumpDistance;
            isJumpingToTop = true;
        }
        else if (positionValue > anchorTopPos)
        {
            jumpDistance = positionValue - anchorTopPos;
            majorPosition = anchorBottomPos + jumpDistance;
            isJumpingToBottom = true;
        }

        return majorPosition;
    }


    public float GetDistance(float deltaTime)
    {
        float distance = 0;
        // The alignment offset is computed first; its sign says which way the rows must go to
        // reach rest, and a movement of the opposite sign is heading further past an edge.
        var currentAlign = CalculateCurrentAlign();

        if (draging)
        {
            // Each drag event's delta is consumed once; frames with no new event move nothing.
            if (Mathf.Approximately(_draggingDistance, 0))
                return 0;
            distance = _draggingDistance;
            _draggingDistance = 0;
            // Example: dragging by 20 while currentAlign is -30 goes further past the edge and
            // moves only 6 without an EdgeProcess.
            if (currentAlign != 0 && distance * currentAlign < 0)
            {
                if (EdgeProcess != null)
                {
                    distance = EdgeProcess(virtualPos, distance);
                }
                else
                {
                    distance *= 0.3f;
                }
            }

            // Pull thresholds are re-evaluated only while dragging.
            CalculateDragUpOrDown();
        }
        else if (aligning)
        {
            // Each frame moves half the remaining offset, capped at aligningVelocity: an offset of
            // 40 moves 20, then 10, and so on until under 1, which ends alignment.
            distance = currentAlign;
            if (Mathf.Abs(distance) < 1f)
            {
                distance = 0;
                aligning = false;
            }

            distance = Mathf.Lerp(distance, 0, 0.5f);
            distance = LimitMovingDistance(distance, aligningVelocity);
        }
        else if (releasing)
        {
            // Decay is frame-rate independent: over one second of frames the speed is multiplied
            // by 0.135 in total, about 0.967 per frame at 60 frames per second. lastVelocity is
            // used directly as this frame's distance.
            lastVelocity *= Mathf.Pow(0.135f, deltaTime);
            distance = lastVelocity;
            distance = LimitMovingDistance(distance, _maxMovingDistance);

            // Release continues until the speed drops under _stopVelocityThreshold or it is
            // carrying the rows past an edge; then alignment takes over.
            if (!IsTooSlow(distance)
                && !(currentAlign != 0 && distance * currentAlign < 0)
               )
            {
                return distance;
            }

            releasing = false;
            aligning = true;

            if (ReleaseProcess != null)
            {
                distance = ReleaseProcess(virtualPos, distance);
            }
            else
            {
               
                // Without a hook, the hand-over frame moves half the stop threshold.
                distance = _stopVelocityThreshold * 0.5f;
            }
        }

        return distance;
    }

    /// <summary>
    /// 计算下拉上拉时改变状态
    /// </summary>
    private void CalculateDragUpOrDown()
    {
        // Positions come from the head row alone: headDragDown is where row 0 would sit and
        // tailDragUp where the last content row would sit, using a uniform pitch of row height
        // plus spacing. Example: pitch 110, head index 3 at y = -140 gives headDragDown = -140 +
        // 330 = 190, the top rest position.
        var headItem = GetHeadItem();
        var headIndex = -(headItem.index * (itemSpace + itemHeight));
        var headDragDown = headItem.item.anchoredPosition.y - headIndex;
        var tailItemRemainHeight = (maxContentIndex - headItem.index) * (itemSpace + itemHeight);
        var tailDragUp = headItem.item.anchoredPosition.y - tailItemRemainHeight;
        var dest = headDragDown;

        // Pulling down moves row 0 below its rest position; with thresholds 110 and 70, dest 90
        // gives TipShow and dest 60 ReachHold.
        if (dest <= firstItemAlignPos && dragDownable)
        {
            if (dest < topReachPos)
            {
                slideState = SlideState.DragDown_ReachHold; //这个状态用于继续下拉会刷新数据
            }
            else if (dest < topTipPos)
            {
                slideState = SlideState.DragDown_TipShow;
            }
            else
            {
                slideState = SlideState.None;
            }
        }


        var dest2 = tailDragUp;

        // Pull-up is only tracked when the content needs most of the pool rows. dragUpExecute
        // makes the load-more event fire once per drag until UpdatePage or the timeout clears it.
        if (dest2 > lastItemAlignPos && dragUpable && maxContentIndex >= itemList.Count - 2)
        {
            if (dest2 > bottomReachPos)
            {
                slideState = SlideState.DragUp_ReachHold;
                if (!dragUpExecute && dragUpable)
                {
                    dragUpExecute = true;
                    UIMod?.OnEvent(182, controlID, 1, transform);
                    timeOut = TIME_OUT;
                    slideState = SlideState.DragUp_Update;
                }
            }
            else if (dest2 > bottomTipPos)
            {
                slideState = SlideState.DragUp_TipShow;
            }
            else
            {
                slideState = SlideState.None;
            }
        }

        // Once load-more was raised, the footer stays in Update until UpdatePage or the timeout
        // clears dragUpExecute.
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
                // Progress runs from 0 at the tip threshold to 1 at the reach threshold: dest 90
                // with 110 and 70 gives 0.5.
                topEffect.UpdateTipPos((dest - topTipPos) / (topReachPos - topTipPos));
                break;
            case SlideState.DragDown_ReachHold:
                // Past the reach threshold the value continues from 1 and is clamped at 2, reached
                // one further header height on: with 70 and 110, dest -10 gives 2.
                topEffect.UpdateTipPos(1 + Mathf.Clamp01((dest - topReachPos) / (topReachPos - topTipPos) / 2));
                break;
            case SlideState.DragUp_TipShow:
                bottomEffect.UpdateTipPos((dest2 - bottomTipPos) / (bottomReachPos - bottomTipPos));
                break;
            case SlideState.DragUp_ReachHold:
            case SlideState.DragUp_Update:
                bottomEffect.UpdateTipPos(1 + Mathf.Clamp01((dest2 - bottomReachPos) / (bottomReachPos - bottomTipPos) / 2));
                break;
            default:
                break;
        }
    }


    private float CalculateCurrentAlign()
    {
        // Returns the distance to move so the content settles; positive moves rows up.
        float currentAlign = 0;
        ScrollingItem headItem = GetHeadItem();
        var headIndex = -(headItem.index * (itemSpace + itemHeight));
        var headDragDown = headItem.item.anchoredPosition.y - headIndex;
        var tailItemRemainHeight = (maxContentIndex - headItem.index) * (itemSpace + itemHeight);
        var tailDragUp = headItem.item.anchoredPosition.y - tailItemRemainHeight;


        // While a request is pending, the rest point is shifted by the header or footer height so
        // that effect stays exposed.
        if (slideState == SlideState.DragDown_Update)
        {
            currentAlign = dragDownAlignPos - headDragDown;
        }
        else if (slideState == SlideState.DragUp_Update)
        {
            currentAlign = dragUpAlignPos - tailDragUp;
        }
        else
        {
            float alignHead = firstItemAlignPos - headDragDown;
            float alignTail = lastItemAlignPos - tailDragUp;
            // alignHead > 0 means row 0 was pulled below its rest; alignTail < 0 means the last
            // row was pushed above its rest. When both ends are beyond, as with content shorter
            // than the view, the nearer wins: three rows, head at 240 after a 50 upward drag, give
            // alignHead -50 and alignTail -190 - 20 = -210, so -50 returns to the top.
            if (alignHead > 0)
            {
                currentAlign = alignHead;
            }
            else if (Mathf.Approximately(alignHead, 0))
            {
                currentAlign = 0;
            }
            else if (alignTail < 0)
            {
                if (Mathf.Abs(alignHead) < Mathf.Abs(alignTail))
                {
                    currentAlign = alignHead;
                }
                else
                {
                    currentAlign = alignTail;
                    // With the no-more row shown, the rows settle higher by its height so that row
                    // stays visible.
                    if (itemNoMore.gameObject.activeSelf)
                    {
                        currentAlign = lastItemAlignPos - tailDragUp + itemNoMore.rectTransform().rect.height;
                    }
                }
            }
            else
            {
                currentAlign = 0;
            }
        }

        if (OverrideAlignProcess != null)
        {
            return OverrideAlignProcess(virtualPos, currentAlign);
        }


        return currentAlign;
    }


    private bool IsTooSlow(float speed) => Mathf.Abs(speed) < _stopVelocityThreshold;

    public static bool IsGoingToFar(float distanceLimit, float targetDistance) =>
        Mathf.Abs(targetDistance) > distanceLimit;

    /// <summary>
    /// Clamps the magnitude and keeps the sign: -350 with limit 200 gives -200.
    /// </summary>
    private float LimitMovingDistance(float value, float limit) =>
        Mathf.Min(Mathf.Abs(value), limit) * Mathf.Sign(value);

    /// <summary>
    /// Any pointer phase marks the list as moving so Update begins processing it.
    /// </summary>
    private void SetMovement(PointerEventData eventData, InputPhase phase)
    {
        var inputInfo = GetInputInfo(eventData, phase);
        SetMovement(inputInfo);
        _moving = true;
    }


    /// <summary>
    /// 鼠标/触摸拖动/推动时的信息
    /// </summary>
    /// <param name="eventData"></param>
    /// <param name="phase"></param>
    /// <returns></returns>
    public InputInfo GetInputInfo(PointerEventData eventData, InputPhase phase)
    {
        // Wheel input becomes a unit step by sign; other phases go through GetDeltaPos, which also
        // tracks the last local point, and Moved then takes the raw pointer delta instead.
        var deltaLocalPos = phase == InputPhase.Scrolled
            ? GetScrollDeltaPos(eventData.scrollDelta)
            : GetDeltaPos(eventData.position, phase);

        if (phase == InputPhase.Moved)
        {
            deltaLocalPos = eventData.delta;
        }

        // Normalised by the rect's max corner, so the result depends on the container's pivot.
        var deltaLocalPosNormalized = new Vector2(deltaLocalPos.x / rectTran.rect.max.x,
            deltaLocalPos.y / rectTran.rect.max.y);

        var currentTime = Time.realtimeSinceStartup;
        // Began and Scrolled start a new timing run, so their DeltaTime is 0; later phases get the
        // unscaled time since the previous input.
        if (phase == InputPhase.Began || phase == InputPhase.Scrolled) _lastInputTime = currentTime;
        var deltaTime = currentTime - _lastInputTime;
        _lastInputTime = currentTime;

        // DeltaLocalPos in the result holds the raw event delta in every phase; the converted
        // value above only feeds the normalised field.
        return new InputInfo
        {
            Phase = phase,
            DeltaLocalPos = eventData.delta,
            DeltaLocalPosNormalized = deltaLocalPosNormalized,
            DeltaTime = deltaTime
        };
    }

    /// <summary>
    /// A zero y counts as down.
    /// </summary>
    private Vector2 GetScrollDeltaPos(Vector2 scrollDelta) =>
        scrollDelta.y > 0 ? Vector2.up : Vector2.down;

    /// <summary>
    /// 鼠标拖动/滚轮滚动时的增量
    /// </summary>
    /// <param name="screenInputPos"></param>
    /// <param name="phase"></param>
    /// <returns></returns>
    private Vector2 GetDeltaPos(Vector2 screenInputPos, InputPhase phase)
    {
        // Converts through Camera.main into the container's local space; Began only records the
        // point and returns zero, later calls return the change since the previous call.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTran, screenInputPos, Camera.main,
            out var localInputPos);
        if (phase == InputPhase.Began)
        {
            _lastLocalInputPos = localInputPos;
            return Vector2.zero;
        }

        var deltaLocalPos = localInputPos - _lastLocalInputPos;
        _lastLocalInputPos = localInputPos;
        return deltaLocalPos;
    }


    public void SetMovement(InputInfo inputInfo)
    {
        // Began halts any release or alignment, Moved feeds the y delta as a drag step, and Ended
        // hands the last y delta over as the release velocity.
        switch (inputInfo.Phase)
        {
            case InputPhase.Began:
                aligning = false;
                releasing = false;

                break;
            case InputPhase.Moved:
                var deltaPos = inputInfo.DeltaLocalPos.y;
                SetMovement(deltaPos, true);
                break;
            case InputPhase.Ended:
                deltaPos = inputInfo.DeltaLocalPos.y;
                var v = deltaPos;
                SetMovement(v, false);
                break;
            case InputPhase.Scrolled:
                break;
        }
    }

    public void SetMovement(float value, bool isDragging)
    {
        // draging follows the argument in both branches, so an Ended phase always ends dragging.
        draging = isDragging;
        if (isDragging)
        {
            _draggingDistance = value;
            aligning = false;
            releasing = false;
        }
        else
        {
            // OnDragEnd runs first so a pull released past the reach threshold becomes a pending
            // refresh; any pull state left then holds the list by aligning instead of flinging.
            OnDragEnd();

            if (slideState == SlideState.None)
            {
                SetMovement(value);
            }
            else
            {
                aligning = true;
            }
        }
    }

    public void SetMovement(float baseVelocity)
    {
        // Speed under the threshold goes straight to alignment; otherwise release starts from this
        // speed, treated as distance per frame.
        if (IsTooSlow(baseVelocity))
        {
            releasing = false;
            aligning = true;
        }
        else
        {
            releasing = true;
            aligning = false;
            this.baseVelocity = baseVelocity;
            lastVelocity = this.baseVelocity;
        }
    }


    private void OnSlideStateChange()
    {
        // Shows at most one of the header and footer effects and sets its stage: 0 tip, 1 reach, 2
        // pending update.
        switch (slideState)
        {
            case  SlideState.None:
                topEffect.gameObject.SetActive(false);
                bottomEffect.gameObject.SetActive(false);
                break;
            case  SlideState.DragDown_TipShow:
                topEffect.gameObject.SetActive(true);
                topEffect.RefreshState(0);
                bottomEffect.gameObject.SetActive(false);
                break;
            case  SlideState.DragDown_ReachHold:
                topEffect.gameObject.SetActive(true);
                topEffect.RefreshState(1);
                bottomEffect.gameObject.SetActive(false);
                break;
            case  SlideState.DragDown_Update:
                topEffect.gameObject.SetActive(true);
                topEffect.RefreshState(2);
                bottomEffect.gameObject.SetActive(false);
                break;
            case  SlideState.DragUp_TipShow:
                topEffect.gameObject.SetActive(false);
                bottomEffect.gameObject.SetActive(true);
                bottomEffect.RefreshState(0);
                break;
            case  SlideState.DragUp_ReachHold:
                topEffect.gameObject.SetActive(false);
                bottomEffect.gameObject.SetActive(true);

                bottomEffect.RefreshState(1);
                break;
            case  SlideState.DragUp_Update:
                topEffect.gameObject.SetActive(false);
                bottomEffect.gameObject.SetActive(true);

                bottomEffect.RefreshState(2);
                break;
        }
        
        // Outside a drag, each change restarts alignment so the rows settle to the new rest point,
        // for example back to the top when UpdateNoMoreState clears a pending refresh.
        if (!draging)
        {
            aligning = true;
            _moving = true;
        }
    }

    private void DoTimeFlow()
    {
        // Reaching zero marks the load failed, clears the pull state so the list settles, and
        // allows load-more to fire again.
        timeOut -= Time.deltaTime;
        if (timeOut <= 0)
        {
            Debugger.LogError("刷新请求超时");
            curLoadingState = EDataLoadingState.LoadFailed;
            slideState = SlideState.None;
            dragUpExecute = false;
        }
    }

    IEnumerator ResetPos()
    {
        if (slideState == SlideState.DragDown_Update || slideState == SlideState.DragUp_Update)
        {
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
        }
    }



    public void ResetContentInViewList(bool state, int contentLength, bool enableLoadMore = false, bool hasMore = false,bool enableReload = true)
    {
        // All motion stops before the rows are reset so no leftover drag or release moves them
        // afterward; the new page data is then applied.
        _moving = false;
        draging = false;
        releasing = false;
        aligning = false;
        ResetList();
        UpdatePage(state, contentLength, enableLoadMore, hasMore,enableReload);
    }


    // The form the room member lists call: one row per item (no grid, no head row), paged by load
    // more; the reset always goes back to the first row.
    public void ResetContentInViewList(bool reloadData, int contentLength, bool isGrid, bool hasHeadEvent, bool isNeedJumpContentIndex1, bool hasMore = false)
        => ResetContentInViewList(reloadData, contentLength, true, hasMore);

    /// <summary>
    /// isNeedJumpContentIndex1 picks between resetting to the first row and updating in place; both
    /// pass load-more enabled and keep reload enabled by default.
    /// </summary>
    public void UpdatePage(bool reloadData, int contentLength, bool isGrid, bool hasHeadEvent, bool isNeedJumpContentIndex1, bool hasMore = false)
    {
        if (isNeedJumpContentIndex1) ResetContentInViewList(reloadData, contentLength, true, hasMore);
        else UpdatePage(reloadData, contentLength, true, hasMore);
    }

    public void UpdatePage(bool state, int contentLength, bool enableLoadMore = false, bool hasMore = false,bool enableReload = true)
    {
        // Any answer clears dragUpExecute so the next pull-up can ask again.
        dragUpExecute = false;
        if (!state)
        {
            //如果获取数据失败
            //首次加载
            if (maxContentIndex == 0)
            {
                curLoadingState = EDataLoadingState.LoadFailed;
                UpdateReloadState(false);
                UpdateLoadMoreState(false);
                UpdateNoMoreState(false);
            }
            else
            {
                //之前已经加载了数据
            }
        }
        else
        {
            curLoadingState = EDataLoadingState.None;
            // contentLength 0 gives -1, which hides every row, and shows the empty view.
            maxContentIndex = contentLength - 1;
            RefreshAllList();
            emptyEffect.SetActive(contentLength == 0);
            UpdateReloadState(enableReload);
            UpdateLoadMoreState(enableLoadMore);
            UpdateNoMoreState(hasMore);
        }
    }

    

    /// <summary>
    /// 更新是否无数据的状态
    /// </summary>
    /// <param name="state"></param>
    public void UpdateNoMoreState(bool state = true)
    {
        // Clearing slideState releases any held header or footer; Update then realigns the rows.
        slideState = SlideState.None;
        // With a pool of six, content of five rows or fewer (maxContentIndex 4 or less) never
        // shows the no-more row.
        if (maxContentIndex <= itemList.Count - 2)
        {
            state = false;
        }

        itemNoMore.gameObject.SetActive(state);
    }

    public void UpdateLoadMoreState(bool state)
    {
        // Gates pull-up tracking in CalculateDragUpOrDown.
        dragUpable = state;
    }


    public void UpdateReloadState(bool state)
    {
        // Gates pull-down tracking in CalculateDragUpOrDown.
        dragDownable = state;
    }

    public void UpdateLoadingState(bool isLoading)
    {
        // Setting Loading starts the countdown in Update.
        curLoadingState = isLoading ? EDataLoadingState.Loading : EDataLoadingState.None;
    }


    private void OnDragEnd()
    {
        // Releasing short of the reach threshold drops the pull; releasing past it at the top
        // raises event 181 and holds the header in DragDown_Update until UpdatePage or the
        // timeout. Pull-up raised its event while dragging, so its states are kept.
        switch (slideState)
        {
            case SlideState.None:
            case SlideState.DragDown_TipShow:
            case SlideState.DragUp_TipShow:
                slideState = SlideState.None;
                break;
            case SlideState.DragDown_ReachHold:
                UIMod?.OnEvent(181, controlID, -1, transform);
                timeOut = TIME_OUT;
                slideState = SlideState.DragDown_Update;
                break;
            case SlideState.DragUp_ReachHold:
                break;
            case SlideState.DragUp_Update:
                break;
            case SlideState.DragDown_Update:
                // Ending a drag in DragDown_Update is logged and the state kept.
                Debugger.LogError($"错误的状态设定{slideState}");
                break;
        }
    }


    public void OnBeginDrag(PointerEventData eventData)
    {
        // Stores the start point so OnDrag can pick the gesture axis on its first movement.
        pos.x = eventData.position.x;
        pos.y = eventData.position.y;
        isReset = false;
        SetMovement(eventData, InputPhase.Began);
    }

    public void OnDrag(PointerEventData eventData)
    {
        var x = Mathf.Abs(eventData.position.x - pos.x);
        var y = Mathf.Abs(eventData.position.y - pos.y);

        // The axis is decided once per gesture: a mainly horizontal first move turns dragging off
        // and the rest of the gesture moves nothing, a vertical one turns it on. Example: a first
        // move 12 across and 5 up counts as horizontal.
        if (!isReset && (x > 0 || y > 0))
        {
            isReset = true;
            if (x > y)
            {
                draging = false;
            }
            else
            {
                draging = true;
            }
        }

        if (!draging) return;
        SetMovement(eventData, InputPhase.Moved);
    }


    public void OnEndDrag(PointerEventData eventData)
    {
        // Ended is passed for every gesture, and the last event delta becomes the release speed.
        SetMovement(eventData, InputPhase.Ended);
    }


    public void OnScroll(PointerEventData eventData)
    {
    }
}
