/*
 * Keeps the local player's profile, money and home-page data, and wraps the hall's HTTP GET
 * endpoints for user info, user cards, invites, bans and kicks. Each endpoint method parses the
 * JSON reply with Newtonsoft and on failure either logs or shows the server's error message as a
 * toast. GetIndxInfo is the login-time path: on success it copies fields into Store.userData,
 * marks hall user info as loaded, logs into the Nim module and then chains GetUserInfo. Init and
 * Dispose add and remove five network message handlers that fill the shared volumeData and raise
 * UI events. Two caches live here: a static uid-to-profile map and a locked uid-to-singer-flag
 * map.
 */
using IxsaRa;
using System;
using System.Collections.Generic;
using UnityEngine;
using Selrevio.Proto;
using Selrevio;
using Selrevio.Const;
using Const = Selrevio.Const;

/// <summary>
/// 玩家数据
/// </summary>
public class TW_PlayerMod : ModuleBase<TW_PlayerMod>
{
    /// <summary>The order kind a diamond recharge is paid under (RALBETOR.Pay's typeId).</summary>
    public enum TwRechargeDiamondType
    {
        /// <summary>
        /// The member's integer value is taken straight from Pay_OrderType.recharge_diamond, so
        /// casting between the two enums keeps the same order type.
        /// </summary>
        canShow = Pay_OrderType.recharge_diamond,
    }

    /// <summary>
    /// Starts as an empty instance and is replaced by the first record GetUserInfo receives;
    /// GetSelfPosition treats a null value here as being off the mic.
    /// </summary>
    public Selrevio.Proto.UserInfoResponsedData m_SelfUserInfo = new Selrevio.Proto.UserInfoResponsedData();
    /// <summary>
    /// Replaced wholesale by each GetMoney reply, whose diamond fields are also copied into
    /// m_IndexInfo.
    /// </summary>
    public Selrevio.Proto.MoneyResponse m_MoneyInfo = new Selrevio.Proto.MoneyResponse();

    public int m_Fid = -1;
    public int m_TeamPos = -1;

    /// <summary>
    /// Static, so the cache is shared by every instance and outlives Init/Dispose; only
    /// GetUserInfoByUidByCatche fills it and only ClearUserInfoCatche empties it, so a cached
    /// profile is never refreshed in between.
    /// </summary>
    static Dictionary<int, Selrevio.Proto.UserInfoResponsedData> UserInfoMap = new Dictionary<int, Selrevio.Proto.UserInfoResponsedData>();
    /// <summary>
    /// One shared object filled piecemeal: OnVolumeRecv sets pitch, vad and vol, OnRecvBPM sets bpm
    /// and OnRecvWPM sets wpm, and the same instance is dispatched each time, so UI listeners see
    /// the latest value of every field together.
    /// </summary>
    public VolumeData volumeData = new VolumeData();

    /// <summary>
    /// Replaced by GetIndxInfo on success; GetMoney later patches only its diamond and diamond_str
    /// fields.
    /// </summary>
    public Selrevio.Proto.PlayerInfoResponse m_IndexInfo = new PlayerInfoResponse();

