/*
 * A chat-room dialog that binds numbered UI controls to handlers and routes each click to
 * TW_RoomMod, AgoraManager or another dialog. It also listens for global events and net messages,
 * but only between DoOnShow and DoOnHide. DoOnInit runs the set-up, and it must create the chat
 * panel before RegistUIEvent binds the long-press handlers to it. DoOnShow takes a snapshot of
 * CID, WheatPosition and TypeID, which DownWheat, ExitRoom and DestroyRoom use later. Entry
 * effects go into a queue. UpdateTime takes one at a time off the queue, and the m_EnterIsOnshow
 * flag blocks the next until a finish signal clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using Game;
using GameCode.Scripts.Manager;
using Newtonsoft.Json;
using NimUtility;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;
using IxsaRa;

/// <summary>
/// Almost every member is protected or virtual, so a subclass can replace click handlers and the
/// checks such as CanShowEffect, ExitRoom and DestroyRoom.
/// </summary>
public class DlgSimpleRoom : DlgBase
{
    /// <summary>
    /// Seat objects keyed by wheat position. Both expression methods fetch a PlayerItem component
    /// from the entry for a position.
    /// </summary>
    protected Dictionary<int, GameObject> m_WheatMap = new();
    /// <summary>
    /// Seat transforms keyed by position. The gift dialogs receive this map so their effects can be
    /// placed over the seats.
    /// </summary>
    protected Dictionary<int, Transform> wheatPosDic = new();
    protected Dictionary<int, PlayerItem> _Pos2PlayerItemDic = new(8);
    /// <summary>
    /// Pending entry effects. AddChatEnterMsg enqueues only entries that have an svga_app, and
    /// UpdateTime dequeues them one at a time in arrival order.
    /// </summary>
    protected Queue<ChatEnterMsgResponseData> m_ChatEnterMsgResponseDataList = new();
    /// <summary>
    /// Filled by InitRankList from rankItem's related objects. SetRankInfo switches these slots on
    /// and off.
    /// </summary>
    protected List<GameObject> m_RankIconList = new();
    protected UIMarqueeText roomNameT;
    protected UIText roomIdT;
    protected UIImage bgImage;
    protected GameObject BottomTip;
    protected DyncScrollView chatArea;
    protected DlgRoomChatMsgPanel dlgRoomChatMsgPanel;
    protected ChatWindow chatWindow;
    /// <summary>
    /// Zero makes the close button return to the previous page with the float window shown. Any
    /// other value starts the game instead.
    /// </summary>
    protected int BackToGameType;
    /// <summary>
    /// CID, WheatPosition and TypeID are snapshots taken in DoOnShow. Until DoOnShow runs they keep
    /// their default of 0.
    /// </summary>
    public int CID;
    public int WheatPosition;

    /// <summary>
    /// A TypeID of 5 chooses the separate branch in ExitRoom, DestroyRoom and OnExpressionClick.
    /// </summary>
    public int TypeID;

    protected GameObject battleTeamBtn;
    protected ChatRoomBottomMenu bottomMenu;
    /// <summary>
    /// Set to true in ShowSvga and cleared by OnPlayFinish or by the PlayEditerSvga callback. While
    /// it is true, UpdateTime starts no new entry effect.
    /// </summary>
    private bool m_EnterIsOnshow = false;
    protected GameObject svgaPrefab;
    protected Transform svgaContainer;
    protected GameObject rankItem;
    /// <summary>
    /// Set to true when the complaint page opens. OnExitRoomBtnClick resets this flag on both the
    /// DlgChatRoom and DlgSongRoom instances.
    /// </summary>
    public bool GoToComplaint = false;
    protected GameObject _bgmBtn;
    protected GameObject _confessionBtn;
    protected GameObject muteIcon;
    protected GameObject notMuteIcon;
    protected GameObject applyMicBtn;
    protected UIText micTimeLabel;
    protected GameObject openMicBtn;
    protected UIText micStateLabel;
    protected GameObject manageMicBtn;
    protected UIText micManageLabel;
    /// <summary>
    /// This is a local flag only, flipped by OnTurnMicClick. It starts as false, meaning the mic is
    /// closed.
    /// </summary>
    protected bool IsOpenMic = false;
    /// <summary>
    /// Seconds left on the mic-apply cooldown. ApplyWheat sets it to 30 and OnApplayTimer counts it
    /// down; any non-zero value blocks a new apply.
    /// </summary>
    protected int m_ApplayTime = 0;
    protected GmTimer m_ApplayTimer;
    protected GameObject _chooseSongBtn;
    protected GameObject teamCaptainTaskBtn;
    protected UIInputField msgInputField;
    protected GameObject _privateChatBtn;
    protected GameObject teamBtn0;
    protected UIText teamLabel0;
    protected GameObject teamBtn1;
    protected GameObject teamBtn2;
    protected GameObject teamBtn3;
    protected GameObject teamBtn4;
    protected GameObject vipBtn;
    protected FixedH5Window battleTeamH5Window;


    /// <summary>
    /// Sets the visibility of each button from the room info, attaches the chat panel, reads the
    /// mute and rank slots, and binds the UI events. RegistUIEvent comes last because it uses
    /// dlgRoomChatMsgPanel, which is created here.
    /// </summary>
    protected void DoOnInit()
    {
        // The song button shows only when OrderSong equals 1. The BGM button and team buttons 1
        // and 3 are always hidden here.
        Utils.SafeActive(_chooseSongBtn, TW_RoomMod.Inst.RoomInfo.OrderSong == 1);
        Utils.SafeActive(_bgmBtn, false);
        Utils.SafeActive(teamBtn1, false);
        Utils.SafeActive(teamBtn3, false);
        // The battle-team button is hidden in song rooms and small rooms. The confession button is
        // hidden only in small rooms.
        Utils.SafeActive(battleTeamBtn, !TW_RoomMod.Inst.IsSongRoom() && !TW_RoomMod.Inst.IsSmallRoom());
        Utils.SafeActive(_confessionBtn, !TW_RoomMod.Inst.IsSmallRoom());
        if (chatArea != null)
        {
            // The panel component is added to the chat area at run time, and the bottom tip is
            // handed to it only when both objects exist.
            dlgRoomChatMsgPanel = chatArea.gameObject.AddComponent<DlgRoomChatMsgPanel>();
            if (dlgRoomChatMsgPanel != null && BottomTip != null)
            {
                dlgRoomChatMsgPanel.SetBottomTipObject(BottomTip);
            }
        }

        // RefreshMuteIcon does nothing until this step has read the two icons from _confessionBtn.
        InitMuteItem();
        InitRankList();
        RegistUIEvent();
    }

    /// <summary>
    /// Each SetEvent pairs an event kind and a control ID with a handler. ID 600 is bound under
    /// four kinds, so the message input's click, end-edit, submit and menu actions reach different
    /// handlers. IDs 800 and 4000 both open the complaint page.
    /// </summary>
    protected void RegistUIEvent()
    {
        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, -2, OnMsgBox);
        SetEvent(10, -3, OnBattleTeamBtnClick);
        SetEvent(10, -555, OnVipBtnClick);
        SetEvent(10, 100, OnPlayerClick);

        SetEvent(10, 200, OnApplyClick);
        SetEvent(10, 210, OnTaskClick);
        SetEvent(10, 300, OnTurnMicClick);
        SetEvent(10, 400, OnManagerWheatClick);
        SetEvent(10, 500, OnGiftClick);
        SetEvent(10, 501, OnPrivateChatBtnClick);
        SetEvent(10, 600, OnMessageInputClick);
        SetEvent(63, 600, OnEndEditMessageInput);
        SetEvent(61, 600, OnSubmitMessageInput);
        SetEvent(65, 600, OnInputMenuBtnClick);
        SetEvent(10, 700, OnExpressionClick);
        SetEvent(10, 800, OnGoComplaintPage);
        SetEvent(10, 801, OnTeamListClick);
        SetEvent(10, 802, OnDestroyTeamClick);
        SetEvent(10, 803, OnCreateTeamClik);
        SetEvent(10, 804, OnGoTeamClik);
        SetEvent(10, 805, OnMatchClik);
        SetEvent(10, 900, OnRankClick);
        SetEvent(10, 910, OnBgmWindowClick);
        SetEvent(10, 920, OnConfessionClick);
        SetEvent(10, 930, OnMuteRemoteClick);
        SetEvent(10, 1000, OnJoinTeamClik);
        SetEvent(10, 1100, OnMusicLibraryClick);
        SetEvent(10, 1101, OnCheckerClick);
        SetEvent(10, 1102, OnChooseSongClick);
        SetEvent(10, 1103, OnOriginalSwitchClick);
        SetEvent(10, 2000, OnJoinTeamClikFromChatMsg);
        SetEvent(10, 3000, OnTeamPlayerClick);
        SetEvent(10, 3343, OnWolfInvateClick);
        SetEvent(10, 4000, OnGoComplaintPage);
        SetEvent(10, 5001, OnAllWheatClick);
        SetEvent(10, 5002, OnPetBtnClick);
        SetEvent(15, 6666, OnImageMsgShow);
        SetEvent(10, 988988, OnMsgClick);
        if (chatArea != null)
        {
            // This binding sits behind the chatArea check because dlgRoomChatMsgPanel exists only
            // when chatArea was present in DoOnInit. Without the check these lines would read a
            // null panel.
            SetEvent(17, 6666, dlgRoomChatMsgPanel.OnImageLongPressHold);
            SetEvent(17, 988988, dlgRoomChatMsgPanel.OnTextMsgLongPressHold);
        }
    }

    /// <summary>
    /// Stops any native SVGA and dispatches OnMemClear before it leaves the room, whichever branch
    /// runs after that.
    /// </summary>
    protected virtual void OnCloseButtonClick(int a, object b)
    {
        RALBETOR.CloseSvga();
        LE_Event_Mgr.Get().DispatchEvent("OnMemClear");
        if (BackToGameType == 0)
        {
            TW_RoomMod.Inst.CloseChatroomAndOpenLastPage();
            // floatdata takes the room's Cid, title and cover before the Close and Open calls.
            // This lets the float window reappear with the room just left.
            DlgFloat._ins.floatdata = new DlgFloatData()
            {
                m_Cid = TW_RoomMod.Inst.RoomInfo.Cid,
                m_Desc = TW_RoomMod.Inst.RoomInfo.Title,
                m_LoadUrl = TW_RoomMod.Inst.RoomInfo.ImgCover
            };
           DlgFloat._ins.Close();
           DlgFloat._ins.Open();
        }
        else
        {
            // Any non-zero BackToGameType skips the float window and hands control to the game
            // start for GAMETYPE_RUYANG.
            TW_GameMod.Inst.OnGameStart(EGameType.GAMETYPE_RUYANG);
        }
    }

    protected virtual void OnVipBtnClick(int a, object b)
    {
        // Opens the gift dialog with the fixed arguments 6 and true.
        DlgGift._ins.Open(null, null, new object[] {6, true});
    }

    protected virtual void OnBattleTeamBtnClick(int a, object b)
    {
        OpenBattleTeamH5();
    }

    /// <summary>
    /// Empty here, so a subclass must override it for a player click to do anything.
    /// </summary>
    protected virtual void OnPlayerClick(int a, object b)
    {
    }

    public void CloseGiftAni()
    {
        DlgShowGiftBarrage._ins.Close();
        DlgShowNativeGift._ins.Close();
    }

    /// <summary>
    /// Acts only when this dialog is the top UI. A native back press while another dialog is above
    /// it therefore leaves the room alone.
    /// </summary>
    public override void NativeBackBtnEvent(object b)
    {
        if(DlgBase.TopUIName == mz_Name){
            OnCloseButtonClick(0,null);
        }
    }
    
    /// <summary>
    /// Each AddEvent and AddMessageListener here has a matching removal in DoOnHide with the same
    /// delegate. If a new subscription is added without its removal, its handler keeps firing after
    /// the dialog hides.
    /// </summary>
    public void DoOnShow()
    {
        // These snapshots are taken before any listener is added, so a handler that fires during
        // show already sees the current room.
        CID = TW_RoomMod.Inst.Cid;
        WheatPosition = TW_RoomMod.Inst.GetWheatPosition();
        TypeID = TW_RoomMod.Inst.RoomInfo.Typeid;

        LE_Event_Mgr.Get().AddEvent("CHAT_ENTER_MSG_SVGA", AddChatEnterMsg);
        LE_Event_Mgr.Get().AddEvent("UI_CHAT_GIFT_TO_OTHER", AddChatGiftToOtherMsg);
        LE_Event_Mgr.Get().AddEvent("UI_CHATROOM_LUCKYMONEY_RAIN", OnShowLuckMoneyRain);
        LE_Event_Mgr.Get().AddEvent("DO_GIFT_TO_OTHER_ANIM", DoChatGiftToOtherAnim);
        LE_Event_Mgr.Get().AddEvent("UI_GiveGiftDressMsgData", ShowGiftDress);
        LE_Event_Mgr.Get().AddEvent("UI_OnOpenBrandWindow", OnOpenBrandWindow);
        // AddChatGiftToOtherMsg is registered for two event names, and DoOnHide removes both.
        LE_Event_Mgr.Get().AddEvent("ON_GIFT_RECEIVE", AddChatGiftToOtherMsg);
        LE_Event_Mgr.Get().AddEvent("UI_OPEN_ALL_WHEAT_EXPRESSION_FLOAT", OpenAllWheatExpressionFloat);
        LE_Event_Mgr.Get().AddEvent("UI_PullUpNativeKeyBoard", PullUpNativeKeyBoard);
        LE_Event_Mgr.Get().AddEvent("UI_Refresh_ROOM_PRIVATE_CHAT_RED_DOT", RefreshRoomPrivateChatRedDot);
        LE_Event_Mgr.Get().AddEvent("UI_SEND_EXPRESSION_TO_WHEAT", SendExpressionToWheat);
        LE_Event_Mgr.Get().AddEvent("UI_SEND_TEXT_EXPRESSION_TO_WHEAT", SendTextExpressionToWheat);
        LE_Event_Mgr.Get().AddEvent("SHOW_GIFT_BARRAGE", OnGiftBarrage);
        LE_Event_Mgr.Get().AddEvent("SHOW_FULLSCREEN_GIFT", OnTotalRoomGift);
        // The SVGA finish message clears m_EnterIsOnshow through OnPlayFinish. Without it, the
        // entry-effect queue would stall after the first effect.
        AMessageProcess.AddMessageListenerStr((int) BpCmd.CmdPlayPaopaoSvgaFinish, OnPlayFinish);
        AMessageProcess.AddMessageListenerNet((int) MsgSocketType.TYPE_MUTE_FROM_AGORA, OnRecvAgoraRemoteMute);
        AMessageProcess.AddMessageListenerNet((int) MsgSocketType.TYPE_DCTW_OFF_LINE, OnDownWheatSuccess);
        LE_Event_Mgr.Get().AddEvent("RefreshBattleTeamH5", ReceiveH5_53);
    }

    /// <summary>
    /// Mirrors DoOnShow line for line, removing the same event names and delegates.
    /// </summary>
    public void DoOnHide()
    {
        LE_Event_Mgr.Get().DelEvent("CHAT_ENTER_MSG_SVGA", AddChatEnterMsg);
        LE_Event_Mgr.Get().DelEvent("UI_CHAT_GIFT_TO_OTHER", AddChatGiftToOtherMsg);
        LE_Event_Mgr.Get().DelEvent("UI_CHATROOM_LUCKYMONEY_RAIN", OnShowLuckMoneyRain);
        LE_Event_Mgr.Get().DelEvent("DO_GIFT_TO_OTHER_ANIM", DoChatGiftToOtherAnim);
        LE_Event_Mgr.Get().DelEvent("UI_GiveGiftDressMsgData", ShowGiftDress);
        LE_Event_Mgr.Get().DelEvent("UI_OnOpenBrandWindow", OnOpenBrandWindow);
        LE_Event_Mgr.Get().DelEvent("ON_GIFT_RECEIVE", AddChatGiftToOtherMsg);
        LE_Event_Mgr.Get().DelEvent("UI_OPEN_ALL_WHEAT_EXPRESSION_FLOAT", OpenAllWheatExpressionFloat);
        LE_Event_Mgr.Get().DelEvent("UI_PullUpNativeKeyBoard", PullUpNativeKeyBoard);
        LE_Event_Mgr.Get().DelEvent("UI_Refresh_ROOM_PRIVATE_CHAT_RED_DOT", RefreshRoomPrivateChatRedDot);
        LE_Event_Mgr.Get().DelEvent("UI_SEND_EXPRESSION_TO_WHEAT", SendExpressionToWheat);
        LE_Event_Mgr.Get().DelEvent("UI_SEND_TEXT_EXPRESSION_TO_WHEAT", SendTextExpressionToWheat);
        LE_Event_Mgr.Get().DelEvent("SHOW_GIFT_BARRAGE", OnGiftBarrage);
        LE_Event_Mgr.Get().DelEvent("SHOW_FULLSCREEN_GIFT", OnTotalRoomGift);
        AMessageProcess.DelMessageListenerStr((int) BpCmd.CmdPlayPaopaoSvgaFinish, OnPlayFinish);
        AMessageProcess.DelMessageListenerNet((int) MsgSocketType.TYPE_MUTE_FROM_AGORA, OnRecvAgoraRemoteMute);
        AMessageProcess.DelMessageListenerNet((int) MsgSocketType.TYPE_DCTW_OFF_LINE, OnDownWheatSuccess);
        LE_Event_Mgr.Get().DelEvent("RefreshBattleTeamH5", ReceiveH5_53);
    }

    /// <summary>
    /// 展示房间信息
    /// </summary>
    protected void ShowRoomInfo()
    {
        if (roomNameT != null)
        {
            roomNameT.SetTextStr(TW_RoomMod.Inst.RoomInfo.Title);
        }

        if (roomIdT != null)
        {
            // Shows Vipid when it is non-zero and falls back to Cid otherwise. For example, Vipid
            // 0 and Cid 1234 give "ID:1234".
            var id = TW_RoomMod.Inst.RoomInfo.Vipid == 0
                ? TW_RoomMod.Inst.RoomInfo.Cid.ToString()
                : TW_RoomMod.Inst.RoomInfo.Vipid.ToString();
            roomIdT.SetText("ID:" + id);
        }

        if (teamLabel0 != null)
        {
            // The default label is replaced for WK rooms first and CJ rooms second, so a room that
            // passes both checks gets the WK label.
            var label = "开黑";
            if (TW_RoomMod.Inst.isWKRoom())
            {
                label = "房间";
            }else if(TW_RoomMod.Inst.isCJRoom())
            {
                label = "歌房";
            }
            teamLabel0.SetText(label);
        }
    }


    protected void OnMsgBox(int a, object b)
    {
        // A fixed placeholder toast; this handler does nothing else.
        UIHallUtils.ShowToast("敬请期待");
    }

    protected void AddChatEnterMsg(object b = null)
    {
        // Uses an as-cast. Entries with an empty svga_app are dropped, so the queue holds only
        // playable effects.
        var response = b as ChatEnterMsgResponseData;
        if (!string.IsNullOrEmpty(response.svga_app))
        {
            m_ChatEnterMsgResponseDataList.Enqueue(response);
        }
    }

    protected void SendTextExpressionToWheat(object b = null)
    {
        if (b == null) return;
        var wheatExpression = (WheatTextExpression) b;
        // The coroutine runs on HttpLoad.inst, so its lifetime follows that object rather than
        // this dialog.
        HttpLoad.inst.StartCoroutine(StartPlayTextAnimation(wheatExpression.pic_list, wheatExpression.interval));
    }

    /// <summary>
    /// Picture i goes to seat i+2, with interval milliseconds between pictures. For example, three
    /// pictures at 500 ms show on seats 2, 3 and 4 half a second apart. After the last 0.5 s wait,
    /// there is 0.8 s more before all three are cleared.
    /// </summary>
    protected IEnumerator StartPlayTextAnimation(List<string> picList, int interval)
    {
        for (var i = 0; i < picList.Count; i++)
        {
            // Seat positions start at 2, so the first picture never lands on positions 0 or 1.
            var pos = i + 2;
            m_WheatMap[pos].GetComponent<PlayerItem>().ShowWheatExpression(picList[i], 1);
            // interval is in milliseconds. Dividing by 1000.0f gives seconds as a float, for
            // example 500 becomes 0.5 s.
            yield return new WaitForSeconds(interval / 1000.0f);
        }

        // Holds the full set for 0.8 s, then removes every picture in the same order it was shown.
        yield return new WaitForSeconds(0.8f);
        for (var i = 0; i < picList.Count; i++)
        {
            var pos = i + 2;
            m_WheatMap[pos].GetComponent<PlayerItem>().DestroyExpressionImg();
        }
    }


    /// <summary>
    /// Starts at most one effect per call, and only when none is playing, so effects run one after
    /// another.
    /// </summary>
    protected void UpdateTime()
    {
        if (m_ChatEnterMsgResponseDataList.Count > 0 && !m_EnterIsOnshow)
        {
            var response = m_ChatEnterMsgResponseDataList.Dequeue();
            ShowSvga(response);
        }
    }


    /// <summary>
    /// When CanShowEffect is false, this returns without setting the flag. The entry that
    /// UpdateTime already dequeued is then dropped rather than retried.
    /// </summary>
    protected void ShowSvga(ChatEnterMsgResponseData response)
    {
        if (!CanShowEffect())
        {
            return;
        }
        if (string.IsNullOrEmpty(response.svga_app))
        {
            return;
        }
        // The flag is set before the native call. It stays true until the finish message arrives
        // through OnPlayFinish.
        m_EnterIsOnshow = true;
        Debugger.Log("展示Svga----------------------------------");
        // attr is passed as JSON text, and is_full is turned into a bool by comparing it with 1.
        RALBETOR.PlaySvga(response.svga_app, "", "", JsonConvert.SerializeObject(response.attr), response.is_full == 1, 2, false, "", 0, 0);
    }


    /// <summary>
    /// Plays an entry effect inside Unity from svgaPrefab instead of through the native player. Its
    /// completion callback clears the same m_EnterIsOnshow flag and destroys the instance.
    /// </summary>
    protected void PlayEditerSvga(ChatEnterMsgResponseData response)
    {
        var type = 1;

        var url = HttpMgr.ReplacePath(response.svga_app);
        var svgaObj = Instantiate(svgaPrefab);
        svgaObj.transform.SetParent(svgaContainer);
        // SetParent keeps the world position by default. Scale and local position are therefore
        // reset so the effect sits centred in svgaContainer at its normal size.
        svgaObj.transform.localScale = Vector3.one;
        svgaObj.transform.localPosition = Vector3.zero;
        var svgaComponent = svgaObj.GetComponent<SvgaComponent>();
        if (svgaComponent != null)
        {
            svgaComponent.PlaySvga(url, response.attr, type, () =>
            {
                m_EnterIsOnshow = false;
                DestroyImmediate(svgaObj);
            });
        }
        else
        {
            Debugger.LogError(" SvgaComponent missed");
        }
    }

    /// <summary>
    /// The native finish message clears the flag so that the next UpdateTime call can dequeue the
    /// next effect.
    /// </summary>
    protected void OnPlayFinish(string response)
    {
        m_EnterIsOnshow = false;
    }

    public virtual void DownWheat()
    {
        // Uses the snapshot values from DoOnShow, not a fresh lookup.
        TW_RoomMod.Inst.DownRoomWheat(CID, WheatPosition, TypeID);
    }

    /// <summary>
    /// Each uid is mapped to its wheat position. A uid whose position has no entry in m_WheatMap is
    /// skipped, so a user who is not seated gets no expression.
    /// </summary>
    protected void SendExpressionToWheat(object b = null)
    {
        if (b == null) return;
        var wheatExpression = (WheatSvga) b;
        for (var i = 0; i < wheatExpression.uid_list.Count; i++)
        {
            var uid = wheatExpression.uid_list[i];
            if (m_WheatMap.ContainsKey(TW_RoomMod.Inst.GetWheatPositionByUid(uid)))
            {
                m_WheatMap[TW_RoomMod.Inst.GetWheatPositionByUid(uid)].GetComponent<PlayerItem>()
                    .ShowWheatExpression(wheatExpression.pic, wheatExpression.times);
            }
        }
    }

    public void OnPrivateClick(int a, object b)
    {
        // Clears the stored cookie, closes this dialog, opens the login dialog and then
        // disconnects from the network, in that order.
        PlayerPrefs.SetString("Cookie", "");
        Close();
        DlgLogin._ins.Open();
        NetManager.Inst.DisConnect();
    }

    /// <summary>
    /// Clears the list before copying, so calling this again does not duplicate the slots. A null
    /// rankItem leaves the list empty, and SetRankInfo then hides and shows nothing.
    /// </summary>
    protected void InitRankList()
    {
        if (rankItem == null)
        {
            return;
        }

        var userRankIconList = rankItem.GetComponent<UIItem>().relatedGameObject;
        m_RankIconList.Clear();
         for (var i = 0; i < userRankIconList.Length; i++)
         {
             m_RankIconList.Add(userRankIconList[i]);
         }
    }

    /// <summary>
    /// 友谊榜
    /// </summary>
    protected void SetRankInfo()
    {
        // Every slot is hidden first, so only the slots the reply fills remain visible.
        for (var i = 0; i < m_RankIconList.Count; i++)
        {
            m_RankIconList[i].SafeActive(false);
        }

        // The rank request is asynchronous. It passes the room CID with the fixed arguments 3, 30
        // and "devote" as they stand.
        TW_RoomMod.Inst.GetRoomRank(CID, 3, 30, "devote", (itemList, owner) =>
        {
            // The reply may arrive after the dialog has closed. m_OnOpen being false means the UI
            // is no longer touched.
            if (!m_OnOpen)
            {
                return;
            }

            if (itemList != null && itemList.Count > 0)
            {
                for (var i = 0; i < itemList.Count; i++)
                {
                    // Slot i shows the avatar of list entry i, loaded into the UIImage on its
                    // first related object.
                    m_RankIconList[i].SafeActive(true);
                    var iconImage = m_RankIconList[i].GetComponent<UIItem>().relatedGameObject[0]
                        .GetComponent<UIImage>();
                     HttpLoad.inst.LoadGif(itemList[i].avatar, iconImage);
                }
            }
            else
            {
                // An empty or null list still shows the first slot, filled with the current
                // player's own avatar.
                m_RankIconList[0].SafeActive(true);
                var iconImage = m_RankIconList[0].GetComponent<UIItem>().relatedGameObject[0]
                    .GetComponent<UIImage>();
                HttpLoad.inst.LoadGifForAvatar(TW_PlayerMod.Inst.m_IndexInfo.avatar, iconImage);
            }
        });
    }

    protected virtual void OnRankClick(int a, object b)
    {
        // Opens the rank dialog for the parent room Pcid, then dispatches
        // UI_OnHideLoveTreeWebView, as OnTeamListClick also does.
        DlgRoomRank_New._ins.Open(null, null, TW_RoomMod.Inst.RoomInfo.Pcid);
        LE_Event_Mgr.Get().DispatchEvent("UI_OnHideLoveTreeWebView");
    }

    protected void OpenAllWheatExpressionFloat(object b = null)
    {
        if (b == null) return;
        var exList = (List<AllWheatEmoji>) b;
        // The float opens at Vector2.zero with the emoji list received.
        DlgAllWheatExpressionFloat._ins.Open(null, null, new object[] {Vector2.zero, exList});
    }

    /// <summary>
    /// 前往举报页面
    /// </summary>
    protected virtual void OnGoComplaintPage(int a, object b)
    {
        // The flag is raised before the complaint dialog opens. OnExitRoomBtnClick is the place
        // that lowers it.
        GoToComplaint = true;
        DlgMessageComplaint._ins.Open();
    }

    protected void OnAllWheatClick(int a, object b)
    {
        TW_RoomMod.Inst.GetAllWheatEmojiList();
    }

    protected void OnPetBtnClick(int a, object b)
    {
        Debugger.Log("OnPetBtnClick");
        TW_PetMod.Inst.GetPetInfo(true);
    }
    
    protected void OnBgmWindowClick(int arg1, object arg2)
    {
        DlgBgmWindow._ins.Open();
    }

    protected virtual void OnConfessionClick(int arg1, object arg2)
    {
        DlgConfessionWall._ins.Open();
    }

    protected virtual void OnMuteRemoteClick(int arg1, object arg2)
    {
        // Toggles the global state based on AgoraManager's current RemoteMute value rather than a
        // local flag. The icons are then redrawn from that same value.
        if (AgoraManager.inst.RemoteMute)
        {
            AgoraManager.inst.TurnOnGlobalMic();
        }
        else
        {
            AgoraManager.inst.TurnOffGlobalMic();
        }

        RefreshMuteIcon();
    }

    protected void RefreshMuteIcon()
    {
        // The two icons are always set to opposite states, and a missing icon is skipped.
        if (muteIcon != null)
        {
            muteIcon.SetActive(AgoraManager.inst.RemoteMute);
        }

        if (notMuteIcon != null)
        {
            notMuteIcon.SetActive(!AgoraManager.inst.RemoteMute);
        }
    }

    /// <summary>
    /// Related object 0 is the muted icon and object 1 the not-muted icon. A null _confessionBtn
    /// leaves both icons null.
    /// </summary>
    protected void InitMuteItem()
    {
        if (_confessionBtn == null)
        {
            return;
        }

        muteIcon = _confessionBtn.GetComponent<UIItem>().relatedGameObject[0];
        notMuteIcon = _confessionBtn.GetComponent<UIItem>().relatedGameObject[1];
    }

    protected void OnRecvAgoraRemoteMute(NetResponse obj)
    {
        // The cast throws if the payload is not a bool. The warning is then logged and the icons
        // are not refreshed for that message.
        try
        {
            var mute = (bool) obj.data;
            RefreshMuteIcon();
        }
        catch (Exception e)
        {
            Debugger.LogWarning(e);
        }
    }

    protected virtual void OnMusicLibraryClick(int arg1, object arg2)
    {
        DlgMusicLibrary._ins.Open();
    }

    //打卡
    protected void OnCheckerClick(int arg1, object arg2)
    {
        TW_RoomMod.Inst.ClockIn();
    }

    protected virtual void OnOriginalSwitchClick(int arg1, object arg2)
    {
        TW_MusicPlayerMod.Inst.SwitchMusicPlayMode();
    }

    public void OnImageMsgShow(int a, object b)
    {
        // A payload that is not a string is ignored. The image opens with an empty file extension.
        string url = b as string;
        if (url == null)
        {
            return;
        }

        var showImageData = new ShowImageData
        {
            Url = url,
            FileExtension = ""
        };
        DlgShowImage._ins.Open(null, null, showImageData);
    }

    public void OnMsgClick(int a, object b)
    {
        // Convert.ToInt32 throws on a non-numeric payload. A negative uid or the player's own uid
        // opens no profile.
        var uid = Convert.ToInt32(b);
        if (uid < 0 || uid == Selrevio.Const.Store.userData.uid)
        {
            return;
        }

        DlgPlayerInfo._ins.Open(null, null, uid);
    }

    protected void OnWolfInvateClick(int a, object b)
    {
        if (b != null)
        {
            // The payload is passed on as a string; a null payload is ignored.
            TW_RoomMod.Inst.GetWKCanJoin(b.ToString());
        }
    }

    /// <summary>
    /// One button does both jobs: a player off the wheat applies to join it, and a player already
    /// on it steps down.
    /// </summary>
    public virtual void OnApplyClick(int a, object b)
    {
        if (!TW_PlayerMod.Inst.JudgeSelfOnWheat())
        {
            ApplyWheat();
        }
        else
        {
            TW_RoomMod.Inst.DownWheat();
        }
    }

    /// <summary>
    /// 上/下麦
    /// </summary>
    protected virtual void SetWheat(int pos, int uid)
    {
        TW_RoomMod.Inst.SetWheat(uid, pos);
    }

    /// <summary>
    /// 申请上麦
    /// </summary>
    protected virtual void ApplyWheat()
    {
        if (TW_RoomMod.Inst.JudgeFullHoster())
        {
            UIHallUtils.ShowToast("麦位已满");
            return;
        }

        if (!TW_RoomMod.Inst.JudgeHasHoster())
        {
            UIHallUtils.ShowToast("暂无主持人");
            return;
        }

        if (m_ApplayTime > 0)
        {
            return;
        }

        // Starts a 30-second cooldown with a repeating 1.0 s timer before the apply request goes
        // out.
        m_ApplayTime = 30;
        m_ApplayTimer = TimerManager.Instance.CreateTimer(TimerType.GAME_TIME, true, 1.0f, OnApplayTimer);
        TW_RoomMod.Inst.ApplyWheat();
    }

    /// <summary>
    /// Each tick lowers the count and shows it, for example 30 becomes "29s". On the 30th tick it
    /// reaches 0, so the timer is removed, the reference is cleared and the label reverts. A null
    /// timer makes the tick do nothing.
    /// </summary>
    public void OnApplayTimer()
    {
        if (m_ApplayTimer != null)
        {
            if (m_ApplayTime > 0)
            {
                m_ApplayTime--;
                if (m_ApplayTime < 0)
                {
                    m_ApplayTime = 0;
                }

                micTimeLabel.text = m_ApplayTime + "s";
                if (m_ApplayTime == 0)
                {
                    TimerManager.Instance.RemoveTimer(m_ApplayTimer);
                    m_ApplayTimer = null;
                    micTimeLabel.text = "上麦";
                }
            }
        }
    }

    /// <summary>
    /// 开/闭麦
    /// </summary>
    protected virtual void OnTurnMicClick(int a, object b)
    {
        // The label shows the next action. MuteLocalAudioStream receives the opposite of
        // IsOpenMic, so opening the mic unmutes the local stream.
        IsOpenMic = !IsOpenMic;
        micStateLabel.SetText(IsOpenMic ? "闭麦" : "开麦");
        AgoraManager.inst.MuteLocalAudioStream(!IsOpenMic, true);
    }

    /// <summary>
    /// 麦位管理
    /// </summary>
    protected virtual void OnManagerWheatClick(int a, object b)
    {
        // The manager dialog opens only if at least one apply request is waiting; otherwise a
        // toast is shown.
        if (TW_RoomMod.Inst.m_ApplyList.Count > 0)
        {
            DlgManagetWheat._ins.Open();
        }
        else
        {
            UIHallUtils.ShowToast("暂时没人申请上麦哦");
        }
    }

    protected virtual void OnChooseSongClick(int arg1, object arg2)
    {
        DlgSingerAndSong._ins.Open();
    }


    protected void OnTaskClick(int arg1, object arg2)
    {
        // The web address is chosen by AppConst.IS_DEV and carries the current Cid. The last
        // argument is 4 on Android and 3 on other platforms.
        RALBETOR.OpenWebView(
            $"{(AppConst.IS_DEV ? "https://y-test.app.example" : "https://y.app.example")}/captain_task_u3d?cid={TW_RoomMod.Inst.Cid}&index=1&ver=1",
            "队长任务", Application.platform == RuntimePlatform.Android ? 4 : 3);
    }

    protected void OnMessageInputClick(int a, object b)
    {
        msgInputField.ActivateInputField();
    }

    protected void OnEndEditMessageInput(int a, object b)
    {
        // Leaving the field always empties it, so unsent text is not kept.
        msgInputField.text = "";
    }

    protected void OnSubmitMessageInput(int a, object b)
    {
        var msg = msgInputField.text;
        // Empty text is not sent. After sending, the field is cleared.
        if (string.IsNullOrEmpty(msg)) return;
        TW_RoomMod.Inst.SendChatTextMsg(msg);
        msgInputField.text = "";
    }

    protected void OnExpressionClick(int a, object b)
    {
        // The second argument is false only for TypeID 5.
        DlgExpression._ins.Open(null, null, new object[] { false, TypeID != 5 });
    }

    /// <summary>
    /// 礼物按钮
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    protected virtual void OnGiftClick(int a, object b)
    {
        DlgGift._ins.Open();
    }
    

    protected void OnPrivateChatBtnClick(int a, object b)
    {
        DlgChatRoomPrivateChatMessageList._ins.Open();
    }

    /// <summary>
    /// A null payload is ignored. The count is capped at 99, so 150 shows "99". A count of 0 hides
    /// the dot on related object 0.
    /// </summary>
    protected void RefreshRoomPrivateChatRedDot(object b = null)
    {
        if (b == null) return;
        var count = Convert.ToInt32(b);
        var countTxt = count > 99 ? 99 : count;
        _privateChatBtn.GetComponent<UIItem>().relatedGameObject[0].SetActive(countTxt != 0);
        _privateChatBtn.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIText>()
            .SetText(countTxt.ToString());
    }

    /// <summary>
    /// levelType 1 opens the dress dialog with the seat map, and levelType 2 opens the avatar
    /// dialog. Any other level, or a payload of the wrong type, shows nothing.
    /// </summary>
    protected void ShowGiftDress(object b = null)
    {
        if (b == null) return;
        var giveDressMsgData = b as MsgGiveDress;
        if (giveDressMsgData != null)
        {
            switch (giveDressMsgData.levelType)
            {
                case 1:
                    DlgShowGiftDress.Ins.Open(null, null, new object[] {giveDressMsgData, wheatPosDic});
                    break;
                case 2:
                    DlgShowGiveDressAvatar._ins.Open(null, null, giveDressMsgData);
                    break;
                default: return;
            }
        }
    }

    /// <summary>
    /// IsTodayFirst is evaluated only when the player is host, because of short-circuiting. When it
    /// runs, it records today even if the later conditions fail, so the pop-up can be missed for
    /// the rest of the day.
    /// </summary>
    protected void CheckIfPopAllWheatExpressionFloat(ShowGiftResponse giftResponse)
    {
        if (TW_PlayerMod.Inst.JudgeSelfHoster() && IsTodayFirst() && giftResponse.touserinfo.Count > 1 &&
            !string.IsNullOrEmpty(TW_RoomMod.Inst.RoomInfo.AllWheatIcon))
        {
            TW_RoomMod.Inst.GetAllWheatEmojiList();
        }
    }

    /// <summary>
    /// 是否今天第一次
    /// </summary>
    /// <returns></returns>
    protected bool IsTodayFirst()
    {
        var expressionPopTimeTag = PlayerPrefs.GetString("ExpressionPopTimeTag", "");
        if (string.IsNullOrEmpty(expressionPopTimeTag))
        {
            PlayerPrefs.SetString("ExpressionPopTimeTag", DateTimeConvert.ToTimetag(DateTime.Now).ToString());
            return true;
        }

        var lastTime = DateTimeConvert.FromTimetag(Convert.ToInt64(expressionPopTimeTag), true);
        var nowTime = DateTime.Now;
        // The result depends on the Date comparison below; dayTag is only written to the log.
        var dayTag = nowTime.Day - lastTime.Day;
        Debugger.Log("isTodayFirst:" + dayTag);
        if (nowTime.Date == lastTime.Date)
        {
            return false;
        }

        PlayerPrefs.SetString("ExpressionPopTimeTag", DateTimeConvert.ToTimetag(nowTime).ToString());
        return true;
    }

    /// <summary>
    /// Effects are suppressed while the user main page, the confession wall or the full H5 dialog
    /// is open, or while RALBETOR.hasNativePhoto is set.
    /// </summary>
    protected virtual bool CanShowEffect()
    {
        return !DlgUserMainPage._ins.m_OnOpen && !DlgConfessionWall._ins.m_OnOpen && !RALBETOR.hasNativePhoto && !DlgFullH5.Ins.m_OnOpen;
    }

    protected void AddChatGiftToOtherMsg(object b)
    {
        var giftResponse = b as ShowGiftResponse;
        // Gift events feed only the all-wheat emoji check here; the gift animation comes through
        // DoChatGiftToOtherAnim.
        CheckIfPopAllWheatExpressionFloat(giftResponse);
    }


    protected virtual void DoChatGiftToOtherAnim(object b)
    {
        if (!CanShowEffect())
        {
            return;
        }

        var giftResponse = b as ShowGiftResponse;
        // The gift dialog receives the seat map so it can place the animation over the seats.
        DlgShowNativeGift._ins.Open(null, null, new object[] {giftResponse,wheatPosDic});
    }

    protected void OnGiftBarrage(object b)
    {
        if (!CanShowEffect())
        {
            return;
        }
        DlgShowGiftBarrage._ins.Open(null, null, b as GiftBarrageData);
    }

    protected virtual void OnTotalRoomGift(object b)
    {
        if (!CanShowEffect())
        {
            return;
        }
        // The payload must be a NetResponse whose data turns into JSON text through ToString,
        // which is then deserialized to TotalRoomGiftData.
        var data = JsonConvert.DeserializeObject<TotalRoomGiftData>((((b as NetResponse).data as object).ToString()));
        DlgShowNativeFullGift._ins.Open(null, null, new object[] { data, wheatPosDic });
    }
    
    protected void OnShowLuckMoneyRain(object b)
    {
        // WK rooms ignore lucky-money rain entirely.
        if (TW_RoomMod.Inst.isWKRoom())
        {
            return;
        }

        var data = b as LuckyMoneyPackageData;
        // A one-shot timer converts the countdown from milliseconds to seconds, so 3000 waits 3 s.
        // When it fires, the web view opens only if the dialog is still open.
        TimerManager.Instance.CreateTimer(TimerType.GAME_TIME, false, data.countdown / 1000f,
            () =>
            {
                if (!m_OnOpen)
                {
                    return;
                }

                RALBETOR.OpenWebView(data.url, "", 3);
            });
    }

    /// <summary>
    /// 车队列表点击事件
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    protected virtual void OnTeamListClick(int a, object b)
    {
        LE_Event_Mgr.Get().DispatchEvent("UI_OnHideLoveTreeWebView");
        DlgTeamList._ins.Open();
    }

    /// <summary>
    /// 玩家侯爵以上或者房管
    /// </summary>
    /// <returns></returns>
    protected bool HaveCreateTeamPermission()
    {
        // Either condition is enough on its own: hall captain equal to 1, or a vip level of 5 or
        // higher.
        if (TW_RoomMod.Inst.RoomInfo.IsHallCaptain == 1)
        {
            return true;
        }

        if (TW_PlayerMod.Inst.m_SelfUserInfo.vip >= 5)
        {
            return true;
        }

        return false;
    }

    protected void OnCreateTeamClik(int a, object b)
    {
        // WK rooms take a separate path. An unchecked youth card opens the youth page. Otherwise
        // cached WK room info opens the create dialog, and a missing cache triggers a fetch
        // instead.
        if (TW_RoomMod.Inst.isWKRoom())
        {
            if (TW_LoginMod.Inst.m_YouthData != null && !TW_LoginMod.Inst.playerCardChecked)
            {
                RALBETOR.OpenYouth(3, TW_LoginMod.Inst.m_YouthData.pwd, TW_LoginMod.Inst.m_YouthData.force_tips);
            }
            else
            {
                if (TW_RoomMod.Inst._WkRoomInfoResponse != null)
                {
                    DlgCreateWKRoom._ins.Open(null, null, TW_RoomMod.Inst._WkRoomInfoResponse.data);
                }
                else
                {
                    TW_RoomMod.Inst.GetWKRoomInfo(true);
                }
            }
            return;
        }

        Debugger.Log("[dev]OnCreateOrDestroyTeamClick");
        // A player who is host is refused before any publish check is made.
        if (TW_PlayerMod.Inst.JudgeSelfHoster())
        {
            UIHallUtils.ShowToast("您当前是主持，无法创建车队");
            return;
        }

        // The publish check is asynchronous. Error code 0 goes straight to the permission check.
        // Any other code falls back to the youth-data rules, and when there is no youth data the
        // server's message is shown.
        TW_RoomMod.Inst.CheckPublish((int errorCode, string msg) =>
        {
            if (errorCode == 0)
            {
                CheckCreateTeamPermission();
            }
            else
            {
                if (TW_LoginMod.Inst.m_YouthData != null)
                {
                    if (!TW_LoginMod.Inst.playerCardChecked)
                    {
                        RALBETOR.OpenYouth(3, TW_LoginMod.Inst.m_YouthData.pwd, TW_LoginMod.Inst.m_YouthData.force_tips);
                    }
                    else
                    {
                        CheckCreateTeamPermission();
                    }
                }
                else
                {
                    Debugger.Log("m_YouthData = null");
                    UIHallUtils.ShowToast(msg);
                }
            }
        });
    }

    /// <summary>
    /// Opens the create dialog only when HaveCreateTeamPermission passes; otherwise a toast is
    /// shown.
    /// </summary>
    private void CheckCreateTeamPermission()
    {
        if (HaveCreateTeamPermission())
        {
            DlgCreateTeam._ins.Open();
        }
        else
        {
            UIHallUtils.ShowToast("达到侯爵后创建车队");
        }
    }

    protected virtual void OnDestroyTeamClick(int a, object b)
    {
        // 队长还是队员
        if (TW_PlayerMod.Inst.m_TeamPos == 1)
        {
            DestroyRoom();
        }
        else
        {
            ExitRoom();
        }
    }

    /// <summary>
    /// 退出房间，不同玩法类型有不同的方式
    /// </summary>
    protected virtual void ExitRoom()
    {
        //web玩法退出房间
        if (TW_RoomMod.Inst.IsOnlyWZRYRoom())
        {
            // A player not on the wheat calls OnDownWheatSuccess(null) directly, running the same
            // follow-up as a confirmed step-down.
            if (TW_PlayerMod.Inst.JudgeSelfOnWheat())
            {
                TW_RoomMod.Inst.DownWheat();
            }
            else
            {
                OnDownWheatSuccess(null);
            }
        }
        //点唱玩法退出房间
        else if (TypeID == 5)
        {
            TW_RoomMod.Inst.DownWheat();
        }
        //普通玩法退出房间
        else
        {
            // Any room type other than WZRY-only or TypeID 5 leaves through a team leave request.
            TW_RoomMod.Inst.SendLeaveTeamRequest();
        }
    }

    protected virtual void DestroyRoom()
    {
        // The WZRY-only step is not exclusive. The TypeID check below still runs for every room,
        // so such a room also sends a dismiss or destroy request.
        if (TW_RoomMod.Inst.IsOnlyWZRYRoom())
        {
            TW_RoomMod.Inst.DownWheat();
        }
        //点唱玩法销毁房间
        if (TypeID == 5)
        {
            TW_RoomMod.Inst.DismissSmallRoom();
        }
        //普通玩法销毁房间
        else
        {
            TW_RoomMod.Inst.SendDestroyTeamRequest();
        }
    }

    /// <summary>
    /// 开房按钮
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    protected virtual void OnGoTeamClik(int a, object b)
    {
        // The callback given to RunFleet only writes a log line.
        var runFleetCb = new Action(() =>
        {
            Debugger.Log("[dev] Run fleet callback");
        });
        TW_RoomMod.Inst.RunFleet(runFleetCb, TW_RoomMod.Inst.enterRoomType);
    }

    protected void OnMatchClik(int arg1, object arg2)
    {
    }

    /// <summary>
    /// 聊天区点击进入车队
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    protected void OnJoinTeamClikFromChatMsg(int a, object b)
    {
        // Hosts cannot join a team from a chat message. The payload is the team fid, and a fid
        // with no known team shows a toast.
        if (TW_PlayerMod.Inst.JudgeSelfHoster())
        {
            UIHallUtils.ShowToast("您已经在主持位");
            return;
        }

        var fid = Convert.ToInt32(b);
        var data = TW_RoomMod.Inst.GetTeamDataByFid(fid);
        if (data == null)
        {
            UIHallUtils.ShowToast("车队不存在");
            return;
        }

        var srcType = TW_RoomMod.Inst.GetRoomPListType();
        // Joins using the current room list type and enterRoomType as the source.
        TW_RoomMod.Inst.TryJoinTeam(data, srcType, null, TW_RoomMod.Inst.enterRoomType);
    }

    /// <summary>
    /// 聊天区点击进入车队
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    public void OnJoinTeamClik(int a, object b)
    {
        // Only parses and logs the fid; no join is attempted here.
        var joinTeamFid = Convert.ToInt32(b);
        Debugger.Log($"[dev]OnJoinTeamClik value={joinTeamFid}");
    }

    public virtual void OnTeamPlayerClick(int a, object b)
    {
        var iconClickData = Convert.ToInt32(b);
        // A uid of 0, or the player's own uid, opens no profile.
        if (iconClickData != 0 && iconClickData != Selrevio.Const.Store.userData.uid)
        {
            DlgPlayerInfo._ins.Open(null, null, iconClickData);
        }
    }
    
    public virtual void OnDismissSamllRoomBtnClick(int a, object b)
    {
        TW_RoomMod.Inst.DismissSmallRoom();
    }

    protected void OnInputMenuBtnClick(int a, object b)
    {
        if(b == null)
        {
            return;
        }

        var dataIndex = Convert.ToInt32(b);
        // Index 1 closes the gift animation dialogs before starting the native photo picker, and
        // index 2 opens expressions. Any other index is only logged.
        switch (dataIndex)
        {
            case 1:
                CloseGiftAni();
                TW_RoomMod.Inst.TakePhotoFromNative();
                break;
            case 2:
                DlgExpression._ins.Open();
                break;
        }
        Debugger.Log("OnInputMenuBtnClick:" + dataIndex);
    }

    protected void PullUpNativeKeyBoard(object b = null)
    {
        if (b == null) return;
        var inputData = b as string;
        // resetText is turned off before the text is written. The native input is then activated
        // with the received string.
        msgInputField.resetText = false;
        msgInputField.text = inputData;
        msgInputField.ActivateInputFieldNative();
    }

    /// <summary>
    /// 退出房间按钮
    /// </summary>
    protected void OnExitRoomBtnClick()
    {
        // floatdata is cleared before Close, so the float window is left with no room data.
        DlgFloat._ins.floatdata = null;
        DlgFloat._ins.Close();
        DlgChatRoom._ins.GoToComplaint = false;
        DlgSongRoom._ins.GoToComplaint = false;
        // The room is left before the chat room closes and the previous page reopens.
        TW_RoomMod.Inst.LeaveRoom();
        TW_RoomMod.Inst.CloseChatroomAndOpenLastPage();
    }

    protected void OnComplaintBtnClick()
    {
        DlgComplaint._ins.Open();
    }


    protected void ShowGameRule()
    {
        // The rules dialog receives a two-item list: a heading string and the room's RuleDesc.
        DlgIntroduce._ins.Open(null,null,new List<string>()
        {
            "玩法",
            TW_RoomMod.Inst.RoomInfo.RuleDesc,
        });
    }

    public void OnOpenBrandWindow(object b)
    {
        // A payload of any other type is ignored.
        var titleBrandWindowData = b as TitleTitleWindowData;
        if (titleBrandWindowData != null)
        {
            DlgTitleTileWindow._ins.Open(null,null,titleBrandWindowData);
        }
    }
    
    protected virtual void OnDownWheatSuccess(object obj)
    {
        Debugger.Log("下麦成功！");
        var parentCid = TW_RoomMod.Inst.RoomInfo.Pcid;
        // A room that is its own parent has nowhere to return to, so nothing more happens.
        if (parentCid == TW_RoomMod.Inst.Cid)
        {
            return;
        }
        //仅轩辕房间(小房间)有退到大房间的功能
        if (!TW_RoomMod.Inst.IsSmallRoom())
        {
            return;
        }
        //退出语音房间
        NetManager.Inst.DisConnect();
        TW_RoomMod.Inst.m_WheatList.Clear();
        TW_RoomMod.Inst.GetRoomInfo(parentCid, true, null, false, 0, TW_RoomMod.Inst.enterRoomType);
        Close();
    }


    protected void OpenBattleTeamH5()
    {
        // Without an H5 window the call does nothing; otherwise the room's h5url is loaded.
        if (battleTeamH5Window == null)
        {
            return;
        }
        
        battleTeamH5Window.Load(TW_RoomMod.Inst.RoomInfo.h5url);
    }

    private void ReceiveH5_53(object obj)
    {
        // The refresh is ignored when the dialog is closed or has no window. A reload happens only
        // while the window is active.
        if (!m_OnOpen || battleTeamH5Window == null)
        {
            return;
        }

        if (battleTeamH5Window != null && battleTeamH5Window.gameObject.activeSelf)
        {
            battleTeamH5Window.Reload();
        }
    }
}
