/*
 * Carries out room-side actions in this partial TW_RoomMod: team voice, mic seats, room
 * activities, leaving the room, gifts and magic gifts, rank lists and team creation. Most methods
 * do one of two things. Some emit a named socket event through NetManager.Inst with an anonymous
 * payload. Others send an HTTP GET through HttpRequestUtil, parse a JSON envelope whose error
 * field is 0 on success, and pass the result to a callback, a dialog, an LE_Event_Mgr event or a
 * toast. Shared state includes m_TeamUserList, m_WheatList keyed by seat, Cid, RoomInfo and the
 * _areaname group of fields. Several purchase paths send error -2 to a recharge dialog, and error
 * -1100 to a confirmation box that retries with pay_confirm 0.
 */
using DG.Tweening;
using LitJson;
using Newtonsoft.Json;
using IxsaRa;
using IxsaRa.Utils;
using System;
using System.Collections.Generic;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;
using Hall;
using Const = Selrevio.Const;

/// <summary>
/// Room部分
/// </summary>
using SocketManger = Selrevio.NetManager;

public partial class TW_RoomMod : ModuleBase<TW_RoomMod>
{
    #region 队伍相关
    /// <summary>
    /// Sets remote audio for every team member except the local user. The default mute=false
    /// unmutes them and true mutes them; the local uid is skipped because only remote streams are
    /// toggled.
    /// </summary>
    public void ListenerTeamAudio(bool mute = false)
    {
        // The loop walks the whole team list each call, so members added later are only affected
        // the next time this runs.
        for (int i = 0; i < m_TeamUserList.Count; i++)
        {
            if (m_TeamUserList[i].uid != Const.Store.userData.uid)
            {
                AgoraManager.inst.MuteRemoteAudioByUid(m_TeamUserList[i].uid, mute);
            }
        }
    }

    /// <summary>
    /// Returns true only when uid is found in m_TeamUserList by a linear scan; an empty list
    /// returns false at once.
    /// </summary>
    public bool JudgeSameTeam(int uid)
    {
        if (m_TeamUserList.Count == 0) { return false; }
        for (int i = 0; i < m_TeamUserList.Count; i++)
        {
            if (m_TeamUserList[i].uid == uid)
            {
                return true;
            }
        }
        return false;
    }

    #endregion

    #region 麦位相关

    /// <summary>
    /// 是否存在主持位（房主这个位置）
    /// </summary>
    /// <returns>true 存在 false 不存在</returns>
    public bool JudgeHasHoster()
    {
        // Seat key 2 is the one read as the host seat; ApplyWheat reads m_WheatList[2].uid only
        // after this check passes.
        return m_WheatList.ContainsKey(2);
    }
    /// <summary>
    /// 上麦的人大于等于9人
    /// </summary>
    /// <returns></returns>
    public bool JudgeFullHoster()
    {
        // Counts occupied entries in m_WheatList, not seat numbers, so any nine seated entries
        // make this true whichever keys they use.
        return m_WheatList.Count >= 9;
    }

    /// <summary>
    /// 下麦
    /// </summary>
    public void DownWheat()
    {
        // GetWheatPosition gives the local user's seat; a result of -1 is sent as pos 0 in the
        // payload below.
        int pos = GetWheatPosition();
        // operTp -1 on the setwheat event is the leave-seat operation; the target is always the
        // local user in the current room and room type.
        NetManager.Inst.Emit("setwheat",
           new
           {
               operTp = -1,
               toUid = Const.Store.userData.uid,
               cid = Singleton<TW_RoomMod>.Inst.Cid,
               pos = pos != -1 ? pos : 0,
               typeId = Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid
           });
    }

    /// <summary>
    /// 下麦
    /// <param name="cid">房间id</param>
    /// <param name="wheatPos">麦位 三种情况：1 听众 2 房主 3 麦上其他人</param>
    /// <param name="typeid">房间类型</param>
    /// </summary>
    public void DownRoomWheat(int cid, int wheatPos, int typeid)
    {
        // Same payload as DownWheat, but the caller supplies room id, seat and room type, so it
        // can be used outside the current RoomInfo; wheatPos -1 is sent as 0.
        NetManager.Inst.Emit("setwheat",
           new
           {
               operTp = -1,
               toUid = Const.Store.userData.uid,
               cid = cid,
               pos = wheatPos != -1 ? wheatPos : 0,
               typeId = typeid
           });
    }

    /// <summary>
    /// 下麦
    /// </summary>
    public void DownRoomWheat(int uid, int cid, int pos, int typeid, int state = -1)
    {
        // Unlike the other overload, pos is sent unchanged, and the caller picks both the target
        // uid and operTp (default -1), so this can act on another user's seat.
        NetManager.Inst.Emit("setwheat",
           new
           {
               operTp = state,
               toUid = uid,
               cid = cid,
               pos = pos,
               typeId = typeid
           });
    }


