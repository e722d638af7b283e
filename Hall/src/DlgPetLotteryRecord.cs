/*
 * Lists lottery records, one row per GetChatRoomLotteryLog passed to Open, each showing who won
 * which award plus a time string, or a no-data tip when no list was given. Closing pops this
 * dialog's name from UINameStack only when it is on top, and the device back button closes it only
 * when it is the top dialog.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;

public class DlgPetLotteryRecord : DlgBase
{
    public static DlgPetLotteryRecord _ins = new DlgPetLotteryRecord();

    private Transform _recordContent;
    private GameObject _recordItemPrefab;

    private List<GetChatRoomLotteryLog> _getChatRoomLotteryLogs;
    private GameObject _noDataTip;

    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // A null param keeps the list from an earlier opening, since the one shared instance
            // is reused.
            _getChatRoomLotteryLogs = param as List<GetChatRoomLotteryLog>;
        }
        LoadPrefab("DlgPetLotteryRecord", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject go)
    {
        var list = m_Dlg.relatedGameObject;
        // Slots: 0 row container, 1 row template, 2 no-data tip.
        _recordContent = list[0].transform;
        _recordItemPrefab = list[1];
        _noDataTip = list[2];
        SetEvent((int)UguiMaker.EventType.UIButton, 100, OnCloseBtnClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshPetView");
        if (_getChatRoomLotteryLogs == null)
        {
            // Only a missing list shows the tip; an empty list hides it and adds no rows.
            _noDataTip.SetActive(true);
            return;
        }
        _noDataTip.SetActive(false);
        foreach (var itemData in _getChatRoomLotteryLogs)
        {
            var recordItem = GameObject.Instantiate(_recordItemPrefab, _recordContent, false);
            recordItem.SetActive(true);
            var trfs = recordItem.GetComponent<UIItem>().relatedGameObject;
            // Slot 0 joins nickname and award title, and slot 1 holds the time string.
            trfs[0].GetComponent<UIText>().SetText($"{itemData.nickname}获得{itemData.awardTitle}");
            trfs[1].GetComponent<UIText>().SetText(itemData.timeStr);
        }
    }
    
    private void OnCloseBtnClick(int a, object b)
    {
        Close();
        if (UINameStack.Count > 0)
        {
            // Pops only when this dialog is on top; TopUIName keeps its old value when the stack
            // ends up empty.
            if (UINameStack.Peek() == mz_Name)
            {
                UINameStack.Pop();
                if (UINameStack.Count > 0)
                {
                    TopUIName = UINameStack.Peek();
                }
            }
        }
    }

    public override void NativeBackBtnEvent(object b)
    {
        if (TopUIName == mz_Name)
        {
            OnCloseBtnClick(0, null);
        }
    }
}
