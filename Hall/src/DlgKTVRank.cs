/*
 * Runs a ranking dialog whose tabs drive a PageMgr: a tab click with id 100 moves the page view,
 * and each page change calls SetTabInfo with the new index. Open pushes the dialog name on
 * UINameStack and records the stack top as TopUIName. The native back button closes the dialog
 * only while that name is the top. Head clicks with a positive id open the player info dialog for
 * that id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgKTVRank : DlgBase
{
    public static DlgKTVRank _ins = new DlgKTVRank();

    public override void Open(Action closeF, UnityEngine.Transform trs, object param)
    {
        LoadPrefab("DlgKTVRank", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private PageMgr _pageView;

    private List<Transform> _pageViewList;

    override public void OnInit(GameObject Go)
    {
        var relatedGameObject = m_Dlg.relatedGameObject;

        //设置事件
        SetEvent((int)UIEventType.UI_Click, -1, OnCloseButtonClick);
        SetEvent((int)UIEventType.UI_Click, 100, OnClickTab);
        SetEvent((int)UIEventType.UI_Click, 400, SetWeekMonthInfo);

        SetEvent((int)UIEventType.UI_ScrollView_Item, 200, OnItemUpdate);
        SetEvent((int)UIEventType.UI_ScrollView_Item, 300, OnOnlineItemUpdate);

        SetEvent((int)UIEventType.UI_Click, 1000, OnHeadItemClick);

        // Slot 13 of relatedGameObject holds the page view that the tabs drive.
        _pageView = relatedGameObject[13].GetComponent<PageMgr>();
        SetEvent((int)UIEventType.UI_PageViewChangeIndex, 6001, OnPageChange);
    }

    private void OnPageChange(int a, object b)
    {
        object[] objs = b as object[];
        int index = (int)objs[0];
        SetTabInfo(1000, index);
    }

    /// <summary>
    /// 点击头像
    /// </summary>
    public void OnHeadItemClick(int a, object b)
    {
        int index = Convert.ToInt32(b);
        // A zero or negative id is ignored; a positive id is passed as the param to DlgPlayerInfo.
        if (index > 0)
            DlgPlayerInfo._ins.Open(null, null, index);
    }

    //混合榜
    public void OnOnlineItemUpdate(int a, object b)
    {
        // b is an object[] whose first item is the row index.
        object[] objs = b as object[];
        int index = (int)objs[0];
    }

    //分类榜
    public void OnItemUpdate(int a, object b)
    {
        object[] objs = b as object[];
        int index = (int)objs[0];
    }

    void OnCloseButtonClick(int a, object b)
    {
        Close();
    }

    public override void NativeBackBtnEvent(object b)
    {
        // Back presses arriving while another dialog's name is on top are ignored.
        if (TopUIName == mz_Name)
            OnCloseButtonClick(0, null);
    }

    void OnClickTab(int a, object b)
    {
        int index = Convert.ToInt32(b);
        _pageView.Page2Index(index, true);
    }
    void SetTabInfo(int a, object b)
    {
    }
    private void SetWeekMonthInfo(int a, object b)
    {
        //本周榜 本月榜
    }
    /// <summary>
    /// 关闭时调用
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }
    /// <summary>
    /// 打开界面时调用的事件方法
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        TextureLoader.Inst.CleanLoadList();
        // Caches the page list, then selects tab 0 through SetTabInfo.
        _pageViewList = _pageView.pageLst;
        SetTabInfo(100, 0);
    }

}
