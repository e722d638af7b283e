/*
 * Gift confirmation dialog that shows the chosen item and recipient, posts a give-avatar request
 * and reacts to the reply. GiveAvatarCS awaits the POST and rebroadcasts the raw response as the
 * GiveAvatar event. GiveAvatar receives that event only while the dialog is shown, because OnShow
 * subscribes and OnHide unsubscribes. Open pushes the dialog's name onto the shared UINameStack,
 * and closing pops it only when it is on top, so the native back button acts only when this dialog
 * is the top UI.
 */
using Common;
using Common.Config;
using GameCode.Scripts.Manager;
using System;
using System.Collections.Generic;
using Selrevio;
using UnityEngine;

/// <summary>
/// 赠送界面
/// </summary>
public class DlgAvatarGive : DlgBase
{
    private AvatarGiveUI UI;
    private RecommendUserList.RecommendUserInfo data;

    public static DlgAvatarGive _ins = new DlgAvatarGive();

    private ItemData itemData;

    /// <summary>
    /// Sends one gift entry for itemData with a count of 1. rankLevel is the first cloth_type of an
    /// avatar part, or -1 if that array is null or empty. It is 2006 for makeup and stays -1 for
    /// any other item.
    /// </summary>
    public async void GiveAvatarCS()
    {
        // 赠送装扮
        GiveAvatarCS cs = new GiveAvatarCS();
        cs.targetPlayerId = data.userId;
        int rankLevel = -1;
        if (itemData.confAvatarParts != null)
        {
            if (itemData.confAvatarParts.cloth_type?.Length>0)
            {
                rankLevel = itemData.confAvatarParts.cloth_type[0];
            }
        }
        else if(itemData.confMakeup != null)
        {
            rankLevel = 2006;
        }
        else
        {
            ConfSuit confSuit = itemData.confSuit;
        }

        cs.giveAvatarVoList = new List<GiveAvatarCS.Data>() { new GiveAvatarCS.Data(itemData.sn, -1, rankLevel, 1) };

        Debugger.Log("GiveAvatar cs\r\n" + cs.ToJson());

        // The reply is not handled inline. It is dispatched as an event, which reaches the handler
        // registered in OnShow.
        string str = await HttpRequestUtil.POSTAsync(LE_COMMON_API.giveAvatar, cs);

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GiveAvatar", str);
    }

    void OnBtnGiveClick(int a, object b)
    {
        GiveAvatarCS();
    }

    /// <summary>
    /// On code 0 it closes the dialog, broadcasts GiveAvatarSuccess with the reply data when
    /// present, and shows a localized success tip. Any other code shows the server message as a
    /// tip.
    /// </summary>
    void GiveAvatar(object o)
    {
        string str = (string)o;

        Debugger.Log("GiveAvatarSC\r\n" + str);

        GiveAvatarSC sc = DressDataBase<GiveAvatarSC>.FromJson(str);
        if (sc == null)
        {
            Debugger.LogError("GiveAvatarSC ==null");
            return;
        }

        if (sc != null && sc.code == 0)
        {
            OnCloseButtonClick(0, null);
            if (sc.data != null)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GiveAvatarSuccess", sc.data);
            }
            DlgTips._ins.Open(null, null, ConfLocalize.Get(10010015).str);
        }
        else
        {
            DlgTips._ins.Open(null, null, sc.message);
            Debugger.Log(sc.message ?? "");
        }
    }

    //关闭界面
    private void OnCloseButtonClick(int a, object b)
    {
        // Pops only when this dialog is on top, so closing never removes another dialog's entry.
        // TopUIName moves to the new top and is left unchanged when the stack becomes empty.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }

        Close();
    }

    /// <summary>
    /// Ignores the native back button unless this dialog is recorded as the top UI.
    /// </summary>
    public override void NativeBackBtnEvent(object b)
    {
        if (TopUIName != mz_Name)
        {
            return;
        }
        OnCloseButtonClick(0, null);
    }


    //打开界面
    public override void Open(Action closeF, Transform trs, object param)
    {
        // param must be an object[] with the recipient info at [0] and the ItemData at [1].
        object[] datas = param as object[];

        this.data = (RecommendUserList.RecommendUserInfo)datas[0];
        itemData = (ItemData)datas[1];

        LoadPrefab("DlgAvatarGive", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        UI = Go.GetComponent<AvatarGiveUI>();
        SetEvent(10, -1, OnCloseButtonClick); //关闭界面
        SetEvent(10, 100, OnBtnGiveClick);
    }

    //打开界面
    public override void OnShow()
    {
        
        base.OnShow();
        // Subscribed on every show and removed in OnHide, so replies arriving while hidden have no
        // handler here.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("GiveAvatar", GiveAvatar);

        AvatarClothesItem.SetGiveItemMode(UI.item, itemData);

        HttpLoad.inst.LoadGif(data.avatar, UI.playerIcon);
        UI.playerName.text = data.name;
    }


    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("GiveAvatar", GiveAvatar);
    }

}
