/*
 * Handles room-level actions and server messages for the hall room module: gifting dresses, team
 * invites, picking or taking photos and uploading them, switching room templates, mini-games,
 * truth-or-dare rounds and the tug-of-war activity. Most actions build a query string from the
 * room's Cid, send an HTTP GET or POST, parse the JSON reply, and either show the server's
 * error_msg as a toast or dispatch a named event through LE_Event_Mgr. Socket messages 36 and 37
 * arrive as JSON. They are routed by their numeric type into typed payloads and UI events. Team
 * invites share a stack with DlgInviteWindow. Photo flows register a native-callback listener just
 * before calling the native picker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Threading.Tasks;
using LitJson;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SimpleJSON;
using Selrevio;
using Selrevio.Const;
using Selrevio.Enum;
using Selrevio.Proto;
using IxsaRa;
using Const = Selrevio.Const;

public partial class TW_RoomMod : IxsaRa.ModuleBase<TW_RoomMod> {

    /// <summary>
    /// 送礼物装扮
    /// </summary>
    /// <param name="dressId"></param>
    /// <param name="num"></param>
    public async void GiveDress(int dressId, int num, string uids, int worth)
    {
        // The dress id goes in as giftid and the uids string as teacherid, with anonymous fixed at
        // 0. The string is appended to the GiveDress endpoint by AsyncGet2.
        string rq = string.Format("&giftid={0}&teacherid={1}&num={2}&cid={3}&anonymous={4}&worth={5}",
                                  dressId, uids, num, Cid, 0, worth);
        // Because the method is async void, callers cannot await it. Control returns to them at
        // this await, before the server has answered.
        string result = await HttpUtil.AsyncGet2(LE_API_Hall.GiveDress, rq);
        RootResponse2 rootResponse = JsonConvert.DeserializeObject<RootResponse2>(result);
        if(rootResponse == null) return;
        // This reply type reports success through code, not the error field used by SimpleResponse
        // elsewhere in this file.
        if (rootResponse.code == 0)
        {
            // success
            RequestDressList();
        }
        else
        {
            UIHallUtils.ShowToast(rootResponse.error_msg);
        }
    }

    /// <summary>
    /// Invites are kept on a LIFO stack, so the newest invite is shown first. Any invite being
    /// displayed when a new one arrives is pushed back beneath it.
    /// </summary>
    void ProcessInviteMsg(InviteMsg msg)
    {
        // The stack is created lazily on the first invite. DealWithInvite relies on this having
        // happened before the window can call it back.
        if (_inviteMsgStack == null)
            _inviteMsgStack = new Stack<InviteMsg>();

        // If the window is already open, the message it is showing is pushed back before the new
        // one. The new message ends up on top, and the displaced one is kept for later.
        if (DlgInviteWindow._ins.m_OnOpen)
        {
            InviteMsg sendingMsg = DlgInviteWindow._ins.CurrentInviteMsg();
            if (sendingMsg != null)
                _inviteMsgStack.Push(sendingMsg);

            _inviteMsgStack.Push(msg);
            // GetNextMsg makes the open window move to the newest stacked message instead of
            // staying on the current one.
            DlgInviteWindow._ins.GetNextMsg();
        }
        else
        {
            _inviteMsgStack.Push(msg);
            // The window is opened with DealWithInvite as its result callback, so every accept or
            // reject decision comes back through this module.
            DlgInviteWindow._ins.Open(null, null, new DlgInviteWindow.InviteWindowAction
            {
                onResult = DealWithInvite
            });
        }

    }

    /// <summary>处理收到的组队申请</summary>
    /// <param name="id"></param>
    /// <param name="msg"></param>
    void DealWithInvite(int id, InviteMsg msg)
    {
        // Accepting one invite drops every other pending invite. The inviter's uid, the current
        // Cid and operation 1 are then sent to the player module.
        if (id == (int)DlgInviteWindow.inviteType.accept)
        {
            _inviteMsgStack.Clear();    //同意了就清空邀请队列
            IxsaRa.Singleton<TW_PlayerMod>.Inst.InviteGroupOperating(msg.invite_uid,Cid, 1); //同意组队
        }
        else
        {
            // On any non-accept result, the window is asked for the next invite only while some
            // remain on the stack.
            if (_inviteMsgStack.Count > 0)
            {
                DlgInviteWindow._ins.GetNextMsg();
            }
        }
    }

    /// <summary>
    /// Pops the top invite, so each call consumes it. It returns null both before the stack exists
    /// and once the stack is empty.
    /// </summary>
    public InviteMsg GetInviteMsg()
    {
        if (_inviteMsgStack == null)
            return null;
        if (_inviteMsgStack.Count == 0)
            return null;
        return _inviteMsgStack.Pop();
    }

    void ProcessTeamEnterGame(Msg33_Sub89_EnterGame msg)
    {
        // The room id from the team enter-game message is passed on to GetWKCanJoin, which decides
        // whether to prompt the player to join.
        IxsaRa.Singleton<TW_RoomMod>.Inst.GetWKCanJoin(msg.roomId);//进入PK组队后,请求接口弹窗是否能加入
    }
    /// <summary>上传送礼物、装扮返回的跳转roomId</summary>
    /// <param name="roomId">果带roomid，就是跳转idc_roomid</param>
    /// <param name="capUid">组队队长uid</param>
    /// <param name="uid">队员uid</param>
    public void MeteRoomByTeam(string roomId, int capUid, int uid)
    {
        // roomId is interpolated as given, with the captain and member uids appended as integer
        // query parameters.
        string request = $"{LE_API_Hall.METE_ROOM_BY_TEAM}&room_id={roomId}&cap_uid={capUid}&uid={uid}";
        HttpRequestUtil.AsyncGet(request, "", (json) =>
        {
            // The full request and reply are written at error level on every call, whatever the
            // outcome.
            Debugger.LogError("MeteRoomByTeam " + request + "------------------------------" + json);
            SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
            // A reply that deserializes to null is ignored silently, with no toast.
            if (response == null) return;
            if (response.error != 0)
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
        });
    }
    
    // 3.0.4-风格倾诉
    /// <summary>
    /// 调用原生接口把相册
    /// </summary>
    public void ChoosePictureFromNative()
    {
        // The listener is registered before the native picker opens so the finish message cannot
        // arrive unheard. OnPhotoFinish removes it again on the first callback.
        AMessageProcess.AddMessageListenerStr((int)MessageId.MESSAGE_PHOTO_FINISH, OnPhotoFinish);
        // Both native entry points share MESSAGE_PHOTO_FINISH and differ only in the prompt text
        // and in which handler listens for the result.
        RALBETOR.Photo(1, true, false, false, "发送视频、图片和文件消息", true, (int)MsgMode.MODE_ALL, 0);
    }
    /// <summary>
    /// 调用原生拍照接口
    /// </summary>
    public void TakePhotoFromNative()
    {
        // The camera flow uses a separate handler because its result is read from mediaList and
        // the upload goes to the chat instead of to favorite expressions.
        AMessageProcess.AddMessageListenerStr((int)MessageId.MESSAGE_PHOTO_FINISH, OnTakePhotoFinish);
        RALBETOR.Photo(1, true, false, false, "拍照，并发送视频、图片和文件消息", true, (int)MsgMode.MODE_ALL, 0);
    }
    void OnTakePhotoFinish(string param)
    {
        // The handler unregisters itself first, so each call to TakePhotoFromNative yields at most
        // one upload.
        AMessageProcess.DelMessageListenerStr((int)MessageId.MESSAGE_PHOTO_FINISH, OnTakePhotoFinish);
        SDKBackData backData = JsonConvert.DeserializeObject<SDKBackData>(param);
        Debugger.Log("OnPhotoFinish " + param);
        // Only the first media item is used. A reply with an empty list ends the flow without any
        // message to the user.
        if (backData == null || backData.mediaList.Count <= 0) return;
        MediaData mediaData = backData.mediaList[0];
        string queryPicPath = mediaData.path;
        // A local path is preferred, and the url is used only when the path is null or empty.
        if (string.IsNullOrEmpty(queryPicPath))
            queryPicPath = mediaData.url;
        if (string.IsNullOrEmpty(queryPicPath))
            return;
        if (queryPicPath.StartsWith("file://"))
            queryPicPath = queryPicPath.Substring(6);
        UploadImageByTakePhoto(queryPicPath);
    }

    /// <summary>
    /// Same flow as OnTakePhotoFinish, but the path and url are read from the top level of the SDK
    /// reply, not from mediaList.
    /// </summary>
    void OnPhotoFinish(string param)
    {
        AMessageProcess.DelMessageListenerStr((int)MessageId.MESSAGE_PHOTO_FINISH, OnPhotoFinish);
        SDKBackData backData = JsonConvert.DeserializeObject<SDKBackData>(param);
        Debugger.Log("OnPhotoFinish " + param);
        if (backData == null) return;
        string queryPicPath = backData.path;
        if (string.IsNullOrEmpty(queryPicPath))
            queryPicPath = backData.url;
        if (string.IsNullOrEmpty(queryPicPath))
            return;
        if (queryPicPath.StartsWith("file://"))
            queryPicPath = queryPicPath.Substring(6);
        // An image picked from the album goes through UploadImage and ends up saved as a favorite
        // expression.
        UploadImage(queryPicPath);
    }

    async void UploadImage(string path)
    {
        // An empty Base64 result is treated as a file-too-large condition, and the user is told
        // the limit.
        string base64Str = FileUploadUtil.ImgToBase64String(path);
        Debugger.Log("UploadImage");
        //所传文件base64之后的字符串超过7000k
        if (string.IsNullOrEmpty(base64Str))
        {
            UIHallUtils.ShowToast("文件大小超过6MB");
            return;
        }
        var encoder = UrlEncoder.Create();
        // The image is wrapped as a data URI, "data:" + content type + ";base64," + payload. The
        // whole URI is then URL-encoded so that '+', '/' and '=' from Base64 survive the form
        // body.
        string encodedImage = encoder.Encode("data:" + FileUploadUtil.GetContentTypeFromExtension(Path.GetExtension(path)) + ";base64," + base64Str);
        string uploadForm = "&img=" + encodedImage;
        // The encoded URI is posted as the single form field img.
        string data = await HttpRequestUtil.POSTAsync(LE_API_Hall.UploadImage, uploadForm);
        Debugger.Log("UploadImage " + data + " 结果");
        // An empty reply is reported to the user as an upload failure.
        if (string.IsNullOrEmpty(data))
        {
            UIHallUtils.ShowToast("上传失败");
            return;
        }
        UploadImageResponse response = JsonConvert.DeserializeObject<UploadImageResponse>(data);
        // A server error is only logged. A reply that fails to deserialize falls through to the
        // else branch and stops there without saving anything.
        if (response != null && response.error != 0)
        {
            Debugger.LogError("UploadPhoto error = " + data);
        }
        else
        {
            Debugger.Log("UploadPhoto success " + data);
            //成功之后就调用http接口把所拍到的照片进行一个保存
            if (response != null) PlayFaceAdd(response.data.image);
        }
    }


    /// <summary>
    /// Same upload as UploadImage, but on success the uploaded image is sent into the room chat
    /// instead of being saved as an expression.
    /// </summary>
    async void UploadImageByTakePhoto(string path)
    {
        string base64Str = FileUploadUtil.ImgToBase64String(path);
        Debugger.Log("UploadImage");
        //所传文件base64之后的字符串超过7000k
        if (string.IsNullOrEmpty(base64Str))
        {
            UIHallUtils.ShowToast("文件大小超过6MB");
            return;
        }
        var encoder = UrlEncoder.Create();
        string encodedImage = encoder.Encode("data:" + FileUploadUtil.GetContentTypeFromExtension(Path.GetExtension(path)) + ";base64," + base64Str);
        string uploadForm = "&img=" + encodedImage;
        string data = await HttpRequestUtil.POSTAsync(LE_API_Hall.UploadImage, uploadForm);
        Debugger.Log("UploadImage " + data + " 结果");
        if (string.IsNullOrEmpty(data))
        {
            UIHallUtils.ShowToast("上传失败");
            return;
        }
        UploadImageResponse response = JsonConvert.DeserializeObject<UploadImageResponse>(data);
        if (response != null && response.error != 0)
        {
            Debugger.LogError("UploadPhoto error = " + data);
        }
        else
        {
            Debugger.Log("UploadPhoto success " + data);
            // The chat message uses type 2 and carries the thumbnail URL, the full image URL and
            // the ratio returned by the upload reply.
            if (response != null) SendChatImageMsg(2, response.data.thumb, response.data.image, response.data.ratio);
        }
    }
    
    /// <summary>
    /// 添加至常用表情
    /// </summary>
    /// <param name="imgUrl"></param>
    public async void PlayFaceAdd(string imgUrl)
    {
        // The image URL is encoded before being substituted into the PlayFaceAdd format template,
        // because it contains its own ':' and '/' characters.
        var encoder = UrlEncoder.Create();
        string url = encoder.Encode(imgUrl);
        string requestUrl = string.Format(LE_API_Hall.PlayFaceAdd, url);
        Debugger.Log("PlayFaceAdd request:" + requestUrl);
        string content = await HttpUtil.AsyncGet2(requestUrl, string.Empty);
        Debugger.Log("PlayFaceAdd response:" + content);
        RootResponse response = JsonConvert.DeserializeObject<RootResponse>(content);
        if(response == null) return;
        if (response.error == 0)
        {
            // On success the favorite-expression UI is told to reload, and the user sees a
            // confirmation toast.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_NotifyGetFavoriteExpression", null);
            UIHallUtils.ShowToast("添加表情成功");
        }
        else
            UIHallUtils.ShowToast(response.error_msg);
    }

    
    /// <summary>
    /// particalRoomInfo only supplies the RequestWebinfo flag. The actual new values come from
    /// jsonStr.
    /// </summary>
    private async void ChangeRoomTemplate(LoginRoomInfoData particalRoomInfo, string jsonStr)
    {
        // A flag of 0 means the incoming JSON is enough to update the room locally. Any other
        // value re-fetches the room info from the server.
        if (particalRoomInfo.RequestWebinfo == 0)
        {
            string json1 = JsonConvert.SerializeObject(this.RoomInfo);
            Debugger.Log("Old RoomInfo: " + json1);
            Debugger.Log("New RoomInfo: " + jsonStr);
            // The current RoomInfo is turned into JSON so a partial update can be overlaid on it.
            // Fields absent from jsonStr keep their current values.
            JObject jo1 = JObject.Parse(json1);
            JObject jo2 = JObject.Parse(jsonStr);
            //合并jo2到jo1
            jo1.Merge(jo2, new JsonMergeSettings { 
                MergeNullValueHandling = MergeNullValueHandling.Ignore, 
                MergeArrayHandling = MergeArrayHandling.Replace 
            });
            Debugger.Log("Merge RoomInfo: " + jo1.ToString());
            this.RoomInfo = JsonConvert.DeserializeObject<LoginRoomInfoData>(jo1.ToString());
            // The room is left and then, after a 250 ms delay, reopened with the merged info. This
            // order makes the room dialog rebuild from the new template.
            LeaveRoom();
            await Task.Delay(250);
            OpenRoomDlg();
        }
        else
        {
            LeaveRoom();
            await Task.Delay(250);
            Debugger.Log("切换厅模板 EnterRoomType:" + enterRoomType);
            // In the re-fetch path, the room info for the same Cid is requested with the current
            // enterRoomType. The final true argument marks the request as a template switch.
            GetRoomInfo(this.Cid, false, null, false, 0, enterRoomType, true);
        }
    }

    /// <summary>
    /// 是否只显示王者荣耀战队房间
    /// </summary>
    /// <returns></returns>
    public bool IsOnlyWZRYRoom()
    {
        // The room counts as this type only when RoomInfo.Live equals the ROOM_WZRY value.
        return RoomInfo.Live == (int)LoginRMRespone.ROOM_WZRY;
    }

    #region 小游戏
    /// <summary>
    /// 获取小游戏列表, 3.0.4-小游戏
    /// </summary>
    public void GetMiniGameList(int cid, Action<bool, JSONNode> callBack)
    {
        // The same pattern is used by all three mini-game requests. An empty body calls back with
        // (false, null), and anything else calls back with true and the parsed SimpleJSON node.
        string requestUrl = string.Format("{0}&cid={1}", LE_API_Hall.GetGameList, cid);
        Debugger.Log("GetGameList:" + requestUrl);
        HttpRequestUtil.AsyncGet(requestUrl, (json) =>
        {
            if (string.IsNullOrEmpty(json))
            {
                callBack?.Invoke(false, null);
                return;
            }

            callBack?.Invoke(true, JSONNode.Parse(json));
        });
    }
    /// <summary>
    /// 创建小游戏, 3.0.4-小游戏
    /// </summary>
    public void CreateMiniGame(int cid, int gameId, string conf, Action<bool, JSONNode> callBack)
    {
        // conf is inserted into the query as given, next to cid and gameId.
        string requestUrl = string.Format("{0}&cid={1}&gameId={2}&conf={3}", LE_API_Hall.CreateMiniGame, cid,gameId,conf);
        Debugger.Log("CreateMiniGame:" + requestUrl);
        HttpRequestUtil.AsyncGet(requestUrl, (json) =>
        {
            Debugger.Log("CreateMiniGameInfo:"+json);
            if (string.IsNullOrEmpty(json))
            {
                callBack?.Invoke(false, null);
                return;
            }

            callBack?.Invoke(true, JSONNode.Parse(json));
        });
    }
    /// <summary>
    /// 获取明星挂件, 3.0.4-小游戏
    /// </summary>
    public void GetOnWheatPendant(int cid, Action<bool, JSONNode> callBack)
    {
        // The endpoint is called with just the room id, and the raw reply is logged before it is
        // parsed.
        string requestUrl = string.Format("{0}&cid={1}", LE_API_Hall.GetOnWheatPendant, cid);
        Debugger.Log("GetOnWheatPendant:" + requestUrl);
        HttpRequestUtil.AsyncGet(requestUrl, (json) =>
        {
            Debugger.Log("GetOnWheatPendant:" + json);
            if (string.IsNullOrEmpty(json))
            {
                callBack?.Invoke(false, null);
                return;
            }

            callBack?.Invoke(true, JSONNode.Parse(json));
        });
    }
    #endregion


    #region 补充API接口

    /// <summary>
    /// 风格倾诉 倒计时结束
    /// </summary>
    public void SendChatRoomPKEnd(int cd, Action<JSONNode> callBack)
    {
        // The countdown value is sent together with this room's Cid.
        string url = String.Format("{0}&cid={1}&countdown={2}", LE_API_Hall.ChatRoomEndPK, this.Cid, cd);
        HttpRequestUtil.AsyncGet(url, (json) =>
        {
            // An empty body, or a parse that yields null, is replaced by a synthetic node with
            // error 555 and a network-failure message. The callback therefore always receives a
            // non-null node with an error field.
            JSONNode node = string.IsNullOrEmpty(json) ? null : JSONNode.Parse(json);
            if (node == null)
            {
                node = new JSONObject();
                node["error"] = 555;
                node["error_msg"] = "网络请求失败";
            }

            callBack?.Invoke(node);
        });
    }
    #endregion
    
    
    #region 风格倾诉消息

    /// <summary>
    /// 遍历每个麦位的坐下玩家状态信息，主要是坐席这查看是否开麦，观众这能能更新全部人的开关麦状态
    /// </summary>
    public void DebugAllPlayerWheatInfo()
    {
        // The seat map is keyed by position. Each entry's WheatResponse supplies the uid,
        // live_rec, owner and lead-singer fields printed below.
        Dictionary<int, WheatResponse> playerWheatInfos = TW_RoomMod.Inst.m_WheatList;
    
        // _SB is a shared StringBuilder, so it is cleared before use to drop text left over from
        // earlier logging.
        _SB.Clear();
        _SB.AppendLine("OnUpdatePlayerState: Wheat Info：");
        foreach (var wheatInfo in playerWheatInfos)
        {
            _SB.AppendLine($"position={wheatInfo.Key} uid={wheatInfo.Value.uid} live_rec={wheatInfo.Value.live_rec} owner={wheatInfo.Value.owner} is_lead_singer={wheatInfo.Value.is_lead_singer}");
        }
    
        Debugger.Log(_SB.ToString());
    }
    
    private void OnReceiveMsg36(NetResponse response)
    {
        // The payload is parsed twice. It is read first as the base type to get its numeric type,
        // then again into the class for that subtype.
        string json = response.data.ToString();
        Msg36BaseData baseData = JsonConvert.DeserializeObject<Msg36BaseData>(json);
        NEW_MSG36_SUBTYPE subType = (NEW_MSG36_SUBTYPE)baseData.type;
        // Subtypes not listed here are ignored without logging.
        switch (subType)
        {
            case NEW_MSG36_SUBTYPE.CHAT_TEXT:
                var textMsgData = JsonConvert.DeserializeObject<TextMsgResponseData>(json);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CHAT_TEXT", textMsgData);
                break;
            case NEW_MSG36_SUBTYPE.GIFT_NORMAL_OR_BOX_TO_OTHER:
                var showGiftMessageData = JsonConvert.DeserializeObject<ShowGiftResponse>(json);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CHAT_GIFT_TO_OTHER", showGiftMessageData);
                //如果是给房间内玩家送的礼物才会触发动效效果
                if (showGiftMessageData.showtype == 0 && !string.IsNullOrEmpty(response.uid) && baseData.userinfo != null && baseData.userinfo.uid != 0)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("DO_GIFT_TO_OTHER_ANIM", showGiftMessageData);
                }

                // Messages with showtype 2 that pass the same sender checks are cached by gift id.
                // A later message for the same gift overwrites the earlier one.
                if (showGiftMessageData.showtype == 2 && !string.IsNullOrEmpty(response.uid) && baseData.userinfo != null && baseData.userinfo.uid != 0)
                {
                    GiftIdToInfoDic[showGiftMessageData.giftid] = showGiftMessageData;
                }
                break;
            case NEW_MSG36_SUBTYPE.GIFT_BOX_TOSELF:
                var selftGiftMessageData = JsonConvert.DeserializeObject<SelfOpenBoxMsgData>(json);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CHAT_GIFT_TO_SELF", selftGiftMessageData);
                break;
            
        }
    }

    private void OnReceiveMsg37(NetResponse response)
    {
        // Message 37 uses the same two-step parse as message 36, base type first, then a
        // subtype-specific class.
        string json = response.data.ToString();
        Msg37BaseData baseData = JsonConvert.DeserializeObject<Msg37BaseData>(json);
        NEW_MSG37_SUBTYPE subType = (NEW_MSG37_SUBTYPE)baseData.type;
        switch (subType)
        {
            case NEW_MSG37_SUBTYPE.CHAT_IMAGE:
                var imageMsgData = JsonConvert.DeserializeObject<ImageMsgResponseData>(json);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CHAT_IMAGE", imageMsgData);
                break;
            case NEW_MSG37_SUBTYPE.ENTER_SONGROOM://进入歌单房
                RoomChanelData songData = JsonConvert.DeserializeObject<RoomChanelData>(json);
                // The song-room channel is opened through the same entry type the player used to
                // enter the current room.
                TW_RoomMod.Inst.getChanelInfo(songData.channel, enterRoomType);
                break;
            case NEW_MSG37_SUBTYPE.CHAT_UP_WHEAT://上麦
                var upWheatMsgData = JsonConvert.DeserializeObject<UpWheatMsgResponseData>(json);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CHAT_UP_WHEAT", upWheatMsgData);
                break;
            case NEW_MSG37_SUBTYPE.CHAT_DOWN_WHEAT://下麦
                var downWheatMsgData = JsonConvert.DeserializeObject<DownWheatMsgResponseData>(json);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CHAT_DOWN_WHEAT", downWheatMsgData);
                break;
            case NEW_MSG37_SUBTYPE.CHAT_CREATE_TEAM:
                var chatCreateTeamMsgData = JsonConvert.DeserializeObject<ChatCreateTeamMsgData>(json);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CHAT_CREATE_TEAM", chatCreateTeamMsgData);
                break;
            case NEW_MSG37_SUBTYPE.GIFT_RECEIVED:
                var showGiftMessageData = JsonConvert.DeserializeObject<ShowGiftResponse>(json);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ON_GIFT_RECEIVE", showGiftMessageData);
                break;
            case NEW_MSG37_SUBTYPE.SONG_PROCESS:
                var songProcess = JsonConvert.DeserializeObject<Msg37SongProcess>(json);
                // Progress sent by the local user is skipped because this client is the source of
                // that lyric time. Other users' progress moves the lyric display to func.time.
                Msg37SongProcess func = JsonConvert.DeserializeObject<Msg37SongProcess>(json);
                //过滤下本人的
                if (func.uid != Const.Store.userData.uid)
                {
                    TW_MusicPlayerMod.Inst.UpdateLyricDuration(func.time);
                }
                break;
            case NEW_MSG37_SUBTYPE.SINGER_VOLUME:
                // The volume payload is a JSON string nested in the message field, so it is parsed
                // a second time. The sender's own volume updates are skipped.
                if (baseData.uid != Const.Store.userData.uid)
                {
                    VolumeData data = JsonConvert.DeserializeObject<VolumeData>(baseData.message);
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateSingerVolume", data);
                }
                break;
        }
    }
    #endregion
        /// <summary>
        /// 请求处理法官发牌
        /// </summary>
        public void SendInitGameTruthMsg()
        {
            // Unlike the template-change and HTTP calls, this request goes over the socket.
            Debugger.Log("SendInitGameTruthMsg:" + TW_RoomMod.Inst.RoomInfo.Typeid);
            // Six integers are sent in order: cid, gameID 0, toJson 0, the ROOM_COMMIT value in
            // the osType slot, the room's Typeid and the current user's uid.
            NetManager.Inst.Emit("initGameTruth", new StageStart<int, int, int, int, int, int>(
                TW_RoomMod.Inst.Cid,      // cid,
                0,      // gameID,
                0,      // toJson,
                (int)LoginRMRespone.ROOM_COMMIT,      // osType,
                TW_RoomMod.Inst.RoomInfo.Typeid,      // roomType,
                Store.userData.uid      // uid,
            ));
        }

        /// <summary>真心话大冒险准备</summary>
        public void TruthPrepare()
        {
            // Like the other truth-or-dare calls, this one sends only the room's Cid. A failure
            // shows the server's error_msg, and a reply that deserializes to null is dropped
            // silently.
            HttpRequestUtil.AsyncGet($"{LE_API_Hall.TruthPrepare}&cid={Cid}", string.Empty, (json) =>
            {
                Debugger.Log("TruthPrepare = " + json);
                SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
                if (response == null) return;
                if (response.error != 0)
                {
                    UIHallUtils.ShowToast(response.error_msg);
                }
            });
        }

        /// <summary>真心话大冒险取消准备</summary>
        public void TruthCancelPrepare()
        {
            HttpRequestUtil.AsyncGet($"{LE_API_Hall.TruthCancelPrepare}&cid={Cid}", string.Empty, (json) =>
            {
                Debugger.Log("TruthCancelPrepare = " + json);
                SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
                if (response == null) return;
                if (response.error != 0)
                {
                    UIHallUtils.ShowToast(response.error_msg);
                }
            });
        }

        /// <summary>真心话大冒险进入/退出游戏</summary>
        public void TruthSelectGame(int gameId)
        {
            // The same game_id call both enters and exits the game. The server decides which one
            // applies.
            HttpRequestUtil.AsyncGet($"{LE_API_Hall.TruthSelectGame}&cid={Cid}&game_id={gameId}", string.Empty, (json) =>
            {
                Debugger.Log("TruthSelectGame = " + json);
                SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
                if (response == null) return;
                if (response.error != 0)
                {
                    UIHallUtils.ShowToast(response.error_msg);
                }
            });
        }

        /// <summary>真心话大冒险游戏开始</summary>
        public void TruthStartGame()
        {
            HttpRequestUtil.AsyncGet($"{LE_API_Hall.TruthStartGame}&cid={Cid}", string.Empty, (json) =>
            {
                Debugger.Log("TruthStartGame = " + json);
                SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
                if (response == null) return;
                if (response.error != 0)
                {
                    UIHallUtils.ShowToast(response.error_msg);
                }
            });
        }

        public void TruthGameEnd()
        {
            // Notifies the server that the truth-or-dare round ended, with the usual toast on
            // error.
            HttpRequestUtil.AsyncGet($"{LE_API_Hall.TruthGameEnd}&cid={Cid}", string.Empty, (json) =>
            {
                Debugger.Log("TruthGameEnd = " + json);
                SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
                if (response == null) return;
                if (response.error != 0)
                {
                    UIHallUtils.ShowToast(response.error_msg);
                }
            });
        }

        /// <summary>游戏结束红包发放</summary>
        public void TruthGiveRedPacket()
        {
            HttpRequestUtil.AsyncGet($"{LE_API_Hall.TruthGiveRedPacket}&cid={Cid}", string.Empty, (json) =>
            {
                Debugger.Log("TruthGameEnd = " + json);
                SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
                if (response == null) return;
                // Unlike the other truth calls, success carries a payload. response.data is
                // serialized back to a string and parsed into the red-packet type before being
                // dispatched to the UI.
                if (response.error == 0)
                {
                    var resp = JsonConvert.DeserializeObject<GetTruthGameRedPackageResponse>(response.data.ToString());
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnGetTruthGameRedPackage", resp);
                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                }
            });
        }

        /// <summary>倒计时完成</summary>
        public void TruthCountdown()
        {
            HttpRequestUtil.AsyncGet($"{LE_API_Hall.TruthCountdown}&cid={Cid}", string.Empty, (json) =>
            {
                Debugger.Log("TruthCountdown = " + json);
                SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
                if (response == null) return;
                if (response.error != 0)
                {
                    UIHallUtils.ShowToast(response.error_msg);
                }
            });
        }

        /// <summary>落败者设置</summary>
        public void TruthSetFailUser(int uid)
        {
            // uid is the player being marked as the loser of the round.
            HttpRequestUtil.AsyncGet($"{LE_API_Hall.TruthSetFailUser}&cid={Cid}&uid={uid}", string.Empty, (json) =>
            {
                Debugger.Log("TruthSetFailUser = " + json);
                SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
                if (response == null) return;
                if (response.error != 0)
                {
                    UIHallUtils.ShowToast(response.error_msg);
                }
            });
        }

        /// <summary>设置粉丝打赏完成状态</summary>
        public void TruthSetPunishStatus(int status)
        {
            // status is forwarded unchanged to record whether the fans' tipping punishment is
            // done.
            HttpRequestUtil.AsyncGet($"{LE_API_Hall.TruthSetPunishStatus}&cid={Cid}&status={status}", string.Empty, (json) =>
            {
                Debugger.Log("TruthSetPunishStatus = " + json);
                SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
                if (response == null) return;
                if (response.error != 0)
                {
                    UIHallUtils.ShowToast(response.error_msg);
                }
            });
        }

        /// <summary>游戏玩家/观战群众生成数字</summary>
        public void TruthShowNumber()
        {
            // Asks the server to generate numbers for players and spectators. Nothing on success
            // is handled here, so results must arrive by another channel.
            HttpRequestUtil.AsyncGet($"{LE_API_Hall.TruthShowNumber}&cid={Cid}", string.Empty, (json) =>
            {
                Debugger.Log("TruthShowNumber = " + json);
                SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
                if (response == null) return;
                if (response.error != 0)
                {
                    UIHallUtils.ShowToast(response.error_msg);
                }
            });
        }

        public void GiveGiftToPunishment()
        {
            // GiftMore is a format template, so the room's Cid is substituted at its {0}
            // placeholder instead of being appended as &cid=.
            HttpRequestUtil.AsyncGet(String.Format(LE_API_Hall.GiftMore, TW_RoomMod.Inst.Cid), string.Empty, (json) =>
            {
                Debugger.Log("GiveGiftToPunishment = " + json);
                SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
                if (response == null) return;
                if (response.error != 0)
                {
                    UIHallUtils.ShowToast(response.error_msg);
                }
            });
        }
        
        #region 狼人杀
        /// <summary>
        /// 请求处理法官发牌
        /// </summary>
        public void SendInitChatroomStage()
        {
            // Same socket payload as SendInitGameTruthMsg, but sent under the initChatroomStage
            // event name and read from this instance.
            Debugger.Log("SendInitChatroomStage:" + this.RoomInfo.Typeid);
            NetManager.Inst.Emit("initChatroomStage", new StageStart<int, int, int, int, int, int>(
                this.Cid,      // cid,
                0,      // gameID,
                0,      // toJson,
                (int)LoginRMRespone.ROOM_COMMIT,      // osType,
                this.RoomInfo.Typeid,      // roomType,
                Store.userData.uid      // uid,
            ));
        }
        #endregion
        
        #region 拔河活动

        /// <summary>
        /// 国王按钮点击
        /// </summary>
        public void NationalButton()
        {
            // Only a successful reply opens the tug-of-war panel, through the UI_OnTugOfWarOpen
            // event. Errors show the server's message.
            HttpRequestUtil.AsyncGet(String.Format("{0}&cid={1}", LE_API_Hall.NationalButton, Cid), string.Empty, (json) =>
            {
                Debugger.Log("NationalButton = " + json);
                SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
                if (response == null) return;
                if (response.error == 0)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnTugOfWarOpen", null);
                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                }
            });
        }
        
        /// <summary>
        /// 加入阵营
        /// </summary>
        public void NationalJoin()
        {
            // Joining a side takes only the room's Cid, and success needs no client-side action.
            HttpRequestUtil.AsyncGet(String.Format("{0}&cid={1}", LE_API_Hall.NationalJoin, Cid), string.Empty, (json) =>
            {
                Debugger.Log("NationalJoin = " + json);
                SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
                if (response == null) return;
                if (response.error != 0)
                {
                    UIHallUtils.ShowToast(response.error_msg);
                }
            });
        }

        /// <summary>
        /// 取消加入阵营
        /// </summary>
        public void NationalCancelJoin()
        {
            // Mirrors NationalJoin against the cancel endpoint, with the same handling of errors
            // and null replies.
            HttpRequestUtil.AsyncGet(String.Format("{0}&cid={1}", LE_API_Hall.NationalCancelJoin, Cid), string.Empty, (json) =>
            {
                Debugger.Log("NationalCancelJoin = " + json);
                SimpleResponse response = JsonConvert.DeserializeObject<SimpleResponse>(json);
                if (response == null) return;
                if (response.error != 0)
                {
                    UIHallUtils.ShowToast(response.error_msg);
                }
            });
        }

        #endregion
}
