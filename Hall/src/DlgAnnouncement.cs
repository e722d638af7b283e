/*
 * Shows a dialog of announcements grouped by type tabs, where each row opens its item's h5_url in
 * a web view. The response comes from one of three places: the cached CurAnnouncementResponse of
 * TW_UserMessageMod when the dialog is shown, the UI_RefreshAnnouncement event payload, or the
 * callback of a per-type request made when a tab is switched on. InitData rebuilds the tab list
 * from typeList, then RefreshAnnounceView turns response.list into AnnounceCellData rows and
 * resizes m_ListView. OnMsgItemChange fills rows from _data, and all three click handlers map a
 * row index back to _curAnnouncementResponse.list, so _data and that list must stay in the same
 * order.
 */
using System;
using System.Collections.Generic;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using GameCode.Scripts.Manager;
using IxsaRa;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DlgAnnouncement : DlgBase
{
    /// <summary>
    /// Shared instance, so every open of this dialog works on one set of fields.
    /// </summary>
    public static DlgAnnouncement _ins = new DlgAnnouncement();
    
    /// <summary>
    /// Response currently shown; its list positions are the row indexes the click handlers receive.
    /// It is null until the first response arrives and again after Clear.
    /// </summary>
    private AnnoucementResponse _curAnnouncementResponse;
    private SysMessageResponse _curSysMessageResponse;
    /// <summary>
    /// Rows built from _curAnnouncementResponse.list by RefreshAnnounceView; each entry's index
    /// equals its position in that list.
    /// </summary>
    private SmallList<AnnounceCellData> _data = new SmallList<AnnounceCellData>();
    
    public EnhancedScroller m_Scroller;
    public GameObject m_ItemGameObj;
    public AnnouncementCellView m_AnnouncementCellView;
    
    private bool _calculateLayout;
    public GameObject pullDownToRefreshObj;
    public GameObject releaseToRefreshTipObj;
    private bool _dragging;
    private bool _pullToRefresh;
    private float _pullDownThreshold = 60;
    
    /// <summary>
    /// (id, name) pairs copied from the response typeList; tab i shows pair i and, when switched
    /// on, requests type id.
    /// </summary>
    private List<(int,string)> _announceTypeList;
    /// <summary>
    /// Id of the type last requested from a tab. It starts at 0, so a tab whose id is 0 does not
    /// trigger a request when it is first switched on.
    /// </summary>
    private int _curAnnouceType;

    private Coroutine _initAnnounceViewCoroutine;
    private Coroutine _refreshAnnounceViewCoroutine;

    private UIListView m_ListView;
    private UITab _tab;
    private IEnhancedScrollerDelegate _enhancedScrollerDelegateImplementation;
    
    public override void Open(Action closeF, Transform trs, object param)
    {
        // Marks the chat room's hidden page as this dialog, then pushes the dialog name so
        // OnClickBack can pop it later.
        DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.Announcement;
        LoadPrefab("DlgAnnouncement", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void Clear()
    {
        base.Clear();
        _curAnnouncementResponse = null;
        _curSysMessageResponse = null;
        // Dropping the type list makes GetTabItemCount report 0 until InitData runs again.
        _announceTypeList?.Clear();
        _announceTypeList = null;
    }
    
    public override void OnInit(GameObject Go)
    {
        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        // Related slot 1 of the prefab must hold the row list and slot 0 the tab bar.
        m_ListView = relatedGameObject[1].GetComponent<UIListView>();
        _tab = relatedGameObject[0].GetComponent<UITab>();
        
        // Control id 1000 on tab toggles matches the controlID that TabItemUpdate assigns. The
        // 2000, 3000 and 4000 row clicks all route to ShowAnnounceByIndex.
        SetEvent(10, -1, OnClickBack);
        SetEvent(22, 1000, OnToggleClickTab);
        SetEvent(21,1000, OnToggleValueChange);

        SetEvent(51, 100, OnScrollViewDrag);
        
        SetEvent(10,2000,OnClickMsgBox);
        SetEvent(10, 3000, OnClickDetail);
        SetEvent(10, 4000, OnClickGo);
        
        SetEvent(120, 1000, OnMsgItemChange);
    }


    private void InitData()
    {
        // Rows are cleared first because RefreshAnnounceView only appends; without this, a second
        // response would stack its rows after the old ones.
        _data.Clear();
        _announceTypeList ??= new List<(int, string)>();
        _announceTypeList.Clear();
        foreach (var t in _curAnnouncementResponse.typeList)
        {
            _announceTypeList.Add(new ValueTuple<int, string>(t.id, t.name));
        }
        // The tab callbacks are set before ReInitTab so the rebuild reads the new count and names.
        _tab.SetItemCountFunc(GetTabItemCount);
        _tab.SetUpdateItemFunc(TabItemUpdate);
        _tab.ReInitTab();

        RefreshAnnounceView();
    }

    public override void OnShow()
    {
        base.OnShow();
        
        // Registered on every show and removed in OnHide, so the handler is only live while the
        // dialog is visible.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshAnnouncement ", RefreshAnnouncement);
        
        // A cached response is drawn at once. Otherwise type 0 is requested with the same 1, 0
        // arguments that ChangeAnnounceType uses, and with no callback, so the rows appear only
        // once InitView or RefreshAnnouncement receives data.
        if (Singleton<TW_UserMessageMod>.Inst.CurAnnouncementResponse != null)
        {
            Debugger.Log("dlgannouncement has data");
            InitView(Singleton<TW_UserMessageMod>.Inst.CurAnnouncementResponse);
        }
        else
        {
            Singleton<TW_UserMessageMod>.Inst.GetAnnouncementByPage(0, 1, 0);
        }
    }

    private void InitView(AnnoucementResponse data)
    {
        _curAnnouncementResponse = data;
        InitData();
    }

    private void RefreshAnnouncement(object b = null)
    {
        // A null payload leaves the current view untouched.
        if (b == null)
        {
            return;
        }
        // A payload of another type turns into null here.
        AnnoucementResponse d = b as AnnoucementResponse;
        _curAnnouncementResponse = d;
        InitData();
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);

        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshAnnouncement ", RefreshAnnouncement);
        
        // Each coroutine is stopped on HttpLoad.inst, and only while that object still exists.
        if (_initAnnounceViewCoroutine != null && HttpLoad.inst != null)
        {
            HttpLoad.inst.StopCoroutine(_initAnnounceViewCoroutine);
        }
        if (_refreshAnnounceViewCoroutine != null && HttpLoad.inst != null)
        {
            HttpLoad.inst.StopCoroutine(_refreshAnnounceViewCoroutine);
        }
    }

    #region TAB
    private int GetTabItemCount()
    {
        // Returns 0 before InitData or after Clear, so the tab bar can be built empty.
        return _announceTypeList?.Count ?? 0;
    }

    private void TabItemUpdate(int index, RectTransform rtf, bool isOn)
    {
        // controlID 1000 and value index make a click on this toggle reach OnToggleClickTab with b
        // equal to the tab index.
        UIToggle toggle = rtf.GetComponent<UIToggle>();
        toggle.controlID = 1000;
        toggle.value = index;
        
        UIItem item = rtf.GetComponent<UIItem>();
        // Only a tab that is on and shows a type other than the last requested one fires a
        // request; storing the id afterwards keeps repeated updates of the same tab silent.
        // Example: with ids 0 and 5 and _curAnnouceType 0, switching on tab 1 requests type 5, and
        // going back to tab 0 then requests 0.
        if (isOn && _announceTypeList[index].Item1 != _curAnnouceType)
        {
            ChangeAnnounceType(_announceTypeList[index].Item1);
            _curAnnouceType = _announceTypeList[index].Item1;
        }

        // Both related texts of the tab receive the same type name.
        item.relatedGameObject[0].GetComponent<UIText>().SetText(_announceTypeList[index].Item2);
        item.relatedGameObject[1].GetComponent<UIText>().SetText(_announceTypeList[index].Item2);
    }
    #endregion

    public void OnClickBack(int a, object b)
    {
        // Returns to the message user list before closing this dialog.
        DlgMessageUserList._ins.Open();
        Close();
        // Pops only when this dialog is on top, so a name pushed by a dialog above it is kept.
        // TopUIName then follows the new top and keeps its old value if the stack is empty.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }

    protected override void OnEsc()
    {
        // Escape behaves exactly like the back button.
        OnClickBack(0, null);
    }

    public void OnToggleClickTab(int a, object b)
    {
        // b is the toggle value set in TabItemUpdate, that is, the tab index.
        int index = Convert.ToInt32(b);
        _tab.SwitchToggle(index);
    }

    public void OnToggleValueChange(int a, object b)
    {

    }


    public void OnScrollViewDrag(int a, object b)
    {

    }
    
    /// <summary>
    /// The message box, detail and go buttons behave the same way: b is the row index passed to
    /// ShowAnnounceByIndex.
    /// </summary>
    public void OnClickMsgBox(int a, object b)
    {
        int index = Convert.ToInt32(b);
        ShowAnnounceByIndex(index);
    }
    public void OnClickDetail(int a, object b)
    {
        int index = Convert.ToInt32(b);
        ShowAnnounceByIndex(index);
    }

    public void OnClickGo(int a, object b)
    {
        int index = Convert.ToInt32(b);
        ShowAnnounceByIndex(index);
    }
    
    private void ShowAnnounceByIndex(int index)
    {
        // An index below 0 or at or beyond list.Count is ignored, and so is any index when no
        // response is loaded; for example, with 3 items, index 3 does nothing.
        if (index < 0)
        {
            return;
        }
        if (_curAnnouncementResponse == null)
        {
            return;
        }
        if (index >=  _curAnnouncementResponse.list.Count)
        {
            return;
        }

        string title = _curAnnouncementResponse.list[index].title;
        // Opens the item's h5_url in a web view through RALBETOR.
        RALBETOR.OpenWebView(_curAnnouncementResponse.list[index].h5_url);
    }


    private void ChangeAnnounceType(int type)
    {
        // Rows are cleared at once so the old type's rows are not shown while the request is
        // pending. The callback then replaces the response and starts a fresh row list before
        // rebuilding.
        _data.Clear();
        Singleton<TW_UserMessageMod>.Inst.GetAnnouncementByPage(type, 1, 0,
            item =>
            {
                _curAnnouncementResponse = item;
                _data = new SmallList<AnnounceCellData>();
                RefreshAnnounceView();
            }
        );
    }
    
    #region 公告滚动条
    /// <summary>
    /// UGui层面的初始化列表的数据
    /// </summary>
    private void RefreshAnnounceView()
    {
        // Appends one row per list item, with index set to its list position, so callers must
        // clear or replace _data first. The list view is then resized to _data.Count.
        for (var i = 0; i < _curAnnouncementResponse.list.Count; i++)
        {
            AnnouceItemData msgItemData = _curAnnouncementResponse.list[i];

            _data.Add(new AnnounceCellData()
            {
                annouceItemData = msgItemData,
                index = i
            });
        }
        
        ResizeScroller();
    }

    private void ResizeScroller()
    {
        m_ListView.ReSize(_data.Count);
    }
    
    private void OnMsgItemChange(int a, object b)
    {
        var objArr = b as object[];
        // b is an object array holding the row index and the row's Transform. A row at or beyond
        // _data.Count is left unchanged, as happens while a new response is pending after
        // ChangeAnnounceType cleared _data.
        int index = (int) objArr[0];
        Transform item = (Transform) objArr[1];
        if (_data.Count > index)
        {
            item.GetComponent<AnnouncementCellView>().SetData(_data[index]);
        }
    }
    #endregion
}

/// <summary>
/// Row payload: the announcement item and its position in the response list.
/// </summary>
public class AnnounceCellData
{
    public float cellSize;
    public AnnouceItemData annouceItemData;
    public int index;
}
