/*
 * Shows an invite popup from a query map whose data entry holds the invite info as JSON, with a
 * one-second timer counting while it is shown. The close button and back key do nothing for the
 * first ticks, and the popup closes itself after clostTime ticks. Accepting calls the accept API
 * synchronously, closes the current chat room if the target room differs, and asks for the target
 * room. The info button opens a private message with the inviter instead. Members are protected
 * and virtual so DlgNewTeamInvite can replace the data source and the actions.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using Newtonsoft.Json;
using IxsaRa;
using Selrevio;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.UI;

[UISystemFlag(uiType = UIType.System)]
[UIForceEsc]
public class DlgInvite : DlgBase
{
    /// <summary>
    /// Shared instance that the socket invite handler opens.
    /// </summary>
    public static DlgInvite Ins = new DlgInvite();
    protected Dictionary<string, string> infoDict;
    /// <summary>
    /// Number of one-second timer ticks before the popup closes on its own.
    /// </summary>
    protected int clostTime = 10;

    /// <summary>
    /// Ticks during which the close button and back key are ignored.
    /// </summary>
    protected int noCloseTime = 2;
    protected UIImage iconImg;
    protected UIText userNameText;
    protected UIText gameNameText;

    protected UIText titleText;
    protected UIText buttonText;
    protected InviteInfo info;

    protected int curTime = 0;
    protected GmTimer timer;

    public override void Open(Action closeF, Transform trs, object param)
    {
        infoDict = (Dictionary<string, string>)param;

        LoadPrefab("DlgInvite", closeF, null, "");
    }

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);

        userNameText = m_Dlg.relatedGameObject[0].GetComponent<UIText>();
        gameNameText = m_Dlg.relatedGameObject[1].GetComponent<UIText>();
        iconImg = m_Dlg.relatedGameObject[2].GetComponent<UIImage>();
        // Slot 3 may be empty; the title then stays null and OnRefresh skips it.
        if (m_Dlg.relatedGameObject[3] != null)
        {
            titleText = m_Dlg.relatedGameObject[3]?.GetComponent<UIText>();
        }
        buttonText = m_Dlg.relatedGameObject[4].GetComponent<UIText>();

        SetEvent(10, 100, OnEnterBtnClick);
        SetEvent(10, 200, OnInfoBtnClick);
        SetEvent(10, 300, OnCloseBtnClick);
    }

    public override void OnShow()
    {
        base.OnShow();

        OnRefresh();

        // Starting at -1, the first tick gives 0, so the close button works from the third tick
        // (curTime 2) and auto-close happens on the eleventh (curTime 10).
        curTime = -1;
        timer = TimerManager.Instance.CreateTimer(TimerType.IN_ESCAPED_TIME, true, 1f, UpdateTimer);
    }

    protected virtual void OnRefresh()
    {
        // Throws if the map has no data key; the map comes straight from the invite URL query.
        info = JsonConvert.DeserializeObject<InviteInfo>(infoDict["data"]);
        userNameText.text = info.nickname;
        gameNameText.text = info.game_title;
        if (titleText)
        {
            titleText.text = info.title;
        }
        buttonText.text = info.button_title;
        HttpLoad.inst.LoadGifForAvatar(info.avatar, iconImg);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);

        if (timer != null)
        {
            TimerManager.Instance.RemoveTimer(timer);
            timer = null;
        }
    }

    protected virtual void OnEnterBtnClick(int index, object param)
    {
        // Blocking request keyed by the inviter's capid.
        string responseJson = HttpRequestUtil.GET(LE_API_Hall.ImAccept, 
            $"uid={info.capid}");
        //兼容h5旧代码嵌套了括号的返回值
        if (responseJson.StartsWith("("))
        {
            // Example: ({...}) becomes {...} once both trims have run.
            responseJson = responseJson.Substring(1, responseJson.Length - 1);
        }
        if (responseJson.EndsWith(")"))
        {
            responseJson = responseJson.Substring(0, responseJson.Length - 1);
        }
        AcceptRoomData data = JsonConvert.DeserializeObject<AcceptRoomData>(responseJson);
        if (data.error != 0)
        {
            UIHallUtils.ShowToast(data.error_msg);
            return;
        }

        // The current chat room is closed only when the invite points elsewhere.
        if (data.data.cid != Singleton<TW_RoomMod>.Inst.Cid)
        {
            DlgChatRoom._ins.Close();
        }
        
        Singleton<TW_RoomMod>.Inst.GetRoomInfo(data.data.cid, true, null, false, 0, EnterRoomType.NormalToast, false);
    }

    protected virtual void OnInfoBtnClick(int index, object param)
    {
        var model = new object[]{ 2, info.capid };
        // The popup closes with false before the private message opens; the 2 in the model is
        // passed as given.
        Close(false);
        DlgPrivateMsg._ins.Open(null,null,model);
    }

    protected virtual void OnCloseBtnClick(int index, object param)
    {
        // Example: a click at curTime 1 is ignored; at 2 or more it closes.
        if (curTime < noCloseTime)
        {
            return;
        }
        Close();
    }

    protected virtual void UpdateTimer()
    {
        curTime++;
        if (curTime >= clostTime)
        {
            Close();
        }
    }

    public override void NativeBackBtnEvent(object param)
    {
        OnCloseBtnClick(0, null);
    }
}