    /// <summary>
    /// 是否是新用户
    /// </summary>
    public bool isNewUser = false;
    /// <summary>
    /// The flag is the mere presence of a PlayerPrefs key, so it persists across app sessions; the
    /// stored 0 is never read. Setting true writes the key, setting false deletes it.
    /// </summary>
    public bool IsRequestedTargetPage
    {
        get
        {
            return PlayerPrefs.HasKey("IS_REQUESTED_TARGET_PAGE");
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("IS_REQUESTED_TARGET_PAGE", 0);
            }
            else
            {
                PlayerPrefs.DeleteKey("IS_REQUESTED_TARGET_PAGE");
            }
        }
    }

    /// <summary>
    /// Per-uid result of the singer check, read and written only inside singerLockObj; entries are
    /// added with TryAdd, so the first value stored for a uid is kept.
    /// </summary>
    Dictionary<int, bool> cachePlayerIsSinger = new Dictionary<int, bool>();
    object singerLockObj = new object();
    /// <summary>
    /// 获取玩家信息
    /// </summary>
    public void GetUserInfo()
    {
        string requestQuery = string.Format("&uids={0}&requestfrom=selflogin", Store.userData.uid); ;
        HttpRequestUtil.AsyncGet(Selrevio.Const.LE_API_Hall.GET_USER_INFO, requestQuery, delegate (string json)
        {
            UserInfoResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<UserInfoResponse>(json);
            // A non-zero error leaves m_SelfUserInfo untouched without logging; an empty data list
            // logs an error; otherwise only the first record is kept.
            if (response.error == 0)
            {
                List<UserInfoResponsedData> data = response.data;
                if (data.Count > 0)
                {
                    m_SelfUserInfo = data[0];
                }
                else
                {
                    Debugger.LogError("用户信息错误");
                }
            }
        }, null);
    }


    public override void Init()
    {
        base.Init();

        // Each network message id is bound to one handler; Dispose removes exactly the same
        // id/handler pairs, so any listener added here must also be removed there.
        AMessageProcess.AddMessageListenerNet(-1001, OnVolumeRecv);
        AMessageProcess.AddMessageListenerNet(-2000, OnRecvBPM);
        AMessageProcess.AddMessageListenerNet(-2001, OnRecvWPM);
        AMessageProcess.AddMessageListenerNet(-4001, OnReveiveLocalMuteState);
        AMessageProcess.AddMessageListenerNet(-4000, OnReveiveRemoteMuteState);
    }


    public override void Dispose()
    {
        base.Dispose();

        AMessageProcess.DelMessageListenerNet(-1001, OnVolumeRecv);
        AMessageProcess.DelMessageListenerNet(-2000, OnRecvBPM);
        AMessageProcess.DelMessageListenerNet(-2001, OnRecvWPM);
        AMessageProcess.DelMessageListenerNet(-4001, OnReveiveLocalMuteState);
        AMessageProcess.DelMessageListenerNet(-4000, OnReveiveRemoteMuteState);
    }

    public void ClearUserInfoCatche()
    {
        UserInfoMap.Clear();
    }

    public void GetUserInfoByUidByCatche(int uid, Action<UserInfoResponsedData> callback)
    {
        // A cache hit invokes the callback synchronously before this method returns, while a miss
        // answers later from the HTTP reply; on a non-zero error or an empty list the callback is
        // never invoked and nothing is cached.
        if (UserInfoMap.ContainsKey(uid))
        {
            callback(UserInfoMap[uid]);
        }
        else
        {
            string queryString = string.Format("&uids={0}&requestfrom=showUserFloatInfo", uid); ;
            HttpRequestUtil.AsyncGet(Selrevio.Const.LE_API_Hall.GET_USER_INFO, queryString, delegate (string json)
            {
                UserInfoResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<UserInfoResponse>(json);
                if (response.error == 0)
                {

                    List<UserInfoResponsedData> dataList = response.data;
                    if (dataList.Count > 0)
                    {
                        UserInfoMap[uid] = dataList[0];
                        callback(dataList[0]);
                    }
                    else
                    {
                        Debugger.LogError("用户信息错误");
                    }
                }

            }, null);
        }
    }
    /// <summary>
    /// Always goes to the network and never reads or writes UserInfoMap; as a side effect it
    /// records in cachePlayerIsSinger whether the first record's services list contains the fixed
    /// title compared below.
    /// </summary>
    public void GetUserInfoByUid(int uid, Action<UserInfoResponsedData> callback)
    {
        string queryString = string.Format("&uids={0}&requestfrom=showUserFloatInfo", uid); ;
        HttpRequestUtil.AsyncGet(Selrevio.Const.LE_API_Hall.GET_USER_INFO, queryString, (Action<string>)delegate (string json)
        {
            Debugger.Log(Selrevio.Const.LE_API_Hall.GET_USER_INFO + queryString + "------------------------------" + json);
            UserInfoResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<UserInfoResponse>(json);
            if (response.error == 0)
            {

                List<UserInfoResponsedData> dataList = response.data;
                if (dataList.Count > 0)
                {
                    // The caller's callback runs before the singer scan, so when
                    // CheckPlayerIsSinger is the caller its own TryAdd runs first and the one
                    // below finds the entry already present; both compute the flag from the same
                    // record.
                    callback(dataList[0]);
                    if (dataList[0] != null && dataList[0].services != null)
                    {
                        bool isSinger = false;
                        for (int i = 0; i < dataList[0].services.Count; i++)
                        {
                            if (dataList[0].services[i].title.Equals("线上歌手"))
                            {
                                isSinger = true;
                                break;
                            }
                        }
                        lock (singerLockObj)
                        {
                            // TryAdd leaves an existing entry alone, so a later change in a user's
                            // services is not reflected in the cached flag.
                            cachePlayerIsSinger.TryAdd(dataList[0].uid, isSinger);
                        }
                    }
                }
                else
                {
                    Debugger.LogError("用户信息错误");
                }
            }

        }, null);

    }
    public void CheckPlayerIsSinger(int uid, Action<bool> callback)
    {
        // On a hit the callback runs while the lock is still held; on a miss the lock is released
        // before the network request is made.
        lock (singerLockObj)
        {
            if (cachePlayerIsSinger.ContainsKey(uid))
            {
                callback?.Invoke(cachePlayerIsSinger[uid]);
                return;
            }
        }
        // If the record or its services list is null, the callback receives false and nothing is
        // cached; if the request fails, the callback is never invoked.
        GetUserInfoByUid(uid, (data) =>
        {
            bool isSinger = false;

            if (data != null && data.services != null)
            {
                for (int i = 0; i < data.services.Count; i++)
                {
                    if (data.services[i].title.Equals("线上歌手"))
                    {
                        isSinger = true;
                        break;
                    }
                }
                lock (singerLockObj)
                {
                    cachePlayerIsSinger.TryAdd(data.uid, isSinger);
                }
            }
            callback?.Invoke(isSinger);

        });

    }
    /// <summary>
    /// The whole response object is handed to the callback on success; errors are only logged.
    /// </summary>
    public void GetUserCard(int uid, int cid, Action<UserCardResponsedData> callback)
    {
        string queryString = string.Format("&uid={0}&cid={1}", uid, cid); ;
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GET_USER_CARD, queryString, delegate (string json)
        {
            UserCardResponsedData response = Newtonsoft.Json.JsonConvert.DeserializeObject<UserCardResponsedData>(json);
            if (response.error == 0)
            {
                callback(response);
            }
            else
            {
                Debugger.LogError("获取用户名片信息错误");
            }
        }, null);
    }


    /// <summary>
    /// 发送上麦邀请
    /// </summary>
    public void SendWheatInvite(int uid, int cid, Action<WheatInviteResponse> callback = null)
    {
        string queryString = string.Format("&uid={0}&cid={1}", uid, cid); ;
        // The callback fires only on success; any non-zero error shows the server's error_msg as a
        // toast instead.
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.SEND_WHEAT_INVITE, queryString, delegate (string json)
        {
            WheatInviteResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<WheatInviteResponse>(json);
            if (response.error == 0)
            {
                callback?.Invoke(response);
            }
            else
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
        }, null);
    }

    /// <summary>
    /// 禁言
    /// </summary>
    public void AgoraBan(int uid, int cid, int typeid, int time, Action<AgoraOperateResponse> callback = null)
    {
        // All four arguments go into the query unchanged; on success the callback runs first and
        // then a fixed success toast is shown.
        string queryString = string.Format("&uid={0}&cid={1}&typeid={2}&time={3}", uid, cid, typeid, time); ;
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.AGORA_BAN, queryString, delegate (string json)
        {
            AgoraOperateResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<AgoraOperateResponse>(json);
            if (response.error == 0)
            {
                callback?.Invoke(response);
                UIHallUtils.ShowToast("禁言成功");
            }
            else
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
        }, null);
    }

    /// <summary>
    /// 踢出频道
    /// </summary>
    public void AgoraKICKING(int uid, int cid, Action<AgoraOperateResponse> callback = null)
    {
        string queryString = string.Format("&uid={0}&cid={1}", uid, cid); ;
        // Same success/failure handling as the ban request: callback on error 0, server message
        // toast otherwise.
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.AGORA_KICKING, queryString, delegate (string json)
        {
            AgoraOperateResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<AgoraOperateResponse>(json);
            if (response.error == 0)
            {
                callback?.Invoke(response);
            }
            else
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
        }, null);
    }

    /// <summary>
    /// 获取个人财富
    /// </summary>
    public void GetMoney(Action callback = null)
    {
        // The reply replaces m_MoneyInfo and its diamond values are copied into m_IndexInfo so
        // both hold the same balance before UI_GETMONEY is dispatched.
        HttpRequestUtil.AsyncGet(Selrevio.Const.LE_API_Hall.GET_MONEY, "", delegate (string json)
        {
            Debugger.Log("刷新个人财富结果：" + json);
            MoneyResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<MoneyResponse>(json);
            m_MoneyInfo = response;
            m_IndexInfo.diamond = m_MoneyInfo.diamond;
            m_IndexInfo.diamond_str = m_MoneyInfo.diamond_str;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GETMONEY", null);
        }, null);
    }


    /// <summary>
    /// 判断自己是否在4人队伍上面
    /// </summary>
    /// <returns></returns>
    public bool JudgeSelfIsInTeam()
    {
        // Linear scan of the room module's team list, comparing each entry's uid with the
        // logged-in uid.
        for (int i = 0; i < Singleton<TW_RoomMod>.Inst.m_TeamUserList.Count; i++)
        {
            if (Singleton<TW_RoomMod>.Inst.m_TeamUserList[i].uid == Store.userData.uid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 判断自己是否在大麦上
    /// </summary>
    /// <returns></returns>
    public bool JudgeSelfOnWheat()
    {
        // All the position checks share GetSelfPosition: for position 2 this returns true,
        // JudgeSelfOnAucWheat returns true (0..3), JudgeSelfOnOtherWheat returns false (needs >2)
        // and JudgeSelfOnAucRankWheat returns false (needs >=3); for -1 every one of them returns
        // false.
        return GetSelfPosition() >= 2;
    }

    /// <summary>
    /// 判断自己是否在拍卖房大麦上
    /// </summary>
    /// <returns></returns>
    public bool JudgeSelfOnAucWheat()
    {
        return GetSelfPosition() >= 0 && GetSelfPosition() <= 3;
    }

    public bool JudgeAucSelfOnWheat()
    {
        return GetSelfPosition() >= 0;
    }

    /// <summary>
    /// 判断自己是否在拍卖房排位上麦
    /// </summary>
    public bool JudgeSelfOnAucRankWheat()
    {
        return GetSelfPosition() >= 3;
    }
    /// <summary>
    /// 判断自己是否主持
    /// </summary>
    /// <returns></returns>
    public bool JudgeSelfHoster()
    {
        return Singleton<TW_RoomMod>.Inst.IsHost();
    }
    /// <summary>
    /// 是否为小助手
    /// </summary>
    /// <returns></returns>
    public bool IsWaiter() {
        // WaiterIds holds uids as strings, so the numeric uid is converted with ToString before
        // the membership test.
        return Singleton<TW_RoomMod>.Inst.RoomInfo.WaiterIds.Contains(Store.userData.uid.ToString());
    }

    /// <summary>
    /// 判断自己是否在其他人的技能麦上
    /// </summary>
    public bool JudgeSelfOnOtherWheat() {
        return GetSelfPosition() > 2;
    }

    /// <summary>
    /// 获取自己的位置， 小于0 代表不在麦上
    /// </summary>
    /// <returns></returns>
    public int GetSelfPosition()
    {
        // Returns -1 only when m_SelfUserInfo is null; otherwise the seat comes from the room
        // module for the uid in Store.userData, not from the profile object.
        int pos = -1;
        if (m_SelfUserInfo == null)
        {
            return pos;
        }
        return Singleton<TW_RoomMod>.Inst.GetWheatPos(Store.userData.uid);
    }

    public bool JudgeHasHosterLimit()
    {

        // Like IsWaiter, this tests the string form of the uid, here against the room's AnchorIds
        // list.
        return Singleton<TW_RoomMod>.Inst.RoomInfo.AnchorIds.Contains(Store.userData.uid.ToString());
    }

    /// <summary>
    /// 获取主页信息
    /// </summary>
    public void GetIndxInfo(Action<bool> callcack = null)
    {
        // On success the order is: store the reply, copy fields into Store.userData, set the
        // crash-report user id, mark hall user info loaded, invoke the callback with true, log
        // into Nim, send any pending login-type event, fetch the full profile, then raise
        // UI_RefreshUserInfo. Error -1 shows a toast and invokes the callback with false; any
        // other error invokes nothing.
        HttpRequestUtil.AsyncGet(Selrevio.Const.LE_API_Hall.IndexInfo, "", delegate (string json)
        {
            Debugger.Log("GetIndxInfo json=" + json);
            PlayerInfoResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<PlayerInfoResponse>(json);
            if (response.error == 0)
            {
                m_IndexInfo = response;
                Store.userData.uid = m_IndexInfo.uid;
                Store.userData.nickName = m_IndexInfo.nickname;
                Store.userData.is_new_reg = m_IndexInfo.is_new_reg;
                Store.userData.is_captain = m_IndexInfo.is_captain;
                Store.userData.vipicon = m_IndexInfo.vipicon;
                Store.userData.coins_str = m_IndexInfo.coins_str;
                Store.userData.diamond_str = m_IndexInfo.diamond_str;
                BuglyBridge.SetUserID(Store.userData.uid);
                Singleton<TW_HallMod>.Inst.UserInfoLoaded = true;
                callcack?.Invoke(true);

                Singleton<TW_NimMod>.Inst.LoginNim();

                // LoginType_DaDian is cleared right after the event is sent, so each value that is
                // set produces exactly one event even if the home info is fetched again.
                if (!string.IsNullOrEmpty(Singleton<TW_HallMod>.Inst.LoginType_DaDian))
                {
                    DaDianMap.DaDian(new LoginTypeEvent<string>(Singleton<TW_HallMod>.Inst.LoginType_DaDian), "");
                    Singleton<TW_HallMod>.Inst.LoginType_DaDian = null;
                }
                GetUserInfo();
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshUserInfo", null);
            }
            else
            {
                if (-1 == response.error)
                {
                    UIHallUtils.ShowToast("登录过期，请重新登录！");
                    Debug.LogError("登录过期，请重新登录");
                    callcack?.Invoke(false);
                }
            }
        }, null);
    }

    private void OnVolumeRecv(NetResponse obj)
    {
        // A parse failure is logged as a warning and leaves volume null, which ends the handler
        // before any shared state changes; bpm and wpm in volumeData keep their earlier values.
        VolumeData volume = null;
        try
        {
            volume = Newtonsoft.Json.JsonConvert.DeserializeObject<VolumeData>(obj.data.ToString());
        }
        catch (System.Exception e)
        {
            Debugger.LogWarning(e);
        }
        if (volume == null)
        {
            return;
        }
        volumeData.pitch = volume.pitch;
        volumeData.vad = volume.vad;
        volumeData.vol = volume.vol;

        // In chorus rooms the volume is not broadcast to the room; it is still reported to the
        // chorus module further down, while KTV rooms report to the KTV module and other rooms
        // report to neither.
        Singleton<TW_RoomMod>.Inst.TryAddSingerVolumeRecord();

        // 如果不为合唱房就必须上传分贝到房间
        if (!Singleton<TW_RoomMod>.Inst.IsYSDChorusRoom())
        {
            Singleton<TW_RoomMod>.Inst.TryBroadcastSingerVolumeData();
        }

        // 如果是KTV房就发送点评用的分贝数据
        if (Singleton<TW_RoomMod>.Inst.IsKTVRoom())
        {
            Singleton<TW_KTVMod>.Inst.C2SReportVolume(volume.vol);
        }
        else if (Singleton<TW_RoomMod>.Inst.IsYSDChorusRoom())
        {
            Singleton<TW_ChorusMod>.Inst.C2SReportVolume(volume.vol);
        }
        //ui
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateSingerVolume", volumeData);
    }

    private void OnRecvBPM(NetResponse obj)
    {
        // Only bpm changes; the other fields of the shared volumeData keep their last values and
        // the same UI event as for volume is raised.
        int bpm = Convert.ToInt32(obj.data);
        volumeData.bpm = bpm;
        //ui
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateSingerVolume", volumeData);
    }

    private void OnRecvWPM(NetResponse obj)
    {
        int wpm = Convert.ToInt32(obj.data);
        // Readings are capped at 400, e.g. 512 is stored as 400; values at or below 400, including
        // negatives, are kept as they are.
        if (wpm > 400)
        {
            wpm = 400;
        }
        volumeData.wpm = wpm;
        //ui
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateSingerVolume", volumeData);
    }

    private void OnReveiveLocalMuteState(NetResponse obj)
    {
        // When parsing fails, null is still dispatched, so listeners of UI_LOCAL_MUTE_STATE must
        // handle a null payload.
        LocalMuteData data = null;
        try
        {
            data = Newtonsoft.Json.JsonConvert.DeserializeObject<LocalMuteData>(obj.data.ToString());
        }
        catch (System.Exception e)
        {
            Debugger.LogWarning(e);
        }
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_LOCAL_MUTE_STATE", data);
    }

    private void OnReveiveRemoteMuteState(NetResponse obj)
    {
        // Same pattern as the local mute handler: a parse failure is logged and a null payload is
        // dispatched for UI_REMOTE_MUTE_STATE.
        RemoteMuteData data = null;
        try
        {
            data = Newtonsoft.Json.JsonConvert.DeserializeObject<RemoteMuteData>(obj.data.ToString());
        }
        catch (System.Exception e)
        {
            Debugger.LogWarning(e);
        }
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_REMOTE_MUTE_STATE", data);
    }

    /// <summary>
    /// 邀请游戏
    /// </summary>
    public void SendGameInvite(int uid, int cid, Action<WheatInviteResponse> callback = null)
    {
        // Unlike the earlier requests, the parameters are formatted into the URL itself and the
        // query argument is empty; fleet_type is always sent as 2.
        string url = string.Format("{0}&uid={1}&cid={2}&fleet_type=2",
            Selrevio.Const.LE_API_Hall.SEND_GAME_INVITE, uid, cid);
        HttpRequestUtil.AsyncGet(url, "", delegate (string json)
        {
            WheatInviteResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<WheatInviteResponse>(json);
            if (response.error == 0)
            {
                callback?.Invoke(response);
            }
            else
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
        }, null);
    }

    /// <summary>
    /// 狼人杀游戏邀请
    /// </summary>
    public void SendWolfInvite(int uid, int cid, Action<SimpleResponse> callback = null)
    {
        // Builds the full URL the same way as the game invite but without a fleet_type parameter;
        // failures show the server's message.
        string url = string.Format("{0}&uid={1}&cid={2}", Selrevio.Const.LE_API_Hall.SEND_WOLF_INVITE, uid, cid);
        HttpRequestUtil.AsyncGet(url, "", delegate (string json)
        {
            SimpleResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<SimpleResponse>(json);
            if (response.error == 0)
            {
                callback?.Invoke(response);
            }
            else
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
        }, null);
    }

    /// <summary>
    /// 多人歌房邀请上下麦是的操作
    /// </summary>
    public void InviteGroupOperating(int uid, int cid, int operate, Action<SimpleResponse> callback = null)
    {
        // The operate argument is sent unchanged as invite_type, and the target user goes in
        // invite_uid rather than uid.
        var url = $"{Selrevio.Const.LE_API_Hall.INVITE_GROUP_OPERATE}&invite_uid={uid}&cid={cid}&invite_type={operate}";
        HttpRequestUtil.AsyncGet(url, "", delegate (string json)
        {
            SimpleResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<SimpleResponse>(json);
            if (response.error == 0)
            {
                callback?.Invoke(response);
            }
            else
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
        }, null);
    }
}
