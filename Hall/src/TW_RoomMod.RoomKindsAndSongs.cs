/*
 * Answers questions about the current room and its seats, and runs the room's song, team, chat and
 * clock-in requests. Room-kind checks compare type, live, game and ptype codes read from RoomInfo.
 * Seat queries scan m_WheatList for the local user (Store.userData.uid), the owner flag or the
 * live_rec flag, and return -1 when nothing matches. Server data reaches the rest of the client in
 * two ways: HTTP replies parsed as NetResponse and passed to callbacks or toasts, and socket
 * messages sorted by their mark field and re-sent as named events on LE_Event_Mgr. Team lists are
 * stored in m_TeamInfoList before the caller's callback runs, and player info is cached per uid in
 * cachePlayerInfo.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using IxsaRa;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using Aliyun.OSS;

public partial class TW_RoomMod : ModuleBase<TW_RoomMod>
{
    /// <summary>
    /// Only the first team in the list is used. Its fid becomes the player's current team, and the
    /// 1-based index of the local user in its data becomes m_TeamPos. For example, if the local
    /// user is the third entry, pos counts 1, 2, 3 and m_TeamPos is 3. If the user is absent,
    /// m_TeamPos stays -1. A null or empty list resets both fid and position to -1.
    /// </summary>
    public void OnReceiveTeamUsersMsg(NetResponse response)
    {
        Debugger.Log("TeamUserChanged:" + response.data);
        var teamUsers = JsonConvert.DeserializeObject<List<TeamUsersResponse>>(response.data.ToString());
        if (teamUsers != null)
        {
            if (teamUsers.Count > 0)
            {
                Singleton<TW_PlayerMod>.Inst.m_Fid = teamUsers[0].fid;
                // Resetting first means a team whose member list lacks the local user leaves the
                // position at -1 instead of a stale value.
                Singleton<TW_PlayerMod>.Inst.m_TeamPos = -1;
                // 歌队位置
                int pos = 0;
                foreach (var userData in teamUsers[0].data)
                {
                    // The counter is incremented before the compare, so positions start at 1, not
                    // 0.
                    pos += 1;
                    if (userData.uid == Selrevio.Const.Store.userData.uid)
                    {
                        Singleton<TW_PlayerMod>.Inst.m_TeamPos = pos;
                        break;
                    }
                }

                // The UI event carries the whole list, not just the first team. It is sent only
                // for a non-empty list; the reset branches below dispatch nothing.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CHAT_UPDATE_TEAM_USERS", teamUsers);
            }
            else
            {
                Singleton<TW_PlayerMod>.Inst.m_Fid = -1;
                Singleton<TW_PlayerMod>.Inst.m_TeamPos = -1;
            }
        }
        else
        {
            Singleton<TW_PlayerMod>.Inst.m_Fid = -1;
            Singleton<TW_PlayerMod>.Inst.m_TeamPos = -1;
        }
    }

    // 是否是点歌房
    public bool IsSongRoom()
    {
        // A null RoomInfo counts as not a song room. The other kind checks in this group read
        // RoomInfo without this guard, so they need it set before they are called.
        if (RoomInfo == null)
        {
            return false;
        }
        return RoomInfo.Gameid == 18;
    }

    // 是否为小房间
    public bool IsSmallRoom()
    {
        return RoomInfo.Typeid == 5;
    }
    
    // 是否为点歌房 小房间
    public bool IsRegularSongRoom()
    {
        // Both Typeid 5 and Live 6 are required; a Typeid 5 room with any other Live value is only
        // a small room.
        return RoomInfo.Typeid == 5 && RoomInfo.Live == 6;
    }
    
    // 是否是唱歌房 - ktv
    public bool IsKTVRoom()
    {
        // Uses the same Typeid as IsRegularSongRoom but Live 13, so the two checks never both
        // return true.
        return RoomInfo.Typeid == 5 && RoomInfo.Live == 13; 
    }

    // 是否是原创合唱房
    public bool IsYSDChorusRoom()
    {
        return RoomInfo.Typeid == 52;
    }

    // 是否是大声演唱厅
    public bool IsBigChorus()
    {
        // Builds on IsYSDChorusRoom, so IsSingleChorus only matters for Typeid 52 rooms.
        return IsYSDChorusRoom() && RoomInfo.IsSingleChorus == 2;
    }

    // 是否是自建点歌房或者是收费房间
    public bool IsSelfCreateSongOrGameRoom()
    {
        // Regular song rooms also have Typeid 5, so they are excluded first. Without this step,
        // one with a matching Ptype would be counted here.
        if (IsRegularSongRoom())
        {
            return false;
        }
        // Ptype must be 27, 30, 31 or 39; any other Ptype, or any other Typeid, returns false.
        return RoomInfo.Typeid == 5 && (RoomInfo.Ptype == 27 || RoomInfo.Ptype == 30 || RoomInfo.Ptype == 31 || RoomInfo.Ptype == 39);
    }

    // 是否是自建点歌房
    public bool IsSelfCreateSongRoom()
    {
        // Depends only on GameType, unlike IsSelfCreateSongOrGameRoom, so the two can disagree for
        // the same room.
        return RoomInfo.GameType == 1;
    }

    // 是否是官方小房间的点歌房主
    public bool IsOfficialSmallSongRoomOwner()
    {
        // Only regular song rooms and KTV rooms can have an official owner here; for every other
        // kind the seat scan is skipped.
        if (!IsRegularSongRoom() && !IsKTVRoom())
        {
            return false;
        }
        // The first seat with owner == 1 decides the result. If someone else holds it, the method
        // returns false without looking at later seats.
        foreach (var keyValuePair in m_WheatList)
        {
            if (keyValuePair.Value.owner == 1) // owner，房间的创建者
            {
                return keyValuePair.Value.uid == Selrevio.Const.Store.userData.uid;
            }
        }
        return false;
    }
    // 是否是小房间创建者
    public bool IsSmallRoomCreater()
    {
        if (!IsSmallRoom())
        {
            return false;
        }
        // Small rooms that are regular song rooms are excluded, so this only covers the other
        // Typeid 5 rooms.
        if (IsRegularSongRoom())
        {
            return false;
        }
        // Looks up the local user's own seat rather than the owner flag. The creator is whoever
        // sits at position 2, so a user seated anywhere else returns false.
        foreach (var keyValuePair in m_WheatList)
        {
            if (keyValuePair.Value.uid == Selrevio.Const.Store.userData.uid)
            {
                // position == 2 房主位
                return keyValuePair.Value.position == 2;
            }
        }
        return false;
    }
    
    // 获取自己的麦位
    public int GetWheatPosition()
    {
        // Returns the position of the first seat holding the local user, or -1 when the user has
        // no seat.
        int retPos = -1;
        foreach (var keyValuePair in m_WheatList)
        {
            if (keyValuePair.Value.uid == Selrevio.Const.Store.userData.uid)
            {
                retPos = keyValuePair.Value.position;
                return retPos;
            }
        }

        return retPos;
    }
    
    /// <summary>
    /// 通过uid获取麦位
    /// </summary>
    /// <param name="uid"></param>
    /// <returns></returns>
    public int GetWheatPositionByUid(int uid)
    {
        // Same scan as GetWheatPosition but for any uid; -1 means that uid is not seated.
        int retPos = -1;
        foreach (var keyValuePair in m_WheatList)
        {
            if (keyValuePair.Value.uid == uid)
            {
                retPos = keyValuePair.Value.position;
                return retPos;
            }
        }

        return retPos;
    }
    
    // 点歌房, 小房间, 唱歌房 live_rec == 1 表示在唱
    public int GetSingerUid()
    {
        // Picks the first seat with live_rec == 1 in dictionary enumeration order, and returns -1
        // when nobody is marked as singing.
        int retUid = -1;
        foreach (var keyValuePair in m_WheatList)
        {
            if (keyValuePair.Value.live_rec == 1)
            {
                retUid = keyValuePair.Value.uid;
                break;
            }
        }
        return retUid;
    }
    
    // 获得房主
    public int GetRoomOwnerUid()
    {
        // Returns the uid at the first seat flagged owner == 1, or -1 if no seat is flagged.
        foreach (var keyValuePair in m_WheatList)
        {
            if (keyValuePair.Value.owner == 1) 
            {
                return keyValuePair.Value.uid;
            }
        }
        return -1;
    }
    
    // 演唱者麦位 或 房主麦位
    public int GetSingerPlayerWheatPos()
    {
        int singerPos = -1;
        int ownerPos = -1;
        // Unlike GetSingerUid, this loop never breaks early. If more than one seat has live_rec ==
        // 1, the last one enumerated wins, and the same holds for the owner flag.
        foreach (var keyValuePair in m_WheatList)
        {
            if (keyValuePair.Value.live_rec == 1)
            {
                singerPos = keyValuePair.Value.position;
            }
            if (keyValuePair.Value.owner == 1)
            {
                ownerPos = keyValuePair.Value.position;
            }
        }

        // The singer's seat takes priority and the owner's seat is the fallback. For example,
        // owner at 2 and singer at 4 gives 4; with nobody singing it gives 2; with neither, -1.
        if (singerPos != -1)
        {
            return singerPos;
        }

        if (ownerPos != -1)
        {
            return ownerPos;
        }

        return -1;
    }
    
    /// <summary>
    /// 通过麦位获取在麦玩家的uid和live_rec
    /// </summary>
    /// <param name="wheatPos">麦位</param>
    /// <param name="uid">User Id</param>
    /// <param name="liveRec">live_rec</param>
    public void GetPlayUidAndLiveRecByWheatPos(int wheatPos, out int uid, out int liveRec)
    {
        // Defaults are set before the scan, so an empty seat position yields uid -1 and liveRec 0.
        uid = -1; 
        liveRec = 0;
        foreach (var keyValuePair in m_WheatList)
        {
            if (keyValuePair.Value.position == wheatPos)
            {
                uid = keyValuePair.Value.uid;
                liveRec = keyValuePair.Value.live_rec;
                return;
            }
        }
    }

    //麦位停止拾取--免打扰模式
    public bool IsMicOpen(uint uid)
    {
        // A uid that holds no seat counts as closed (false); only wheat_switch == 1 reads as open.
        var openState=false;
        foreach (var keyValuePair in m_WheatList)
        {
            if (keyValuePair.Value.uid==uid)
            {
                openState = keyValuePair.Value.wheat_switch == 1;
                break;
            }
        }

        return openState;
    }


    // 获得房主位置和uid，点歌房模式判断是否是有权限点歌
    public void GetSongRoomOwnerUidAndPos(out int uid, out int pos)
    {
        // The out parameters are assigned only after the loop when no owner seat is found. C#
        // requires both to be set on every path, so each exit assigns both.
        foreach (var keyValuePair in m_WheatList)
        {
            if (keyValuePair.Value.owner == 1) 
            {
                uid = keyValuePair.Value.uid;
                pos = keyValuePair.Value.position;
                return;
            }
        }

        uid = -1;
        pos = -1;
    }
    
    // 歌队是否有用户挂机
    public bool HasNewUserInTeam()
    {
        bool isTeamHasOnWheatUser = false;
        // Reads the seat list through the singleton instance. Returns true as soon as any seat
        // other than the local user's has isnew == 1; the local user's own flag is ignored.
        foreach (var keyValuePair in Singleton<TW_RoomMod>.Inst.m_WheatList)
        {
            if (keyValuePair.Value.isnew == 1 && keyValuePair.Value.uid != Selrevio.Const.Store.userData.uid)
            {
                isTeamHasOnWheatUser = true;
                break;
            }
        }

        return isTeamHasOnWheatUser;
    }

    // 获取玩家位置是否为主持麦位
    public bool IsWaiter(int wheatPos)
    {
        // Logs each waiter id for diagnostics; this loop does not affect the result.
        foreach (var wheatId in RoomInfo.WaiterIds)
        {
            Debugger.Log($"[dev] IsWaiter >> {wheatId}");
        }

        foreach (var keyValuePair in m_WheatList)
        {
            if(keyValuePair.Value.position == wheatPos)
            {
                int uid = keyValuePair.Value.uid;
                // WaiterIds holds uids as strings, so the seated uid is converted with ToString
                // before the lookup. A position with no seat entry returns false.
                var result = RoomInfo.WaiterIds.Contains(uid.ToString());
                Debugger.Log($"[dev] IsWaiter {keyValuePair.Value.position},{keyValuePair.Value.uid},{keyValuePair.Value.nickname} result={result}");
                return result;
            }
        }
        return false;
    }

    /// <summary>
    /// 检查点歌房 
    /// </summary>
    /// <param name="tcid">歌队cid</param>
    /// <param name="enterRoomType"></param>
    public void CheckSongRoom(int tcid, EnterRoomType enterRoomType)
    {
        // GET returns the body directly, so this method finishes only after the reply is in. A
        // reply wrapped in parentheses is unwrapped before parsing, for example "({...})" becomes
        // "{...}".
        var str = HttpRequestUtil.GET(string.Format(LE_API_Hall.GetCheckSongRoomUrl, Cid, tcid), "");
        str = str.TrimStart('(').TrimEnd(')');
        var responseData = JsonConvert.DeserializeObject<NetResponse>(str);

        // On success, room info for tcid is loaded with the given enter type. Otherwise the
        // server's error message is shown and nothing else happens.
        if (responseData.error == 0)
        {
            GetRoomInfo(tcid, true, null, false, 0, enterRoomType, false);
        }
        else
        {
            UIHallUtils.ShowToast(responseData.error_msg);
        }
    }
    
    /// <summary>
    /// 设置在唱与否 state=2为不在唱
    /// </summary>
    public void SendSetLiveMsg(int uid, int state)
    {
         // The message always carries the current room's Cid and perm 5; per the summary, state 2
         // means not singing.
         NetManager.Inst.Emit("setLiveRec", new { cid = Singleton<TW_RoomMod>.Inst.Cid, uid = uid, perm = 5, state = state });
    }
    
    /// <summary>
    /// 获得房间里所有正在演唱的歌曲和歌手
    /// </summary>
    public void GetSongAndSingerInRoom(Action<bool, SongAndSingerInRoom> callback = null)
    {
        // Cid is appended with "&", so the base URL must already contain a query string.
        var request = string.Format("{0}&cid={1}", LE_API_Hall.GetAllSongAndSingerInRoom, Cid);
        HttpRequestUtil.AsyncGet(request, (json) =>
        {
            try
            {
                Debugger.Log($"GetSongAndSingerInRoom {request} = {json}");
                var responseData = JsonConvert.DeserializeObject<NetResponse>(json);
                if (responseData.error == 0)
                {
                    var topSingerData = JsonConvert.DeserializeObject<SongAndSingerInRoom>(responseData.data.ToString());
                    callback?.Invoke(true, topSingerData);
                }
                else if(responseData.error == 2)//没有正在唱的人
                {
                    // Error 2 is treated as success with an empty SongAndSingerInRoom, so callers
                    // get true even when no one is singing.
                    var data= new SongAndSingerInRoom();
                    callback?.Invoke(true, data);
                }
                else
                {
                    // Any other error shows a toast and reports false with null data, so callbacks
                    // must check the flag before using the data.
                    UIHallUtils.ShowToast(responseData.error_msg);
                    callback?.Invoke(false, null);
                }
            }
            catch (Exception e)
            {
                // On a parse failure, the callback first gets false and null, and then the
                // exception is rethrown out of the response handler.
                Debugger.LogWarning(e);
                callback?.Invoke(false, null);
                throw;
            }
        });
    }

    /// <summary>
    /// Orders a song for a given singer in the current room. The callback gets the server's
    /// error_msg whether the order succeeds or fails, and null only when parsing throws.
    /// </summary>
    public void OrderSong(int songId, int singerUid, Action<bool, string> callback = null)
    {
        var request = string.Format("{0}&cid={1}&song_id={2}&singer_uid={3}", LE_API_Hall.OrderSong, Cid, songId, singerUid);
        HttpRequestUtil.AsyncGet(request, (json) =>
        {
            try
            {
                Debugger.Log($"OrderSong {request} = {json}");
                var responseData = JsonConvert.DeserializeObject<NetResponse>(json);
                if (responseData.error == 0)
                {
                    callback?.Invoke(true, responseData.error_msg);
                }
                else
                {
                    UIHallUtils.ShowToast(responseData.error_msg);
                    callback?.Invoke(false, responseData.error_msg);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callback?.Invoke(false, null);
                throw;
            }
        });
    }

    // 处理合唱房间的消息
    private void ProcessChorusRoomSocket(string json)
    {
        // The whole JSON is parsed once just to read mark, then deserialized again into the type
        // for that mark. Each data class therefore sees the full message, not a nested data field.
        // A missing mark gives null, and null or unknown marks match no case and are dropped
        // silently.
        JObject jsonObject = JObject.Parse(json);
        string mark = jsonObject["mark"]?.ToString();
        Debugger.Log($"[ProcessChorusRoomSocket]: mark = {mark}  json = {json}");
        switch (mark)
        {
            case "stage":
                // 正在演唱的人
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHORUS_ROOM_MSG_108_STAGE", 
                    JsonConvert.DeserializeObject<Chorus108StageData>(json));
                break;
            case "user_list":
                // 用户列表
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHORUS_ROOM_MSG_108_USER_LIST", 
                    JsonConvert.DeserializeObject<Chorus108UserListData>(json));
                break;
            case "perfect":
                // 匹配评分 || 全唱进度
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHORUS_ROOM_MSG_108_PERFECT", 
                    JsonConvert.DeserializeObject<Chorus108PerfectData>(json));
                break;
            case "voice_print":
                // 麦位音量
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHORUS_ROOM_MSG_108_VOLUME", 
                    JsonConvert.DeserializeObject<Chorus108VolumeData>(json));
                break;
            case "score":
                // 分数
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHORUS_ROOM_MSG_108_SCORE", 
                    JsonConvert.DeserializeObject<Chorus108ScoreData>(json));
                break;
            case "rank":
                // 排行榜 || 房主或演唱者对舞台方向的指令
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHORUS_ROOM_MSG_108_RANK", 
                    JsonConvert.DeserializeObject<Chorus108RankData>(json));
                break;
            case "hand_clap":
                // 房主或演唱者发送鼓掌指令
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHORUS_ROOM_MSG_108_HAND_CLAP", null);
                break;
            case "download_song":
                // 下载歌曲进度
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHORUS_ROOM_MSG_108_DOWNLOAD", 
                    JsonConvert.DeserializeObject<Chorus108DownLoadSongData>(json));
                break;
        }
    }

    // 处理点歌房间的消息
    private void ProcessSongRoomSocket(Msg117 responseData)
    {
        // Unlike the chorus handler, mark and data come from an already parsed Msg117, and each
        // case deserializes only the data part.
        string mark = responseData.mark;

        // Each recognised mark maps to one data class and one event name; unknown marks dispatch
        // nothing.
        switch (mark)
        {
            case "stage":
            {
                // 房间状态 1点歌阶段 2 演唱阶段 3评分阶段
                Msg117Stage data = new Msg117Stage();
                // This is a plain text match. Only when data's string form contains exactly
                // "song_info": [] is deserialization skipped and the stage set to 1 by hand.
                if (!responseData.data.ToString().Contains("\"song_info\": []"))
                {
                    data = JsonConvert.DeserializeObject<Msg117Stage>(responseData.data.ToString());
                }
                else
                {
                    // An empty song list is reported as stage 1, which the comment above lists as
                    // the song-request stage.
                    data.stage = 1;
                }

                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SONG_ROOM_MSG_117_STATE", data);
                break;
            }
            case "next_song":
            {
                //切完下一首后报文
                Msg117NextSong data = new Msg117NextSong();
                // With an empty song list, the event carries a default Msg117NextSong instead of a
                // parsed one.
                if (!responseData.data.ToString().Contains("\"song_info\": []"))
                {
                    data = JsonConvert.DeserializeObject<Msg117NextSong>(responseData.data.ToString());
                }
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SONG_ROOM_MSG_117_NEXT_SONG", data);
                break;
            }
            case "download"://下载歌曲报文
            {
                var data = JsonConvert.DeserializeObject<Msg117Download>(responseData.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SONG_ROOM_MSG_117_DOWNLOAD", data);
                break;
            }
            case "score"://音准分数
            {
                var data = JsonConvert.DeserializeObject<Msg117Score>(responseData.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SONG_ROOM_MSG_117_SCORE", data);
                break;
            }
            case "voice_print"://麦位音量
            {
                var data = JsonConvert.DeserializeObject<Msg117VoicePrint>(responseData.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SONG_ROOM_MSG_117_VOICE_PRITE", data);
                break;
            }
            case "score_switch"://开关评分报文
            {
                var data = JsonConvert.DeserializeObject<Msg117ScoreSwitch>(responseData.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SONG_ROOM_MSG_117_SWITCH", data);
                break;
            }
            case "original_switch"://实时原唱开关
            {
                var data = JsonConvert.DeserializeObject<Msg117OriginalSwitch>(responseData.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SONG_ROOM_MSG_117_ORIGINAL_SWITCH", data);
                break;
            }
            case "add_song":
            {
                var data = JsonConvert.DeserializeObject<Msg117AddSong>(responseData.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SONG_ROOM_MSG_117_ADD_SONG", data);
                break;
            }
            case "del_song":
            {
                var data = JsonConvert.DeserializeObject<Msg117DelSong>(responseData.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SONG_ROOM_MSG_117_DELETE_SONG", data);
                break;
            }
        }

    }

    // 房间打卡-此接口用于在kstv/tksv房间中检查当月用户是否点击了打卡
    public void CheckClockIn()
    {
        // Only logs the reply; the result is not parsed or passed on.
        string request = string.Format("{0}&cid={1}", LE_API_Hall.CheckClockIn, Cid);
        HttpRequestUtil.AsyncGet(request, (json) =>
        {
            Debugger.Log($"CheckClockIn {request} = {json}");
        });
    }
    
    /// <summary>
    /// 房间打卡
    /// </summary>
    public void ClockIn()
    {
        string request = string.Format("{0}&cid={1}", LE_API_Hall.ClockIn, Cid);
        HttpRequestUtil.AsyncGet(request, (json) =>
        {
            Debugger.Log($"ClockIn {request} = {json}");
            // An empty or null reply ends the handler with no toast.
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            try
            {
                var responseData = JsonConvert.DeserializeObject<NetResponse>(json);
                if (responseData.error != 0)
                {
                    UIHallUtils.ShowToast(responseData.error_msg);
                }
                else
                {
                    UIHallUtils.ShowToast("打卡成功");
                    // Recording starts only if none is already running. SetRecordState gets a
                    // callback that receives the recording's file path, and the value 180.
                    if (!AudioRecorder.inst.IsRecording)
                    {
                        AudioRecorder.inst.SetRecordState(filePath =>
                        {
                            // The upload is chained: the file is uploaded under
                            // CheckInAudioRecord, then the returned url is prefixed with a fixed
                            // base address and sent to UploadRecordAudio.
                            AliyunFileUploader.UploadFile(filePath, "CheckInAudioRecord", null, (url) =>
                            {
                                Debugger.Log("录音上传完成 " + url);
                                UploadRecordAudio("https://dynamics-share.example/" + url);
                            });
                        }, 180);
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are printed to the console and rethrown.
                Console.WriteLine(e);
                throw;
            }
        });
    }
    
    /// <summary>
    /// 打卡录音上传完成
    /// </summary>
    /// <param name="filePath"></param>
    public void UploadRecordAudio(string filePath)
    {
        // The full file address is sent as the file parameter. Only failures produce a toast;
        // success is silent.
        string request = string.Format("{0}&cid={1}&file={2}", LE_API_Hall.UploadSongRecord, Cid, filePath);
        HttpRequestUtil.AsyncGet(request, (json) =>
        {
            Debugger.Log($"UploadRecordAudio {request} = {json}");
            var responseData = JsonConvert.DeserializeObject<NetResponse>(json);
            if (responseData.error != 0)
            {
                UIHallUtils.ShowToast(responseData.error_msg);
            }
        });
    }
    
    /// <summary>
    /// 检查音乐面板按钮是否可以点击
    /// </summary>
    /// <returns></returns>
    public bool CheckMusicPlayable()
    {
        // In regular song rooms the singer comes from this module's seat list; in KTV rooms it
        // comes from TW_KTVMod. With no singer, only the official owner may play; with a singer,
        // only that singer may. In any other room, only the user at seat position 2 may play. For
        // example, in a regular song room with singer uid 100 and local uid 200, the result is
        // false.
        if (IsRegularSongRoom())
        {
            int uid = Singleton<TW_RoomMod>.Inst.GetSingerUid();
            if(uid == -1)
            {
                if(!Singleton<TW_RoomMod>.Inst.IsOfficialSmallSongRoomOwner())
                    return false;
            }
            else if (uid != Selrevio.Const.Store.userData.uid)
            {
                return false;
            }
        }
        else if(IsKTVRoom())
        {
            int uid = Singleton<TW_KTVMod>.Inst.GetSingerUid();
            if(uid == -1)
            {
                if(!Singleton<TW_RoomMod>.Inst.IsOfficialSmallSongRoomOwner())
                    return false;
            }
            else if (uid != Selrevio.Const.Store.userData.uid)
            {
                return false;
            }
        }
        else if(Singleton<TW_RoomMod>.Inst.GetWheatUid(2) != Selrevio.Const.Store.userData.uid)
        {
            return false;
        }

        return true;
    }

    // 房间发布检测
    public void CheckPublish(Action<int, string> callback)
    {
        // Like CheckSongRoom, this waits for the reply. The callback gets the server's error code
        // and message unchanged, and interpreting them is left to it.
        var str = HttpRequestUtil.GET(string.Format(LE_API_Hall.ChatroomCheckPublish + "&cid={0}", Cid), "");
        var responseData = JsonConvert.DeserializeObject<NetResponse>(str);
        callback?.Invoke(responseData.error, responseData.error_msg);
    }
    
    /// <summary>
    /// 录实名
    /// </summary>
    /// <param name="name"></param>
    /// <param name="idcard"></param>
    /// <param name="callback"></param>
    public void CardSet(string name, string idcard, Action<int, string> callback)
    {
        // Follows the same pattern as CheckPublish but without the room Cid. name and idcard go
        // into the query string exactly as passed in.
        var str = HttpRequestUtil.GET(string.Format(LE_API_Hall.CardSet + "&name={0}&idcard={1}", name, idcard), "");
        var responseData = JsonConvert.DeserializeObject<NetResponse>(str);
        callback?.Invoke(responseData.error, responseData.error_msg);
    }
    
    /// <summary>
    /// 判断是否是wfs游戏房间
    /// </summary>
    /// <param name="cid"></param>
    /// <returns></returns>
    public bool IsGameRoom(int cid)
    {
        // The dictionary indexer throws KeyNotFoundException when cid has not been loaded into
        // m_RoomInfoDataDict. Any Gameid other than 18 counts as a game room.
        var roomInfo = m_RoomInfoDataDict[cid];
        return roomInfo.Gameid != 18 ? true : false;
    }

    /// <summary>
    /// 判断是否是歌队房间
    /// </summary>
    /// <returns></returns>
    public bool IsSongTeamRoom()
    {
        // The inverse of IsGameRoom for the current room, so the current Cid must also be present
        // in m_RoomInfoDataDict. It is true exactly when Gameid is 18, like IsSongRoom, but the
        // value is read from the dictionary instead of RoomInfo.
        return IsGameRoom(RoomInfo.Cid) ? false : true;
    }

    /// <summary>
    /// 检查是否是KTV点歌房
    /// </summary>
    /// <param name="teamData"></param>
    /// <returns></returns>
    public bool IsCheckSongRoomTeam(ChatRoomTeamData teamData)
    {
        // An empty live string means not a check-song room. Otherwise live is converted to int and
        // looked up in _checkSongRoomLiveTypeList, and Convert.ToInt32 throws FormatException on a
        // non-numeric value.
        if (string.IsNullOrEmpty(teamData.live))
        {
            return false;
        }
        
        if (_checkSongRoomLiveTypeList.Contains(Convert.ToInt32(teamData.live)))
        {
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// 是否是点歌房模板
    /// </summary>
    /// <param name="teamData"></param>
    /// <returns></returns>
    public bool IsOfficialTeamTemplate(ChatRoomTeamData teamData)
    {
        // Uses the same Typeid 5 / Live 6 test as IsRegularSongRoom, but on a team entry's string
        // fields. Convert.ToInt32 returns 0 for a null string, so missing fields give false.
        return Convert.ToInt32(teamData.typeid) == 5 && Convert.ToInt32(teamData.live) == 6;
    }

    /// <summary>
    /// 获得指定歌队的信息
    /// </summary>
    /// <param name="fid"></param>
    public void GetChannelFid(int fid, Action<GetChannelFidResponse> callback)
    {
        // The raw reply is deserialized straight into GetChannelFidResponse with no error-code
        // check; the callback has to inspect it.
        HttpRequestUtil.AsyncGet(string.Format(LE_API_Hall.GetChannelFid, fid), string.Empty, (json) =>
        {
            var responseData = JsonConvert.DeserializeObject<GetChannelFidResponse>(json);
            callback?.Invoke(responseData);
        });
    }
    public void SetPlayerInfoCache(int _uid,Action<string> callback)
    {
        // A cached uid is answered right away, before this method returns. Otherwise the callback
        // runs once the reply arrives, and the raw reply text is cached as-is.
        if (cachePlayerInfo.ContainsKey(_uid))
        {
            callback.Invoke(cachePlayerInfo[_uid]);
        }
        else
        {
            HttpRequestUtil.AsyncGet(string.Format("{0}?toUserId={1}",LE_COMMON_API.getPlayerDataUrl,_uid), e =>
            {
                // The second contains-check matters because another request for the same uid may
                // fill the cache while this one is in flight, and Add would throw on the duplicate
                // key.
                if (!cachePlayerInfo.ContainsKey(_uid))
                {
                    cachePlayerInfo.Add(_uid,e);
                }
                else
                {
                    cachePlayerInfo[_uid] = e;
                }
                callback.Invoke(e);
            });
        }
    }
    /// <summary>
    /// 获取聊天记录
    /// </summary>
    public void GetChatRoomChat()
    {
        var url = string.Format(Selrevio.Const.LE_API_Hall.GetChatV2, Cid);
        HttpRequestUtil.AsyncGet(url, "", (json) =>
        {
            // A non-zero error ends silently. Messages are dispatched in the order the server
            // lists them: typeid 1 becomes a text event, typeid 2 an image event, and any other
            // typeid is skipped.
            var root = JsonConvert.DeserializeObject<RootResponse>(json);
            if (root.error != 0)
            {
                return;
            }

            var list = JsonConvert.DeserializeObject<List<ChatDatum>>(root.data.ToString());
            for (int i = 0; i < list.Count; i++)
            {
                var temp = list[i];
                if (temp.typeid == 1)
                {
                    var textMsg = new TextMsgResponseData()
                    {
                        userinfo = temp.userinfo,
                        message = temp.message,
                        type = temp.typeid.ToString()
                    };
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CHAT_TEXT", textMsg);
                }
                else if (temp.typeid == 2)
                {
                   ImageMsgResponseData imageData = new ImageMsgResponseData()
                    {
                        userinfo = temp.userinfo,
                        type =  temp.typeid.ToString(),
                        thumb = temp.thumb,
                        image = temp.image,
                        ratio = temp.ratio.ToString()
                    };
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CHAT_IMAGE", imageData);
                }
            }
        });
    }

  

    /// <summary>
    /// 完成车队评分接口
    /// </summary>
    /// <param name="fid"></param>
    public void CheckScoreFleet(int fid, Action<NetResponse> callback)
    {
        string request = string.Format(LE_API_Hall.CheckScoreFleet, fid);
        Debugger.Log("[dev] CheckScoreFleet request:"+request);
        HttpRequestUtil.AsyncGet(request, string.Empty, (json) =>
        {
            Debugger.Log($"[dev] CheckScoreFleet fid={fid}：{json}");
            // The response goes to the callback unchecked; error handling is left to the caller.
            var responseData = JsonConvert.DeserializeObject<NetResponse>(json);
            callback?.Invoke(responseData);
        });
    }

    /// <summary>
    /// 获得所有歌队数据
    /// </summary>
    /// <param name="callback"></param>
    public void GetTeamDataByHttpRequesetAsync(Action callback)
    {
        // There are three early exits: Gameid 21, AppConst.IsArraign set, and WK rooms, which
        // fetch through GetWKTeamList instead. In the first two, the callback never runs.
        if (RoomInfo.Gameid == 21)
        {       
            return;
        }
        
        if (AppConst.IsArraign)
        {
            return;
        }
        if (isWKRoom())
        {
            GetWKTeamList(callback);
            return;
        }
        HttpRequestUtil.AsyncGet(string.Format(LE_API_Hall.GetTeamListData, Singleton<TW_RoomMod>.Inst.Cid), string.Empty, (json) =>
        {
            var responseData = JsonConvert.DeserializeObject<NetResponse>(json);
            if (responseData.error == 0)
            {
                try
                {
                    List<ChatRoomTeamData> teamDataList = JsonConvert.DeserializeObject<List<ChatRoomTeamData>>(responseData.data.ToString());

                    // When the KTV publish check is off, entries with area "KTV" or live 13 are
                    // removed. The loop runs backward so that RemoveAt does not shift entries not
                    // yet visited.
                    if (!VersionHelper.IsPublishKTV())
                    {
                        for (int index = teamDataList.Count - 1; index >= 0; index--)
                        {
                            if (teamDataList[index].area == "KTV" || (!string.IsNullOrEmpty(teamDataList[index].live) && Convert.ToInt32(teamDataList[index].live) == 13))
                            {
                                Debugger.Log("暂时屏蔽 KTV 歌房");
                                teamDataList.RemoveAt(index);
                            }
                        }
                    }
                    
                    // The whole list is replaced before the callback runs, so the callback sees
                    // the new m_TeamInfoList. A parse failure only logs, leaves m_TeamInfoList as
                    // it was and skips the callback; a non-zero error also skips it.
                    m_TeamInfoList = teamDataList;

                    // 招募歌队
                    callback?.Invoke();
                }
                catch (Exception e)
                {
                    Debugger.LogWarning(json);
                    Debugger.LogWarning(e);
                }
            }
        });
    }

    /// <summary>
    /// 获取万圣节的房间列表
    /// </summary>
    /// <param name="callback"></param>
    public void GetWKTeamList(Action callback)
    {
        // Unlike the general path, the existing m_TeamInfoList is cleared and refilled in place
        // with only the entries whose is_u3d_new is 1. Parsing here is not wrapped in try/catch.
        HttpRequestUtil.AsyncGet(string.Format(LE_API_Hall.GetWKRoomList, Cid), string.Empty, (json) =>
        {
            Debugger.Log("GetWKTeamList==="+json);
            var responseData = JsonConvert.DeserializeObject<NetResponse>(json);
            if (responseData.error == 0)
            {
                List<ChatRoomTeamData> teamDataList = JsonConvert.DeserializeObject<List<ChatRoomTeamData>>(responseData.data.ToString());
                m_TeamInfoList.Clear();
                for (int i = 0;i < teamDataList.Count;i++)
                {
                    if (teamDataList[i].is_u3d_new == 1)
                    {
                        m_TeamInfoList.Add(teamDataList[i]);
                    }
                }
                // 招募歌队
                callback?.Invoke();
            }
        });
    }

    /// <summary>
    /// 检测万圣节是否可以加入车队
    /// </summary>
    /// <param name="fid"></param>
    public void GetWKCanJoin(string fid)
    {
        // A loading indicator is shown before the request and hidden in the reply handler, so it
        // stays up until the server answers. cid is placed directly after the base URL with no
        // separator, so the base must end with its own. Only success dispatches OnWkTeamJoin with
        // the full response; a failure just hides the loading indicator.
        UIHallUtils.ShowLoading();
        HttpRequestUtil.AsyncGet(string.Format("{0}cid={1}&fid={2}",LE_API_Hall.GetWKCanJointData_New,Cid,fid), string.Empty, (json) =>
        {
            Debugger.LogError(json);
            UIHallUtils.HideLoading();
            var responseData = JsonConvert.DeserializeObject<NetResponse>(json);
            if (responseData.error == 0)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnWkTeamJoin", responseData);
            }
        });
    }
    
    public void GetWKCanJoinFromPrivateMsg(string fid,int cid)
    {
        // Works the same as GetWKCanJoin, except the room cid comes from the parameter instead of
        // Cid.
        UIHallUtils.ShowLoading();
        HttpRequestUtil.AsyncGet(string.Format("{0}cid={1}&fid={2}",LE_API_Hall.GetWKCanJointData_New,cid,fid), string.Empty, (json) =>
        {
            Debugger.LogError(json);
            UIHallUtils.HideLoading();
            var responseData = JsonConvert.DeserializeObject<NetResponse>(json);
            if (responseData.error == 0)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnWkTeamJoin", responseData);
            }
        });
    }
   
}
