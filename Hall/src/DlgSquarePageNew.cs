/*
 * RangeScrollView is a nested UIScrollView: once it is dragged past either horizontal end, it
 * forwards the rest of the gesture to an enclosing UIScrollView and a TouchBehaviourCtrl, so the
 * outer view takes over. DlgSquarePageNew is a dialog singleton. Opening it loads its prefab and
 * resets the UI name stack. Init binds control-ID events and asks TW_SquareMod for the parent-ID
 * list. When the reply arrives while the dialog is open, it builds one toggle and one SquarePage
 * per entry, registers each page with the PageMgr and selects the default entry. PageMgr page
 * changes then drive the tab animation, the toggle state and opening the page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameCode.Scripts;
using IxsaRa;
using Game;

public class RangeScrollView : UIScrollView
{
    /// <summary>
    /// Found in Start by searching from the parent transform upward, so this scroll view itself is
    /// skipped and the nearest enclosing UIScrollView is used.
    /// </summary>
    private UIScrollView parentScrollView;
    /// <summary>
    /// GetComponentInParent here starts at this object, so a controller on the same object would be
    /// found first.
    /// </summary>
    private TouchBehaviourCtrl touchCtrl;
    //触发边界时y轴的容错
    private float allowError = 0.05f;
    //当前的父视图拖动状态
    private ParentState parentState;
    //每次滑动的x坐标
    private float lastX;

    /// <summary>
    /// Tracks the forwarded gesture so the parent gets exactly one begin, then drags, then one end.
    /// </summary>
    enum ParentState
    {
        None,
        BeginDrag,
        Drag,
        EndDrag
    }

    protected override void Start()
    {
        base.Start();
        parentScrollView = transform.parent.GetComponentInParent<UIScrollView>();
        touchCtrl = transform.GetComponentInParent<TouchBehaviourCtrl>();
        parentState = ParentState.None;
    }

    /// <summary>
    /// Begin goes to the outer scroll view first, then to the touch controller; subclasses can
    /// override how the parent is driven.
    /// </summary>
    protected virtual void OnParentBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        parentScrollView.OnBeginDrag(eventData);
        touchCtrl.OnBeginDrag(eventData);
    }

    protected virtual void OnParentDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        parentScrollView.OnDrag(eventData);
        touchCtrl.OnDrag(eventData);
    }

    protected virtual void OnParentEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Reset before forwarding, so the next handoff in a later gesture starts again with a
        // begin.
        parentState = ParentState.None;
        parentScrollView.OnEndDrag(eventData);
        touchCtrl.OnEndDrag(eventData);
    }

    public override void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        // The only place lastX is set, so OnDrag measures direction from where the gesture
        // started, not from the previous frame.
        lastX = eventData.position.x;
    }

    public override void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDrag(eventData);
        // Hand off when the pointer is left of its start while already at the right end (>= 1), or
        // right of it while at the left end (<= 0). Example: at position 1, x moving from 300 to
        // 280 hands the drag to the parent.
        if (eventData.position.x<lastX && horizontalNormalizedPosition>=1  || 
            eventData.position.x>lastX && horizontalNormalizedPosition<=0)
        {
            // Frames that fail the test forward nothing but keep the state, so the parent resumes
            // on the next qualifying frame without a second begin.
            if (parentState == ParentState.None)
            {
                parentState = ParentState.BeginDrag;
                OnParentBeginDrag(eventData);
            }
            else if (parentState == ParentState.BeginDrag || parentState == ParentState.Drag)
            {
                parentState = ParentState.Drag;
                OnParentDrag(eventData);
            }
        }
    }

    public override void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        // The parent is sent an end only if it was sent a begin during this gesture.
        if (parentState != ParentState.None)
        {
            OnParentEndDrag(eventData);
        }
    }

}

[UISystemFlag(uiType = UIType.UIType_Timer)]
public class DlgSquarePageNew : DlgBase
{
    /// <summary>
    /// Index i of tg_list, pages and _idListData.List all refer to the same entry.
    /// </summary>
    private List<UIToggle> tg_list = new List<UIToggle>();
    /// <summary>
    /// Index of the selected page; set to the default entry's index when the list is built.
    /// </summary>
    private int pageId = 1;
    private List<SquarePage> pages = new List<SquarePage>();

    public static DlgSquarePageNew _ins = new DlgSquarePageNew();

    public GmTimer m_ApplayTimer;

    private PageMgr _pageView;
    private GameObject reloadObj;
    private GameObject _typeContent;
    private ParentIdListData _idListData;
    private GameObject typeItem;
    private GameObject _pageContent;
    private GameObject pageItem;
    private KaiHeiTabScrollViewAnimation kaiHeiAni;
    private GameObject _postProgress;

    #region 继承自父类的变量 
    protected override string daDianName
    {
        get
        {
            return "square";
        }
    }

    protected override bool autoEnterDaDianPos
    {
        get
        {
            return false;
        }
    }

    #endregion


    #region 生命周期函数
    public override void Open(Action closeF, Transform trs, object param)
    {
        DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.SquarePage;
        // Clearing the stack and then pushing leaves this dialog as the only and top entry.
        LoadPrefab("DlgSquarePageNew", closeF, trs);

        DlgBase.UINameStack.Clear();
        DlgBase.UINameStack.Push(this.mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();

        DaDianMap.EnterPoint(base.DaDianName, null);
    }

    public override void OnInit(GameObject Go)
    {
        #region UI属性赋值
        // The slots are fixed by the prefab's relatedGameObject order; slot 0 is not read here.
        var relateObjs = this.m_Dlg.relatedGameObject;
        this.reloadObj = relateObjs[1];
        this.kaiHeiAni = relateObjs[2].GetComponent<KaiHeiTabScrollViewAnimation>();
        this._typeContent = relateObjs[3];
        this.typeItem = relateObjs[4];
        this._pageView = relateObjs[5].GetComponent<PageMgr>();
        this._pageContent = relateObjs[6];
        this.pageItem = relateObjs[7];
        this._postProgress = relateObjs[8];

        #endregion

        // The second argument is the control ID; 4000 matches the ID given to every type toggle in
        // InitTypeList.
        base.SetEvent(160, 101, OnPageChange);
        base.SetEvent(22, 4000, OnToggleTypeClick);
        base.SetEvent(10, 157, OnSearchClick);
        base.SetEvent(10, -100, OnReloadButtonClick);
        base.SetEvent(10, 200, OnPublishButtonClick);
        base.SetEvent(10, 300, OnCancelPOstButtonClick);
        // The data request is asynchronous, so toggles and pages appear only after the reply.
        InitUI();
    }

    public override void OnShow()
    {
        StatusBarController.Inst.Show();
        TextureLoader.Inst.CleanLoadList();
        base.OnShow();

        // Paired with DelEvent in Clear, not OnHide, so the subscription can outlive a hide.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_NotifyPostProgressShow", PostProgressShowOrHide);

        DlgBottom._ins.Open();
        DlgBottom._ins.SetCurrentType(4);

    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        DlgBottom._ins.Close();
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        // When DlgFloat is open, remote audio streams are unmuted as this dialog hides.
        if (DlgFloat._ins.m_OnOpen)
        {
            AgoraManager.inst.MuteAllRemoteAudioStreams(false);
        }
    }

    public override void Clear()
    {
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_NotifyPostProgressShow", PostProgressShowOrHide);
        
        base.Clear();
        _pageView.Clear();
        tg_list.Clear();
        _idListData = null;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear");
    }
    #endregion


    #region 各种控件UI事件回调
    void PostProgressShowOrHide(object b = null)
    {
        // Anything that converts to 1 shows the bar; null converts to 0 and hides it.
        int a = Convert.ToInt32(b);

        _postProgress.SetActive(a == 1 ? true : false);

        RectTransform tt = this._pageView.transform.rectTransform();
        // Lowers the page view's top edge by 100 while the bar is visible and restores it when
        // hidden.
        tt.offsetMax = new Vector2(tt.offsetMax.x, a == 1 ? -100 : 0);
    }

    void OnReloadButtonClick(int a, object b)
    {
        GetPageData();
    }

    private void OnSearchClick(int a, object b)
    {
        DlgSearch._ins.Open(null, null, SearchType.twj);
    }

    void OnPublishButtonClick(int aTouchID, object aData)
    {
        DlgSquarePost._ins.Open();
    }

    void OnCancelPOstButtonClick(int aTouchID, object aData)
    {
        // The upload flag lives on the shared module and is written under the module's own
        // LockObject.
        lock(IxsaRa.Singleton<TW_SquareMod>.Inst.LockObject)
        {
            IxsaRa.Singleton<TW_SquareMod>.Inst.isUpload = false;
        }

        PostProgressShowOrHide(0);

    }

    void OnToggleTypeClick(int a, object b)
    {
        // b is the toggle's value, which is the entry's list index.
        int index = Convert.ToInt32(b);
        _pageView.Page2Index(index);
    }

    void OnPageChange(int a, object b)
    {
        // b is an object[] whose first element is the new page index.
        int index = (int) (b as object[])[0];
        // Animation speed grows with the distance jumped: from page 1 to 4 gives 36; staying on
        // the same page gives 60. The target is index*1.2/count, e.g. index 2 of 5 gives 0.48.
        float factor = 12 * Mathf.Abs(pageId - index);
        if (factor == 0) factor = 60;
        kaiHeiAni.PlayScrollAnimation(index*1.2f/_idListData.List.Count,factor);
        // The animation runs regardless, but selection state changes only for an index that has a
        // built toggle.
        if (tg_list.Count > index)
        {
            pageId = index;
            Debugger.Log("当前页面ID:" + index);
            tg_list[index].isOn = true;
            pages[index].Open();
        }
    }
    
    #endregion
    
    
    #region 自定义的方法

    void InitUI()
    {
        // Clears the lists, PageMgr children and type items, then issues a fresh request.
        pages.Clear();
        _pageView.pageLst.Clear();
        tg_list.Clear();
        Utils.ClearChild(_typeContent.transform);
        GetPageData();
    }
    #endregion
    
    #region 请求数据并显示
    private void GetPageData()
    {
        Singleton<TW_SquareMod>.Inst.SquareParentIdList((aSucc, aInfo) =>
        {
            // The reply can arrive after the dialog closed; such replies are dropped.
            if (!m_OnOpen)
            {
                return;
            }
            // The reload button is visible only after a failed request.
            reloadObj.SetActive(!aSucc);
            _idListData = aInfo;
            if (!m_OnOpen)
            {
                return;
            }
            InitTypeList();
        });
    }

    private void InitTypeList()
    {
        if (_idListData == null || _idListData.List == null) return;
        UnityEngine.UI.ToggleGroup group = _typeContent.GetComponent<UnityEngine.UI.ToggleGroup>();
        for (int i = 0; i < _idListData.List.Count; i++)
        {
            ParentIdList info = _idListData.List[i];
            GameObject item = UnityEngine.Object.Instantiate(typeItem, _typeContent.transform);
            GameObject[] reTrans = item.GetComponent<UIItem>().relatedGameObject;
            UIToggle toggle = reTrans[0].GetComponent<UIToggle>();
            // Control ID 4000 routes clicks to OnToggleTypeClick, and value i becomes its index
            // argument.
            toggle.controlID = 4000;
            toggle.value = i;
            
            
            //设置图文混排内容
            reTrans[0].GetComponent<UIText>().text = info.Title;
            reTrans[1].GetComponent<UIText>().text = info.Title; //菜单字
            reTrans[2].GetComponent<UIText>().text = info.Title;
            
            toggle.group = group;
            item.transform.localScale = Vector3.one;
            toggle.SetMode();
            // Only the entry whose ParentId equals DefaultId starts switched on.
            toggle.isOn = _idListData.List[i].ParentId == _idListData.DefaultId;
            tg_list.Add(toggle);
            GameObject page = UnityEngine.Object.Instantiate(pageItem, _pageContent.transform);
            page.transform.localScale = Vector3.one;
            SquarePage sp = page.GetComponent<SquarePage>();
            sp.Init(_idListData.List[i].ParentId);
            pages.Add(sp);
            // Registering under i keeps PageMgr indices aligned with pages and tg_list.
            _pageView.AddChild(i, page.transform);

            // If no entry matches DefaultId, pageId keeps its previous value.
            if (_idListData.List[i].ParentId == _idListData.DefaultId)
            {
                pageId = i;
            }
        }

        // Moves the PageMgr to the default page once all entries exist.
        OnToggleTypeClick(4000, pageId);
    }

    /// <summary>
    /// Sends an analytics event with the current page's nav name; the media ids default to -1.
    /// Requires pages to be built.
    /// </summary>
    public void DaDian(string action, int media_user_id = -1, int media_id = -1)
    {
        string nav_name = pages[pageId].GetNavName();

        DaDianMap.DaDian(new { action, nav_name, media_user_id, media_id });
    }
    #endregion
}
