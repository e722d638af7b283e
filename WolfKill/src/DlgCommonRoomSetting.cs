/*
 * Room summary dialog. Open requires room info and does nothing without it; OnShow writes the
 * name, cover image, room number and resident hall. Its config button opens DlgCommonRoomConfig
 * with the same info and then closes this dialog.
 */
using IxsaRa;

using System;
using GameCode.Scripts.Manager;
using UnityEngine;

public class DlgCommonRoomSetting : DlgBase
{
    public static DlgCommonRoomSetting _ins = new DlgCommonRoomSetting();

    private SelectRoomExtendInfo _baseInfo;

    private UIText _roomName;
    private UIImage _headBgImage;
    private UIText _roomNumber;
    private UIText _residentRoomText;

    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param == null)
        {
            return;
        }

        // Stored so that OnShow can render it and OnRoomConfig can pass it on unchanged.
        _baseInfo = (SelectRoomExtendInfo)param;
        LoadPrefab("DlgCommonRoomSetting", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        var urlList = m_Dlg.relatedGameObject;
        _roomName = urlList[0].GetComponent<UIText>();
        _headBgImage = urlList[1].GetComponent<UIImage>();
        _roomNumber = urlList[2].GetComponent<UIText>();
        _residentRoomText = urlList[3].GetComponent<UIText>();

        SetEvent(10, 100, OnCancelBtnClick);
        SetEvent(10, 300, OnRoomConfig);
        // Ids 100 and 200 both close the dialog.
        SetEvent(10, 200, OnCancelBtnClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        RefreshView();
    }

    private void RefreshView()
    {
        if (_baseInfo == null)
        {
            return;
        }
        _roomName.SetText(_baseInfo.roomName);
        HttpLoad.inst.LoadGif(_baseInfo.imgCover, _headBgImage, null);
        _roomNumber.SetText("房号:" + _baseInfo.roomId);
        // chatName is split on "丨" and the second segment is shown. For example, "A丨B" displays
        // "驻厅:B", while a name with no separator is shown whole.
        var chatNames = _baseInfo.chatName.Split("丨");
        if (chatNames.Length >= 2)
        {
            _residentRoomText.SetText("驻厅:" + chatNames[1]);
        }
        else
        {
            _residentRoomText.SetText("驻厅:" + _baseInfo.chatName);
        }
    }

    private void OnCancelBtnClick(int a, object b)
    {
        Close();
    }

    private void OnRoomConfig(int a, object b)
    {
        // The config dialog is opened first, and this summary closes afterwards.
        DlgCommonRoomConfig._ins.Open(null, null, _baseInfo);
        Close();
    }
}
