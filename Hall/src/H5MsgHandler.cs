/*
 * Registers the app-wide handlers for numbered messages sent by any H5 page, after initialising
 * H5Window itself. Each handler receives the sending window and the parsed message, then acts on
 * the client. The actions cover entering rooms, opening recharge, private chat, user pages and
 * nested H5 panels, and closing the sender. They also cover jumping to a channel, copying text,
 * relaying data as an event, opening a bind panel and switching the global mic.
 */
using Common;
using SimpleJSON;
using IxsaRa;
using System;
using UnityEngine;

public static class H5MsgHandler
{
    public static void Init()
    {
		Common.H5Window.Init();

        Common.H5Window.AddMsgEvent(1, Do1);//打开房间
        Common.H5Window.AddMsgEvent(2, Do2);//充值
        Common.H5Window.AddMsgEvent(11, Do11);//H5关闭
        Common.H5Window.AddMsgEvent(14, Do14);//打开私聊
        Common.H5Window.AddMsgEvent(22, Do22);//打开二级H5
        Common.H5Window.AddMsgEvent(26, Do26);
        Common.H5Window.AddMsgEvent(30, Do30);//跳转到 - 调度中心、车队、军团、团厅
        Common.H5Window.AddMsgEvent(35, Do35);//复制口令到粘贴板
        Common.H5Window.AddMsgEvent(52, Do52);
        Common.H5Window.AddMsgEvent(53, Do53);//push 数据
        Common.H5Window.AddMsgEvent(54, Do54);//赛宝绑定
        Common.H5Window.AddMsgEvent(60, Do60);//嘟嘟开播静音
    }

    /// <summary>
    /// Leaving for a different room first closes the chat room, and a sender URL containing
    /// /squadron? marks the entry as BattleTeamH5. The full-screen H5 dialog is closed before the
    /// room info request.
    /// </summary>
    static void Do1(Common.H5Window window, JSONNode jsonNode)
    {
        int cid = (int)jsonNode["cid"];

        if (cid != Singleton<TW_RoomMod>.Inst.Cid)
        {
            DlgChatRoom._ins.Close();
        }

        EnterRoomType enterRoomType = EnterRoomType.None;
        if (window.url.Contains("/squadron?"))
        {
            enterRoomType = EnterRoomType.BattleTeamH5;
        }
        DlgFullH5.Ins.Close();
        Singleton<TW_RoomMod>.Inst.GetRoomInfo(cid, true, null, false, 0, enterRoomType);
    }

    static void Do2(Common.H5Window window, JSONNode jsonNode)
    {
        Debugger.Log("唤醒支付系统");
        int typeId = (int)jsonNode["typeid"];
        int mode = 0;
		// The mode is always 0, and the message's price becomes the custom amount.
		DlgIosRecharge._ins.Open(null, null, new DlgAndroidRecharge.RechargeData() { CurMode = mode, CurMoney = (int)jsonNode["price"], IsCustom = true, backPage = "NobilityTitlePage" });
    }

    static void Do11(Common.H5Window window, JSONNode jsonNode)
    {
        Debugger.Log("关闭：" + window.url);
        window.Close();
    }

    static void Do14(Common.H5Window window, JSONNode jsonNode)
    {
        string uid = (string)jsonNode["uid"];
        DlgPrivateMsg._ins.Open(null, null, new object[] { 1, uid, 1 });
    }

    static void Do22(Common.H5Window window, JSONNode jsonNode)
    {
        String url = (String)jsonNode["url"];
        // Types 22 and 52 both open a FullH5Panel without a title and with the sender's native 2D
        // setting; 22 opens it opaque and 52 opens it transparent.
        DlgRoot.instance.OpenPanel<FullH5Panel>(new object[] { url, false, false, window.IsNative2D });
    }

    static void Do26(Common.H5Window window, JSONNode jsonNode)
    {
        int uid = (int)jsonNode["data"]["uid"];
        // The second argument is 0 while the bottom bar dialog is open and 1 otherwise.
        DlgUserMainPage._ins.Open(null, null, new object[] { uid, DlgBottom._ins.m_OnOpen ? 0 : 1 });
    }

    static void Do30(Common.H5Window window, JSONNode jsonNode)
    {
        string fleet_channel_name = (string)jsonNode["data"]["fleet_channel_name"];
        Singleton<TW_RoomMod>.Inst.getChanelInfo(fleet_channel_name);
    }

    static void Do35(Common.H5Window window, JSONNode jsonNode)
    {
        GUIUtility.systemCopyBuffer = (string)jsonNode["data"];
    }
    static void Do52(Common.H5Window window, JSONNode jsonNode)
    {
        String url = (String)jsonNode["url"];
        DlgRoot.instance.OpenPanel<FullH5Panel>(new object[] { url, true, false, window.IsNative2D });
    }

    static void Do53(Common.H5Window window, JSONNode jsonNode)
    {
        // Relays the whole message as a RefreshBattleTeamH5 event, then acknowledges to the sender
        // with type 105.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshBattleTeamH5", jsonNode);
        var result = new JSONObject();
        result["type"] = 105;
        window.CallJs((JSONNode)result);
    }

    static void Do54(Common.H5Window window, JSONNode jsonNode)
    {
        Singleton<TW_BattleTeamMod>.Inst.OpenSaiBaoBindPanel();
    }

    static void Do60(Common.H5Window window, JSONNode jsonNode)
    {
        // Turns the global mic on unless data.mute is true, in which case it turns the mic off.
        if (!jsonNode["data"]["mute"].AsBool)
        {
            AgoraManager.inst.TurnOnGlobalMic();
            return;
        }
        AgoraManager.inst.TurnOffGlobalMic();
    }
}
