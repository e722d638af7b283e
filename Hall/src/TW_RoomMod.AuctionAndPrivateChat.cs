/*
 * Room-side operations for the hall: HTTP calls to hall endpoints (team lists, joining teams,
 * invites, all-mic emojis, order-room reconnect and creation, auction start and end, dress lists),
 * socket emits through NetManager for seat and queue changes, and lookups over the seat maps. Most
 * results reach the UI through LE_Event_Mgr events, toasts, message boxes and dialogs, not through
 * return values. m_WheatList is read with key 1 as the auction seat and key 2 as the host seat,
 * and m_SeatDic maps positions to uids. The private chat list keeps _data in step with the NIM
 * contact map across repeated calls to GetPrivateChatMessageList. _savedPrivateListCount decides
 * which merge branch the next call takes, and ClearPrivateChatMessageList resets it.
 */
using LitJson;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NIM.Messagelog;
using NIM.User;
using NimUtility;
using IxsaRa;
using System;
using System.Collections.Generic;
using System.Linq;
using Selrevio;
using Selrevio.Proto;
using UnityEngine;
using Debug = Debugger;
using Response = Selrevio.NetResponse;
using Const = Selrevio.Const;

public partial class TW_RoomMod : ModuleBase<TW_RoomMod>
{
    /// <summary>
    /// 抢单房快速选择今日房间
    /// </summary>
    public void GetWKQuickCanJoin(int navId, string gameArea)
    {
        // The loading indicator is hidden in the callback before the response is parsed, so it
        // clears on every reply, including error replies.
        UIHallUtils.ShowLoading();
        // navId and gameArea are formatted into the endpoint template; the post content is empty.
        Selrevio.HttpRequestUtil.AsyncGet(string.Format(Selrevio.Const.LE_API_Hall.GangUpRunGame, navId, gameArea), string.Empty, (json) =>
        {
            Debugger.LogError(json);
            UIHallUtils.HideLoading();
            var response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
            // Only a zero error reaches listeners; a non-zero error ends silently once the
            // indicator is hidden.
            if (response.error == 0)
            {
                // The whole NetResponse is the event payload, under the event name spelled as
                // written here.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnWkRoomQucikJoin", response);

            }
        });
    }

    /// <summary>
    /// 抢单裙队
    /// </summary>
    public void GetWKRunGameCheck(int fid, int gameType, string gameArea)
    {
        UIHallUtils.ShowLoading();
        // The template takes the current room's Cid first, then fid, gameType and gameArea, in
        // that order.
        Selrevio.HttpRequestUtil.AsyncGet(string.Format(Selrevio.Const.LE_API_Hall.GangGetWKRunGameCheck, Cid, fid, gameType, gameArea), string.Empty, (json) =>
        {
            Debugger.LogError(json);
            UIHallUtils.HideLoading();
            var response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
            if (response.error == 0)
            {
                // Dispatches the same event as GetWKQuickCanJoin, so one handler serves both
                // requests.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnWkRoomQucikJoin", response);
            }
        });
    }

