/*
 * Shows a chat room's ranking in three tabs: charm (0), contribution (1) and online users (2),
 * each backed by a page of a PageMgr. Open takes the room id, closes other gift displays and
 * pushes the dialog's name on the shared UINameStack; OnInit binds widgets and registers handlers;
 * OnShow selects tab 0. A tab switch, by click or by paging, goes through _SetTabInfo, which
 * toggles tab buttons and backgrounds and starts an asynchronous fetch whose reply goes to that
 * tab's page view. The week/all toggle flips _IsWeekRank, updates every page view and refetches
 * the current tab.
 */
using System;
using System.Collections.Generic;
using Selrevio.Proto;
using UnityEngine;

public class DlgRoomRank_New : DlgBase
{
    /// <summary>
    /// -1 means no tab is selected, so the first request for tab 0 is never treated as a repeat.
    /// </summary>
    private int _CurrentTabIndex = -1;
    private bool _IsWeekRank = true;
    private GameObject _BgCharm;
    private GameObject _BgGift;
    private GameObject _BgOnline;

    public static DlgRoomRank_New _ins = new DlgRoomRank_New();
    private RankTabBtnWrapper _CharmWrapper;
    private RankTabBtnWrapper _ContributeWrapper;
    private RankTabBtnWrapper _OnLineWrapper;
    private PageMgr _PageView;

    /// <summary>
    /// Keys 0 to 2 match the tab indices used by _CurrentTabIndex.
    /// </summary>
    private Dictionary<int, BaseRankPageView> _Index2PageView = new Dictionary<int, BaseRankPageView>();
    /// <summary>
    /// Room id taken from the Open parameter and sent with every rank request.
    /// </summary>
    private int _CID = 0;
    /// <summary>
    /// Returns false; _DaDian enters the "ranking" logging point itself.
    /// </summary>
    protected override bool autoEnterDaDianPos
    {
        get { return false; }
    }
    protected override string daDianName
    {
        get { return "ranking"; }
    }
    public override void Open(Action closeF, Transform trs, object param)
    {
        // 关闭房间坐骑,房间榜单坐骑,互动赠送坐骑动效
        DlgChatRoom._ins.CloseGiftAni();

        // param must be a boxed int; any other type throws InvalidCastException on the cast.
        _CID = (int)param;
        
        // 关闭左边互动区
        DlgShowGiftBarrage._ins.Close();
        DlgShowGift._ins.Close();
        DlgShowFullGift._ins.Close();

        LoadPrefab("DlgRoomRank_New", closeF, trs);
        // Pushed here and popped in _OnCloseButtonClick, but only while this name is still on top
        // of the stack.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
        
    }

    public override void Clear()
    {
        base.Clear();

        _CurrentTabIndex = -1;
        _IsWeekRank = true;

        _CharmWrapper = null;
        _ContributeWrapper = null;
        _OnLineWrapper = null;
    }

    public override void OnInit(GameObject Go)
    {
        UIMod uIMod = m_Dlg;
        // Related objects: 0, 1 and 5 are tab buttons; 2, 3 and 6 are their backgrounds; 4 is the
        // PageMgr.
        _CharmWrapper = new RankTabBtnWrapper(uIMod.relatedGameObject[0], true);
        _ContributeWrapper = new RankTabBtnWrapper(uIMod.relatedGameObject[1]);

        _OnLineWrapper = new RankTabBtnWrapper(uIMod.relatedGameObject[5]);

        _BgCharm = uIMod.relatedGameObject[2].gameObject;
        _BgGift = uIMod.relatedGameObject[3].gameObject;
        _BgOnline = uIMod.relatedGameObject[6].gameObject;

        _PageView = uIMod.relatedGameObject[4].GetComponent<PageMgr>();

        // Pages 0 and 1 share RoomRankPageView, and page 2 uses OnLineRankPageView.
        _Index2PageView = new Dictionary<int, BaseRankPageView>
                          {
        { 0, _PageView.pageLst[0].GetOrAddComponent<RoomRankPageView>() },
        { 1, _PageView.pageLst[1].GetOrAddComponent<RoomRankPageView>() },
        { 2, _PageView.pageLst[2].GetOrAddComponent<OnLineRankPageView>() }
                          };

        SetEvent(10, -1, _OnCloseButtonClick);
        SetEvent(10, 100, _OnClickTab);
        SetEvent(10, 400, _SetWeekMonthInfo);
        // The three item refresh events all forward to the page view of the current tab through
        // _OnItemUpdate.
        SetEvent(53, 200, _OnWeekItemUpdate);
        SetEvent(53, 201, _OnTotalItemUpdate);
        SetEvent(53, 202, _OnOnLineItemUpdate);

        SetEvent(160, 6001, _OnPageChange);
        SetEvent(10, 1000, _OnHeadItemClick);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);

