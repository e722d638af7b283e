/*
 * Lists critical lottery wins, one row per GetChatRoomLotteryCriticalLog passed to Open, each with
 * a line of text and the winner's vip icon, or a no-data tip when no list was given. Closing
 * removes this dialog's name from UINameStack only if it is on top, and the back button closes it
 * only when it is the top dialog.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;

public class DlgPetLuckLotteryCriticalLog : DlgBase
{
    public static DlgPetLuckLotteryCriticalLog _ins = new DlgPetLuckLotteryCriticalLog();

    private Transform _recordContent;
    private GameObject _recordItemPrefab;

    /// <summary>
    /// Holds critical-log entries even though its field name matches the plain record dialog's.
    /// </summary>
    private List<GetChatRoomLotteryCriticalLog> _getChatRoomLotteryLogs;
    private GameObject _noDataTip;

    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // A null param keeps any list from an earlier opening.
            _getChatRoomLotteryLogs = param as List<GetChatRoomLotteryCriticalLog>;
        }
        LoadPrefab("DlgPetLuckLotteryCriticalLog", closeF, trs);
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
            // Only a missing list shows the tip; an empty list hides it and builds no rows.
            _noDataTip.SetActive(true);
            return;
        }
        _noDataTip.SetActive(false);
        foreach (var itemData in _getChatRoomLotteryLogs)
        {
            var recordItem = GameObject.Instantiate(_recordItemPrefab, _recordContent, false);
            recordItem.SetActive(true);
            var trfs = recordItem.GetComponent<UIItem>().relatedGameObject;
            // One line combines the winner's nickname, chat room title, star text, description and
            // award title; slot 1 gets the winner's vip icon.
            trfs[0].GetComponent<UIText>().SetText($"{itemData.userinfo.nickname}在{itemData.chatroomTitle}{itemData.starStr}{itemData.desc}"+$",获得了{itemData.awardTitle}");
            HttpLoad.inst.LoadGif(itemData.userinfo.vipicon, trfs[1].GetComponent<UIImage>());
        }
    }
    
    private void OnCloseBtnClick(int a, object b)
    {
        Close();
        if (UINameStack.Count > 0)
        {
            // Pops only when this dialog is on top; TopUIName stays unchanged if nothing is left
            // on the stack.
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
