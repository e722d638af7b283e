/*
 * Handles the room side of the hall: it fetches chat expression menus and lists, enters a room,
 * looks up fleets and channels, sends chat messages, and keeps a local team list up to date.
 * Entering a room starts in GetRoomInfo. It stores the returned RoomInfo and does any setup that
 * room kind needs, such as base data, a music player token or a chorus session. It then calls
 * ConnectAndJoinChanel to open the socket, voice channel and chat receiver, and OpenRoomDlg to
 * pick a dialog from RoomInfo fields. Cid, LastCid and RoomInfo are shared by these methods, so
 * RoomInfo must be filled before the connect and open steps read it. The team handlers replace or
 * patch m_TeamInfoList as socket messages arrive, and m_TeamInfoDic only reflects those changes
 * after CreateTeamDic is called again.
 */
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using SimpleJSON;
using IxsaRa;
using S.Utility;
using Spine;
using Spine.Unity;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.Networking;
using Hall;
using Const = Selrevio.Const;

public partial class TW_RoomMod : ModuleBase<TW_RoomMod>
{
    /// <summary>
    /// Fetches the expression category menu asynchronously and sends it out as
    /// UI_RefreshExpressionMenu. If the envelope is null or its error is nonzero, nothing is
    /// dispatched and listeners keep the menu they already have. Because the method is async void,
    /// the caller cannot await it or catch exceptions from the request or the parsing.
    /// </summary>
    public async void RequestChatExpressionMenuInfo()
    {
        var result = await HttpUtil.AsyncGet2(LE_API_Hall.GetExpressionTypeMenu);
        // The response is a generic envelope. Its data field is turned back into a string with
        // ToString and parsed a second time into the concrete menu list.
        var resp = JsonConvert.DeserializeObject<RootMessageResponse>(result);

        if (resp != null && resp.error == 0)
        {
            var menuInfoList = JsonConvert.DeserializeObject<List<ChatExpressionMenuResponse>>(resp.data.ToString());

            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(Const.E_Event.UI_RefreshExpressionMenu, menuInfoList);
        }
    }
    
    /// <summary>
    /// 获取表情菜单信息 聊天气泡
    /// </summary>
    public async void RequestChatExpressionMenuInfoByChatMsg()
    {
        // Makes the same request as RequestChatExpressionMenuInfo but dispatches
        // UI_GetChatExpressionMenuInfo instead, so the chat bubble can listen apart from the menu
        // refresh.
        var result = await HttpUtil.AsyncGet2(LE_API_Hall.GetExpressionTypeMenu);
        var resp = JsonConvert.DeserializeObject<RootMessageResponse>(result);

        if (resp == null || resp.error != 0)
        {
            return;
        }

        var menuInfoList = JsonConvert.DeserializeObject<List<ChatExpressionMenuResponse>>(resp.data.ToString());

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(Const.E_Event.UI_GetChatExpressionMenuInfo, menuInfoList);
    }

