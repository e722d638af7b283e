/*
 * Long-press menu for a text message. Open stores the sender's uid, nickname and text from a
 * MsgTextLongPressHandlerData, and OnInit binds the title label, mention label and mention row.
 * OnShow titles the menu with the nickname and shows the @-mention row only for other users. The
 * buttons copy the text, raise the keyboard event with "@nickname", or cancel.
 */
using System;
using UnityEngine;

public class MsgTextLongPressHandlerData
{
    public int Uid;
    public string NickName;
    public string Msg;
}
/// <summary>
/// 文本长按菜单
/// </summary>
public class DlgMsgTextLongPressHandler : DlgBase
{
    private string _url;
    private int _userId;
    private string _msg;
    private string _nickName = "";
    public static DlgMsgTextLongPressHandler _ins = new DlgMsgTextLongPressHandler();

    private UIText _nameUIText;
    private UIText _nameToMsgUIText;
    private GameObject _msgToSomeBody;

    public override void Open(Action closeF, Transform trs, object param)
    {
        // Any other param type leaves the last opening's values, since the shared _ins instance
        // keeps its fields.
        var data = param as MsgTextLongPressHandlerData;
        if (data != null)
        {
            _nickName = data.NickName;
            _userId = data.Uid;
            _msg = data.Msg;
        }
        Debugger.Log("DlgMsgTextLongPressHandle:" + _nickName);
        LoadPrefab("DlgMsgTextLongPressHandler", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        var gameObject = m_Dlg.relatedGameObject;
        // Prefab order in relatedGameObject: 0 is the title label, 1 the mention label, 2 the
        // mention row.
        _nameUIText = gameObject[0].GetComponent<UIText>();
        _nameToMsgUIText = gameObject[1].GetComponent<UIText>();
        _msgToSomeBody = gameObject[2];

        SetEvent(10, 100, OnCancelBtnClick);
        SetEvent(10, 200, OnMsgToSomeBodyBtnClick);
        SetEvent(10, 300, OnCopyMsgBtnClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        if (_msg == null)
        {
            Close();
        }

        Debugger.Log("DlgMsgTextLongPressHandle===:" + _nickName);

        // The mention row is hidden when the message is the logged-in user's own.
        if (_userId == Selrevio.Const.Store.userData.uid)
        {
            _msgToSomeBody.SetActive(false);
        }
        else
        {
            _msgToSomeBody.SetActive(true);
            _nameToMsgUIText.SetText("@" + _nickName);
        }

        Debugger.Log("DlgMsgTextLongPressHandle=======:" + _nickName);
        _nameUIText.SetText("操作" + _nickName + "的消息");
    }

    private void OnMsgToSomeBodyBtnClick(int a, object b)
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_PullUpNativeKeyBoard",
            "@" + _nickName); //控制显示输入框	
        Close();
    }

    private void OnCopyMsgBtnClick(int a, object b)
    {
        // Copies the raw message text to the system clipboard through Unity's systemCopyBuffer.
        GUIUtility.systemCopyBuffer = _msg;
        UIHallUtils.ShowToast("复制成功");
    }

    private void OnCancelBtnClick(int a, object b)
    {
        // Unlike the other buttons, cancel also clears the complaint flags on both room dialogs
        // before closing.
        DlgChatRoom._ins.GoToComplaint = false;
        DlgSongRoom._ins.GoToComplaint = false;
        Close();
    }
}
