/*
 * Runs the home rank dialog, which has two tabs, charm (0) and gift (1), each backed by a page
 * view, plus a toggle between weekly and total periods. Showing the dialog selects tab 0, and page
 * changes, tab clicks and the period toggle arrive as events bound in OnInit. Selecting a tab or
 * flipping the period records a tracking point and requests the matching list; the callback passes
 * the items and the owner record to that tab's page view. Opening hides the bottom bar and pushes
 * the dialog's name on UINameStack, and hiding brings the bar back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgHomeRank_New : DlgBase
{
    public static DlgHomeRank_New _ins = new DlgHomeRank_New();

    /// <summary>
    /// -1 means no tab is selected yet; _SetTabInfo acts only when the requested tab differs from
    /// this value.
    /// </summary>
    private int _CurrentTabIndex = -1;
    /// <summary>
    /// true requests period 1 and tracks "week"; false requests period 2 and tracks "all".
    /// </summary>
    private bool _IsWeekRank = true;
    
    private GameObject _BgCharm;
    private GameObject _BgGift;
 
    private RankTabBtnWrapper _CharmWrapper;
    private RankTabBtnWrapper _ContributeWrapper;


    private PageMgr _PageView;

    
    
    /// <summary>
    /// Maps a tab index to its page view; OnInit fills it with 0 for charm and 1 for gift.
    /// </summary>
    private Dictionary<int, BaseRankPageView> _Index2PageView = new Dictionary<int, BaseRankPageView>();
   
    protected override string daDianName => "ranking";

    protected override bool autoEnterDaDianPos => false;

    public override void Open(Action closeF, Transform trs, object param)
    {
        DlgBottom._ins.Close();
            
        LoadPrefab("DlgHomeRank_New", closeF, trs);
        UINameStack.Push(this.mz_Name);

        // TopUIName follows the top of the stack, which is this dialog's name, just pushed.
        TopUIName = UINameStack.Peek();
    }

    public override void Clear()
    {
        base.Clear();

        // Restores the same defaults as the field initialisers, so a reopened dialog starts on no
        // tab and the weekly period.
        _CurrentTabIndex = -1;
        _IsWeekRank = true;
        
        _CharmWrapper = null;
        _ContributeWrapper = null;
    }

    public override void OnInit(GameObject Go)
    {
        var gameObjects = this.m_Dlg.relatedGameObject;
        
        _CharmWrapper = new RankTabBtnWrapper(gameObjects[0], true);
        _ContributeWrapper = new RankTabBtnWrapper(gameObjects[1], false);
        _BgCharm = gameObjects[2].gameObject;
        _BgGift = gameObjects[3].gameObject;
        _PageView = gameObjects[4].GetComponent<PageMgr>();

        _Index2PageView = new Dictionary<int, BaseRankPageView>()
        {
            {0, _PageView.pageLst[0].GetOrAddComponent<CharmRankPageView>()},
            {1, _PageView.pageLst[1].GetOrAddComponent<GiftRankPageView>()}
        };

        // Each SetEvent binds a control type and an event id to a handler; the close button, tab
        // click, period toggle, both grid views and the page change are all routed here.
        SetEvent(EN_TraeCtrID.Btn, (int) EN_TRaeEvent.Click, _OnCloseButtonClick);

        SetEvent(EN_TraeCtrID.Btn, (int) EN_TraceEvID.Cross_Back_Alert, _OnClickTab);
        
        SetEvent(EN_TraeCtrID.Btn, (int) EN_TraceEvID.Toggle_SetSelect, _SetWeekMonthInfo);

        SetEvent(EN_TraeCtrID.GridView, (int) EN_TraceEvID.GridView_ShowOrHide_Minimum, _OnWeekItemUpdate);

        SetEvent(EN_TraeCtrID.GridView, (int) EN_TraceEvID.GridView_ShowOrHide_Watch, _OnTotalItemUpdate);

        SetEvent(EN_TraeCtrID.Pop_RoomPackWind, (int) EN_TraceEvID.Pop_RoomPackWind_Open_Rank,
            _OnPageChange);
    }

    public override void OnHide(int Code)
    {
        StatusBarController.Inst.Show();
        
        base.OnHide(Code);

        // Resetting to -1 lets the next OnShow select tab 0 again instead of treating it as a
        // repeat.
        _CurrentTabIndex = -1;

        DlgBottom._ins.Open(null, null, null);
    }

    public override void OnShow()
    {
        StatusBarController.Inst.ShowGray();

        base.OnShow();
        TextureLoader.Inst.CleanLoadList();

        // _SetTabInfo ignores its first argument; 0 picks the charm tab.
        _SetTabInfo(100,  0);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear", null);
    }

    #region 窗口事件管理
    
    private void _OnPageChange(int a, object b)
    {
        // The page event carries the new page index as the first element of an object array.
        var index = (int) ((object[]) b)[0];
        _SetTabInfo(1000, index);
    }
    
    private void _OnCloseButtonClick(int a, object b)
    {
        Close();
        
        // Pops only when this dialog is on top, so another screen's name is never removed.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }

    private void _SetTabInfo(int a, object b)
    {
        var index = Convert.ToInt32(b);
        if (_CurrentTabIndex == index)
        {
            // Selecting tab 0 again runs the close handler; selecting tab 1 again does nothing.
            if (index == 0)
            {
                _OnCloseButtonClick(-1, null);
            }

            return;
        }
        
        // State is set before _DaDian, which reads _CurrentTabIndex to choose the tracking code.
        _CurrentTabIndex = index;
        _DaDian();

        _CharmWrapper.SetActive(_CurrentTabIndex == 0);
        _ContributeWrapper.SetActive(_CurrentTabIndex == 1);

        _BgCharm.SetActive(_CurrentTabIndex == 0);
        _BgGift.SetActive(_CurrentTabIndex == 1);

        if (_CurrentTabIndex == 0)
        {
            _GetCharmRankList();
        }
        else if (_CurrentTabIndex == 1)
        {
            _GetGiftRankList();
        }
    }
    
    #endregion

    #region 获取列表
    private void _GetCharmRankList()
    {
        TW_HallMod.Inst.GetHomeCharmRank(_IsWeekRank ? 1 : 2, (itemList, owner) =>
        {
            // m_OnOpen drops responses that arrive after the dialog has closed.
            if (!m_OnOpen) return;
            _Index2PageView[0].SetData(itemList, owner);
        });
    }

    private void _GetGiftRankList()
    {
        TW_HallMod.Inst.GetHomeGiftRank(_IsWeekRank ? 1 : 2, (itemList, owner) =>
        {
            if(!m_OnOpen) return;
            _Index2PageView[1].SetData(itemList, owner);
        });
    }


    /// <summary>
    /// 请求榜单
    /// </summary>
    private void _OnClickTab(int a, object b)
    {
        var index = Convert.ToInt32(b);
        // This only moves the page view; _CurrentTabIndex and the list request are not changed
        // here.
        _PageView.Page2Index(index);
    }

    /// <summary>
    /// 设置周月榜信息
    /// </summary>
    private void _SetWeekMonthInfo(int a, object b)
    {
        // Flips the period, passes it to every page view (0 for week, 1 for total), and reloads
        // only the current tab's list.
        _IsWeekRank = !_IsWeekRank;

        foreach (var info in _Index2PageView)
        {
            info.Value.OnToggleSelect(_IsWeekRank?0:1);
        }
            
        _DaDian();
            
        if (_CurrentTabIndex == 0)
        {
            _GetCharmRankList();
        }
        else if (_CurrentTabIndex == 1)
        {
            _GetGiftRankList();
        }
    }
    

    

    /// <summary>
    /// Both grid views share one handler, so rows always go to the page view of the current tab.
    /// </summary>
    private void _OnWeekItemUpdate(int a, object b) => _OnItemUpdate(a, b);
    
    private void _OnTotalItemUpdate(int a, object b) => _OnItemUpdate(a, b);

    private void _OnItemUpdate(int a, object b)
    {
        _Index2PageView[_CurrentTabIndex].OnItemUpdate(a, b);
    }
    
    #endregion
    
    #region 定点
    
    private void _DaDian()
    {
        // Any tab other than 0 is tracked as "contribute".
        var ads_pos_actcode = _CurrentTabIndex==0 ? "charm" : "contribute";
        var important = _IsWeekRank ? "week" : "all";
        if (DaDianMap.currentName == daDianName)
        {
            // 这个界面是SKScene，不会在排行榜界面点击后通过OnNewIntent()完成定点切换
            // 此处处理相同定点名称下的切换
            DaDianMap.DaDian(new RankSwitchEvent<string, string, string>("switch", ads_pos_actcode, important));
            return;
        }
        DaDianMap.EnterPoint(daDianName, new RankSwitchEvent<string, string, string>(ads_pos_actcode: ads_pos_actcode, important: important));
    }

    #endregion
}