    /// <summary>
    /// Blocking variant that calls HttpRequestUtil.GET synchronously and returns the list to the
    /// caller. It returns null when the envelope is null or its error is nonzero, so callers must
    /// check for null.
    /// </summary>
    public List<ChatExpressionResponse> RequestChatExpressionList(int typeId)
    {
        var result = HttpRequestUtil.GET(string.Format(LE_API_Hall.GetExpressionList, typeId),
            "");
        
        // The body can arrive wrapped, as in ("{\"error\":0}"). TrimStart and TrimEnd remove the
        // parentheses, Regex.Unescape turns \" back into a quote, and Trim removes the outer
        // quotes. Only then is the text plain JSON that Newtonsoft can read.
        var resp = JsonConvert.DeserializeObject<RootMessageResponse>(Regex
            .Unescape(result.TrimStart('(').TrimEnd(')')).Trim('\"'));

        if (resp != null && resp.error == 0)
        {
           return JsonConvert.DeserializeObject<List<ChatExpressionResponse>>(resp.data.ToString());
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// The tableId is not sent to the server. It is only copied into ChatExpressionResponseData so
    /// the listening UI can match the list to the tab that asked for it.
    /// </summary>
    public async void RequestChatExpressionListByChatMsg(int typeId, int tableId)
    {
        var result = await HttpUtil.AsyncGet2(string.Format(LE_API_Hall.GetExpressionList, typeId),string.Empty);
        
        var resp = JsonConvert.DeserializeObject<RootMessageResponse>(Regex
            .Unescape(result.TrimStart('(').TrimEnd(')')).Trim('\"'));

        if (resp == null || resp.error != 0)
        {
            return;
        }

        // resp.data is parsed the same way as in the other expression requests: serialized back
        // with ToString, then deserialized into the typed list.
        var expressionList = JsonConvert.DeserializeObject<List<ChatExpressionResponse>>(resp.data.ToString());
        var expressionResponseData = new ChatExpressionResponseData
        {
            TableId = tableId,
            ChatExpressionResponses = expressionList
        };
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(Const.E_Event.UI_GetChatExpressionListByChatMsg, expressionResponseData);
    }

    /// <summary>
    /// 进入房间
    /// </summary>
    /// <param name="_Cid"></param>
    /// <param name="needDisCurConnection"></param>
    /// <param name="requstSuccess"></param>
    /// <param name="backToHomePage"></param>
    public void GetRoomInfo(int _Cid, bool needDisCurConnection = false, Action requstSuccess = null, bool backToHomePage = false,int backToGame = 0, EnterRoomType enterRoomType = EnterRoomType.None, bool changeTemplate = false)
    {
        // LastCid keeps the previous channel before Cid is overwritten. Both are set before the
        // request goes out, so Cid already holds the new id even if the request fails.
        LastCid = Cid;
        
        Cid = _Cid;

        UIHallUtils.ShowMask();

        // With Cid 1234, appendUrl becomes "&channel=1234&platforms=" followed by
        // AppConst.platform.
        string appendUrl = string.Format(
            "&channel={0}&platforms={1}", Cid, AppConst.platform);

        HttpRequestUtil.AsyncGet(LE_API_Hall.GET_ROOM_INFO, appendUrl, (json) =>
        {
            // A null or empty body is treated as a network failure. When backToHomePage is set,
            // the home page is reopened so the user is not left without a screen.
            if (string.IsNullOrEmpty(json))
            {
                UIHallUtils.ShowToast("网络错误");
                if (backToHomePage)
                {
                    DlgHomePage._ins.Open();
                }
                return;
            }

            var response = JsonConvert.DeserializeObject<LoginRoomInfoResponse>(json);
            if (response.error == 0)
            {
                var _roomInfo = response.data;
                string url = "wss://" + _roomInfo.SocketDomain + ":" + _roomInfo.SocketPort;
                // RoomInfo is assigned before ConnectAndJoinChanel and OpenRoomDlg run, because
                // both read its fields.
                RoomInfo = response.data;
                Debugger.Log($"GetRoomInfo RoomInfo.Typeid={RoomInfo.Typeid}");
                
                // Any running chorus session is left unless the new room is a chorus room. For
                // chorus rooms, the branch below decides whether to leave, enter or keep the
                // session.
                if(!IsYSDChorusRoom())
                {
                    Singleton<TW_ChorusMod>.Inst.Leave();
                }
                  
                
                Const.Store.userData.uid = RoomInfo.Uid;
                // The room info is cached by Cid. Entering the same Cid again overwrites the
                // cached entry.
                m_RoomInfoDataDict[response.data.Cid] = response.data;
                // requstSuccess runs as soon as the room info parses. That is before the socket
                // connects or any dialog opens, so it cannot rely on the room UI existing yet.
                if (requstSuccess != null)
                {
                    requstSuccess();
                }

                // Each branch does different setup before joining. Every branch except the
                // same-chorus-room case ends with ConnectAndJoinChanel followed by OpenRoomDlg.
                // The current connection is dropped first only when needDisCurConnection is true.
                if (IsRegularSongRoom())
                {
                    if (needDisCurConnection)
                    {
                        NetManager.Inst.DisConnect();
                    }

                    // The music player token is requested first. On success, the player is set up
                    // with the token and yinsuda_uid before joining. On failure, the room is still
                    // joined and opened, just without that setup.
                    Singleton<TW_MusicPlayerMod>.Inst.GetYinsudaToken((isSuccess, token) =>
                    {
                        Debugger.Log($"获取音速达token {isSuccess}");
                        if (isSuccess && Singleton<TW_MusicPlayerMod>.Inst.curYinsudaToken != null)
                        {
                            Debugger.Log($"初始化音速达");
                            //初始化音速达
                            AgoraManager.inst.InitMusicPlayer(
                                Singleton<TW_MusicPlayerMod>.Inst.curYinsudaToken.token,
                                Singleton<TW_MusicPlayerMod>.Inst.curYinsudaToken.yinsuda_uid);
                            Singleton<TW_MusicPlayerMod>.Inst.CheckYsdToken(true);
                            ConnectAndJoinChanel(url, enterRoomType);
                            OpenRoomDlg(backToGame,changeTemplate);
                        }
                        else
                        {
                            ConnectAndJoinChanel(url, enterRoomType);
                            OpenRoomDlg(backToGame,changeTemplate);
                        }
                    });
                    
                }
                else if (IsKTVRoom())
                {
                    if (needDisCurConnection)
                    {
                        NetManager.Inst.DisConnect();
                    }
                    
                    // KTV rooms load base data before asking for the token. Joining waits for both
                    // callbacks in turn, so if either one never calls back, the room is not
                    // joined.
                    Singleton<TW_KTVMod>.Inst.GetBaseData(RoomInfo.Cid, () =>
                    {
                        Singleton<TW_MusicPlayerMod>.Inst.GetYinsudaToken((isSuccess, token) =>
                        {
                            Debugger.Log($"获取音速达token {isSuccess}");
                            if (isSuccess && Singleton<TW_MusicPlayerMod>.Inst.curYinsudaToken != null)
                            {
                                Debugger.Log($"初始化音速达");
                                //初始化音速达
                                AgoraManager.inst.InitMusicPlayer(
                                    Singleton<TW_MusicPlayerMod>.Inst.curYinsudaToken.token,
                                    Singleton<TW_MusicPlayerMod>.Inst.curYinsudaToken.yinsuda_uid);
                                Singleton<TW_MusicPlayerMod>.Inst.CheckYsdToken(true);
                                ConnectAndJoinChanel(url, enterRoomType);
                                OpenRoomDlg(backToGame,changeTemplate);
                            }
                            else
                            {
                                ConnectAndJoinChanel(url, enterRoomType);
                                OpenRoomDlg(backToGame,changeTemplate);
                            }
                        });
                    });
                }

                else if (IsYSDChorusRoom())
                {
                    // There are three chorus cases: not in any chorus, in a different chorus room,
                    // or already in this one. In the first two, the session's Enter is called only
                    // when the token step succeeds.
                    if (Singleton<TW_ChorusMod>.Inst.IsIn == false)
                    {
                        if (needDisCurConnection)
                        {
                            NetManager.Inst.DisConnect();
                        }
                        
                        Singleton<TW_ChorusMod>.Inst.GetBaseData(RoomInfo.Cid, () =>
                        {
                            Singleton<TW_MusicPlayerMod>.Inst.GetYinsudaToken((isSuccess, token) =>
                            {
                                Debugger.Log($"获取音速达token {isSuccess}");
                                if (isSuccess && Singleton<TW_MusicPlayerMod>.Inst.curYinsudaToken != null)
                                {
                                    Debugger.Log($"初始化音速达");
                                    //初始化音速达
                                    AgoraManager.inst.InitMusicPlayer(
                                        Singleton<TW_MusicPlayerMod>.Inst.curYinsudaToken.token,
                                        Singleton<TW_MusicPlayerMod>.Inst.curYinsudaToken.yinsuda_uid);
                                    Singleton<TW_MusicPlayerMod>.Inst.CheckYsdToken(true);
                                    ConnectAndJoinChanel(url, enterRoomType);
                                    OpenRoomDlg(backToGame);
                                    Singleton<TW_ChorusMod>.Inst.Enter();
                                }
                                else
                                {
                                    ConnectAndJoinChanel(url, enterRoomType);
                                    OpenRoomDlg(backToGame);
                                }
                            });
                        });
                    }
                    else if (Singleton<TW_ChorusMod>.Inst.IsInSameYSDChorusRoom(RoomInfo.Cid) == false)
                    {
                        if (needDisCurConnection)
                        {
                            NetManager.Inst.DisConnect();
                        }
                        // When moving from another chorus room, that session is left before base
                        // data for the new Cid is requested.
                        Singleton<TW_ChorusMod>.Inst.Leave();
                         
                        Singleton<TW_ChorusMod>.Inst.GetBaseData(RoomInfo.Cid, () =>
                        {
                            Singleton<TW_MusicPlayerMod>.Inst.GetYinsudaToken((isSuccess, token) =>
                            {
                                Debugger.Log($"获取音速达token {isSuccess}");
                                if (isSuccess && Singleton<TW_MusicPlayerMod>.Inst.curYinsudaToken != null)
                                {
                                    Debugger.Log($"初始化音速达");
                                    //初始化音速达
                                    AgoraManager.inst.InitMusicPlayer(
                                        Singleton<TW_MusicPlayerMod>.Inst.curYinsudaToken.token,
                                        Singleton<TW_MusicPlayerMod>.Inst.curYinsudaToken.yinsuda_uid);
                                    Singleton<TW_MusicPlayerMod>.Inst.CheckYsdToken(true);
                                    ConnectAndJoinChanel(url, enterRoomType);
                                    OpenRoomDlg(backToGame);
                                    Singleton<TW_ChorusMod>.Inst.Enter();
                                }
                                else
                                {
                                    ConnectAndJoinChanel(url, enterRoomType);
                                    OpenRoomDlg(backToGame);
                                }
                            });
                        });
                    }
                    else
                    {
                        // Already in this chorus room: the socket and voice channel are kept, and
                        // only the dialog is opened with its default arguments.
                        TW_RoomMod.Inst.OpenRoomDlg();
                    }
                   
                }
                else
                {
                    // All other room kinds connect right away, with no base data or token step.
                    if (needDisCurConnection)
                    {
                        NetManager.Inst.DisConnect();
                    }

                    ConnectAndJoinChanel(url, enterRoomType);
                    OpenRoomDlg(backToGame,changeTemplate);
                }

                // This runs as soon as a branch has started, even while its callbacks are still
                // pending. So the asset unload and forced collection can happen before the
                // connection is made.
                Resources.UnloadUnusedAssets();
                GC.Collect();
            }
            else
            {
                // A nonzero error in the envelope shows a connection-failure toast and, like the
                // empty-body case, can send the user back to the home page.
                UIHallUtils.ShowToast("网络连接失败");
                if (backToHomePage)
                {
                    DlgHomePage._ins.Open();
                }
            }
        }, null ,true);
    }

    /// <summary>
    /// 获取用户的自身车队数据
    /// </summary>
    public void GetSelfFleetData()
    {
        // The query is built from RoomInfo.Cid and RoomInfo.FleetType, so RoomInfo must already be
        // set by GetRoomInfo.
        string url =
            $"{LE_API_Hall.GetFleetUsers}&cid={RoomInfo.Cid}&ftype={RoomInfo.FleetType}";

        string appendUrl = string.Format(
            "&channel={0}&platforms={1}", Cid, AppConst.platform);
        Debugger.Log("GetSelfFleetData url:" + url);

        HttpRequestUtil.AsyncGet(url, (json) =>
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }

            // SimpleJSON is used here so the parsed node can be changed in place, by adding cid,
            // and then dispatched as it is.
            JSONNode jsonData = JSON.Parse(json);
            if ((int)jsonData["error"] == 0)
            {
                string channel = (string)jsonData["channel"];
                // An empty channel means there is no fleet room, so cid is set to 0 and the data
                // is dispatched at once. Otherwise the channel is resolved through ChannelToCid.
                // If that lookup returns an error, nothing is dispatched.
                if (string.IsNullOrEmpty(channel))
                {
                    jsonData["cid"] = 0;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent(Const.E_Event.OnSelfFleetData, jsonData);
                }
                else
                {
                    ChannelToCid(channel, (RootMessageResponse data) =>
                    {
                        if (data.error == 0)
                        {
                            // The cid returned by the channel lookup replaces whatever the fleet
                            // response held. Listeners of OnSelfFleetData always see a numeric
                            // room id, or 0 when there is no fleet.
                            jsonData["cid"] = data.cid;//新的房间id
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(Const.E_Event.OnSelfFleetData, jsonData);
                        }
                    });
                }
            }
            else
            {
                UIHallUtils.ShowToast((string)jsonData["error_msg"]);
            }
        });
    }