    /// <summary>
    /// Uses the blocking GET, so the caller waits for the reply; m_TeamInfoList is replaced as a
    /// whole, not merged.
    /// </summary>
    public void GetTeamDataByHttpRequeset()
    {
        Response response = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Selrevio.HttpRequestUtil.GET(string.Format(Selrevio.Const.LE_API_Hall.GetTeamListData, Cid), ""));
        // The data field is turned back into text and parsed a second time as a list of
        // ChatRoomTeamData.
        var _list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ChatRoomTeamData>>(((object)response.data).ToString());
        m_TeamInfoList = _list;
    }

    /// <summary>
    /// 获取进入房间种类
    /// </summary>
    public int GetRoomPListType()
    {
        // Reads RoomInfo without a null guard, unlike IsAuctionRoom, so room info must already be
        // loaded.
        return RoomInfo.PListType;
    }

    /// <summary>
    /// 尝试加入车队
    /// </summary>
    /// <param name="teamInfoData">车队消息</param>
    /// <param name="roomPListType">房间类型</param>
    /// <param name="afterJoinCallback">加入车队后回调</param>
    public void TryJoinTeam(ChatRoomTeamData teamInfoData, int roomPListType, Action afterJoinCallback, EnterRoomType enterRoomType)
    {
        // Logs the four fields that decide the branches below.
        Debug.Log($"TryJoinTeam game_type={teamInfoData.game_type} state={teamInfoData.state} roomPListType={roomPListType} live={teamInfoData.live}");
        bool isGameRoom = Singleton<TW_RoomMod>.Inst.IsGameRoom(Singleton<TW_RoomMod>.Inst.RoomInfo.Cid);     //是否是组队房
        // A team counts as a game-room team when game_type is 0 and the list type is anything but
        // 2: game_type 0 with roomPListType 1 gives true, and with roomPListType 2 gives false.
        bool isGameTeam = teamInfoData.game_type == 0 && !(roomPListType == 2);        //是否是组队房车队
        bool isScoreFleet = teamInfoData.state == 1; //处于发车中
        // live is a string, parsed only when it is non-empty; both 6 and 13 mark a song room. Text
        // that is not a number makes Convert.ToInt32 throw.
        bool isSongRoom = !string.IsNullOrEmpty(teamInfoData.live) && (Convert.ToInt32(teamInfoData.live) == 6 || Convert.ToInt32(teamInfoData.live) == 13);
        // Outside publish-KTV builds, live 13 is stopped here with a toast, so the song-room path
        // below only sees 13 in those builds.
        if (!VersionHelper.IsPublishKTV() && !string.IsNullOrEmpty(teamInfoData.live) && Convert.ToInt32(teamInfoData.live) == 13)
        {
            UIHallUtils.ShowToast("敬请期待");
            return;
        }
        // The string fid is parsed once here for the departed-team path; the join path parses it
        // again inside its callback.
        int FID = Convert.ToInt32(teamInfoData.fid);
        int cid = teamInfoData.cid;
        Debug.Log(string.Format("[kai] room data: cid={0}", Singleton<TW_RoomMod>.Inst.RoomInfo.Cid));
        Debug.Log(string.Format("[kai] team data: cid={0},fid={1},tcid={2}", teamInfoData.cid, teamInfoData.fid, teamInfoData.tcid));
        // A team with state 1 takes the room-entry path and returns; every other state falls
        // through to the join path below.
        if (isScoreFleet)
        {//处于发车中
            // The order of checks matters: a departed VIP team is refused before the song-room and
            // game-team checks are reached.
            if (teamInfoData.vip == 1)
            {
                UIHallUtils.ShowToast("VIP房已开");
                return;
            }
            if (isSongRoom)
            {
                // Departed song-room teams go through CheckSongRoom with the team's cid instead of
                // GetChannelFid.
                Singleton<TW_RoomMod>.Inst.CheckSongRoom(cid, enterRoomType);
                return;
            }
            // isScoreFleet is always true inside this block, so in effect only isGameTeam decides
            // this branch.
            if (isGameTeam && isScoreFleet)
            {

                UIHallUtils.ShowToast("该车队已发车，请加入别的车队");
                return;
            }

            // Other departed teams are checked by the server first; the room is entered only on
            // error 0, and otherwise the server message is shown.
            Singleton<TW_RoomMod>.Inst.GetChannelFid(FID, (response) =>
            {
                if (response.error == 0)
                {//进房
                    Debug.Log(string.Format("[kai] GetChannelFid -> GetRoomInfo :{0}", cid));
                    // A team cid of 0 falls back to tcid, so cid 0 with tcid 5012 enters room
                    // 5012.
                    Singleton<TW_RoomMod>.Inst.GetRoomInfo(cid == 0 ? teamInfoData.tcid : cid, true, null, enterRoomType: enterRoomType);

                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                }
            });
            return;
        }
        // Teams that have not departed are checked with CheckScoreFleet before any join request is
        // sent.
        Singleton<TW_RoomMod>.Inst.CheckScoreFleet(FID, (response) =>
        {
            if (response.error == 0)
            {
                // The code treats a currentTeamId of -1 as the user not being in any team.
                Singleton<TW_RoomMod>.Inst.InTeam(out var currentTeamId, Const.Store.userData.uid);
                int fid = Convert.ToInt32(teamInfoData.fid);
                if (currentTeamId != -1)
                {
                    if (currentTeamId == fid)
                    {
                        UIHallUtils.ShowToast("您已经在车队中");
                        return;
                    }
                    // The team list closes before the confirmation box opens. Leave and join are
                    // sent only on confirm, so cancelling keeps the current team.
                    DlgTeamList._ins.Close();
                    UIHallUtils.ShowDynamicMessageBox("提示", "进入新的车队？", () =>
                    {
                        // Leave is sent before join. afterJoinCallback runs right after both
                        // requests are emitted, not after the server confirms them.
                        SendLeaveTeamRequest();
                        Singleton<TW_RoomMod>.Inst.SendJoinTeamRequest(fid);
                        afterJoinCallback?.Invoke();
                    }, "确定", null, "取消");
                }
                else
                {
                    // No current team, so the join is sent directly and the callback runs at once.
                    Singleton<TW_RoomMod>.Inst.SendJoinTeamRequest(fid);
                    afterJoinCallback?.Invoke();
                }

            }
            else
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
        });
    }

    /// <summary>
    /// 解散房间
    /// </summary>
    public void DismissSmallRoom()
    {
        // The dismiss URL takes the room Cid, the socket port and a literal 0 as its third
        // argument.
        string url = string.Format(Const.LE_API_Hall.DismissSmallRoom, RoomInfo.Cid, RoomInfo.SocketPort, 0);
        Debug.Log("[kai] DismissSmallRoom request=" + url);
        HttpRequestUtil.AsyncGet(url, string.Empty, (json) =>
        {
            Debug.Log("[kai] DismissSmallRoom  response=" + json);
            var response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
            // Only failures give feedback; a successful dismiss shows nothing from here.
            if (response.error != 0)
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
        });
    }

    /// <summary>
    /// 邀请加入车队
    /// </summary>
    public void SendInviteTeam(int fid, Action<int> callback = null)
    {
        // Invites are sent with only the team fid in the URL.
        string url = string.Format(Const.LE_API_Hall.InviteTeam, fid);
        Debug.Log("[kai] SendInviteTeam request=" + url);
        HttpRequestUtil.AsyncGet(url, string.Empty, (json) =>
        {
            Debug.Log("[kai] SendInviteTeam  response=" + json);
            var response = Newtonsoft.Json.JsonConvert.DeserializeObject<InviteResponse>(json);
            if (response.error == 0)
            {
                // On success, the callback receives response.data.cd_time; on failure it is never
                // called and a toast shows instead.
                callback?.Invoke(response.data.cd_time);
            }
            else
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
        });
    }

    /// <summary>
    /// 获取全麦连麦表情列表
    /// </summary>
    public void GetAllWheatEmojiList()
    {
        // Fetches the emoji list for the current room Cid; success opens the float panel through
        // the event below.
        HttpRequestUtil.AsyncGet(string.Format(Const.LE_API_Hall.GET_ALL_WHEAT_EMOJI_LIST, Cid), string.Empty, (json) =>
        {
            Debug.Log("GetAllWheatEmojiList=" + json);
            RootResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<RootResponse>(json);
            if (response.error == 0)
            {
                // The data field is re-parsed as a list of AllWheatEmoji; the list is the event
                // payload.
                var _list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<AllWheatEmoji>>(response.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OPEN_ALL_WHEAT_EXPRESSION_FLOAT", _list);
            }
        });
    }

    /// <summary>
    /// 发送全麦表情
    /// </summary>
    public void DoAllWheatEmoji(string emojiId)
    {
        // Sends the chosen emojiId for the current Cid; only a failure shows anything.
        HttpRequestUtil.AsyncGet(string.Format(Const.LE_API_Hall.DO_ALL_WHEAT_EMOJI, Cid, emojiId), string.Empty, (json) =>
        {
            Debug.Log("DoAllWheatEmoji=" + json);
            RootResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<RootResponse>(json);
            if (response.error != 0)
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
        });
    }

    /// <summary>
    /// 查询抢单房是否有未确认订单
    /// </summary>
    public void GetReconnectState()
    {
        // Only order rooms check for pending orders; other rooms send no request.
        if (isWKRoom())
        {
            HttpRequestUtil.AsyncGet(string.Format(Const.LE_API_Hall.WK_Reconnect, Cid), string.Empty, (json) =>
            {
                RootResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<RootResponse>(json);
                if (response.error == 0)
                {
                    var _list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<WKCanJoinData>>(response.data.ToString());
                    // When several pending entries come back, only the first is offered.
                    if (_list.Count > 0)
                    {
                        var data_ = _list[0];
                        // Confirming enters the game with that entry; both button labels are
                        // passed as empty strings.
                        UIHallUtils.ShowMessageBox("提示", data_.title, () => { Singleton<TW_GameMod>.Inst.IntoGame(data_); }, "", null, "");
                    }
                }
            });
        }
    }

    /// <summary>
    /// 进入组队房获取信息
    /// </summary>
    /// <param name="isClick"></param>
    public void GetWKRoomInfo(bool isClick = false)
    {
        // Not an order room: returns before any request or loading indicator.
        if (!isWKRoom())
        {
            return;
        }
        if (isClick)
        {
            // Only user-triggered calls show a loading indicator, with a wait time of 10;
            // background calls stay silent.
            UIHallUtils.ShowLoadingByWaitTime(10);
        }
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GetWKRoomInfo, string.Empty, (json) =>
        {
            Debug.Log("GetWKRoomInfo data:" + json);
            if (isClick)
            {

                UIHallUtils.HideLoading();
            }
            var _rootData = Newtonsoft.Json.JsonConvert.DeserializeObject<GetWkRoomInfoResponse>(json);
            // This endpoint reports status through code and message rather than error and
            // error_msg.
            if (_rootData.code == 0)
            {
                // A successful reply is cached in _WkRoomInfoResponse whether or not the call was
                // a click, so background calls refresh the cache.
                _WkRoomInfoResponse = _rootData;
                if (isClick)
                {
                    // The creation dialog opens only for clicks and receives the fresh data.
                    DlgCreateWKRoom._ins.Open(null, null, _rootData.data);
                }
            }
            else
            {
                // Failures are shown only for clicks; background failures leave the old cache in
                // place.
                if (isClick)
                {
                    UIHallUtils.ShowToast("获取房间信息失败:" + _rootData.message);
                }
            }
        });
    }

    /// <summary>
    /// async void: callers cannot await this method, and exceptions are not returned to them.
    /// </summary>
    public async void CreateWkRoom(int buildTypeId, int cid, string roomName, int roomType, int roomBgImg, int money, int costType, bool pushTeacher)
    {
        UIHallUtils.ShowLoading();


        // Builds the nested JSON body: buildTypeId plus roomInfo, which holds cid, name, type,
        // background, pushTeacher and a rewardInfo with money and costType.
        var rewaredeInfo = new CreateWKRoomRewardInfo();
        rewaredeInfo.money = money;
        rewaredeInfo.costType = costType;

        var roomInfo = new CreateWKRoomInfo();
        roomInfo.cid = cid;
        roomInfo.roomName = roomName;
        roomInfo.roomType = roomType;
        roomInfo.roomBgImg = roomBgImg;
        roomInfo.rewardInfo = rewaredeInfo;
        roomInfo.pushTeacher = pushTeacher;

        var _par = new CreateWKRoomParams();
        _par.buildTypeId = buildTypeId;
        _par.roomInfo = roomInfo;
        Debug.Log("CreateWkRoom url:" + Const.LE_API_Hall.CreateWKRoom + " params:" + Newtonsoft.Json.JsonConvert.SerializeObject(_par));
        // Posted as a JSON body; the awaited result is the raw response text.
        string json = await Selrevio.HttpRequestUtil.POSTAsync(Selrevio.Const.LE_API_Hall.CreateWKRoom, _par, "application/json");
        Debug.Log("CreateWkRoom=" + json);
        UIHallUtils.HideLoading();
        // A null or empty reply is shown as a network error, and no parsing is tried.
        if (string.IsNullOrEmpty(json))
        {
            UIHallUtils.ShowToast("网络错误");
            return;
        }
        RootMessageData response = Newtonsoft.Json.JsonConvert.DeserializeObject<RootMessageData>(json);
        if (response.code == 0)
        {
            // The data field is re-parsed into CreateWKData; its roomId becomes the fid of the
            // entry passed to IntoGame, the same call GetReconnectState uses.
            var _creareRootData = Newtonsoft.Json.JsonConvert.DeserializeObject<CreateWKData>(response.data.ToString());
            // The dialog closes before the game is entered, and the success toast follows.
            DlgCreateWKRoom._ins.Close();
            var canDta = new WKCanJoinData();
            canDta.cid = _creareRootData.cid;
            canDta.fid = _creareRootData.roomId;
            Singleton<TW_GameMod>.Inst.IntoGame(canDta);
            UIHallUtils.ShowToast("创建成功");
        }
        else
        {
            UIHallUtils.ShowToast(response.message);
        }
    }

    /// <summary>
    /// 判断是否是竞拍房
    /// </summary>
    public bool IsAuctionRoom()
    {
        // Returns false without room info instead of throwing.
        if (RoomInfo == null)
        {
            return false;
        }
        // Type id 28 marks an auction room.
        return RoomInfo.Typeid == 28;
    }

    /// <summary>
    /// 是否正在竞拍
    /// </summary>
    public bool IsAuctionProcessing()
    {
        // With no auction dialog instance, no auction is treated as running.
        if (DlgAuctionRoom._ins == null)
        {
            return false;
        }
        return DlgAuctionRoom._ins.AuctionProcessing;
    }

    /// <summary>
    /// 上麦
    /// </summary>
    public void SetWaitSeat(int id)
    {
        // Strips the passport cookie prefix so only its value is sent.
        var cookieValue = Const.Store.CookieValue.Replace("Selrevio_Passport=", "");
        // setorder with first argument 0 takes the seat; RemoveWaitSeat sends the same event with
        // -1 to leave it.
        NetManager.Inst.Emit("setorder", new QueueOrder<int, string, int, int, int, string>(0, cookieValue, Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid, id, Singleton<TW_RoomMod>.Inst.Cid, Singleton<TW_RoomMod>.Inst.RoomInfo.Channel));
    }

    /// <summary>
    /// 设置竞拍
    /// </summary>
    /// <param name="id">要设置成的麦位</param>
    public void SetAuctionSeat(int id)
    {
        //1.先下麦(UI层需先检测是在候麦还是麦)
        RemoveWaitSeat(id);
        //2.设置成竞拍
        NetManager.Inst.Emit("setwheat", new WheatKindOrder<int, int, int, int, int, string>(0, 1, Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid, id, Singleton<TW_RoomMod>.Inst.Cid, Singleton<TW_RoomMod>.Inst.RoomInfo.Channel));
    }

    /// <summary>
    /// 设置嘉宾
    /// </summary>
    /// <param name="id">要设置成的麦位</param>
    public void SetGestSeat(int id)
    {
        //1.先下麦(UI层需先检测是在候麦还是麦)
        RemoveWaitSeat(id);
        //2.设置成嘉宾
        NetManager.Inst.Emit("setwheat", new WheatKindOrder<int, int, int, int, int, string>(0, 0, Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid, id, Singleton<TW_RoomMod>.Inst.Cid, Singleton<TW_RoomMod>.Inst.RoomInfo.Channel));
    }

    /// <summary>
    /// 下麦
    /// </summary>
    public void RemoveWaitSeat(int id)
    {
        // Same cookie handling as SetWaitSeat; only the first argument, -1, differs.
        var cookieValue = Const.Store.CookieValue.Replace("Selrevio_Passport=", "");
        NetManager.Inst.Emit("setorder", new QueueOrder<int, string, int, int, int, string>(-1, cookieValue, Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid, id, Singleton<TW_RoomMod>.Inst.Cid, Singleton<TW_RoomMod>.Inst.RoomInfo.Channel));
    }

    /// <summary>
    /// 开始
    /// </summary>
    /// <param name="callback"></param>
    public void AuctionStart(Action<bool, string> callback = null)
    {
        // Builds a leading-ampersand query such as cid 1001 giving "&cid=1001", passed as the
        // request content.
        string postContent = string.Format("&cid={0}", Cid);
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.AuctionStart, postContent, (json) =>
        {
            RootResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<RootResponse>(json);
            // The callback gets the success flag and the server message on both success and
            // failure.
            callback?.Invoke(response.error == 0, response.error_msg);
        });
    }

    /// <summary>
    /// 结束
    /// </summary>
    /// <param name="callback"></param>
    public void AuctionEnd(Action<bool, string> callback = null)
    {
        // Same request shape as AuctionStart, sent to the end endpoint.
        string postContent = string.Format("&cid={0}", Cid);
        Debug.Log("AuctionEnd = " + Const.LE_API_Hall.AuctionEnd + postContent);
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.AuctionEnd, postContent, (json) =>
        {
            RootResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<RootResponse>(json);
            // Reports success and the server message to the optional callback.
            callback?.Invoke(response.error == 0, response.error_msg);
        });
    }

    /// <summary>
    /// 麦上是否有人
    /// </summary>
    public bool HadAuctionPlayer()
    {
        // Non-auction rooms always report no auction player.
        if (!IsAuctionRoom())
        {
            return false;
        }
        // True only when key 1 exists and holds a non-null entry.
        return m_WheatList.ContainsKey(1) && m_WheatList[1] != null;
    }

    public bool IsAuctionPlayer()
    {
        // Compares the uid at key 1 with the logged-in user's uid.
        return m_WheatList.ContainsKey(1) && m_WheatList[1].uid == Const.Store.userData.uid;
    }

    public bool IsAuctionPlayer(int uid)
    {
        // Same check as the overload above, for any uid.
        return m_WheatList.ContainsKey(1) && m_WheatList[1].uid == uid;
    }
    /// <summary>
    /// 设置"我要竞拍"
    /// </summary>
    public void AuctionDectEdit(string content, int id, Action<bool, string> callback = null)
    {
        // With Cid 1001, id 3 and content "abc" this gives "&cid=1001&id=3&content=abc".
        string postContent = string.Format("&cid={0}&id={1}&content={2}", Cid, id, content);

        Debug.Log("AuctionDectEdit = " + Const.LE_API_Hall.AuctionDecriptionUpdate + postContent);

        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.AuctionDecriptionUpdate, postContent, (json) =>
        {
            RootResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<RootResponse>(json);
            callback?.Invoke(response.error == 0, response.error_msg);
        });
    }

    /// <summary>
    /// 加入竞拍
    /// </summary>
    public void ApplyWheatInAuctionRoom()
    {
        // setqueue with 0 and the user's own uid joins the auction queue.
        var cookieValue = Const.Store.CookieValue.Replace("Selrevio_Passport=", "");
        NetManager.Inst.Emit("setqueue", new QueueOrder<int, string, int, int, int, string>(0, cookieValue, Singleton<TW_RoomMod>.Inst.RoomInfo.Typeid, Const.Store.userData.uid, Singleton<TW_RoomMod>.Inst.Cid, Singleton<TW_RoomMod>.Inst.RoomInfo.Channel));
        //判断麦上有主持人
        if (JudgeHasHoster())
        {
            // The host is read from key 2, the same seat IsHost uses.
            var toUid = m_WheatList[2].uid;
            // Sends the host a chat message carrying the user's own profile, type 28 and "1",
            // serialized to JSON inside a SocketMessage.
            NetManager.Inst.Emit("message", new SocketMessage<string>(JsonConvert.SerializeObject(new UserChatMessage<UserInfoResponsedData, int, string, int>(Singleton<TW_PlayerMod>.Inst.m_SelfUserInfo, 28, "1", toUid))));
        }
    }

    /// <summary>
    /// 挂起申请
    /// </summary>
    public void UnAgreeWheatInAuctionRoom(int toUid)
    {
        // setqueue with -1 removes the given user's application from the queue.
        var cookieValue = Const.Store.CookieValue.Replace("Selrevio_Passport=", "");
        NetManager.Inst.Emit("setqueue", new QueueOrder<int, string, int, int, int, string>(-1, cookieValue, RoomInfo.Typeid, toUid, Cid, RoomInfo.Channel));
    }

    /// <summary>
    /// Reverse lookup from uid to position: the first matching key wins, and -1 means the uid holds
    /// no seat.
    /// </summary>
    public int GetWheatPos(int uid)
    {
        if (m_SeatDic.ContainsValue(uid))
        {
            foreach (var item in Singleton<TW_RoomMod>.Inst.m_SeatDic)
            {
                if (item.Value == uid)
                {
                    return item.Key;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns -1 when no uid is mapped to the position.
    /// </summary>
    public int GetWheatUid(int pos)
    {
        if (m_SeatDic.ContainsKey(pos))
        {
            return m_SeatDic[pos];
        }
        return -1;
    }

    public bool IsUidHadWheatPos(int uid)
    {
        return m_SeatDic.ContainsValue(uid);
    }

    /// <summary>
    /// 请求竞拍申请列表
    /// </summary>
    public void GetOrderListAuction()
    {
        // Only sends the request; no reply is handled in this method.
        NetManager.Inst.Emit("queuelist", new QueueListRequest<int, int>(RoomInfo.Typeid, RoomInfo.Cid));
        Debugger.LogError(RoomInfo.Typeid + " <> " + RoomInfo.Cid);
    }

    /// <summary>
    /// 是否主持人
    /// </summary>
    /// <returns></returns>
    public bool IsHost()
    {
        // True when key 2 holds the logged-in user.
        return m_WheatList.ContainsKey(2) && m_WheatList[2].uid == Const.Store.userData.uid;
    }

    public void GetPrivateChatMessageList(bool isWk = false)
    {
        // The current time is compared with timeTag in milliseconds, matching the 30-day constant
        // below.
        var nowDt = Gm_Mathf.GetDateLong();
        // A changed contact count runs the merge branch, which can add contacts; an unchanged
        // count runs the update-only branch.
        if (_savedPrivateListCount != Singleton<TW_NimMod>.Inst.mContacts.Count)
        {
            var isNewChat = false;
            // c counts contacts skipped for being older than 30 days.
            var c = 0;
            foreach (var (key, cd) in Singleton<TW_NimMod>.Inst.mContacts)
            {
                var isAdd = true;
                // Matches by uid parsed from the contact key; break stops at the first match.
                foreach (var x in _data.Where(t => t.uid == Convert.ToInt32(key)))
                {
                    isAdd = false;
                    // A reduced copy with only msgType, content and sessionInfo is used to build
                    // the preview text.
                    ContactSessionData _contactSessionData = new()
                    {
                        msgType = cd.msgType,
                        content = cd.content,
                        sessionInfo = cd.sessionInfo
                    };
                    // An unchanged unread count leaves the existing row untouched, even if the
                    // content differs.
                    if (x.unreadCount == cd.unreadCount)
                    {
                        break;
                    }
                    // This branch refreshes unread count, title, time text and the refused flag;
                    // intTime is set only in the update-only branch.
                    x.unreadCount = cd.unreadCount;
                    x.title = GetDescriptionFromContactSessionData(_contactSessionData);
                    x.time = cd.timeTag > 0 ? NimUtility.DateTimeConvert.ToSelrevioMsgTimeStrFromMsTimestampByMsgList(cd.timeTag) : "";
                    x.isRefused = cd.sessionInfo.Status == NIMMsgLogStatus.kNIMMsgLogStatusRefused;
                    break;
                }
                // Contacts not yet in _data are candidates for adding.
                if (isAdd)
                {
                    // Set before the age and card checks, so a skipped contact still triggers a
                    // refresh.
                    isNewChat = true;
                    // 30 days is 2,592,000,000 ms; older contacts are left out of _data.
                    if (nowDt - cd.timeTag >= 30L * 24L * 60L * 60L * 1000L)
                    {
                        c++;
                        continue;
                    }
                    // Contacts without a name card are logged and skipped.
                    if (cd.card == null)
                    {
                        Debug.LogError($"ContactSessionData: card is null. id={cd.id},{cd.content}");
                        continue;
                    }
                    NIM.User.UserNameCard card = cd.card;
                    // The display name falls back to the contact id when the nickname is empty.
                    var item = new MessageUserData
                    {
                        name = card == null || string.IsNullOrEmpty(card.NickName) ? cd.id : card.NickName,
                        iconUrl = card?.IconUrl,
                        title = GetDescriptionFromContactSessionData(cd),
                        time = (cd.timeTag > 0 ? NimUtility.DateTimeConvert.ToSelrevioMsgTimeStrFromMsTimestampByMsgList(cd.timeTag) : ""),
                        unreadCount = cd.unreadCount,
                        intTime = cd.timeTag,
                        uid = Convert.ToInt32(cd.id),
                        isRefused = cd.sessionInfo.Status == NIMMsgLogStatus.kNIMMsgLogStatusRefused
                    };
                    _data.Add(item);
                }
            }
            // This branch refreshes only when a contact not in _data appeared; updates to existing
            // rows alone do not trigger it.
            if (isNewChat)
            {
                RefreshPrivateChatMessageList(isWk);
            }
        }
        else
        {
            // With an equal count, only rows already in _data are updated, so a new contact that
            // replaces another one is not added here.
            var isVisiStateChangeChat = false;
            foreach (var context in Singleton<TW_NimMod>.Inst.mContacts)
            {
                var key = context.Key;
                var _cd = context.Value;
                foreach (var x in _data)
                {
                    if (x.uid == Convert.ToInt32(key))
                    {
                        ContactSessionData _contactSessionData = new()
                        {
                            msgType = _cd.msgType,
                            content = _cd.content,
                            sessionInfo = _cd.sessionInfo
                        };
                        // isUpdate forces a refresh even when the unread count is unchanged, and
                        // it is cleared so that refresh happens once.
                        if (_cd.isUpdate)
                        {
                            x.unreadCount = _cd.unreadCount;
                            x.title = GetDescriptionFromContactSessionData(_contactSessionData);
                            x.time = _cd.timeTag > 0 ? NimUtility.DateTimeConvert.ToSelrevioMsgTimeStrFromMsTimestampByMsgList(_cd.timeTag) : "";
                            x.intTime = _cd.timeTag;
                            x.isRefused = _cd.sessionInfo.Status == NIMMsgLogStatus.kNIMMsgLogStatusRefused;
                            isVisiStateChangeChat = true;
                            _cd.isUpdate = false;
                            break;
                        }
                        // Otherwise a row changes only when its unread count differs.
                        if (x.unreadCount == _cd.unreadCount)
                        {
                            break;
                        }
                        x.unreadCount = _cd.unreadCount;
                        x.title = GetDescriptionFromContactSessionData(_contactSessionData);
                        x.time = _cd.timeTag > 0 ? NimUtility.DateTimeConvert.ToSelrevioMsgTimeStrFromMsTimestampByMsgList(_cd.timeTag) : "";
                        x.intTime = _cd.timeTag;
                        x.isRefused = _cd.sessionInfo.Status == NIMMsgLogStatus.kNIMMsgLogStatusRefused;
                        isVisiStateChangeChat = true;
                        break;
                    }
                }
            }
            if (isVisiStateChangeChat)
            {
                RefreshPrivateChatMessageList(isWk);
            }
        }
        // Saves the count so the next call can tell whether contacts were added or removed.
        _savedPrivateListCount = Singleton<TW_NimMod>.Inst.mContacts.Count;
    }
    //刷新banner显示的聊天列表
    private void RefreshPrivateChatMessageList(bool isWk)
    {
        // _data is re-sorted newest first by intTime and reassigned.
        _data = _data.OrderByDescending(n => n.intTime).ToList();
        PrivateChatMessageUserDataList.Clear();
        // Copies at most three rows: five entries leave only the three newest.
        for (var i = 0; i < (_data.Count > 3 ? 3 : _data.Count); i++)
        {
            var item = new MessageUserData
            {
                name = _data[i].name,
                iconUrl = _data[i].iconUrl,
                title = _data[i].title,
                time = _data[i].time,
                unreadCount = _data[i].unreadCount,
                intTime = _data[i].intTime,
                uid = _data[i].uid,
                isRefused = _data[i].isRefused,
            };
            PrivateChatMessageUserDataList.Add(item);
        }
        // Order-room mode hands off to DealWKEventFunc instead of firing the room events.
        if (isWk)
        {
            DealWKEventFunc();
        }
        else
        {
            // Sums unread counts over the shown rows and caps the total at 3: unread counts of 2
            // and 4 give 3.
            var count = PrivateChatMessageUserDataList.Sum(item => item.unreadCount);
            count = count > 3 ? 3 : count;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_Refresh_ROOM_PRIVATE_CHAT_RED_DOT", count);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_Refresh_ROOM_PRIVATE_CHAT_MSGLIST", null);
        }
    }
    //清空资源
    public void ClearPrivateChatMessageList()
    {
        // Only the count resets and _data is kept; with contacts present, the next call takes the
        // merge branch.
        _savedPrivateListCount = 0;
    }
    private string GetDescriptionFromContactSessionData(ContactSessionData cd, bool isUpdate = false)
    {
        if (cd == null)
        {
            return string.Empty;
        }
        // Non-empty content always wins over the message type.
        if (!string.IsNullOrEmpty(cd.content))
        {
            // Trailing full-width commas are trimmed from the preview.
            return cd.content.TrimEnd('，');
        }
        switch (cd.msgType)
        {
            case NIM.NIMMessageType.kNIMMessageTypeText:
                // Text messages preview their session content.
                return cd.sessionInfo.Content.TrimEnd('，');
            case NIM.NIMMessageType.kNIMMessageTypeImage:
                return "[图片]";
            case NIM.NIMMessageType.kNIMMessageTypeAudio:
                return "[语音消息]";
            case NIM.NIMMessageType.kNIMMessageTypeVideo:
                return "该消息类型当前不可查看";
            case NIM.NIMMessageType.kNIMMessageTypeLocation:
                return "该消息类型当前不可查看";
            case NIM.NIMMessageType.kNIMMessageTypeNotification:
                Debug.Log("kNIMMessageTypeNotification comming");
                return "该消息类型当前不可查看";
            case NIM.NIMMessageType.kNIMMessageTypeFile:
                return "该消息类型当前不可查看";
            case NIM.NIMMessageType.kNIMMessageTypeTips:
                return cd.sessionInfo.Content.TrimEnd('，');
            case NIM.NIMMessageType.kNIMMessageTypeRobot:
                return "该消息类型当前不可查看";
            case NIM.NIMMessageType.kNIMMessageTypeCustom:
                {
                    // Custom messages need an attach payload; without one a generic placeholder is
                    // returned.
                    if (cd.sessionInfo == null || string.IsNullOrEmpty(cd.sessionInfo.Attach))
                    {
                        return "该消息类型当前不可查看";
                    }
                    try
                    {
                        // The attach is parsed once for its type and then again into the shape
                        // that type needs.
                        var response = JsonConvert.DeserializeObject<NimMsgResponse>(cd.sessionInfo.Attach);
                        // Types 4 and 31 preview their content field.
                        if (response.type == 4 || response.type == 31)
                        {
                            var response1 = JsonConvert.DeserializeObject<NimMsgAttentResponse>(cd.sessionInfo.Attach);
                            return response1.content.TrimEnd('，');
                        }
                        if (response.type == 11)
                        {
                            var response11 = JsonConvert.DeserializeObject<NimMsgExtResponse>(cd.sessionInfo.Attach);
                            if (response11 == null)
                            {
                                return "消息获取失败";
                            }
                            // The wording depends on whether the sender uid is the logged-in user;
                            // both forms show title*number.
                            return response11.uid == Const.Store.userData.uid ? string.Format("您送出{0}*{1}", response11.title, response11.number) : string.Format("送给您{0}*{1}", response11.title, response11.number);
                        }
                        if (response.type == 13 || response.type == 14)
                        {
                            var response11 = JsonConvert.DeserializeObject<NimMsgExtitonOpenSendResponse>(cd.sessionInfo.Attach);
                            if (response11 == null)
                            {
                                return "";
                            }
                            // Takes the last data entry and the last uid entry inside it; empty
                            // arrays throw and fall into the catch below.
                            var uids = response11.data[^1].uids;
                            return response11.type == 13 ? string.Format("您送出{0}*{1}", response11.data[^1].title, uids[^1].num) : string.Format("您获得{0}*{1}", response11.data[^1].title, uids[^1].num);
                        }
                        return "该消息类型当前不可查看";
                    }
                    catch (Exception)
                    {
                        // Any parse or index failure gives the generic placeholder.
                        return "该消息类型当前不可查看";
                    }
                }
            // Unknown messages preview as an empty string.
            case NIM.NIMMessageType.kNIMMessageTypeUnknown:
                return "";
        }

        // Types not listed in the switch return an empty string.
        return string.Empty;
    }

    public async void RequestDressList()
    {
        string postContent = string.Format("&cid={0}&navid={1}", Cid, 10);
        // This callback request only logs and parses its reply; the awaited request below drives
        // the UI.
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.DressGiftList, postContent, (json) =>
        {
            Debug.Log("RequestDressList:" + json);
            GiftDressListResponse response = JsonConvert.DeserializeObject<GiftDressListResponse>(json);
        });
        // The same endpoint and content are fetched again and awaited.
        string json1 = await HttpUtil.AsyncGet2(Const.LE_API_Hall.DressGiftList, postContent);
        if(string.IsNullOrEmpty(json1))
        {
            // An empty reply hides the dress button.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshDressBtnShowOrHide", 0);
        }
        else
        {
            // The button is shown before the error check, so it stays visible even when the parsed
            // error is non-zero.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshDressBtnShowOrHide", 1);
            GiftDressListResponse response = JsonConvert.DeserializeObject<GiftDressListResponse>(json1);
            // A null parse or non-zero error stops before the list event is sent.
            if (response == null || response.error != 0)
                return;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GetGiftDressListData", response.data);
        }
    }
}