    /// <summary>
    /// 抱麦
    /// </summary>
    /// <param name="toUid">被抱者的id</param>
    /// <param name="pos">麦上的位置</param>
    public void SetWheat(int toUid, int pos)
    {
        // operTp 0 places toUid on seat pos in the current room; the payload matches AgreeWheat
        // exactly.
        NetManager.Inst.Emit("setwheat",
                    new
                    {
                        operTp = 0,
                        typeId = RoomInfo.Typeid,
                        toUid = toUid,
                        cid = Cid,
                        pos = pos
                    });
    }

    /// <summary>
    /// 申请上麦
    /// </summary>
    public void ApplyWheat()
    {
        // Only the value after the "Selrevio_Passport=" prefix is sent as passport_cookie.
        var cookievalue = Const.Store.CookieValue.Replace("Selrevio_Passport=", "");
        // Queues the local user's request with setorder operTp 0; UnAgreeWheat sends the same
        // event with operTp -1 for a chosen user.
        NetManager.Inst.Emit("setorder",
                    new
                    {
                        operTp = 0,
                        passport_cookie = cookievalue,
                        typeid = Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid,
                        to_uid = Const.Store.userData.uid,
                        cid = Singleton<TW_RoomMod>.Inst.Cid,
                        channel = Singleton<TW_RoomMod>.Inst.RoomInfo.Channel
                    });


        //添加红点通知
        if (JudgeHasHoster())
        {
            // Runs only when seat 2 exists, so the indexer cannot miss; the notice below is
            // addressed to that seat's uid.
            int hostuid = m_WheatList[2].uid;
            // The inner object is serialized to a JSON string and sent as the data field of a
            // generic message event carrying the local user's info and order 28.
            NetManager.Inst.Emit("message", new
            {
                data = Newtonsoft.Json.JsonConvert.SerializeObject(new
                {
                    info = Singleton<TW_PlayerMod>.Inst.m_SelfUserInfo,
                    order = 28,
                    status = "1",
                    to_uid = hostuid,
                })
            });
        }
    }

    /// <summary>
    /// 同意上某个特定麦位
    /// </summary>
    /// <param name="toUid"></param>
    /// <param name="pos"></param>
    public void AgreeWheat(int toUid, int pos = 3)
    {
        // pos defaults to 3 when the caller gives no seat; apart from that default this emits the
        // same setwheat payload as SetWheat.
        NetManager.Inst.Emit("setwheat",
                    new
                    {
                        operTp = 0,
                        typeId = RoomInfo.Typeid,
                        toUid = toUid,
                        cid = Cid,
                        pos = pos
                    });
    }

    /// <summary>
    /// 拒绝上麦位
    /// </summary>
    /// <param name="toUid"></param>
    public void UnAgreeWheat(int toUid)
    {
        // Strips the passport prefix the same way ApplyWheat does before sending the cookie value.
        var cookievalue = Const.Store.CookieValue.Replace("Selrevio_Passport=", "");
        // operTp -1 on setorder, aimed at toUid rather than the local user, is the refusal
        // counterpart of ApplyWheat's operTp 0.
        NetManager.Inst.Emit("setorder",
                    new
                    {
                        operTp = -1,
                        passport_cookie = cookievalue,
                        typeid = RoomInfo.Typeid,
                        to_uid = toUid,
                        cid = Cid,
                        channel = RoomInfo.Channel
                    });
    }