    /// <summary>
    /// 房间id换 cid
    /// </summary>
    public void ChannelToCid(string channel, Action<RootMessageResponse> callBack)
    {
        // When the body is empty, the callback is never called. Any other body is parsed and
        // passed on even if its error is nonzero, so callers must check the error themselves.
        string tempUrl = $"channel={channel}&format=json";

        HttpRequestUtil.AsyncGet(LE_API_Hall.GetChannelInfo, tempUrl, (json) =>
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }

            var response = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            callBack?.Invoke(response);
        });
    }

    /// <summary>
    /// 连接socket 加入聊天室
    /// </summary>
    /// <param name="url"></param>
    void ConnectAndJoinChanel(string url, EnterRoomType enterRoomType)
    {
        // The entry type is stored in a field first. Then the steps run in order: socket connect,
        // voice channel join, audio profile, volume report interval, and finally a chat receiver
        // restart.
        this.enterRoomType = enterRoomType;
        
        NetManager.Inst.Connect(url);

        Debugger.LogError($"{RoomInfo.Channel} {RoomInfo.Asmr}");
        AgoraManager.inst.JoinChannel(RoomInfo.Channel, Singleton<TW_RoomMod>.Inst.RoomInfo.ChannelKey,"");
        AgoraManager.inst.SetAudioProfile(RoomInfo.Asmr);
        // Song rooms ask for a shorter volume report interval (400 versus 1400), so they get
        // volume updates more often.
        AgoraManager.inst.SetVolumeInterval(IsSongRoom() ? 400 : 1400);

        // A running receiver is stopped before Run, so only one receive loop is active after each
        // join.
        if (ChatReceiver.instance.isRuning) ChatReceiver.instance.Stop();
        ChatReceiver.instance.Run();
    }

    /// <summary>
    /// 打开房间ui
    /// </summary>
    public void OpenRoomDlg(int gameType = 0, bool changeTemplate = false, bool reOpen = false)
    {
        //根据房间信息选择对应房间UI
        InRoom = true;
        Debugger.LogError(
            $"RoomInfo.Typeid = {RoomInfo.Typeid}  RoomInfo.Live = {RoomInfo.Live} RoomInfo.GameType = {RoomInfo.GameType}" +
            $" RoomInfo.VolumeLog={RoomInfo.VolumeLog} RoomInfo.Asmr={RoomInfo.Asmr}");

        // The floating window is closed on every open. For rooms that are not small rooms, its
        // data is refilled with the title, cover and Cid so it can show this room later.
        DlgFloat._ins.Close();
        if (!IsSmallRoom())
        {
            DlgFloatData dlgFloatData = new DlgFloatData();
            dlgFloatData.m_Desc = RoomInfo.Title;
            dlgFloatData.m_LoadUrl = RoomInfo.ImgCover;
            dlgFloatData.m_Cid = RoomInfo.Cid;
            DlgFloat._ins.floatdata = dlgFloatData;
            // The dialog is chosen by Typeid. Typeid 5 with Live 6 opens DlgSongRoom, and with
            // Live 13 opens DlgKTVRoom; any other Live value opens nothing. Typeids 40, 43 and 54
            // pass null instead of gameType as the dialog parameter.
            switch (RoomInfo.Typeid)
            {
                case 5:
                    if (RoomInfo.Live == 6)
                    {
                        OpenDlg(DlgSongRoom._ins, gameType, reOpen);
                    }
                    else if (RoomInfo.Live == 13)
                    {
                        OpenDlg(DlgKTVRoom._ins, gameType, reOpen);
                    }

                    break;
                case 28:
                    OpenDlg(DlgAuctionRoom._ins, gameType, reOpen);
                    break;
                case 40:
                    OpenDlg(DlgGameRoomTruthOrDare._ins, null, reOpen);
                    break;
                case 43:
                    OpenDlg(DlgGameRoomNationalGames._ins, null, reOpen);
                    break;
                case 54:
                    OpenDlg(DlgGameRoomLoveTree._ins, null, reOpen);
                    break;

                case 52:
                    // For Typeid 52, the chorus dialog is opened directly when IsPublishChorus is
                    // true, without the close-first step that reOpen gives through OpenDlg.
                    // Otherwise the chat room opens.
                    if (VersionHelper.IsPublishChorus())//大小版本
                    {
                        DlgChorusRoom._ins.Open(null, null, gameType);
                    }
                    else
                    {
                        OpenDlg(DlgChatRoom._ins, gameType, reOpen);
                    }
                    break;

                // Any other Typeid falls back to the chat room. This is the only path where
                // changeTemplate has an effect.
                default:
                    OpenDlg(DlgChatRoom._ins, gameType, reOpen);
                    if (changeTemplate)
                    {
                        DlgChatRoom._ins.ChangeRoomTemplate();
                    }

                    break;
            }
        }
        else
        {
            OpenSmallDlg(gameType, reOpen);
        }

        // Each call starts a new StartVolumeReport2 coroutine on this module, including calls that
        // only reopen a dialog.
        MonoBehaviourExpand.StartCoroutine<TW_RoomMod>(this,StartVolumeReport2());
    }

    /// <summary>
    /// With reOpen set, the dialog is closed before Open, so it opens fresh instead of being asked
    /// to open while already open. The param value is passed as the third argument to Open.
    /// </summary>
    void OpenDlg(DlgBase dlg, object param, bool reOpen)
    {
        if (reOpen)
        {
            dlg.Close();
        }

        dlg.Open(null, null, param);
    }

    /// <summary>
    /// Small rooms are routed by Live: 10 opens the group room, 15 runs the team stage flow, and 13
    /// opens KTV. Otherwise GameType 1 opens the song room, and the rest open the welcome fleet or
    /// fleet room depending on NewChatMode.
    /// </summary>
    void OpenSmallDlg(int gameType, bool reOpen = false)
    {
        if (RoomInfo.Live == 10)
        {
            OpenDlg(DlgGroupRoom._ins, gameType, reOpen);
            
        }
        else if(RoomInfo.Live == 15)
        {
            // For TeamStage 1 with non-song games and no NewChatMode, and for TeamStage 2 and 3,
            // an already open DlgPkRoom is switched with ChangeTeamStage instead of being
            // reopened. For example, TeamStage 2 arriving while the PK dialog is open only updates
            // its stage. A TeamStage outside 1 to 3 opens nothing.
            if (RoomInfo.TeamStage == 1)
            {
                if (RoomInfo.GameType == 1)
                {
                    OpenDlg(DlgSongRoom._ins, gameType, reOpen);
                }
                else
                {
                    if (RoomInfo.NewChatMode > 0)
                    {
                        OpenDlg(DlgWelcomeFleetRoom._ins, gameType, reOpen);
                    }
                    else
                    {
                        if (DlgPkRoom._ins.m_OnOpen)
                        {
                            DlgPkRoom._ins.ChangeTeamStage(RoomInfo.TeamStage);
                        }
                        else
                        {
                            OpenDlg(DlgPkRoom._ins, gameType, reOpen);
                        }
                    }
                }
            }
            else if (RoomInfo.TeamStage == 2)
            {
                Debugger.Log("匹配中...");

                if (DlgPkRoom._ins.m_OnOpen)
                {
                    DlgPkRoom._ins.ChangeTeamStage(RoomInfo.TeamStage);
                }
                else
                {
                    OpenDlg(DlgPkRoom._ins, gameType, reOpen);
                }
            }
            else if(RoomInfo.TeamStage == 3)//成功
            {
                Debugger.Log("匹配成功...");
                if(DlgPkRoom._ins.m_OnOpen)
                {
                    DlgPkRoom._ins.ChangeTeamStage(RoomInfo.TeamStage);
                }
                else
                {
                    OpenDlg(DlgPkRoom._ins, gameType, reOpen);
                }
            }
        }
        else if (RoomInfo.Live == 13)
        {
            OpenDlg(DlgKTVRoom._ins, gameType, reOpen);
        }
        else if (RoomInfo.GameType == 1)
        {
            OpenDlg(DlgSongRoom._ins, gameType, reOpen);
        }
        else
        {
            if (RoomInfo.NewChatMode > 0)
            {
                OpenDlg(DlgWelcomeFleetRoom._ins, gameType, reOpen);
            }
            else
            {
                OpenDlg(DlgFleetRoom._ins, gameType, reOpen);
            }
        }
        // The chat room dialog is closed after every small-room route, so it does not stay open
        // next to the small-room dialog.
        DlgChatRoom._ins.Close(); 
    }

    /// <summary>
    /// 请求进入车队
    /// </summary>
    /// <param name="callback"></param>
    public void RunFleet(Action callback, EnterRoomType enterRoomType)
    {
        // The URL carries Cid, the player's m_Fid and the current socket port. The request is
        // synchronous and blocks the calling thread until it returns.
        string url = $"{LE_API_Hall.RunFleet}&cid={Cid}&fid={Singleton<TW_PlayerMod>.Inst.m_Fid}&port={RoomInfo.SocketPort}";

        var json = HttpRequestUtil.GET(url, "");
        Debugger.Log("[dev] run Fleet request=" + url);
        Debugger.Log("[dev] run Fleet response=" + json);
        var response = JsonConvert.DeserializeObject<RootMessageResponse>(json);
        // A null result from deserializing is treated as a network error, and neither GetRoomInfo
        // nor the callback runs.
        if (response == null)
        {
            UIHallUtils.ShowToast("网络错误");
            return;
        }

        if (response.error == 0)
        {
            var roomEnterData = JsonConvert.DeserializeObject<RoomEnterData>(response.data.ToString());
            // The returned cid is entered with needDisCurConnection set to true. The callback runs
            // right after GetRoomInfo starts its asynchronous request, so the new room has not
            // been joined yet when it runs.
            GetRoomInfo(roomEnterData.cid, true,null, false,0, enterRoomType);
            if (callback != null)
            {
                callback();
            }
        }
        else
        {
            UIHallUtils.ShowToast(response.error_msg);
        }
    }

    ///通过roomId 获取房间信息
    public void getChanelInfo(string chanel,  EnterRoomType enterRoomType = EnterRoomType.None)
    {
        // Resolves the channel synchronously. If the welcome fleet dialog is already open for the
        // same cid, OnWelcomeFleetRoomGo is dispatched instead of entering the room again.
        // Otherwise the room is entered and the current connection is dropped. A failed lookup
        // does nothing.
        string url = $"channel={chanel}&format=json";

        var json = HttpRequestUtil.GET(LE_API_Hall.GetChannelInfo, url);
        Debugger.Log(json);
        var response = JsonConvert.DeserializeObject<RootMessageResponse>(json);
        if (response != null && response.error == 0)
        {
            if (DlgWelcomeFleetRoom._ins.m_OnOpen && TW_RoomMod.Inst.RoomInfo.Cid == response.cid)
            {
                Debugger.LogError("已经在迎新车队里面了");
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent(Const.E_Event.OnWelcomeFleetRoomGo, null);
            }
            else
            {
                GetRoomInfo(response.cid, true, null, false, 0, enterRoomType);
            }
        }
    }

    public async void RequestChatFavoritesExpression(int pageId, int tableId)
    {
        // Only the parentheses are removed here. Unlike the expression list, the body is not
        // unescaped or trimmed of quotes before parsing.
        var result =
            (await HttpUtil.AsyncGet2(
                string.Format(LE_API_Hall.GetExpressionFavoritesList, pageId),
                string.Empty))
            .TrimStart('(').TrimEnd(')');

        Debugger.Log("RequestChatFavoritesExpression:" + result);
        var resp = JsonConvert.DeserializeObject<RootMessageResponse>(result);

        if (resp == null || resp.error != 0)
        {
            return;
        }

        var expressionList =
            JsonConvert.DeserializeObject<List<ChatFavoritesExpressionResponseV2>>(resp.data.ToString());
        // As with the expression list, tableId is only copied into the dispatched data so the UI
        // can route the page of favorites.
        var expressionResponseData = new ChatFavoritesExpressionData
        {
            tableId = tableId,
            ChatFavoritesExpressionResponseV2s = expressionList
        };

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(Const.E_Event.UI_GetChatFavoritesExpressionInfo,
            expressionResponseData);
    }

    /// <summary>
    /// 通过socket 发送消息
    /// </summary>
    /// <param name="msg"></param>
    public void SendChatTextMsg(string msg)
    {
        // Sends a "message" event whose data is itself a JSON string, so the payload is encoded
        // twice. Mode 1 marks text. msgId comes from a session id based on the user's uid.
        NetManager.Inst.Emit("message", new
        {
            data = JsonConvert.SerializeObject(
                new
                {
                    uid = Singleton<TW_PlayerMod>.Inst.m_SelfUserInfo,
                    mode = 1,
                    content = msg,
                    thumb = 1, // 0 代表没有语音  1 代表有语音
                    payEmoji = 0,
                    ratio = "",
                    f = "",
                    msgId = Utils.GetSessionId(Const.Store.userData.uid.ToString() ?? "")
                })
        });
    }

    /// <summary>
    /// 1为文字消息
    /// 2为图片消息
    /// 发送表情消息
    /// </summary>
    /// <param name="type"></param>
    /// <param name="thumb"></param>
    /// <param name="img"></param>
    /// <param name="ratio"></param>
    /// <param name="payEmoji"></param>
    public void SendChatImageMsg(int type, string thumb, string img, double ratio, bool payEmoji = false)
    {
        // Mode 2 marks an image message. images carries the thumb argument, hd_images carries the
        // full image, and ratio is sent as a number.
        NetManager.Inst.Emit("message", new
        {
            data = JsonConvert.SerializeObject(
                new
                {
                    uid = Singleton<TW_PlayerMod>.Inst.m_SelfUserInfo,
                    mode = 2,
                    images = thumb,
                    hd_images = img,
                    ratio = ratio,
                    payEmoji = payEmoji,
                    thumb = 1,
                    f = "",
                    msgId = Utils.GetSessionId(Const.Store.userData.uid.ToString() ?? "")
                })
        });
    }
    #region 组队业务逻辑

    /// <summary>
    /// 组队id对应信息
    /// </summary>
    /// <param name="response"></param>
    public void OnReceiveTeamInfoOne(NetResponse response)
    {
        // Finds the team whose fid matches response.fid. Only operate 1 updates its num and
        // triggers UI_CHAT_UPDATE_TEAMLISTONE. Any other operate value, or no matching team,
        // changes nothing.
        var teamUpdateData = JsonConvert.DeserializeObject<ChatRoomTeamUpdateData>(response.data.ToString());
        ChatRoomTeamData teamInfoListResponse = null;
        if (teamUpdateData != null)
        {
            for (int i = 0; i < m_TeamInfoList.Count; i++)
            {
                if (response.fid == Convert.ToInt32(m_TeamInfoList[i].fid))
                {
                    if (teamUpdateData.operate == 1)
                    {
                        m_TeamInfoList[i].num = teamUpdateData.num;
                        teamInfoListResponse = m_TeamInfoList[i];
                    }
                    break;
                }   
            }

            if (teamInfoListResponse != null)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent(Const.E_Event.UI_CHAT_UPDATE_TEAMLISTONE, teamInfoListResponse);
            }
        }
    }

    public void MuteOtherTeam()
    {
        // A null list is counted as 0 teams, so the method returns early instead of looping.
        var teamCount = m_TeamInfoList == null ? 0 : m_TeamInfoList.Count;
         
        if (teamCount == 0)
        {
            return;
        }

        for (int i = 0; i < teamCount; i++)
        {
            ChatRoomTeamData item = m_TeamInfoList[i];
            // A team with a null fid is never counted as the player's own, so its members are
            // muted too.
            bool isCreateSelfTeam = item.fid != null && (Convert.ToInt32(item.fid) == Singleton<TW_PlayerMod>.Inst.m_Fid);
            if (!isCreateSelfTeam)
            {
                var c_teamUserCount = item.uids == null ? 0 : item.uids.Count;
                if (c_teamUserCount > 0)
                {
                    for (int j = 0; j < c_teamUserCount; j++)
                    {
                        int uid = item.uids[j];
                        // Only remote audio is muted here. Nothing in this method unmutes players,
                        // including players in the player's own team.
                        AgoraManager.inst.MuteRemoteAudioByUid(uid, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 组队list
    /// </summary>
    /// <param name="response"></param>
    public void OnReceiveTeamInfoList(NetResponse response)
    {
        // A non-empty list replaces m_TeamInfoList completely and is dispatched. A null or empty
        // list clears the stored list without sending any event. m_TeamInfoDic is not rebuilt in
        // either case.
        List<ChatRoomTeamData> teamInfoListResponse = JsonConvert.DeserializeObject<List<ChatRoomTeamData>>(response.data.ToString());
        if (teamInfoListResponse != null && teamInfoListResponse.Count > 0)
        {
            m_TeamInfoList = teamInfoListResponse;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(Const.E_Event.UI_CHAT_UPDATE_TEAMLIST, m_TeamInfoList);
        }
        else
        {
            m_TeamInfoList.Clear();
        }
    }

    /// <summary>
    /// 本地保存数据
    /// </summary>
    /// <param name="chatCreateTeamMsgData"></param>
    public void SetChatCreateTeamMsgData(ChatCreateTeamMsgData chatCreateTeamMsgData)
    { 
        _chatCreateTeamMsgData = chatCreateTeamMsgData;
    }

    /// <summary>
    /// 创建的组队成功的返回
    /// </summary>
    /// <param name="response"></param>
    public void OnReceiveCreatedTeamSucceed(NetResponse response)
    {
        // m_Fid is set from the response before the result is checked, so a failed response also
        // overwrites it. The publish request and close event happen only when error is 0, position
        // is 1 and fid is above 100000; for example, fid 100001 passes and 100000 does not.
        Singleton<TW_PlayerMod>.Inst.m_Fid = response.fid;
        if (response.error == 0 && response.position == 1 && response.fid > 100000)
        {
            //创建的组队成功的相关的房间信息需要通知服务器
            SendCreateSucceedTeamInfoPublishRequest();
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(Const.E_Event.UI_CHAT_CLOSE_TEAM_CREATE, response);
        }
    }

    /// <summary>
    /// 加入组队
    /// </summary>
    public void OnReceiveTeamUsersChange(NetResponse response)
    {
        // The member list in the message replaces the matching team's uids. The change event is
        // dispatched only when that team is the player's own. If no team matches, the message is
        // ignored.
        List<TeamUserData> teamUserDataList = JsonConvert.DeserializeObject<List<TeamUserData>>(response.data.ToString());
        foreach (ChatRoomTeamData teamInfoListResponse in m_TeamInfoList)
        {
            int fid = Convert.ToInt32(teamInfoListResponse.fid);
            if (fid == response.fid)
            {
                UpdateTeamInfoResponseInTeamList(teamInfoListResponse, teamUserDataList);
                if (Singleton<TW_PlayerMod>.Inst.m_Fid == fid)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent(Const.E_Event.UI_CHATE_TEAM_USERS_CHANGE, teamUserDataList);
                }
                break;
            }
        }
    }

    /// <summary>
    /// uids is cleared and refilled in the order of the incoming list, so it must not be null when
    /// this runs.
    /// </summary>
    void UpdateTeamInfoResponseInTeamList(ChatRoomTeamData teamInfoListResponse, List<TeamUserData> teamUserDataList)
    {
        teamInfoListResponse.uids.Clear();
        foreach (TeamUserData teamUserData in teamUserDataList)
        {
            teamInfoListResponse.uids.Add(teamUserData.uid);
        }
    }

    /// <summary>
    /// 根据房间id 找到cid
    /// </summary>
    /// <returns></returns>
    public int getTeamCid(int fid)
    {
        // Returns the cid of the first team with this fid, or 0 when none matches.
        foreach (ChatRoomTeamData temp  in m_TeamInfoList)
        {
            if (Convert.ToInt32(temp.fid) == fid)
            {
                return temp.cid;
            }
        }
        return 0;
    }

    /// <summary>
    /// 根据fid 找到状态
    /// </summary>
    /// <returns></returns>
    public int getTeamState(int fid)
    {
        // Returns the first matching team's state, or 0 when the fid is unknown.
        foreach (ChatRoomTeamData temp in m_TeamInfoList)
        {
            if (Convert.ToInt32(temp.fid) == fid)
            {
                return temp.state;
            }
        }
        return 0;
    }

    /// <summary>
    /// 根据房间号获取战队数据
    /// </summary>
    /// <param name="fid">房间号</param>
    /// <returns></returns>
    public ChatRoomTeamData GetTeamDataByFid(int fid)
    {
        // Returns the stored team object itself, so changes made by the caller also change
        // m_TeamInfoList.
        foreach (ChatRoomTeamData temp in m_TeamInfoList)
        {
            if (Convert.ToInt32(temp.fid) == fid)
            {
                return temp;
            }
        }
        return null;
    }

    /// <summary>
    /// 判断是否在队伍内
    /// </summary>
    /// <param name="fid"></param>
    /// <param name="uid"></param>
    /// <returns></returns>
    public bool InTeam(int fid, int uid)
    {
        // Only the first team with the given fid is checked. A uid in a later team with the same
        // fid is not found.
        foreach (ChatRoomTeamData temp in m_TeamInfoList)
        {
            if (Convert.ToInt32(temp.fid) == fid)
            {
                return temp.uids.Contains(uid);
            }
        }
        return false;
    }

    /// <summary>
    /// 创建队伍数据的dic 方便快速访问
    /// </summary>
    public void CreateTeamDic()
    {
        // Rebuilds the dictionary from the list. When two teams share a fid, the later one wins;
        // for example, with two entries for fid 7, the second is kept. The list-based lookups
        // above return the first one instead.
        m_TeamInfoDic.Clear();
        foreach (ChatRoomTeamData item in m_TeamInfoList)
        {
            int fid = Convert.ToInt32(item.fid);
            if (m_TeamInfoDic.ContainsKey(fid))
            {
                m_TeamInfoDic[fid] = item;
            }
            else
            {
                m_TeamInfoDic.Add(fid, item);
            }
        }
    }

    /// <summary>
    /// 是否在队伍列表
    /// </summary>
    /// <param name="fid"></param>
    /// <param name="uid"></param>
    /// <returns></returns>
    public bool InTeamDic(int fid, int uid)
    {
        // Reads the dictionary, so the result reflects the list only as it was at the last
        // CreateTeamDic call.
        if (m_TeamInfoDic.ContainsKey(fid))
        {
            var item = m_TeamInfoDic[fid];
            return item.uids != null && item.uids.Contains(uid);
        }
        return false;
    }

    public void InTeam(out int fid,int uid)
    {
        // fid stays -1 when the uid is not in any team. Otherwise it is set to the fid of the
        // first team that contains the uid.
        fid = -1;
        foreach (ChatRoomTeamData temp in m_TeamInfoList)
        {
            if (temp.uids != null && temp.uids.Contains(uid))
            {
                fid = Convert.ToInt32(temp.fid);
                break;
            }
        }
    }

    /// <summary>
    /// 获取组队人员总数
    /// </summary>
    /// <param name="fid"></param>
    /// <returns></returns>
    public int GetTeamUidsCount(int fid)
    {
        foreach (ChatRoomTeamData temp in m_TeamInfoList)
        {
            if (Convert.ToInt32(temp.fid) == fid)
            {
                // Returns the member count of the first matching team, or 0 for an unknown fid.
                return temp.uids.Count;
            }
        }
        return 0;
    }

    /// <summary>
    /// 离开组队或者解散组队的处理
    /// </summary>
    /// <param name="response"></param>
    public void OnReceiveDestoryOrLeaveTeam(NetResponse response)
    {
        // On success, team audio is turned back on through ListenerTeamAudio(true) and the local
        // member collections are cleared. The event is dispatched before m_Fid and m_TeamPos are
        // reset to -1, so a listener that runs during the dispatch still sees the old values.
        if (response.error == 0)
        {
            ListenerTeamAudio(true);
            m_TeamUserList.Clear();
            m_TeamUserDic.Clear();
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(Const.E_Event.UI_CHATE_DESTORY_OR_LEAVE_TEAM, response);
            TW_PlayerMod.Inst.m_Fid = -1;
            TW_PlayerMod.Inst.m_TeamPos = -1;
        }
    }

    /// <summary>
    /// 房间验证创建房间状态
    /// </summary>
    /// <param name="response"></param>
    public void OnReciveTeamTryCreateVerify(NetResponse response)
    {
        // Only a failure is shown to the user. A successful check does nothing here.
        if (response.error != 0)
        {
            UIHallUtils.ShowToast(response.error_msg);
        }
    }
    #endregion
}
