/*
 * Shows a profile popup for one user id inside a room. Open stores the id and loads the prefab.
 * OnInit binds prefab objects by index, registers click handlers, and requests the user's info
 * and, when a room id is set, the user's card. Both replies come back through callbacks that
 * refill the view only while the dialog is still open. SetUserInfoUI chooses which action buttons
 * appear from whether the viewer is host, the target's wheat and team positions, and the auction
 * state. The action handlers send requests through the room and player modules or open other
 * dialogs, and closing pops this dialog's name from the shared UI name stack.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using IxsaRa;
using Selrevio;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;
using Hall;

public class DlgPlayerInfo : DlgBase
{
    /// <summary>
    /// The same instance is reused for every opening, so per-user fields must be reset in Clear or
    /// overwritten in OnInit.
    /// </summary>
    public static DlgPlayerInfo _ins = new DlgPlayerInfo(); //实例化窗体，方便其它地方调用

    RectTransform Center;
    /// <summary>
    /// Comes from the Open parameter; 0 skips the user info request in OnInit.
    /// </summary>
    int m_Uid;
    UserInfoResponsedData m_UserInfo;
    UserCardResponsedData m_UserCard;
    /// <summary>
    /// -1 means the target has no team position. It is filled by GetTeamPlayerPos in SetUserInfoUI
    /// and read later by OnTickLeaveTeamClick.
    /// </summary>
    private int m_teamPos = -1;
    private GameObject inviteBtn;
    private GameObject inviteToWaitBtn;   //进入预备位按钮
    private GameObject leaveWaitBtn;     //离开预备位按钮
    private GameObject inviteToAuctionBtn;//上拍卖麦
    private GameObject inviteToGame;     //邀请进游戏房间

    CommonAvatarUI commonAvatarUI;
    UIRawImage uirawImage; //播放口型的视频

    public override void Open(Action closeF, Transform trs, object param)
    {
        // OnInit reads m_Uid to start its requests, so it is assigned before the prefab is loaded.
        m_Uid = Convert.ToInt32(param);
        LoadPrefab("DlgPlayerInfo", closeF, trs);
        // Pushing the name makes this dialog the top entry, so NativeBackBtnEvent reacts only
        // while it is topmost; the close handlers pop it again.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void Clear()
    {
        base.Clear();
        m_Uid = 0;
        m_teamPos = -1;
    }

    public override void OnInit(GameObject Go)
    {
        // Each index is tied to the prefab's relatedGameObject order, and Objs[11] is not bound;
        // reordering the prefab list silently rebinds these fields.
        GameObject[] Objs = m_Dlg.relatedGameObject;
        Center = Objs[0].transform.rectTransform();

        m_Cmp["Head"] = Objs[1].GetComponent<UIImage>();

        m_Cmp["Uid"] = Objs[2].GetComponent<UIText>();
        m_Cmp["Service"] = Objs[3].GetComponent<UIText>();

        m_Cmp["Vip"] = Objs[4].GetComponent<UIImage>();
        m_Cmp["Medal"] = Objs[5].GetComponent<UIImage>();

        m_Cmp["NickName"] = Objs[6].GetComponent<UITextMeshPro>();
        m_Cmp["Male"] = Objs[7].GetComponent<UIImage>();
        inviteBtn = Objs[8].gameObject;
        m_Cmp["Btn_More"] = Objs[9];
        m_Cmp["Btn_BgClose"] = Objs[10];

        m_Cmp["Space3"] = Objs[12];
        m_Cmp["Item5"] = Objs[13];
        m_Cmp["Item6"] = Objs[14];

        m_Cmp["Space56"] = Objs[15];

        inviteToWaitBtn = Objs[16];
        leaveWaitBtn = Objs[17];
        inviteToAuctionBtn = Objs[18];
        uirawImage = Objs[19].GetComponent<UIRawImage>();
        commonAvatarUI = Objs[20].GetComponent<CommonAvatarUI>();
        inviteToGame = Objs[21];
        m_Cmp["Item7"] = Objs[22];
        // The numeric ids must match the event ids set on the prefab's buttons; -1 is the close
        // button.
        SetEvent((int)UIEventType.Click, -1, OnCloseButtonClick);
        SetEvent((int)UIEventType.Click, 0, OnComplaintButtonClick);
        SetEvent((int)UIEventType.Click, 100, OnInviteButtonClick); //邀请上麦
        SetEvent((int)UIEventType.Click, 101, OnInviteToWaitPosButtonClick);    //邀请上预备位
        SetEvent((int)UIEventType.Click, 102, OnInviteToAuctionPosButtonClick); //上拍卖麦
        SetEvent((int)UIEventType.Click, 103, OnInviteToGameButtonClick);   //邀请进游戏房间
        SetEvent((int)UIEventType.Click, 1000, OnGiftClick);
        SetEvent((int)UIEventType.Click, 2000, OnPrivateMsgClick);
        SetEvent((int)UIEventType.Click, 3000, OnBanClick);
        SetEvent((int)UIEventType.Click, 8008, OnMoreClick);
        SetEvent((int)UIEventType.Click, 8009, OnCloseMoreClick);
        SetEvent((int)UIEventType.Click, 4000, OnTickoutClick);
        SetEvent((int)UIEventType.Click, 5000, OnTickLeaveTeamClick);
        SetEvent((int)UIEventType.Click, 6000, OnUserMainClick);

        // Starts the panel below the screen, for example at -1890 on a 1920-pixel-high screen, so
        // the tween in OnShow can slide it up to y = 30.
        Center.anchoredPosition = new Vector3(0, -Screen.height + 30, 0);

        m_teamPos = -1;
        if (m_Uid != 0)
        {
            // m_OnOpen is checked so a reply that arrives after the dialog has closed does not
            // write into its UI.
            TW_PlayerMod.Inst.GetUserInfoByUid(m_Uid, (userinfo) =>
            {
                if (m_OnOpen)
                {
                    this.m_UserInfo = userinfo;
                    SetUserInfoUI();
                }
            });
        }
        // The card request runs independently of the info request. If the card arrives first,
        // rendering waits because m_UserInfo is still null, and the info callback then renders
        // with the card. If the info arrives first, the card callback renders a second time.
        if (TW_RoomMod.Inst.Cid != 0)
        {
            TW_PlayerMod.Inst.GetUserCard(m_Uid, TW_RoomMod.Inst.Cid, (userCard) =>
            {
                if (m_OnOpen)
                {
                    this.m_UserCard = userCard;
                    if (m_UserInfo != null)
                    {
                        SetUserInfoUI();
                    }
                }
            });
        }
        //邀请进游戏房间按钮
        inviteToGame.SetActive(false);
    }

    /// <summary>
    /// Requires m_UserInfo to be non-null and may run twice per opening, so every element it
    /// touches is set explicitly in both directions rather than toggled.
    /// </summary>
    private void SetUserInfoUI()
    {
        //头像
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(m_UserInfo.avatar, (UIImage)m_Cmp["Head"], () =>
        {
            //头像框
            ((UIImage)m_Cmp["Head"]).rectTransform.parent.GetComponent<UIImage>().enabled = true;
        });
        //UID
        ((UIText)m_Cmp["Uid"]).SetText("UID:" + m_UserInfo.uid.ToString());
        //职业身份
        var serviceIcon = (UIText)m_Cmp["Service"];
        serviceIcon.gameObject.SafeActive(m_UserInfo.services.Count > 0);
        if (m_UserInfo.services.Count > 0)
        {
            serviceIcon.gameObject.SetActive(true);
            serviceIcon.SetText(GetService(m_UserInfo.services));
        }
        else
        {
            serviceIcon.gameObject.SetActive(false);
        }

        //VIP 图标
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(m_UserInfo.vipicon, (UIImage)m_Cmp["Vip"]);
        ((UIImage)m_Cmp["Vip"]).gameObject.SafeActive(!string.IsNullOrEmpty(m_UserInfo.vipicon));
        //勋章图标
        var medalIcon = (UIImage)m_Cmp["Medal"];
        medalIcon.gameObject.SafeActive(!string.IsNullOrEmpty(m_UserInfo.medal));
        if (!string.IsNullOrEmpty(m_UserInfo.medal))
        {
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(m_UserInfo.medal, medalIcon, null, false);
        }
        //昵称
        ((UITextMeshPro)m_Cmp["NickName"]).SetText(m_UserInfo.nickname);

        // Only sex 1 changes the sprite; for any other value the prefab's own sprite is left as it
        // is.
        if (m_UserInfo.sex == 1)
        {
            ((UIImage)m_Cmp["Male"]).SetSprite("icon_boy");
        }

        //邀请上麦的权限
        var hasCardRights = (m_UserCard != null && m_UserCard.is_wheatinvite == 1);
        inviteBtn.SetActive(hasCardRights);

        bool isMyHost = TW_RoomMod.Inst.IsHost();
        // A result of -1 means the target holds no wheat seat, which drives onWheat below.
        int pos = TW_RoomMod.Inst.GetWheatPositionByUid(m_Uid);

        bool onWheat = pos != -1;
        if (isMyHost == false)
        {
            // For a viewer who is not host, Item5 and Item6 are always hidden. Item7 and Space56
            // appear only when the target has a team position other than -1, and that position is
            // stored in m_teamPos.
            if (DlgChatRoom._ins.GetTeamPlayerPos(m_Uid, out m_teamPos) && m_teamPos != -1)
            {
                (m_Cmp["Item5"] as GameObject).SetActive(false);
                (m_Cmp["Item6"] as GameObject).SetActive(false);
                (m_Cmp["Item7"] as GameObject).SetActive(true);
                (m_Cmp["Space56"] as GameObject).SetActive(true);
            }
            else
            {
                (m_Cmp["Item5"] as GameObject).SetActive(false);
                (m_Cmp["Item6"] as GameObject).SetActive(false);
                (m_Cmp["Item7"] as GameObject).SetActive(false);
                (m_Cmp["Space56"] as GameObject).SetActive(false);
            }
        }
        else
        {
            // For the host, Item5 shows when the target is on a wheat seat and Item6 shows
            // otherwise.
            if (onWheat)
            {
                (m_Cmp["Item5"] as GameObject).SetActive(true);
                (m_Cmp["Item6"] as GameObject).SetActive(false);
            }
            else
            {
                (m_Cmp["Item5"] as GameObject).SetActive(false);
                (m_Cmp["Item6"] as GameObject).SetActive(true);
            }
            (m_Cmp["Space56"] as GameObject).SetActive(true);
            (m_Cmp["Item7"] as GameObject).SetActive(false);
        }

        inviteToGame.SetActive(false);

        //拍卖只有在后台才能有上面按钮逻辑
        if (isMyHost && TW_RoomMod.Inst.IsAuctionRoom())
        {
            // For the host of an auction room, the wait-seat and auction buttons are decided here,
            // and the return skips the reset below that would hide them.
            if (DlgAuctionRoom._ins.IsPlayerInWaitPos(m_Uid))   //如果这个人在预备位上
            {
                inviteToWaitBtn.SetActive(false);
                leaveWaitBtn.SetActive(true);
                inviteToAuctionBtn.SetActive(true);
            }
            else
            {
                // A target on wheat position 0 or 1 gets no invite-to-wait button; any other
                // position, including -1, shows it.
                if (pos == 1 || pos == 0)   //麦上有人或者此人已在预备位上
                {
                    inviteToWaitBtn.SetActive(false);
                }
                else
                {
                    inviteToWaitBtn.SetActive(true);
                }
                leaveWaitBtn.SetActive(false);
                inviteToAuctionBtn.SetActive(false);
            }

            return;
        }

        // In every other case all three auction buttons are hidden.
        inviteToWaitBtn.SetActive(false);
        leaveWaitBtn.SetActive(false);
        inviteToAuctionBtn.SetActive(false);
    }

    /// <summary>
    /// Keeps at most the first three titles and joins them with "/". For example, ["A","B","C","D"]
    /// gives "A/B/C". An empty list returns "", although the caller only calls it when the count is
    /// above 0.
    /// </summary>
    private string GetService(List<ServiceResponse> services)
    {
        string text = "";
        List<string> titles = new List<string>();
        for (int i = 0; i < services.Count; i++)
        {
            if (i < 3)
            {
                titles.Add(services[i].title);
            }
        }
        if (titles.Count > 0)
        {
            text = string.Join("/", titles);
        }
        return text;
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Matches the AddEvent in OnShow so the avatar handler is registered only while the dialog
        // is shown.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_SHOW_MY_AVATAR", SetMyAvatar);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_SHOW_MY_AVATAR", SetMyAvatar);
        // Slides the panel from its off-screen start to y = 30 over 0.25 s.
        Center.DOAnchorPosY(30, 0.25f).SetEase(Ease.InBack).SetDelay(0.01f);
        // The video image stays hidden until the avatar data has been set and its completion
        // callback fires.
        uirawImage.gameObject.SetActive(false);

        //完成后播放
        TW_RoomMod.Inst.SetPlayerInfoCache(m_Uid, (str) => commonAvatarUI.SetData(m_Uid, str, uirawImage, () =>
        {
            uirawImage.gameObject.SetActive(true);  //头像播放有动画需要播放后再show出来
        }));
    }

    void SetMyAvatar(object data = null)
    {
        // A null payload counts as show; any value other than 1 hides the viewer's own avatar.
        int isShow = 1;//1显示 2不显示
        if (data != null)
            isShow = Convert.ToInt32(data);
        commonAvatarUI.gameObject.SetActive(isShow == 1);//是否显示自己
    }

    private void OnPrivateMsgClick(int arg1, object arg2)
    {
        Close();

        // The name is popped only when this dialog is on top, so another dialog's stack entry is
        // never removed.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }

        // When a song or KTV room is open, SetRealLeaveStage(false) is called before the private
        // chat opens.
        if (DlgSongRoom._ins.m_OnOpen)
        {
            TW_SongStageMod.Inst.SetRealLeaveStage(false);
        }

        if (DlgKTVRoom._ins.m_OnOpen)
        {
            TW_KTVStageMod.Inst.SetRealLeaveStage(false);
        }

        // The middle element is the uid taken from the loaded user info, not m_Uid.
        object[] obj =
        {
            0,
            m_UserInfo.uid,
            1//uid打开 私聊
        };

        DlgFloat._ins.Open(null, null, null);

        DlgPrivateMsg._ins.Open(() =>
        {

        }, null, obj);
    }

    private void OnGiftClick(int arg1, object arg2)
    {
        Close();
        // Gift mode 3 is used only when an auction is running and the target is the auctioned
        // player; every other case uses mode 0.
        if (TW_RoomMod.Inst.IsAuctionRoom() && TW_RoomMod.Inst.IsAuctionProcessing() && TW_RoomMod.Inst.IsAuctionPlayer(m_UserInfo.uid))
        {
            DlgGift._ins.Open(null, null, new object[] { 3, m_UserInfo });
        }
        else
        {
            DlgGift._ins.Open(null, null, new object[] { 0, m_UserInfo });
        }
    }

    private void OnComplaintButtonClick(int arg1, object arg2)
    {
        object[] obj = { m_UserInfo.uid, m_UserInfo.nickname };
        DlgComplaint._ins.Open(null, null, obj);
    }

    private void OnInviteButtonClick(int arg1, object arg2)
    {
        TW_PlayerMod.Inst.SendWheatInvite(m_Uid, TW_RoomMod.Inst.Cid);
    }

    private void OnInviteToGameButtonClick(int arg1, object arg2)
    {
        TW_PlayerMod.Inst.SendWolfInvite(m_Uid, TW_RoomMod.Inst.Cid, (res) =>
        {
            if (res.error == 0)
            {
                UIHallUtils.ShowToast("发送邀请成功");
            }
        });
    }

    private void OnInviteToWaitPosButtonClick(int arg1, object arg2)
    {
        // The sign of arg2 chooses between adding the user to the wait seat (0 or more) and
        // removing them (negative). The buttons are switched locally right away, without waiting
        // for a server reply.
        if (Convert.ToInt32(arg2) >= 0)
        {
            TW_RoomMod.Inst.SetWaitSeat(m_Uid);
            inviteToWaitBtn.SetActive(false);
            leaveWaitBtn.SetActive(true);
            inviteToAuctionBtn.SetActive(true);
        }
        else
        {
            TW_RoomMod.Inst.RemoveWaitSeat(m_Uid);
            inviteToWaitBtn.SetActive(true);
            leaveWaitBtn.SetActive(false);
            inviteToAuctionBtn.SetActive(false);
        }
    }

    private void OnInviteToAuctionPosButtonClick(int arg1, object arg2)
    {
        // After the target is sent to the auction seat, all three auction buttons are hidden.
        TW_RoomMod.Inst.SetAuctionSeat(m_Uid);
        inviteToWaitBtn.SetActive(false);
        leaveWaitBtn.SetActive(false);
        inviteToAuctionBtn.SetActive(false);
    }

    private void OnTickoutClick(int arg1, object arg2)
    {
        // The VIP protection check applies only outside auction rooms; in an auction room,
        // protected users can still be removed.
        if (TW_RoomMod.Inst.VipCoundNotBanOrTick(m_UserInfo.vip) && TW_RoomMod.Inst.IsAuctionRoom() == false)
        {
            var vip = m_UserInfo.vip == 12 ? "至尊" : (m_UserInfo.vip == 13 ? "尊上" : "至尊");
            UIHallUtils.ShowToast("您无法踢人" + vip + "用户，如" + vip + "用户有规则操作请反馈客服~");
            return;
        }
        int pos = TW_RoomMod.Inst.GetWheatPositionByUid(m_Uid);
        // While an auction runs and the target is on wheat position 1, confirming requests the
        // auction end. It then emits the setwheat message immediately, without waiting for the
        // AuctionEnd callback.
        if (TW_RoomMod.Inst.IsAuctionRoom() && TW_RoomMod.Inst.IsAuctionProcessing() && pos == 1)   //拍卖中
        {
            UIHallUtils.ShowToast("拍卖过程中请勿下用户");
            UIHallUtils.ShowDynamicMessageBox("提示", "拍卖进行中，是否将被拍卖用户踢出麦位?", () =>
            {
                TW_RoomMod.Inst.AuctionEnd((r, t) =>
                {
                    if (!r)
                    {
                        UIHallUtils.ShowToast(t);
                    }
                });
                NetManager.Inst.Emit("setwheat", new
                {
                    ws = -1,
                    uid = m_Uid,
                    cid = TW_RoomMod.Inst.Cid,
                    wheatid = pos,
                    typeid = TW_RoomMod.Inst.RoomInfo.Typeid
                });
            }, "确定", null, "取消");
            return;
        }
        // The love-tree web view is hidden while the message box is up, and it is shown again on
        // both confirm and cancel.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnHideLoveTreeWebView", null);
        UIHallUtils.ShowMessageBox("提示", "确定要将此用户下麦吗?", () =>
        {
            NetManager.Inst.Emit("setwheat", new
            {
                ws = -1,
                uid = m_Uid,
                cid = TW_RoomMod.Inst.Cid,
                wheatid = pos,
                typeid = TW_RoomMod.Inst.RoomInfo.Typeid
            });
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnShowLoveTreeWebView", null);
        }, "确定", () =>
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnShowLoveTreeWebView", null);
        }, "取消");
    }

    private void OnUserMainClick(int arg1, object arg2)
    {
        if (m_UserInfo != null)
        {
            // The main page opens only for a user with teacher == 1 or vip above 1. Before the
            // info arrives, the same toast is shown.
            if (m_UserInfo.teacher == 1 || m_UserInfo.vip > 1)
            {
                DlgUserMainPage._ins.Open(null, null, new object[] { m_Uid, 1 });

            }
            else
            {
                UIHallUtils.ShowToast("暂无法查看该用户个人主页");
            }
        }
        else
        {
            UIHallUtils.ShowToast("暂无法查看该用户个人主页");
        }
    }

    private void OnTickLeaveTeamClick(int arg1, object arg2)
    {
        // The values are copied into locals because the dialog closes before the user confirms,
        // and Clear sets m_Uid to 0 and m_teamPos to -1 on the shared instance.
        int curPos = m_teamPos;
        int tempUid = m_Uid;
        UIHallUtils.ShowMessageBox("提示", "确定要将此用户T出车队吗?", () =>
        {
            NetManager.Inst.Emit("setfleet", new
            {
                cid = TW_RoomMod.Inst.Cid,
                fid = TW_PlayerMod.Inst.m_Fid,
                status = 1,
                pos = curPos,
                wheat = -1,
                uid = tempUid
            });

        }, "确定", null, "取消");
        // The dialog closes immediately, and the confirmation box outlives it.
        OnCloseButtonClick(0, null);
    }

    /// <summary>
    /// Btn_BgClose is Objs[10]; OnMoreClick shows it and OnCloseMoreClick hides it again.
    /// </summary>
    private void OnMoreClick(int arg1, object arg2)
    {
        (m_Cmp["Btn_BgClose"] as GameObject).SetActive(true);
    }

    private void OnCloseMoreClick(int arg1, object arg2)
    {
        (m_Cmp["Btn_BgClose"] as GameObject).SetActive(false);
    }

    private void OnBanClick(int arg1, object arg2)
    {
        if (TW_RoomMod.Inst.VipCoundNotBanOrTick(m_UserInfo.vip))
        {
            var vip = m_UserInfo.vip == 12 ? "至尊" : (m_UserInfo.vip == 13 ? "尊上" : "至尊");
            UIHallUtils.ShowToast("您无法禁言" + vip + "用户，如" + vip + "用户有规则操作请反馈客服~");
        }
        else
        {
            UIHallUtils.ShowMessageBox("提示", "确定要将此用户禁言吗?", () =>
            {
                TW_PlayerMod.Inst.AgoraBan(m_Uid, TW_RoomMod.Inst.Cid, (int)BanAgoraType.ChatBanType, (int)BanOperationType.Close);
            }, "确定", null, "取消");
        }
    }

    private void OnCloseButtonClick(int arg1, object arg2)
    {
        uirawImage.gameObject.SetActive(false);
        // Slides the panel below its own height plus 100, then closes the dialog and pops the
        // stack only after the 0.25 s animation finishes.
        DOTween.Sequence().Append(Center.DOAnchorPosY(-Center.rect.height - 100, 0.25f).SetEase(Ease.OutBack)).AppendCallback(() =>
        {
            Close();
            if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
            {
                UINameStack.Pop();
                if (UINameStack.Count > 0)
                {
                    TopUIName = UINameStack.Peek();
                }
            }
        }).Play();
    }

    public override void NativeBackBtnEvent(object obj)
    {
        // The back button closes the dialog only when it is the top UI name.
        if (TopUIName == mz_Name)
        {
            OnCloseButtonClick(0, null);
        }
    }
}