    /// <summary>
    /// 获取当前麦位申请列表
    /// </summary>
    public void GetOrderList()
    {
        // Example: with Cid 1001 the query string becomes "cid=1001&format=json".
        var para = string.Format("cid={0}&format=json", Cid);
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GET_ORDERLIST, para, (json) =>
        {
            var response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
            // The HTTP result is handed to Selrevio.NetManager's onMessage through the
            // SocketManger alias, so the order list is handled by the same path as pushed socket
            // messages.
            SocketManger.Inst.onMessage(response);
        });
    }

    #endregion

    #region 房间活动
    /// <summary>
    /// 获取活动管理列表
    /// </summary>
    public void GetActivityList(Action<List<RoomActivityData>> callback)
    {
        // The parameter string begins with '&', unlike GetOrderList's, and also carries
        // AppConst.platform as from.
        var para = string.Format(@"&cid={0}&from={1}", Cid, AppConst.platform);
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.Activitymanagement, para, (json) =>
        {
            // The envelope is parsed first; its data member is turned back into text and parsed a
            // second time into the typed list.
            var msg_data = Newtonsoft.Json.JsonConvert.DeserializeObject<RootMessageResponse>(json);
            // On any nonzero error the callback is never called, so callers get no signal for a
            // failed request.
            if (msg_data.error == 0)
            {
                var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<RoomActivityData>>(msg_data.data.ToString());
                callback(list);
            }
        }); ;
    }


    #endregion

    #region LeaveRoom
    /// <summary>
    /// 接受账号被踢
    /// </summary>
    /// <param name="response"></param>
    public void OnReceiveAccountKickedOut(NetResponse response)
    {
        // Only a response with error 0 triggers the forced exit and the toast; other responses are
        // ignored.
        if (response.error == 0)
        {
            AccountKickedOutExitRoom();
            UIHallUtils.ShowToast("此账号在其他设备登录");
        }
    }

    /// <summary>
    /// 退出房间
    /// </summary>
    public void LeaveRoom()
    {
        // Order: leave the voice channel, close the socket, stop the chat receiver, then clear
        // InRoom. Code that checks InRoom sees false only after all three have run.
        AgoraManager.inst.LeaveChannel();
        NetManager.Inst.DisConnect();
        ChatReceiver.instance.Stop();
        InRoom = false;
    }



    /// <summary>
    /// 账号被其他设备登录 退出房间
    /// </summary>
    private void AccountKickedOutExitRoom()
    {
        // Float data is cleared and the home page opened before LeaveRoom, so the home page is
        // already up while the room connections are torn down.
        DlgFloat._ins.floatdata = null;
        DlgHomePage._ins.Open(null);
        LeaveRoom();
        DlgMy._ins.FootprintList = null; //足迹设置为空 这样进了房间能实时获取新的数据
        DlgChatRoom._ins.Close();
        DlgSongRoom._ins.Close();
        DlgFloat._ins.Close();
        DlgKTVRoom._ins.Close();
        // StopSong is called only when a song code is set; 0 means nothing is playing in
        // TW_MusicPlayerMod.
        if (Singleton<TW_MusicPlayerMod>.Inst.curSongCode != 0)
        {
            Singleton<TW_MusicPlayerMod>.Inst.StopSong();
        }
    }

    #endregion

    #region 打赏和礼物
    /// <summary>
    /// 请求房间礼物单
    /// </summary>
    public void RequestGiftList(Action<GiftResponse> callback)
    {
        // The callback runs only when the response parses to a non-null object with error 0;
        // otherwise nothing is reported back.
        var url = string.Format(@"&cid={0}", Cid);
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GIFT_BOX_GIFT_LIST, url, (json) =>
        {
            var msg_data = Newtonsoft.Json.JsonConvert.DeserializeObject<GiftResponse>(json);
            if (msg_data != null)
            {
                if (msg_data.error == 0)
                {
                    callback(msg_data);
                }
            }

        });
    }
    /// <summary>
    /// 请求魔法礼物单
    /// </summary>
    public void RequestMagicList(Action<GiftResponse> callback)
    {
        // The magic list and the bag list use the same endpoint and differ only in the navid value
        // sent (7 here, 3 in RequestBagList).
        var url = string.Format(@"&cid={0}&navid={1}", Cid, 7);
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GIFT_HAVE_GIFT_LIST, url, (json) =>
        {
            var msg_data = Newtonsoft.Json.JsonConvert.DeserializeObject<GiftResponse>(json);
            if (msg_data != null)
            {
                if (msg_data.error == 0)
                {
                    callback(msg_data);
                }
            }

        });
    }
    /// <summary>
    /// 请求背单单
    /// </summary>
    public void RequestBagList(Action<GiftResponse> callback)
    {
        // Same as RequestMagicList except navid 3; the null and error checks match too.
        var url = string.Format(@"&cid={0}&navid={1}", Cid, 3);
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GIFT_HAVE_GIFT_LIST, url, (json) =>
        {
            var msg_data = Newtonsoft.Json.JsonConvert.DeserializeObject<GiftResponse>(json);
            if (msg_data != null)
            {
                if (msg_data.error == 0)
                {
                    callback(msg_data);
                }
            }

        });
    }

    /// <summary>
    /// 加入房间逻辑处理
    /// </summary>
    public void AddFleet(int cid, int fid, int fleetNum, string token, Action<string> callBack = null,EnterRoomType enterRoomType = EnterRoomType.None)
    {
        // For an enum backed by int, GetHashCode returns its numeric value, so entrance_type is
        // the enum's integer (None gives its own value). The raw JSON is passed to callBack
        // without parsing.
        var url = $@"&cid={cid}&fid={fid}&fleet_num={fleetNum}&token={token}&entrance_type={enterRoomType.GetHashCode()}";
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.AddFleet, url, (json) =>
        {
            callBack?.Invoke(json);
        });
    }

    public void PlayFaceAfterSend(int imgId, int typeId)
    {
        // The endpoint constant is a format template: imgId, Cid and typeId fill placeholders 0, 1
        // and 2 in that order. The response is only logged.
        var url = string.Format(Const.LE_API_Hall.PlayFaceAfterSend, imgId, Cid, typeId);
        HttpRequestUtil.AsyncGet(url, (json) =>
           {
               Debugger.Log("PlayFaceAfterSend:" + json);
           });
    }
    /// <summary>
    /// 打赏功能
    /// </summary>
    /// <param name="giftid"></param>
    /// <param name="num"></param>
    /// <param name="uids"></param>
    public void SendGift(int giftid, int num, string uids)
    {
        // Fixed actid 199 and anonymous 0 are sent with every call; giftid is sent twice, as both
        // giftid and id.
        var activeid = 199;
        var anonymous = 0;
        var url = string.Format(@"&cid={0}&giftid={1}&id={2}&num={3}&uids={4}&actid={5}&anonymous={6}"
            , Cid, giftid, giftid, num, uids, activeid,anonymous);
        
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.SEND_GIFT, url, (json) =>
        {
            var msg_data = Newtonsoft.Json.JsonConvert.DeserializeObject<Selrevio.Proto.SendGiftResponse>(json);
            // On success the svga event fires only when giftinfo is present, but the balance
            // refresh through GetMoney runs either way.
            if (msg_data.error == 0)
            {
                if (msg_data.giftinfo != null)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Nim_Event_SendGift", msg_data.giftinfo.svga);
                }
                Singleton<TW_PlayerMod>.Inst.GetMoney();
            }
            else if (msg_data.error == -2)
            {
                DlgBottomRecharge._ins.Open();
            }
            else
            {
                UIHallUtils.ShowToast(msg_data.error_msg);
            }
        });
    }

    /// <summary>
    /// 赠送礼物
    /// </summary>
    /// <param name="giftid"></param>
    /// <param name="num"></param>
    /// <param name="uids"></param>
    /// <param name="worth"></param> 传1 1个鲜花不需要确定
    /// <param name="is_whole_wheat"></param> 是不是全麦 0不是 1全麦
    public void GiveGift(int giftid, int num, string uids, int worth, int is_whole_wheat)
    {
        var anonymous = 0;
        // teacherid carries the uids string; worth and is_whole_wheat are passed straight through,
        // as the parameter notes describe.
        var url = string.Format($@"&giftid={giftid}&teacherid={uids}&num={num}&cid={Cid}&worth={worth}&is_whole_wheat={is_whole_wheat}&anonymous={anonymous}");
        // HttpRequestUtil.GET returns the body as a string, so this method waits on the calling
        // thread, unlike the AsyncGet-based SendGift.
        string response = HttpRequestUtil.GET(Const.LE_API_Hall.GIVE_GIFT, url);
        var msg_data = Newtonsoft.Json.JsonConvert.DeserializeObject<Selrevio.Proto.SendGiftResponse>(response);
        // Both error 0 and a non-null giftinfo are required; error 0 with no giftinfo falls to the
        // else branch and toasts error_msg.
        if (msg_data.error == 0 && msg_data.giftinfo != null)
        {
            // Two events fire on success: the svga animation event, and UI_GETGIVEBAGLIST carrying
            // the full giftinfo.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Nim_Event_SendGift", msg_data.giftinfo.svga);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GETGIVEBAGLIST", msg_data.giftinfo);
        }
        else
        {
            UIHallUtils.ShowToast(msg_data.error_msg);
        }
    }

    /// <summary>
    /// 赠送礼物询问确认
    /// </summary>
    public int GetGiftConfirm(int isConfirm = 1)
    {
        // The GIFTQUESTION pref is stored as a string time value; the default "0" turns into 0 and
        // turns off the override below.
        var timeNow = Utils.GetCurrentTime();
        var timeFlag = Convert.ToInt64(PlayerPrefs.GetString("GIFTQUESTION", "0"));
        // Example: stored flag 5000 and now 4000 with isConfirm 1 gives 0; now 6000 gives 1; a
        // caller that passes 0 always gets 0 back. The retry paths use the same GIFTQUESTION key
        // with ShowMessageBoxByDay.
        if (timeFlag > 0 && timeNow < timeFlag && isConfirm == 1)//设置了不再询问情况下，先赋值0进去
        {
            isConfirm = 0;
        }
        return isConfirm;
    }
    /// <summary>
    /// 魔法坑赠送礼物
    /// </summary> 
    public void SendMagicGift(int giftid, int num, string uids, bool isOpen = true, bool isNimMod = false, int isConfirm = 1)
    {
        // The result becomes pay_confirm, so within the stored time window the request goes out as
        // already confirmed.
        isConfirm = GetGiftConfirm(isConfirm);
        var activeid = 199;
        var anonymous = 0;
        // uids fills both uids and imuid, so the same target string is sent twice.
        var url = string.Format(@"&cid={0}&giftid={1}&id={2}&num={3}&uids={4}&actid={5}&anonymous={6}&apiver=1&imuid={7}&pay_confirm={8}"
            , Cid, giftid, giftid, num, uids, activeid, anonymous, uids, isConfirm);
        // The single & evaluates both bools; when isOpen and isNimMod are both true, uids is sent
        // empty and the target goes only in imuid.
        if (isOpen & isNimMod)
        {
            url = string.Format(@"&cid={0}&giftid={1}&id={2}&num={3}&uids={4}&actid={5}&anonymous={6}&apiver=1&imuid={7}&pay_confirm={8}"
               , Cid, giftid, giftid, num, "", activeid, anonymous, uids, isConfirm);
        }
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.BUY_GIFT, url, (json) =>
        {
            var msg_data = Newtonsoft.Json.JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (msg_data.error == 0)
            {
                // The purchase data is parsed into the item list, then the balance is refreshed
                // before any dialog opens.
                var response = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MagicGiftItemResponse>>(msg_data.data.ToString());
                Singleton<TW_PlayerMod>.Inst.GetMoney();
                if (isOpen)
                {
                    // OPENBOXRESETLIST fires with the list when isOpen is true, even if the list
                    // is null. With isOpen false no event or dialog follows.
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OPENBOXRESETLIST", response);
                    if (response != null)
                    {
                        // Example: two items, or one item whose box_num is 3, opens
                        // DlgShowOpenBoxGift; a single item with box_num 1 opens DlgShowOpenGift.
                        if (response.Count > 1 || response[0].box_num > 1)
                        {
                            DlgShowOpenBoxGift._ins.Open(null, null, response);
                        }
                        else
                        {
                            DlgShowOpenGift._ins.Open(null, null, response);
                        }
                    }
                }
            }
            else
            {
                if (msg_data.error == -2)
                {
                    DlgBottomRecharge._ins.Open();
                }
                else if (msg_data.error == -1100)
                {
                    // For -1100 the data member holds MagicResponseError entries; only the first
                    // entry's tips are shown, after HTML rich text is converted to Unity markup.
                    var response = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MagicResponseError>>(msg_data.data.ToString());
                    if (response.Count > 0)
                    {
                        string tips = Utils.HtmlRichTextToUnity(response[0].tips);
                        UIHallUtils.ShowMessageBoxByDay("提示", tips, () =>
                        {
                            // Confirming retries with the original arguments and isConfirm 0;
                            // GetGiftConfirm keeps 0, so the retry sends pay_confirm=0.
                            SendMagicGift(giftid, num, uids, isOpen, isNimMod, 0);
                        }, key: "GIFTQUESTION");
                    }
                }
                else
                {
                    UIHallUtils.ShowToast(msg_data.error_msg);

                }
            }
        });
    }

    /// <summary>
    /// 获得礼物详情
    /// </summary>
    /// <param name="giftId"></param>
    public void GetGiftInfoById(int giftId, Action<MagicGiftInfoDataResponse> callback)
    {
        // Unlike most queries here this one has no leading '&' and asks for apiver 1 JSON.
        var url = string.Format($"giftid={giftId}&apiver=1&format=json");
        string response = HttpRequestUtil.GET(Const.LE_API_Hall.GET_Gift_INFO, url);
        // An empty or null body is skipped without calling the callback; a nonzero error also
        // leaves it uncalled.
        if (!string.IsNullOrEmpty(response))
        {
            var msg_data = Newtonsoft.Json.JsonConvert.DeserializeObject<MagicGiftInfoResponse>(response);
            if (msg_data.error == 0)
            {
                callback(msg_data.data);
            }
        }
    }

    /// <summary>
    /// 魔法欧气开启
    /// </summary>
    public void OpenMagic(int giftId, int num, Action<List<OpenMagicResponse>> callback, int isConfirm = 1)
    {
        // Runs synchronously through HttpRequestUtil.GET. Success passes the parsed list to
        // callback; every failure branch reports through UI only and never calls callback.
        isConfirm = GetGiftConfirm(isConfirm);
        var url = string.Format($@"&giftid={giftId}&num={num}&cid={Cid}&pay_confirm={isConfirm}");
        string response = HttpRequestUtil.GET(Const.LE_API_Hall.Buy_Magic, url);
        var msg_data = Newtonsoft.Json.JsonConvert.DeserializeObject<RootMessageResponse>(response);
        if (msg_data.error == 0)
        {
            var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<OpenMagicResponse>>(msg_data.data.ToString());
            callback(list);
        }
        else if (msg_data.error == -2)
        {
            // Error -2 first shows a message box with the server text; the recharge dialog opens
            // only when the user confirms it, with RechargeData CurMode 1.
            UIHallUtils.ShowMessageBox("提示", msg_data.error_msg, () =>
            {
                DlgIosRecharge._ins.Open(null, null, new DlgAndroidRecharge.RechargeData() { CurMode = 1 });
            }, "", null, "");
        }
        else if (msg_data.error == -1100)
        {
            var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MagicResponseError>>(msg_data.data.ToString());
            if (list.Count > 0)
            {
                string tips = Utils.HtmlRichTextToUnity(list[0].tips);
                UIHallUtils.ShowMessageBoxByDay("提示", tips, () =>
                {
                    // The retry passes isConfirm 0 so the second request is sent with
                    // pay_confirm=0; the callback is carried over and receives the retried result.
                    OpenMagic(giftId, num, callback, 0);
                }, key: "GIFTQUESTION");
            }
        }
        else
        {
            UIHallUtils.ShowToast(msg_data.error_msg);
        }
    }

    /// <summary>
    /// 获取开金
    /// </summary>
    /// <param name="giftId"></param>
    /// <param name="num"></param>
    /// <param name="callback"></param>
    /// <param name="isConfirm"></param>
    public void OpenGold(int giftId, int num, Action<List<OpenMagicResponse>> callback, int isConfirm = 1)
    {
        // Same flow as OpenMagic against the Open_Gold endpoint; only the order of the -1100 and
        // -2 checks differs, which does not change the outcome because each error value reaches
        // one branch.
        isConfirm = GetGiftConfirm(isConfirm);
        var url = string.Format($@"&giftid={giftId}&num={num}&cid={Cid}&pay_confirm={isConfirm}");
        string response = HttpRequestUtil.GET(Const.LE_API_Hall.Open_Gold, url);
        var msg_data = Newtonsoft.Json.JsonConvert.DeserializeObject<RootMessageResponse>(response);
        if (msg_data.error == 0)
        {
            var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<OpenMagicResponse>>(msg_data.data.ToString());
            callback(list);
        }
        else if (msg_data.error == -1100)
        {
            var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MagicResponseError>>(msg_data.data.ToString());
            if (list.Count > 0)
            {
                string tips = Utils.HtmlRichTextToUnity(list[0].tips);
                UIHallUtils.ShowMessageBoxByDay("提示", tips, () =>
                {
                    // Retries through the same method with isConfirm 0, so the second attempt
                    // sends pay_confirm=0 and reuses the callback.
                    OpenGold(giftId, num, callback, 0);
                }, key: "GIFTQUESTION");
            }
        }
        else
        {
            if (msg_data.error == -2)
            {
                UIHallUtils.ShowMessageBox("提示", msg_data.error_msg, () =>
                {
                    DlgIosRecharge._ins.Open(null, null, new DlgAndroidRecharge.RechargeData() { CurMode = 1 });
                }, "", null, "");
            }
            else
            {
                UIHallUtils.ShowToast(msg_data.error_msg);
            }
        }
    }

    /// <summary>
    /// 欧气记录礼物 
    /// </summary>
    public void GetMagicRecord(int giftId, Action<List<MagicRecordResponse>> callback)
    {
        // Synchronous fetch; the callback receives the parsed records only on error 0, and is
        // skipped otherwise.
        var url = string.Format($"&giftid={giftId}");
        string response = HttpRequestUtil.GET(Const.LE_API_Hall.Get_Magic_Record, url);
        var msg_data = Newtonsoft.Json.JsonConvert.DeserializeObject<RootMessageResponse>(response);
        if (msg_data.error == 0)
        {
            var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MagicRecordResponse>>(msg_data.data.ToString());
            callback(list);
        }
    }

    /// <summary>
    /// Defaults ask for the top 3 by type "devote" over 30 days. The callback gets the list and the
    /// caller's own rank parsed from the owner field, which is null when owner is absent.
    /// </summary>
    public void GetRoomRank(int cid, int limit = 3, int day = 30, string type = "devote", Action<List<RoomRankResponse>, RoomRankResponse> callback = null)
    {
        var url = $"cid={cid}&day={day}&limit={limit}&type={type}&format=json";
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GET_GIFT_RANK, url, (json) =>
        {
            var rootMessage = Newtonsoft.Json.JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (rootMessage.error == 0)
            {
                // selfRank stays null unless the envelope carries an owner entry.
                RoomRankResponse selfRank = null;
                if (rootMessage.data != null)
                {
                    var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<RoomRankResponse>>(rootMessage.data.ToString());
                    if (rootMessage.owner != null)
                    {
                        selfRank = Newtonsoft.Json.JsonConvert.DeserializeObject<RoomRankResponse>(rootMessage.owner.ToString());
                    }
                    callback.SafeInvoke(list, selfRank);
                }
                else
                {
                    // Missing data and a nonzero error both report an empty list with a null self
                    // rank, so callers can treat "no ranks" the same way in both cases.
                    callback?.Invoke(new List<RoomRankResponse>(), null);
                }
            }
            else
            {
                callback?.Invoke(new List<RoomRankResponse>(), null);
            }
        });
    }

    /// <summary>
    /// The callback receives the uid list and usernum from the envelope; a nonzero error reports an
    /// empty list and -1 as the count.
    /// </summary>
    public void GetOnlineRankUid(int cid, Action<List<int>, int> callback = null)
    {
        var strParam = $"&cid={cid}&format=json";
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GET_ONLINE_UID, strParam, (json) =>
        {
            var rootMessage = Newtonsoft.Json.JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (rootMessage.error == 0)
            {
                if (rootMessage.data != null)
                {
                    var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(rootMessage.data.ToString());
                    callback.SafeInvoke(list, rootMessage.usernum);
                }
                else
                {
                    // With error 0 but no data, the list is empty but usernum from the envelope is
                    // still passed on.
                    callback?.Invoke(new List<int>(), rootMessage.usernum);
                }
            }
            else
            {
                callback?.Invoke(new List<int>(), -1);
            }
        });
    }

    public void GetOnlineUserInfoByUids(List<int> listUid, Action<List<UserInfoResponsedData>> callback = null)
    {
        // Example: uids [5, 8, 13] become "5,8,13"; an empty list sends an empty uids value.
        var strUid = string.Join<int>(",", listUid);
        var strParam = $"&uids={strUid}&format=json";
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GET_ONLINE_USERINFO, strParam, (json) =>
        {
            var rootMessage = Newtonsoft.Json.JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (rootMessage.error == 0)
            {
                // Missing data and a nonzero error both give the callback an empty list rather
                // than null.
                if (rootMessage.data != null)
                {
                    var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<UserInfoResponsedData>>(rootMessage.data.ToString());
                    callback?.SafeInvoke(list);
                }
                else
                {
                    callback?.Invoke(new List<UserInfoResponsedData>());
                }
            }
            else
            {
                callback?.Invoke(new List<UserInfoResponsedData>());
            }
        });
    }
    #endregion

    /// <summary>
    /// 获取送礼引导信息
    /// </summary>
    public void GetWelcomeFleetPayInfo(int mode, Action<WelcomeFleetPayInfo> callback)
    {
        // The endpoint constant already holds the base query, so mode is appended to it and an
        // empty parameter string is passed.
        var para = $"{Const.LE_API_Hall.GetWelcomeFleetPayInfo}&mode={mode}";
        HttpRequestUtil.AsyncGet(para, "", (json) =>
        {
            // Strips wrapping parentheses so the body parses as plain JSON. Example:
            // "({\"error\":0})" becomes "{\"error\":0}". TrimStart and TrimEnd remove every
            // leading or trailing parenthesis, not just one.
            json = json.TrimStart('(').TrimEnd(')');
            var msg_data = Newtonsoft.Json.JsonConvert.DeserializeObject<SimpleResponse>(json);
            if (msg_data.error == 0)
            {
                var welcomeFleetPayInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<WelcomeFleetPayInfo>(msg_data.data.ToString());
                callback?.Invoke(welcomeFleetPayInfo);
                // The early return keeps the success path from reaching the null callback at the
                // end.
                return;
            }
            else if(msg_data.error == -2)
            {
                DlgIosRecharge._ins.Open(null, null, new DlgAndroidRecharge.RechargeData() { CurMode = 1 });
            }
            else
            {
                UIHallUtils.ShowToast(msg_data.error_msg);
            }
            // Every failure, including -2 after the recharge dialog opens, ends by calling the
            // callback with null, so callers must handle null.
            callback?.Invoke(null);
        });
    }

    #region 导览 创建组队

    /// <summary>
    /// 获取可创建的队伍信息 这个和创建队伍的input那部分的数据是可以公用的
    /// </summary>
    public void RequestCreatableTeamInfo1(Action<CreatableTeamInfoResponse> callback)
    {
        // The endpoint constant is a template; Cid fills placeholder 0. The callback runs only on
        // error 0.
        var para = string.Format(Const.LE_API_Hall.GetCreateTeamInfo, Cid);
        HttpRequestUtil.AsyncGet(para, (json) =>
        {
            // The body is trimmed of surrounding parentheses, as in GetWelcomeFleetPayInfo, before
            // it is parsed.
            json = json.TrimStart('(').TrimEnd(')');
            Debugger.LogError(json);
            var msg_data = Newtonsoft.Json.JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (msg_data.error == 0)
            {
                var response = Newtonsoft.Json.JsonConvert.DeserializeObject<CreatableTeamInfoResponse>(msg_data.data.ToString());
                callback.Invoke(response);
            }
        });
    }

    /// <summary>
    /// 获取可创建的队伍信息 这个和创建队伍的input那部分的数据是可以公用的
    /// </summary>
    public CreatableTeamInfoResponse RequestCreatableTeamInfo()
    {
        // Synchronous form of RequestCreatableTeamInfo1: the same URL and parenthesis trimming,
        // but the parsed info is returned directly, and null is returned on any nonzero error.
        var msg_data = Newtonsoft.Json.JsonConvert.DeserializeObject<RootMessageResponse>(HttpRequestUtil.GET(string.Format(Const.LE_API_Hall.GetCreateTeamInfo, Cid), "").TrimStart('(').TrimEnd(')'));
        if (msg_data.error == 0)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CreatableTeamInfoResponse>(msg_data.data.ToString());
        }

        return null;
    }

    /// <summary>
    /// 请求组队类型 
    /// </summary>
    public void RequestGameTeamBuildInfo()
    {
        var msg_data = Newtonsoft.Json.JsonConvert.DeserializeObject<BuildRoomInfoResponse>(HttpRequestUtil.GET(string.Format(Const.LE_API_Hall.GetGameTeamBuildInfo), ""));

        var code = msg_data.code;
    }

    /// <summary>
    /// 发送创建队伍请求
    /// </summary>
    public void SendCreateTeamRequest(int typeid, int areaId, int flagId, int bgId, string descStr, int levelid, int fleetnum, int? gameType,int mode = 0)
    {
        // Splitting the cookie on '=' with empty entries removed makes temp[1] the second
        // non-empty segment; for "Selrevio_Passport=abc" that is "abc". The cookie must have a
        // value after '=' for temp[1] to exist.
        var temp = Const.Store.CookieValue.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);

        // bgId is sent as both typeid and img, while the typeid parameter goes out as the string
        // avatarCode; area and desc are sent as strings.
        NetManager.Inst.Emit("publishFleet", new
        {
            area = areaId.ToString(),
            typeid = bgId,
            img = bgId,
            cid = Singleton<TW_RoomMod>.Inst.Cid,
            fleetname = descStr,
            fleetinfo = descStr,
            typelock = 0,
            is_cycle = 0,
            desc = levelid.ToString(),
            keep_order = 0,
            cookie = temp[1],
            flag = flagId,
            avatarCode = typeid.ToString(),
            gameType = gameType, //王者需要gameType字段
            mode = mode
        });
    }

    /// <summary>
    /// 纪录建队伍的信息
    /// </summary>
    /// <param name="areaname"></param>
    /// <param name="levelname"></param>
    /// <param name="descStr"></param>
    /// <param name="tagName"></param>
    /// <param name="fleetnum"></param>
    public void RecordCreateInfo(string areaname, string levelname, string descStr, string tagName, int fleetnum)
    {
        // These fields persist on the instance and are read only by
        // SendCreateSucceedTeamInfoPublishRequest, so this must be called before that method to
        // publish the right values.
        _areaname = areaname;
        _levelname = levelname;
        _descStr = descStr;
        _tagName = tagName;
        _fleetnum = fleetnum;
    }

    public void SendCreateSucceedTeamInfoPublishRequest()
    {
        // Broadcasts the new team as message order 38. The fleet block takes area, level,
        // description, flag and size from the fields RecordCreateInfo saved, and takes the id from
        // TW_PlayerMod.m_Fid.
        NetManager.Inst.Emit("message", new
        {
            data = Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                info = Singleton<TW_PlayerMod>.Inst.m_SelfUserInfo,
                order = 38,
                status = Const.Store.userData.uid,
                fleet = new
                {
                    age = Singleton<TW_PlayerMod>.Inst.m_SelfUserInfo.age,
                    area = _areaname,
                    avatar = Singleton<TW_PlayerMod>.Inst.m_SelfUserInfo.avatar,
                    cid = Singleton<TW_RoomMod>.Inst.Cid.ToString(),
                    from = _descStr,
                    id = Singleton<TW_PlayerMod>.Inst.m_Fid.ToString(),
                    num = _fleetnum,
                    level = _levelname,
                    location = "",
                    online_num = "0",
                    time_build = "0",
                    typeid = 0,
                    typelocked = 0,
                    info = "0",
                    flag = _tagName,
                },
                open = "1",
                text = ""
            })
        });

        // Follows the broadcast with a fleetScoreList request for the current room, using pkEnd 30
        // and the local uid converted to int.
        NetManager.Inst.Emit("fleetScoreList", new { rid = Singleton<TW_RoomMod>.Inst.Cid.ToString(), pkEnd = 30, uid = Convert.ToInt32(Const.Store.userData.uid) });

    }

    /// <summary>
    /// 发送解散队伍请求
    /// </summary>
    public void SendDestroyTeamRequest()
    {
        // Same cookie split as SendCreateTeamRequest; temp[1] is the part after the first '='.
        var temp = Const.Store.CookieValue.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);

        // publishOper with operTp 2 targets the team in m_Fid, so m_Fid must still hold the team
        // id when this runs.
        NetManager.Inst.Emit("publishOper", new
        {
            rid = Singleton<TW_RoomMod>.Inst.Cid,
            id = Singleton<TW_PlayerMod>.Inst.m_Fid,
            operTp = 2,
            cookie = temp[1]
        });

        // After the dissolve request, a message with order 39 and the local uid as a string
        // announces it to the room.
        NetManager.Inst.Emit("message", new
        {
            data = Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                info = Singleton<TW_PlayerMod>.Inst.m_SelfUserInfo,
                order = 39,
                status = Const.Store.userData.uid.ToString(),
                open = "1",
                text = ""
            })
        });
    }

    /// <summary>
    /// 发送加入队伍请求
    /// </summary>
    public void SendJoinTeamRequest(int fid)
    {
        // informType takes the instance's enterRoomType field, so the entry type must be set
        // before joining; the token is always sent empty.
        NetManager.Inst.Emit("setfleet", new
        {
            rid = Singleton<TW_RoomMod>.Inst.Cid,
            id = fid,
            uid = Const.Store.userData.uid,
            operTp = 2,
            target = 1,
            informType = enterRoomType,
            token = ""
        });
    }

    /// <summary>
    /// 发送离开队伍请求
    /// </summary>
    public void SendLeaveTeamRequest()
    {
        // operTp 1 removes the local user from team m_Fid at seat m_TeamPos; target_id is always
        // -1.
        NetManager.Inst.Emit("setfleet", new
        {
            rid = Singleton<TW_RoomMod>.Inst.Cid,
            id = Singleton<TW_PlayerMod>.Inst.m_Fid,
            operTp = 1,
            target = Singleton<TW_PlayerMod>.Inst.m_TeamPos,
            target_id = -1,
            uid = Const.Store.userData.uid
        });
    }

    #endregion
}