        // Resetting lets the next OnShow select tab 0 again and refetch instead of skipping it as
        // a repeat.
        _CurrentTabIndex = -1;
    }

    public override void OnShow()
    {
        base.OnShow();

        TextureLoader.Inst.CleanLoadList();


        // The first argument is only a tag; 0 selects the charm tab and triggers its fetch.
        _SetTabInfo(100, 0);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear", null);
    }

    private void _OnPageChange(int a, object b)
    {
        // b is an object[] whose first element is the new page index, handled the same way as a
        // tab selection.
        var index = (int)(b as object[])[0];
        _SetTabInfo(1000, index);
    }

    private void _OnHeadItemClick(int a, object b)
    {
        // A uid of 0 or below opens nothing.
        var uid = Convert.ToInt32(b);
        if (uid > 0)
            DlgPlayerInfo._ins.Open(null, null, uid);
    }

    private void _OnCloseButtonClick(int a, object b)
    {
        Close();
        
        // Pops only when this dialog is on top, so another dialog's entry is never removed;
        // TopUIName is then restored from what remains.
        if (DlgBase.UINameStack.Count > 0 && (DlgBase.UINameStack.Peek() == mz_Name))
        {
            DlgBase.UINameStack.Pop();
            if (DlgBase.UINameStack.Count > 0)
            {
                DlgBase.TopUIName = DlgBase.UINameStack.Peek();
            }
        }
    }

    private void _OnClickTab(int a, object b)
    {
        var tabId = Convert.ToInt32(b);

        _PageView.Page2Index(tabId, true);
    }

    private void _SetTabInfo(int a, object b)
    {
        var tabId = Convert.ToInt32(b);
        // A repeated or negative tab does nothing, except that asking for tab 0 while tab 0 is
        // current closes the dialog. Example: tab 1 current and 1 requested is ignored; tab 0
        // current and 0 requested closes.
        if (_CurrentTabIndex == tabId || tabId < 0)
        {
            if (tabId == 0)
            {
                _OnCloseButtonClick(-1, null);
            }

            return;
        }

        _CurrentTabIndex = tabId;

        // Logging runs before the fetch, with the new tab already stored.
        _DaDian();

        // Exactly one tab button and one background stay active, the ones matching the current
        // tab.
        _CharmWrapper.SetActive(_CurrentTabIndex == 0);
        _ContributeWrapper.SetActive(_CurrentTabIndex == 1);
        _OnLineWrapper.SetActive(_CurrentTabIndex == 2);
        _BgCharm.SetActive(_CurrentTabIndex == 0);
        _BgGift.SetActive(_CurrentTabIndex == 1);
        _BgOnline.SetActive(_CurrentTabIndex == 2);
         

        if (_CurrentTabIndex == 0)
            _GetCharmRankList();
        else if (_CurrentTabIndex == 1)
            _GetGiftRankList();
        else if (_CurrentTabIndex == 2) 
            _GetOnLineList();
    }


    private void _GetCharmRankList()
    {
        // 7 is passed for the weekly ranking, otherwise 30. Responses that arrive after the dialog
        // closed are dropped. A reply is used only if the tab it was requested for is still current.
        var tabIndex = _CurrentTabIndex;
        TW_RoomMod.Inst.GetRoomRank(_CID, 50, _IsWeekRank ? 7 : 30, "charm", (itemList, owner) =>
                  {
                      if (!m_OnOpen || tabIndex != _CurrentTabIndex)
                          return;

                      _Index2PageView[tabIndex].SetData(itemList, owner);
                  });
    }

    private void _GetGiftRankList()
    {
        var tabIndex = _CurrentTabIndex;
        // Same flow as the charm fetch, but for the "devote" list.
        TW_RoomMod.Inst.GetRoomRank(_CID, 50, _IsWeekRank ? 7 : 30, "devote", (itemList, owner) =>
                  {
                      if (!m_OnOpen || tabIndex != _CurrentTabIndex)
                          return;

                      _Index2PageView[tabIndex].SetData(itemList, owner);
                  });
    }

    private void _GetOnLineList()
    {
        var tabIndex = _CurrentTabIndex;
        // Two requests in sequence: online user ids first, then user info for those ids. The first
        // reply checks only m_OnOpen, so the second request is sent even after a tab change; the
        // tab check happens on the second reply. num is passed on as the page view's second
        // argument.
        TW_RoomMod.Inst.GetOnlineRankUid(_CID, (uidlIST, num) =>
              {
                if (!m_OnOpen)
                      return;
                TW_RoomMod.Inst.GetOnlineUserInfoByUids(uidlIST, (users) =>
                 {
                     if (!m_OnOpen || tabIndex != _CurrentTabIndex)
                         return;
                     _Index2PageView[tabIndex].SetData(users,num);
                 });

            
              });
    }




    private void _SetWeekMonthInfo(int a, object b)
    {
        // Every page view is told 0 for week and 1 for all, including ones not currently visible.
        _IsWeekRank = !_IsWeekRank;

        foreach (var item in _Index2PageView)
        {
            item.Value.OnToggleSelect(_IsWeekRank ? 0 : 1);
        }

        _DaDian();

        // The online fetch takes no period argument, so the toggle makes it reload the same kind
        // of list.
        if (_CurrentTabIndex == 0)
            _GetCharmRankList();
        else if (_CurrentTabIndex == 1)
            _GetGiftRankList();
        else if (_CurrentTabIndex == 2)
        {
            _GetOnLineList();
        }
    }

    private void _OnWeekItemUpdate(int a, object b)
    {
        _OnItemUpdate(a, b);
    }

    private void _OnTotalItemUpdate(int a, object b)
    {
        _OnItemUpdate(a, b);
    }
    private void _OnOnLineItemUpdate(int a, object b)
    {
        _OnItemUpdate(a, b);
    }

    private void _OnItemUpdate(int a, object b)
    {
        // Relies on _CurrentTabIndex being 0 to 2, the only keys in _Index2PageView.
        _Index2PageView[_CurrentTabIndex].OnItemUpdate(a, b);
    }

    private void _DaDian()
    {
        // Tab 0 reports "charm" and every other tab "contribute"; the period is "week" or "all".
        string typeStr = _CurrentTabIndex == 0 ? "charm" : "contribute";
        string rankStr = _IsWeekRank ? "week" : "all";

        // When the "ranking" point is already current, a "switch" event is logged; otherwise the
        // point is entered with these values.
        if (DaDianMap.currentName == daDianName)
        {
            DaDianMap.DaDian(new RankSwitchEvent<string, string, string>("switch", typeStr, rankStr), "");
        }
        else
        {
            DaDianMap.EnterPoint(daDianName, new RankSwitchEvent<string, string, string>("", typeStr, rankStr));
        }
    }

    public override void NativeBackBtnEvent(object b)
    {
        // The back key acts only while this dialog is the top UI.
        if (DlgBase.TopUIName == mz_Name)
        {
            _OnCloseButtonClick(0, null);
        }
    }
}
