/*
 * Runs the karaoke side of a song room. Enter subscribes to the room's song events, shows the
 * console, library and tips dialogs, loads the local volume settings and fetches the server
 * console settings, and Leave undoes all of that before Clear resets the state.
 * OnUpdatePlayerState works out the local user's role from the seat list and replaces a queue of
 * channel steps (_ListAction), which Update advances each frame. The HTTP wrappers send the room
 * cid to the hall API and report success through bool callbacks. The event handlers keep
 * _OrderSongInfos in the server's order and dispatch UI_UpdateMusicLibrary so the library dialog
 * refreshes.
 */
using Agora.Rtc;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Selrevio;
using Selrevio.Proto;
using UnityEngine;
using S.Utility;
using IxsaRa;
using Hall;
using Const = Selrevio.Const;

/// <summary>
/// A singleton module reached through Module&lt;TW_KTVMod&gt;.Inst; the IApplicationPause
/// registration in Enter routes OnApplicationPause here while the room is open.
/// </summary>
public class TW_KTVMod: IxsaRa.ModuleBase<TW_KTVMod>, IApplicationPause
{
    /// <summary>
    /// File name under Application.persistentDataPath holding the JSON form of
    /// _KTVConsoleLocalData, read by LoadKTVConsoleLocalData and written by
    /// SaveKTVConsoleLocalData.
    /// </summary>
    private const string KTV_CONSOLE_LOCAL_DATA_FILE = "KTVConsoleLocalData.txt";
    private KTVBaseData _BaseData;
    /// <summary>
    /// Role held since the last OnUpdatePlayerState; the role helpers compare it with the new role
    /// to choose between a full rebuild of the channel steps and a lighter refresh.
    /// </summary>
    private KTVRoleState _RoleState;
    /// <summary>
    /// Ordered song queue as last ordered by the server's id lists; GetNextSongInfo treats index 1
    /// as the next song and OnGetOrderSongsCallBack treats index 0 as the current one.
    /// </summary>
    private List<SongInfo> _OrderSongInfos = new List<SongInfo>();
    /// <summary>
    /// Songs the local user added through AddOrderYinsudaSongData; an entry is dropped when a
    /// delete event removes one of the user's own orders with the same song code.
    /// </summary>
    private List<YinsudaSongData> _SelfOrderYinsudaDatas = new List<YinsudaSongData>();
    private SongInfo _CurSongInfo;
    /// <summary>
    /// Order id of the song in progress, or -1 for none. Stage 2 sets it, stages 1 and 4 clear it,
    /// and C2SSongFinish clears it before sending, so at most one finish report goes out per
    /// started song.
    /// </summary>
    private int _OrerId = -1;
    private KTVSettingData _KTVSettingData;
    /// <summary>
    /// Pause flag from the previous OnApplicationPause call, used to spot a pause-to-resume
    /// transition.
    /// </summary>
    private bool _IsPauseStatus;
    /// <summary>
    /// Whether the local mic is published. The channel actions read it through _GetIsPublishMic,
    /// and the seat report callbacks set it after the server confirms.
    /// </summary>
    private bool _IsPublishMic;
    private RtcConnection _BGMConnection;
    /// <summary>
    /// Current queue of role-change steps; it is replaced on every OnUpdatePlayerState that reaches
    /// a role helper and is disposed by Clear.
    /// </summary>
    private ListAction _ListAction;
    /// <summary>
    /// Local console volumes; null until LoadKTVConsoleLocalData runs and null again after Clear.
    /// </summary>
    private KTVConsoleLocalData _KTVConsoleLocalData;

    public KTVBaseData BaseData => _BaseData;
    public List<SongInfo> OrderSongInfos => _OrderSongInfos;
    public SongInfo CurSongInfo => _CurSongInfo;
    public KTVSettingData KTVSettingData => _KTVSettingData;
    public KTVRoleState RoleState => _RoleState;
    public KTVConsoleLocalData KTVConsoleLocalData => _KTVConsoleLocalData;

    public bool IsPublishMic
    {
        get => _IsPublishMic;
        set => _IsPublishMic = value;
    }

    public override void Init()
    {
    }

    /// <summary>
    /// Dispose only delegates to Clear, so it also stops any unfinished step queue.
    /// </summary>
    public override void Dispose()
    {
        Clear();
    }

    /// <summary>
    /// Resets per-room state. _KTVSettingData and _IsPauseStatus are kept, and _ListAction is
    /// disposed but not set to null.
    /// </summary>
    public override void Clear()
    {
        _RoleState = KTVRoleState.None;
        _BaseData = null;
        _OrderSongInfos.Clear();
        _SelfOrderYinsudaDatas.Clear();
        _CurSongInfo = null;
        _OrerId = -1;
        _IsPublishMic = false;
        _KTVConsoleLocalData = null;
        _LasLeadPosition = 0;
        // Disposes the queue only if it is unfinished, so steps from the old room stop running.
        _DisposeActions();
    }

    /// <summary>
    /// Called every frame. It first keeps a backup singer's local playback aligned with the lead
    /// singer, then advances the step queue.
    /// </summary>
    public override void Update()
    {
        // Only backup singers play the song locally at the same time as the lead singer, so only
        // they need position correction.
        if (_RoleState == KTVRoleState.BackupSinger)
        {
            if (_CurSongInfo != null && Module<TW_MusicPlayerMod>.Inst.curYinsudaSongData != null && Module<TW_MusicPlayerMod>.Inst.curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING)
            {
                long postion1 = Module<TW_MusicPlayerMod>.Inst.curPlayPosition;
                long postion2 = Module<TW_MusicPlayerMod>.Inst.LeadSingerPosition;
                // Skips the check while the lead's reported position still equals the value last
                // sought to. For example, if the lead is at 6200 after a seek to 6200, no new seek
                // happens until the lead reports a new position.
                if (_LasLeadPosition != postion2)
                {
                    // Seeks only on drift greater than 1000 position units. Local 5000 against
                    // lead 6200 gives a drift of 1200, so it seeks to 6200. Local 6000 against
                    // lead 6500 gives 500, so nothing happens.
                    if (Mathf.Abs(postion2 - postion1) > 1000)
                    {
                        Debugger.Log($"纠正位置~~~ postion1={postion1}  postion2={postion2}");
                        Module<TW_MusicPlayerMod>.Inst.Seek(postion2);

                        // The value is recorded only after a seek, so a changed lead position that
                        // is within 1000 units does not update it.
                        _LasLeadPosition = postion2;
                    }
                }
            }
        }

        // ListAction runs its steps across frames; a finished queue is left in place and not
        // ticked again.
        if (_ListAction != null)
        {
            if (!_ListAction.IsFinish)
            {
                _ListAction.Update();
            }
        }
    }

    /// <summary>
    /// Must run before the role and event logic. Resetting the role to None makes the first
    /// OnUpdatePlayerState take the role-changed branch in every helper.
    /// </summary>
    public void Enter()
    {
        _IsPublishMic = false;
        _RoleState = KTVRoleState.None;
        // Each AddEvent here has a matching DelEvent in Leave; calling Enter twice without Leave
        // would register the handlers twice.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SONG_ROOM_MSG_117_STATE", _OnSongStatusEvt);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SONG_ROOM_MSG_117_ADD_SONG", _OnAddSongEvt);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SONG_ROOM_MSG_117_DELETE_SONG", _OnDeleteSongEvt);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SONG_ROOM_MSG_117_NEXT_SONG", _OnNextSongEvt);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SONG_ROOM_MSG_117_VOICE_PRITE", _OnVoicePrintSongEvt);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SONG_ROOM_MSG_117_DOWNLOAD", _OnDownLoadSongEvt);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SONG_ROOM_MSG_117_SWITCH", _OnScoreSwitchSongEvt);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SONG_ROOM_MSG_117_ORIGINAL_SWITCH", _OnOriginalSwitchSongEvt);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SONG_ROOM_MSG_117_SCORE", _OnScoreSongEvt);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SONG_PLAYER_STATE_CHANGE", _OnPlayerStateChanged);

        AgoraManager.inst.CreateDataSteamConfig();
        Module<TW_KTVStageMod>.Inst.EnterStage();
        DlgKTVConsole._ins.SetUIState(UIState.Visibility);
        DlgKTVMusicLibrary._ins.SetUIState(UIState.Visibility);
        DlgKTVTips._ins.Open();
        // Loaded before the settings request so the callback below can read _KTVConsoleLocalData
        // volumes.
        LoadKTVConsoleLocalData();
        // The callback runs only when the response is non-empty. On an empty response
        // _ShowNetError returns first and _KTVSettingData stays as it was. A server error passes
        // null, which is replaced with default settings.
        Module<TW_KTVMod>.Inst.GetConsoleData((KTVSettingData data) => {
            _KTVSettingData = data ?? new KTVSettingData();

            Module<TW_MusicPlayerMod>.Inst.AdjustVolume(_KTVConsoleLocalData.BGMVolume);
            // PersonVolume is stored as the mic value divided by 400 (see
            // LoadKTVConsoleLocalData). A stored 0.5 is applied as 200.
            AgoraManager.inst.OnMicValueChange(_KTVConsoleLocalData.PersonVolume*400f);

            DlgKTVRoom._ins.SetBGMState(_KTVSettingData.OriginalSwitch);
        });

        // Enables OnApplicationPause delivery for this module until Leave turns it off.
        MonoBehaviourExpand.SetApplicationPauseActive(this, true);
    }

    /// <summary>
    /// Unsubscribes, leaves channels and the stage, hides and closes the dialogs, stops playback,
    /// then clears state. Clear comes last because the channel call above reads _BaseData.
    /// </summary>
    public void Leave()
    {
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SONG_ROOM_MSG_117_STATE", _OnSongStatusEvt);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SONG_ROOM_MSG_117_ADD_SONG", _OnAddSongEvt);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SONG_ROOM_MSG_117_DELETE_SONG", _OnDeleteSongEvt);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SONG_ROOM_MSG_117_NEXT_SONG", _OnNextSongEvt);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SONG_ROOM_MSG_117_VOICE_PRITE", _OnVoicePrintSongEvt);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SONG_ROOM_MSG_117_DOWNLOAD", _OnDownLoadSongEvt);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SONG_ROOM_MSG_117_SWITCH", _OnScoreSwitchSongEvt);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SONG_ROOM_MSG_117_ORIGINAL_SWITCH", _OnOriginalSwitchSongEvt);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SONG_ROOM_MSG_117_SCORE", _OnScoreSongEvt);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SONG_PLAYER_STATE_CHANGE", _OnPlayerStateChanged);

        // Reads _BaseData.sub_channel, so GetBaseData must have succeeded earlier in this room.
        AgoraManager.inst.LeaveMultiChannel(_BaseData.sub_channel, (uint)Const.Store.userData.uid);
        Module<TW_KTVStageMod>.Inst.LeaveStage();
        AgoraManager.inst.StopScore();

        DlgKTVConsole._ins.SetUIState(UIState.Hide);
        DlgKTVMusicLibrary._ins.SetUIState(UIState.Hide);
        DlgKTVTips._ins.SetUIState(UIState.Hide);

        DlgKTVConsole._ins.Close();
        DlgKTVMusicLibrary._ins.Close();
        DlgKTVTips._ins.Close();

        MonoBehaviourExpand.SetApplicationPauseActive(this, false);

        Module<TW_MusicPlayerMod>.Inst.StopSong();
        Clear();
    }

    /// <summary>
    /// Works out the local role from the seats and starts the matching channel steps. Example: uid
    /// 100 with singerId 100 becomes LeadSinger; uid 200 on a seat becomes BackupSinger; uid 300
    /// not seated becomes Audience.
    /// </summary>
    public void OnUpdatePlayerState()
    {
        Debugger.Log($"OnUpdatePlayerState~~~");
        Module<TW_RoomMod>.Inst.DebugAllPlayerWheatInfo();
        KTVRoleState state = KTVRoleState.None;
        int uid = Const.Store.userData.uid;
        int singerId = Module<TW_KTVMod>.Inst.GetSingerUid();
        Debugger.Log($"OnUpdatePlayerState~~~ Store.userData.uid={uid}  singerId={singerId}");
        // GetSingerUid returns -1 when no seat has position 1, and then the role depends only on
        // whether the user is seated.
        if (singerId > 0)
        {
            if (uid == singerId)
            {
                state = KTVRoleState.LeadSinger;
            }
            else
            {
                state = Module<TW_PlayerMod>.Inst.JudgeSelfOnWheat() ? KTVRoleState.BackupSinger : KTVRoleState.Audience;
            }
        }
        else
        {
            state = Module<TW_PlayerMod>.Inst.JudgeSelfOnWheat() ? KTVRoleState.BackupSinger : KTVRoleState.Audience;
        }
        Debugger.Log($"{_Name()} OnUpdatePlayerState~~~ state={state}  _RoleState={_RoleState}");
        if (state == KTVRoleState.LeadSinger)
        {
            Debugger.Log($"{_Name()} OnUpdatePlayerState~~~ RoleState.LeadSinger");
            _SetSelfLeadSinger(_RoleState, state);
        }
        else if (state == KTVRoleState.BackupSinger)
        {
            Debugger.Log($"{_Name()} OnUpdatePlayerState~~~ RoleState.BackupSinger");
            _SetSelfBackupSinger(_RoleState, state);
        }
        else if (state == KTVRoleState.Audience)
        {
            Debugger.Log($"{_Name()} OnUpdatePlayerState~~~ RoleState.Audience");
            _SetSelfAudience(_RoleState, state);
        }

        // Stored after the helper call so that the helper receives both the old and the new role.
        _RoleState = state;
    }

    /// <summary>
    /// Leaves a finished queue alone and disposes only one that is still running.
    /// </summary>
    private void _DisposeActions()
    {
        if (_ListAction == null) return;
        if (_ListAction.IsFinish) return;
        _ListAction.Dispose();
    }

    /// <summary>
    /// On becoming lead singer, queues these steps in order: refresh the main channel (mic
    /// published), leave the sub channel, join the BGM channel with the host key and uid, restore
    /// the BGM state, and report the seat as open. If the role is already lead, only the main
    /// channel is refreshed using the current mic flag.
    /// </summary>
    private void _SetSelfLeadSinger(KTVRoleState oldState, KTVRoleState newState)
    {
        if (oldState != newState)
        {
            _DisposeActions();
            _ListAction = new ListAction();
            // This delegate always returns true, unlike the same-role branch, which passes
            // _GetIsPublishMic.
            _ListAction.AddAction(new LeadSingerUpdateMainChannelAction(() =>
            {
                return true;
            }));
            _ListAction.AddAction(new LeaveSubChannelAction(_BaseData.sub_channel, (uint)Const.Store.userData.uid, _ActionName()));
            // Joins the room's main channel id using the BGM host's key and uid from _BaseData, so
            // GetBaseData must have filled it.
            _ListAction.AddAction(new JoinBGMChannelAction(Module<TW_RoomMod>.Inst.RoomInfo.Channel, _BaseData.bgm_host_channel_key, (uint)_BaseData.bgm_host_uid, _ActionName()));
            _ListAction.AddAction(new ExecuteAction((IAction action) => {
                DlgKTVRoom._ins.SetBGMState(_KTVSettingData.OriginalSwitch);
            }));
            _ListAction.AddAction(new ExecuteAction((IAction action) => {
                // Sends 1 to open the seat mic. The flag and dialog update only on success, and
                // SetFinish runs on both success and failure so the queue moves past this step.
                Module<TW_KTVMod>.Inst.C2SReportWheat(1, (bool ret) => {
                    if (ret)
                    {
                        _IsPublishMic = true;
                        DlgKTVRoom._ins.OnReportWheatCallBack();
                    }
                    else
                    {
                        Debugger.LogError("开麦失败!");
                    }

                    action.SetFinish();
                });
            }));
        }
        else {
            _DisposeActions();
            _ListAction = new ListAction();
            _ListAction.AddAction(new LeadSingerUpdateMainChannelAction(_GetIsPublishMic));
        }
    }

    /// <summary>
    /// On becoming backup singer, queues these steps: refresh the main channel, leave the BGM
    /// connection (room channel with the BGM host uid), leave and rejoin the sub channel, switch
    /// role, restore the BGM state, and report the seat. If the role is already backup, the main
    /// and sub channels are only refreshed.
    /// </summary>
    private void _SetSelfBackupSinger(KTVRoleState oldState, KTVRoleState newState)
    {
        if (oldState != newState)
        {
            _DisposeActions();
            _ListAction = new ListAction();
            _ListAction.AddAction(new BackSingerUpdateMainChannelAction(_GetIsPublishMic));
            _ListAction.AddAction(new LeaveSubChannelAction(Module<TW_RoomMod>.Inst.RoomInfo.Channel, (uint)_BaseData.bgm_host_uid, _ActionName()));
            _ListAction.AddAction(new LeaveSubChannelAction(_BaseData.sub_channel, (uint)Const.Store.userData.uid, _ActionName()));
            _ListAction.AddAction(new BackSingerJoinSubChannelAction(_BaseData.sub_channel, _BaseData.sub_channel_key, (uint)Const.Store.userData.uid));
            _ListAction.AddAction(new Switch2BackSingerAction(oldState, newState));
            _ListAction.AddAction(new ExecuteAction((IAction action) => {
                DlgKTVRoom._ins.SetBGMState(_KTVSettingData.OriginalSwitch);
            }));
            _ListAction.AddAction(new ExecuteAction((IAction action) => {
                // Reports the existing mic state instead of changing it: 1 when published, 2
                // otherwise. This step does not alter _IsPublishMic.
                int open = _IsPublishMic ? 1 : 2;
                Module<TW_KTVMod>.Inst.C2SReportWheat(open, (bool ret) => {
                    if (ret)
                    {
                        DlgKTVRoom._ins.OnReportWheatCallBack();
                    }
                    else
                    {
                        Debugger.LogError("开麦失败!");
                    }

                    // Finishing in the server callback keeps the queue waiting for the reply
                    // whether or not the report succeeded.
                    action.SetFinish();
                });
            }));
        }
        else {
            _DisposeActions();
            _ListAction = new ListAction();
            _ListAction.AddAction(new BackSingerUpdateMainChannelAction(_GetIsPublishMic));
            _ListAction.AddAction(new BackSingerUpdateSubChannelAction(_BaseData.sub_channel, _BaseData.sub_channel_key, (uint)Const.Store.userData.uid));
        }
    }

    /// <summary>
    /// Passed as a delegate so each action reads the flag when it runs rather than when the queue
    /// is built.
    /// </summary>
    private bool _GetIsPublishMic()
    {
        return _IsPublishMic;
    }

    /// <summary>
    /// On becoming audience, queues these steps: refresh the main channel, leave the BGM and sub
    /// connections, rejoin the sub channel with the robot uid, switch role, and report the seat
    /// closed. There is no same-role branch, so a repeated Audience result leaves the current queue
    /// running.
    /// </summary>
    private void _SetSelfAudience(KTVRoleState oldState, KTVRoleState newState)
    {
        if (oldState != newState)
        {
            _DisposeActions();
            _ListAction = new ListAction();
            _ListAction.AddAction(new AudienceUpdateMainChannelAction());
            _ListAction.AddAction(new LeaveSubChannelAction(Module<TW_RoomMod>.Inst.RoomInfo.Channel, (uint)_BaseData.bgm_host_uid, _ActionName()));
            _ListAction.AddAction(new LeaveSubChannelAction(_BaseData.sub_channel, (uint)Const.Store.userData.uid, _ActionName()));
            _ListAction.AddAction(new AudienceJoinSubChannelAction(_BaseData.sub_channel, _BaseData.sub_channel_key, (uint)Const.Store.userData.uid,(uint)_BaseData.robot_uid));
            _ListAction.AddAction(new Switch2AudienceAction(oldState, newState));
            _ListAction.AddAction(new ExecuteAction((IAction action) => {
                // Sends 2 to close the seat mic and clears the published flag only on success.
                Module<TW_KTVMod>.Inst.C2SReportWheat(2, (bool ret) => {
                    if (ret)
                    {
                        _IsPublishMic = false;
                        DlgKTVRoom._ins.OnReportWheatCallBack();
                    }
                    else
                    {
                        Debugger.LogError("闭麦失败!");
                    }

                    action.SetFinish();
                });
            }));
        }
    }

    /// <summary>
    /// Fetches the room's base data for cid into _BaseData and runs callBack only when the error
    /// code is 0. A server error shows its message as a toast, and an empty response shows the
    /// network toast; neither runs callBack.
    /// </summary>
    public void GetBaseData(int cid,Action callBack)
    {
        string param = $"&cid={cid}";
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.KTV_BASET_DATA, param, (json) => {
            if (_ShowNetError(json))
            {
                return;
            }
            Debugger.Log($"{_Name()} GetKTVBaseData cid = {cid}  KTVBaseData = {json}");
            KTVBaseDataResponse res = JsonConvert.DeserializeObject<KTVBaseDataResponse>(json);
            if (res.error == 0)
            {
                _BaseData = res.data;
                callBack?.Invoke();
            }
            else {
                UIHallUtils.ShowToast(res.error_msg);
            }
        }, null, false, false);
    }

    /// <summary>
    /// Passes the server's console settings to callBack, or null when the error code is non-zero.
    /// An empty response never reaches callBack.
    /// </summary>
    public void GetConsoleData(Action<KTVSettingData> callBack)
    {
        string request = $"{Const.LE_API_Hall.KTV_SONG_SOUND_CONSOLE}&cid={Module<TW_RoomMod>.Inst.RoomInfo.Cid}";
        HttpRequestUtil.AsyncGet(request, "", (json) => {
            if (_ShowNetError(json))
            {
                return;
            }
            Debugger.Log($"{_Name()} GetConsoleData json = {json}");
            KTVSettingResponse res = JsonConvert.DeserializeObject<KTVSettingResponse>(json);
            if (res.Error == 0)
            {
                callBack?.Invoke(res.Data);
            }
            else {
                callBack?.Invoke(null);
            }
        }, null, false, false);
    }

    /// <summary>
    /// Maps open to the switch value 1 and closed to 2. Like the other wrappers below, it strips
    /// wrapping parentheses from the reply, so "({...})" parses as "{...}". It also passes false on
    /// any exception, including a null reply failing at TrimStart, before rethrowing.
    /// </summary>
    public void SetScoreSwitch(bool open,Action<bool> callBack=null)
    {
        int sw = open? 1: 2;
        string request = $"{Const.LE_API_Hall.KTV_SONG_SET_SCORE_SWITCH}&cid={Module<TW_RoomMod>.Inst.RoomInfo.Cid}&switch={sw}";
        HttpRequestUtil.AsyncGet(request, "", (json) => {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log($"{_Name()} SetScoreSwitch {request} = {json}");
                NetResponse res = JsonConvert.DeserializeObject<NetResponse>(json);
                if (res.error == 0)
                {
                    callBack?.Invoke(true);
                }
                else {
                    UIHallUtils.ShowToast(res.error_msg);
                    callBack?.Invoke(false);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callBack?.Invoke(false);
                // The exception is rethrown after the callback has already received false, so
                // callers see both the false result and the exception.
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// Sets the personal sound effect by id for this room. Unlike SetScoreSwitch, a server error
    /// shows no toast and only yields false.
    /// </summary>
    public void SetPersonSoundEffect(string soundId, Action<bool> callBack = null)
    {
        string request = $"{Const.LE_API_Hall.KTV_SONG_SET_PERSON_SOUND}&cid={Module<TW_RoomMod>.Inst.RoomInfo.Cid}&sound_id={soundId}";
        Debugger.Log($"{_Name()} SetPersonSoundEffect {request} = {request}");
        HttpRequestUtil.AsyncGet(request, "", (json) => {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log($"{_Name()} SetPersonSoundEffect {request} = {json}");
                NetResponse res = JsonConvert.DeserializeObject<NetResponse>(json);
                if (res.error == 0)
                {
                    callBack?.Invoke(true);
                }
                else {
                    callBack?.Invoke(false);
                }

            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callBack?.Invoke(false);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// Same request pattern as SetPersonSoundEffect, for the environment effect id.
    /// </summary>
    public void SetEvnEffect(string soundId, Action<bool> callBack = null)
    {
        string request = $"{Const.LE_API_Hall.KTV_SONG_SET_EVN_EFFECT}&cid={Module<TW_RoomMod>.Inst.RoomInfo.Cid}&sound_id={soundId}";
        Debugger.Log($"{_Name()} SetEvnEffect {request} = {request}");
        HttpRequestUtil.AsyncGet(request, "", (json) => {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log($"{_Name()} SetEvnEffect {request} = {json}");
                NetResponse res = JsonConvert.DeserializeObject<NetResponse>(json);
                if (res.error == 0)
                {
                    callBack?.Invoke(true);
                }
                else {
                    callBack?.Invoke(false);
                }

            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callBack?.Invoke(false);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// Sends flag unchanged as the switch value; SetOriginSwitch treats 1 as original vocals, and
    /// the stage events pass the server's value to the dialog.
    /// </summary>
    public void OriginSongSwitch(int flag, Action<bool> callBack = null)
    {
        string request = $"{Const.LE_API_Hall.KTV_SONG_SET_ORIGINAL_SWITCH}&cid={Module<TW_RoomMod>.Inst.RoomInfo.Cid}&switch={flag}";
        Debugger.Log($"{_Name()} OriginSwitch {request} = {request}");
        HttpRequestUtil.AsyncGet(request, "", (json) => {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log($"{_Name()} OriginSwitch {request} = {json}");
                NetResponse res = JsonConvert.DeserializeObject<NetResponse>(json);
                if (res.error == 0)
                {
                    callBack?.Invoke(true);
                }
                else {
                    callBack?.Invoke(false);
                }

            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callBack?.Invoke(false);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// Applies the original/accompaniment choice locally: 1 selects original, and any other value
    /// selects accompaniment. It needs _KTVSettingData, which is set only by the Enter callback.
    /// </summary>
    public void SetOriginSwitch(int val)
    {
        _KTVSettingData.OriginalSwitch = val;
        MusicPlayMode mode = _KTVSettingData.OriginalSwitch==1? MusicPlayMode.kMusicPlayModeOriginal: MusicPlayMode.kMusicPlayModeAccompany;
        AgoraManager.inst.SwitchMusicPlayMode(mode);
    }

    /// <summary>
    /// Only a null or empty reply counts as a network error; it shows a toast and returns true so
    /// the caller stops. Malformed JSON passes this check.
    /// </summary>
    private bool _ShowNetError(string json)
    {
        if (string.IsNullOrEmpty(json))
        {
            UIHallUtils.ShowToast("网络错误");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parses rsp.data again by converting it to its string form and deserializing it as
    /// SongTypeInfoData. callBack gets the type list on success and null otherwise.
    /// </summary>
    public void GetSongTypeList(int cid, Action<List<SongTypeInfo>> callBack)
    {
        string request = $"{Const.LE_API_Hall.KTV_SONG_TYPE_LSIT}&cid={cid}";
        HttpRequestUtil.AsyncGet(request, "", (json) => {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log($"{_Name()} GetSongTypeList {request} = {json}");
                NetResponse rsp = JsonConvert.DeserializeObject<NetResponse>(json);
                if (rsp.error == 0)
                {
                    SongTypeInfoData data = JsonConvert.DeserializeObject<SongTypeInfoData>(rsp.data.ToString());
                    callBack?.Invoke(data.SongTypes);
                }
                else {
                    UIHallUtils.ShowToast(rsp.error_msg);
                    callBack?.Invoke(null);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callBack?.Invoke(null);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// Replaces the whole local queue with the server's list. Because the list is cleared before
    /// parsing, an error or exception leaves it empty, and the UI event is still dispatched through
    /// _OrderSongsDataOrderSongInfos(null).
    /// </summary>
    public void GetOrderSongs(Action<bool> callBack=null)
    {
        string request = $"{Const.LE_API_Hall.KTV_GET_ORDER_LIST}&cid={Module<TW_RoomMod>.Inst.RoomInfo.Cid}";
        Debugger.Log($"{_Name()} GetOrderSongs request={request}");
        HttpRequestUtil.AsyncGet(request, "", (json) => {
            try
            {
                _OrderSongInfos.Clear();
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log($"{_Name()} GetOrderSongs {request} = {json}");
                NetResponse rsp = JsonConvert.DeserializeObject<NetResponse>(json);
                // rsp.data is converted before the error code is checked, so that conversion runs
                // for error replies too.
                KTVOrderSongsData data = JsonConvert.DeserializeObject<KTVOrderSongsData>(rsp.data.ToString());
                if (rsp.error == 0)
                {
                    _OrderSongsDataOrderSongInfos(data.OrderSongList);
                    callBack?.Invoke(true);
                }
                else {
                    UIHallUtils.ShowToast(rsp.error_msg);
                    _OrderSongsDataOrderSongInfos(null);
                    callBack?.Invoke(false);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                _OrderSongsDataOrderSongInfos(null);
                callBack?.Invoke(false);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// Converts each server record to a SongInfo and appends it in the server's order; null appends
    /// nothing. The library refresh event is dispatched in every case.
    /// </summary>
    private void _OrderSongsDataOrderSongInfos(List<KTVOrderSongData> infos)
    {
        if (infos != null)
        {
            for (int i = 0; i < infos.Count; i++)
            {
                KTVOrderSongData ktvOrderSongData = infos[i];
                SongInfo songInfo = new SongInfo()
                {
                    order_id = ktvOrderSongData.OrderID,
                    song_code = ktvOrderSongData.SongCode,
                    name = ktvOrderSongData.Name,
                    singer = ktvOrderSongData.Singer,
                    uid = ktvOrderSongData.Uid,
                    nickname = ktvOrderSongData.NickName,
                    avatar = ktvOrderSongData.Avatar,
                };
                _OrderSongInfos.Add(songInfo);
            }
        }
        Debugger.Log(_OrderSongInfos.Count);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicLibrary", null);
    }

    /// <summary>
    /// Only asks the server to queue the song. _OrderSongInfos is not touched here; _OnAddSongEvt
    /// changes it when the add event arrives.
    /// </summary>
    public void OrderSong(string songCode,Action<bool> callBack = null)
    {
        string request = $"{Const.LE_API_Hall.KTV_ORIDER_SONG}&cid={Module<TW_RoomMod>.Inst.RoomInfo.Cid}&song_code={songCode}";
        Debugger.Log($"{_Name()} OrderSong request={request}");
        HttpRequestUtil.AsyncGet(request, "", (json) => {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log($"{_Name()} OrderSong {request} = {json}");
                NetResponse rsp = JsonConvert.DeserializeObject<NetResponse>(json);
                if (rsp.error == 0)
                {
                    callBack?.Invoke(true);
                }
                else {
                    UIHallUtils.ShowToast(rsp.error_msg);
                    callBack?.Invoke(false);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callBack?.Invoke(false);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// Removes an order by id on the server. The local list changes when _OnDeleteSongEvt handles
    /// the matching event.
    /// </summary>
    public void DeleteSong(int orderId,Action<bool> callBack = null)
    {
        string request = $"{Const.LE_API_Hall.KTV_DELETE_SONG}&cid={Module<TW_RoomMod>.Inst.RoomInfo.Cid}&order_id={orderId}";
        Debugger.Log($"{_Name()} DeleteSong request={request}");
        HttpRequestUtil.AsyncGet(request, "", (json) => {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log($"{_Name()} DeleteSong {request} = {json}");
                NetResponse rsp = JsonConvert.DeserializeObject<NetResponse>(json);
                if (rsp.error == 0)
                {
                    callBack?.Invoke(true);
                }
                else {
                    UIHallUtils.ShowToast(rsp.error_msg);
                    callBack?.Invoke(false);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callBack?.Invoke(false);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// Requests a change of song for the given order id; on a server error it shows a toast and
    /// passes false.
    /// </summary>
    public void SwitchSong(int orderId, Action<bool> callBack = null)
    {
        string request = $"{Const.LE_API_Hall.KTV_CHANGE_SONG}&cid={Module<TW_RoomMod>.Inst.RoomInfo.Cid}&order_id={orderId}";
        Debugger.Log($"{_Name()} SwitchSong request={request}");
        HttpRequestUtil.AsyncGet(request, "", (json) => {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log($"{_Name()} SwitchSong {request} = {json}");
                NetResponse rsp = JsonConvert.DeserializeObject<NetResponse>(json);
                if (rsp.error == 0)
                {
                    callBack?.Invoke(true);
                }
                else {
                    UIHallUtils.ShowToast(rsp.error_msg);
                    callBack?.Invoke(false);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callBack?.Invoke(false);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// Tells the server this client has finished downloading the song with the given code.
    /// </summary>
    public void C2SSongDownloadComplete(string songCode,Action<bool> callBack = null)
    {
        string request = $"{Const.LE_API_Hall.KTV_SONG_DOWNLOAD_COMPLETE}&cid={Module<TW_RoomMod>.Inst.RoomInfo.Cid}&song_code={songCode}";
        Debugger.Log($"{_Name()} C2SSongDownloadComplete request={request}");
        HttpRequestUtil.AsyncGet(request, "", (json) => {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log($"{_Name()} C2SSongDownloadComplete {request} = {json}");
                NetResponse rsp = JsonConvert.DeserializeObject<NetResponse>(json);
                if (rsp.error == 0)
                {
                    callBack?.Invoke(true);
                }
                else {
                    UIHallUtils.ShowToast(rsp.error_msg);
                    callBack?.Invoke(false);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callBack?.Invoke(false);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// Reports the end of the current song once. If stage 2 set order 42, the first call sends 42
    /// and resets the id to -1, and any later call returns at the guard. Both the completed and
    /// stopped player states call this.
    /// </summary>
    public void C2SSongFinish(Action<bool> callBack = null)
    {
        if (_OrerId == -1) return;
        int orderId = _OrerId;
        _OrerId = -1;
        string request = $"{Const.LE_API_Hall.KTV_SONG_SING_FINISH}&cid={Module<TW_RoomMod>.Inst.RoomInfo.Cid}&order_id={orderId}";
        Debugger.Log($"{_Name()} C2SSongFinish request={request}");
        HttpRequestUtil.AsyncGet(request, "", (json) => {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log($"{_Name()} C2SSongFinish {request} = {json}");
                NetResponse rsp = JsonConvert.DeserializeObject<NetResponse>(json);
                if (rsp.error == 0)
                {
                    callBack?.Invoke(true);
                }
                else {
                    UIHallUtils.ShowToast(rsp.error_msg);
                    callBack?.Invoke(false);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callBack?.Invoke(false);
                throw;
            }
        }, null, false, true);
    }


    /// <summary>
    /// Does nothing without a current song, and the callback is not invoked in that case. Otherwise
    /// it reports the volume against the current order id.
    /// </summary>
    public void C2SReportVolume(int volume, Action<bool> callBack = null)
    {
        if (_CurSongInfo == null) return;
        int orderId = _CurSongInfo.order_id;
        string request = $"{Const.LE_API_Hall.KTV_SONG_REPORT_VOLUME}&cid={Module<TW_RoomMod>.Inst.RoomInfo.Cid}&volume={volume}&order_id={orderId}";
        HttpRequestUtil.AsyncGet(request, "", (json) => {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                NetResponse rsp = JsonConvert.DeserializeObject<NetResponse>(json);
                if (rsp.error == 0)
                {
                    callBack?.Invoke(true);
                }
                else {
                    UIHallUtils.ShowToast(rsp.error_msg);
                    callBack?.Invoke(false);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callBack?.Invoke(false);
                throw;
            }
        }, null, false, true);
    }


    /// <summary>
    /// Reports the playback progress for the current order; errors give false with no toast, and
    /// with no current song nothing is sent.
    /// </summary>
    public void C2SReportProgress(long progress, Action<bool> callBack = null)
    {
        if (_CurSongInfo == null) return;
        int orderId = _CurSongInfo.order_id;
        string request = $"{Const.LE_API_Hall.KTV_SONG_REPORT_PROGRESS}&cid={Module<TW_RoomMod>.Inst.RoomInfo.Cid}&order_id={orderId}&progress={progress}";
        HttpRequestUtil.AsyncGet(request, "", (json) => {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                NetResponse rsp = JsonConvert.DeserializeObject<NetResponse>(json);
                if (rsp.error == 0)
                {
                    callBack?.Invoke(true);
                }
                else {
                    callBack?.Invoke(false);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callBack?.Invoke(false);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// Reports one sentence's score for the current order; it is silent on server errors, like
    /// C2SReportProgress.
    /// </summary>
    public void C2SReportScore(int sentence_id,int score, Action<bool> callBack = null)
    {
        if (_CurSongInfo == null) return;
        int orderId = _CurSongInfo.order_id;
        string request = $"{Const.LE_API_Hall.KTV_SONG_REPORT_SCORE}&cid={Module<TW_RoomMod>.Inst.RoomInfo.Cid}&order_id={orderId}&sentence_id={sentence_id}&score={score}";
        HttpRequestUtil.AsyncGet(request, "", (json) => {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                NetResponse rsp = JsonConvert.DeserializeObject<NetResponse>(json);
                if (rsp.error == 0)
                {
                    callBack?.Invoke(true);
                }
                else {
                    callBack?.Invoke(false);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callBack?.Invoke(false);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// Reports the seat mic switch: the role helpers send 1 to open it and 2 to close it.
    /// </summary>
    public void C2SReportWheat(int open, Action<bool> callBack = null)
    {
        string request = $"{Const.LE_API_Hall.KTV_SONG_REPROT_WHEAT}&cid={Module<TW_RoomMod>.Inst.RoomInfo.Cid}&switch={open}";
        Debugger.Log($"{_Name()} C2SReportWheat request={request}");
        HttpRequestUtil.AsyncGet(request, "", (json) => {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log($"{_Name()} C2SReportWheat {request} = {json}");
                NetResponse rsp = JsonConvert.DeserializeObject<NetResponse>(json);
                if (rsp.error == 0)
                {
                    callBack?.Invoke(true);
                }
                else {
                    UIHallUtils.ShowToast(rsp.error_msg);
                    callBack?.Invoke(false);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callBack?.Invoke(false);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// Records a song the local user ordered and refreshes the library UI; duplicates are not
    /// checked.
    /// </summary>
    public void AddOrderYinsudaSongData(YinsudaSongData data)
    {
        Debugger.Log(_Name() + "_SelfOrderYinsudaDatas AddOrderYinsudaSongData " + data.song_code);
        _SelfOrderYinsudaDatas.Add(data);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicLibrary", null);
    }

    /// <summary>
    /// Removes only the first entry with the given code; other entries with the same code stay.
    /// </summary>
    private void TryRemoveOrderYinsudaSongData(string songCode)
    {
        for (int i = 0; i < _SelfOrderYinsudaDatas.Count; i++)
        {
            YinsudaSongData data = _SelfOrderYinsudaDatas[i];
            if (data.song_code.Equals(songCode))
            {
                Debugger.Log(_Name() + "_SelfOrderYinsudaDatas RemoveOrderYinsudaSongData " + data.song_code);
                _SelfOrderYinsudaDatas.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Returns the first locally ordered entry with the code, or null.
    /// </summary>
    public YinsudaSongData FindOrderYinsudaSongData(string songCode)
    {
        for (int i = 0; i < _SelfOrderYinsudaDatas.Count; i++)
        {
            YinsudaSongData data = _SelfOrderYinsudaDatas[i];
            if (data.song_code.Equals(songCode))
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Matches the song code and the local uid, compared as a string because SongInfo.uid is a
    /// string; it returns the first such order in queue order.
    /// </summary>
    public SongInfo FindSelfOrderSongInfo(string songCode)
    {
        for (int i = 0; i < _OrderSongInfos.Count; i++)
        {
            SongInfo info = _OrderSongInfos[i];
            if (info.song_code.Equals(songCode) && info.uid.Equals(Const.Store.userData.uid.ToString()))
            {
                return info;
            }
        }

        return null;
    }

    private void _OnScoreSongEvt(object data)
    {
    }

    /// <summary>
    /// Only audience members apply the server's original switch to the dialog.
    /// </summary>
    private void _OnOriginalSwitchSongEvt(object data)
    {
        Debugger.Log("{_Name()} _OnOriginalSwitchSongEvt~~");
        Msg117OriginalSwitch msg = data as Msg117OriginalSwitch;
        if (_RoleState == KTVRoleState.Audience)
        {
            DlgKTVRoom._ins.SetBGMState(msg.original_switch);
        }
    }

    private void _OnScoreSwitchSongEvt(object data)
    {
        Debugger.Log("{_Name()} _OnScoreSwitchSongEvt~~");
    }

    /// <summary>
    /// Starts preloading the announced song so it is ready before playback.
    /// </summary>
    private void _OnDownLoadSongEvt(object data)
    {
        Debugger.Log("{_Name()} _OnDownLoadSongEvt~~");
        Msg117Download msg = data as Msg117Download;
        PreLoadSong(msg.song_info.song_code);
    }

    private void _OnVoicePrintSongEvt(object data)
    {

    }

    /// <summary>
    /// Sets the current song and, for audience members, preloads it. The dialog is told even when
    /// song_info is null, and in that case _CurSongInfo keeps its earlier value.
    /// </summary>
    private void _OnNextSongEvt(object data)
    {
        Msg117NextSong msg = data as Msg117NextSong;
        Debugger.Log($"{_Name()} _OnNextSongEvt~~ msg.song_info={msg.song_info}");
        if (msg.song_info != null)
        {
            _CurSongInfo = msg.song_info;
            if (Module<TW_KTVMod>.Inst.RoleState == KTVRoleState.Audience)
            {
                PreLoadSong(msg.song_info.song_code);
            }
        }
        DlgKTVRoom._ins.OnNextSong(msg.song_info);
    }

    /// <summary>
    /// Removes the deleted order locally, drops the matching own-order record when the order
    /// belongs to the local user, reorders by the server's id list, and stops playback if the local
    /// user's deleted song is the one loaded in the player.
    /// </summary>
    private void _OnDeleteSongEvt(object data)
    {
        Debugger.Log("{_Name()} _OnDeleteSongEvt~~");
        Msg117DelSong msg = data as Msg117DelSong;
        SongInfo songInfo = null;
        foreach (SongInfo songObj in _OrderSongInfos)
        {
            if (songObj.order_id == msg.order_id)
            {
                songInfo = songObj;
                _OrderSongInfos.Remove(songObj);
                if (songObj.uid.Equals(Const.Store.userData.uid.ToString()))
                {
                    TryRemoveOrderYinsudaSongData(songObj.song_code);
                }

                break;
            }
        }
        // Runs even when no local entry matched, so the server's id list still sets the final
        // order and membership.
        _ResetOrderList(msg.id_list);
        if (songInfo != null && songInfo.uid == Const.Store.userData.uid.ToString() && Module<TW_MusicPlayerMod>.Inst.curYinsudaSongData != null && Module<TW_MusicPlayerMod>.Inst.curYinsudaSongData.song_code==songInfo.song_code)
        {
            Module<TW_MusicPlayerMod>.Inst.StopSong();
        }
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicLibrary", null);
    }

    /// <summary>
    /// Appends the new song and then reorders by the server's id list, so its final place is
    /// whatever the server lists.
    /// </summary>
    private void _OnAddSongEvt(object data)
    {
        Debugger.Log("{_Name()} _OnAddSongEvt~~");
        Msg117AddSong msg = data as Msg117AddSong;
        _OrderSongInfos.Add(msg.song_info);
        _ResetOrderList(msg.id_list);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicLibrary", null);
    }

    /// <summary>
    /// Handles the stages of a song. 1 resets to idle, 2 starts a song and autoplays it for
    /// singers, 3 stops local playback of that song, and 4 clears the song and shows the finish UI.
    /// Other stage values only refresh the library.
    /// </summary>
    private void _OnSongStatusEvt(object data)
    {
        Msg117Stage msg = data as Msg117Stage;
        Debugger.Log($"{_Name()} _OnSongStateEvt~~ stage={msg.stage} song_info={msg.song_info}");
        switch (msg.stage)
        {
            case 1:
                _CurSongInfo = null;
                _OrerId = -1;
                DlgKTVTips._ins.SetBeginSingTipsActive(false);
                DlgKTVTips._ins.SetFinishSingUIActive(false);
                DlgKTVRoom._ins.SetSingAreaInfo(msg);
                DlgKTVRoom._ins.SetTipsActive();
                DlgKTVRoom._ins.SetSingerInfo(false);
                break;

            case 2:
                _CurSongInfo = msg.song_info;
                // Recording the order id here is what lets C2SSongFinish report this song later.
                _OrerId = msg.song_info.order_id;

                if (_RoleState == KTVRoleState.LeadSinger || _RoleState == KTVRoleState.BackupSinger)
                {
                    DlgKTVTips._ins.SetBeginSingAutoPlay();
                }
                else
                {
                    DlgKTVTips._ins.SetBeginSingLoad2Close();
                }
                DlgKTVRoom._ins.SetSingAreaInfo(msg);
                DlgKTVRoom._ins.SetSingerInfo(true);
                break;

            case 3:
                // Stops the player only when it holds the same song code; stage 3 leaves
                // _CurSongInfo and _OrerId as they are.
                if (Module<TW_MusicPlayerMod>.Inst.curYinsudaSongData != null && Module<TW_MusicPlayerMod>.Inst.curYinsudaSongData.song_code==msg.song_info.song_code)
                {
                    Module<TW_MusicPlayerMod>.Inst.StopSong();
                }
                DlgKTVTips._ins.SetBeginSingTipsActive(false);
                DlgKTVRoom._ins.SetSingerInfo(false);
                break;

            case 4:
                _CurSongInfo = null;
                _OrerId = -1;
                DlgKTVTips._ins.SetBeginSingTipsActive(false);
                DlgKTVTips._ins.SetFinishSingUIActive(true);
                DlgKTVTips._ins.SetMsg117Stage(msg);
                DlgKTVRoom._ins.SetSingerInfo(false);
                break;
        }

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicLibrary", null);
    }

    /// <summary>
    /// Rebuilds the queue in the order of the given ids. For example, local [A(5), B(7), C(9)] with
    /// list [9, 5] becomes [C, A], and B is dropped. Ids with no local entry are skipped, and a
    /// repeated id matches nothing the second time because the entry was already removed.
    /// </summary>
    private void _ResetOrderList(List<int> list)
    {
        List<SongInfo> cache = new List<SongInfo>(list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            int orderId = list[i];
            //查找
            foreach (SongInfo info in _OrderSongInfos)
            {
                if (info.order_id == orderId)
                {
                    cache.Add(info);
                    // Removing the match and then breaking right away ends the foreach before its
                    // enumerator moves on.
                    _OrderSongInfos.Remove(info);
                    break;
                }
            }
        }
        _OrderSongInfos.Clear();
        _OrderSongInfos.AddRange(cache);
    }

    /// <summary>
    /// Lead position last sought to by the backup singer correction in Update; Clear resets it to
    /// 0.
    /// </summary>
    private long _LasLeadPosition;
    /// <summary>
    /// When playback starts, it applies settings after a short delay. On completion, or on a stop
    /// that did not follow completion, it stops scoring, and the lead singer also reports the
    /// finish.
    /// </summary>
    private void _OnPlayerStateChanged(object data)
    {
        var sta = (MEDIA_PLAYER_STATE)data;
        switch (sta)
        {
            case MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING:
                TimerManager.Instance.StartCoroutine(_Wait2SetSongStatus());
                break;

            case MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYBACK_ALL_LOOPS_COMPLETED:
                AgoraManager.inst.StopScore();
                if (Module<TW_KTVMod>.Inst.RoleState == KTVRoleState.LeadSinger)
                {
                    Module<TW_KTVMod>.Inst.C2SSongFinish();
                }
                break;

            case MEDIA_PLAYER_STATE.PLAYER_STATE_STOPPED:
                // If the player module still reports ALL_LOOPS_COMPLETED, the completion case
                // above has already handled the end.
                if (Module<TW_MusicPlayerMod>.Inst.curMediaPlayerState != MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYBACK_ALL_LOOPS_COMPLETED)
                {
                    AgoraManager.inst.StopScore();
                    if (Module<TW_KTVMod>.Inst.RoleState == KTVRoleState.LeadSinger)
                    {
                        Module<TW_KTVMod>.Inst.C2SSongFinish();
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// After 0.5 seconds it applies the saved original/accompaniment choice and starts scoring with
    /// argument 1; it reads _KTVSettingData, so Enter's settings callback must have run.
    /// </summary>
    private IEnumerator _Wait2SetSongStatus()
    {
        yield return new WaitForSeconds(0.5f);

        Debugger.Log($"[TW_KTVMode] 设置原唱={_KTVSettingData.OriginalSwitch} 评分={1}");

        Module<TW_KTVMod>.Inst.SetOriginSwitch(_KTVSettingData.OriginalSwitch);
        AgoraManager.inst.StartScore(1);
    }

    /// <summary>
    /// Returns the entry after the head of the queue, or null when fewer than two songs are queued.
    /// </summary>
    public SongInfo GetNextSongInfo()
    {
        if (_OrderSongInfos.Count < 2) return null;
        return _OrderSongInfos[1];
    }
    /// <summary>
    /// Returns the current song's orderer uid parsed with int.Parse, which throws on a non-numeric
    /// string. With no current song it returns the room owner, and falls back to the local uid when
    /// the owner lookup gives -1.
    /// </summary>
    public int GetAvatarUid()
    {
        SongInfo info = Module<TW_KTVMod>.Inst.CurSongInfo;
        if (info != null)
        {
            return int.Parse(info.uid);
        }
        int owner_uid;
        int owner_position;
        Module<TW_RoomMod>.Inst.GetSongRoomOwnerUidAndPos(out owner_uid, out owner_position);
        if (owner_uid == -1)
        {
            owner_uid = Const.Store.userData.uid;
        }

        return owner_uid;
    }
    /// <summary>
    /// Returns the uid of the first seat entry with position 1, or -1 when there is none.
    /// </summary>
    public int GetSingerUid()
    {
        foreach (var pair in Module<TW_RoomMod>.Inst.m_WheatList)
        {
            if (pair.Value.position == 1)
            {
                return pair.Value.uid;
            }
        }
        return -1;
    }
    /// <summary>
    /// Compares the uid found at position pos (the last match if several) with the entry stored
    /// under key 1 in the seat dictionary. If pos is empty, singuid stays -1, so the result is true
    /// only if that entry's uid is also -1.
    /// </summary>
    public bool IsSinger(int pos)
    {
        int singuid = -1;
        Dictionary<int, WheatResponse> wheatList = Module<TW_RoomMod>.Inst.m_WheatList;
        foreach (var pair in wheatList)
        {
            if (pair.Value.position == pos)
            {
                singuid = pair.Value.uid;
            }
        }
        if (wheatList.TryGetValue(1, out var singerWheat))
        {
            return singerWheat.uid == singuid;
        }
        return false;
    }
    /// <summary>
    /// Compares against the current song by code; false when no song is current.
    /// </summary>
    public bool IsPlaying(string songCode)
    {
        if (_CurSongInfo == null) return false;
        return _CurSongInfo.song_code.Equals(songCode);
    }

    /// <summary>
    /// Compares against the current song by order id, so two orders of the same song are told
    /// apart.
    /// </summary>
    public bool IsPlaying(int orderId)
    {
        if (_CurSongInfo == null) return false;
        return _CurSongInfo.order_id == orderId;
    }

    /// <summary>
    /// Checks the token without forcing a refresh, converts the room song code to the player's
    /// numeric code, and preloads it.
    /// </summary>
    public void PreLoadSong(string song_code)
    {
        Debugger.Log($"{_Name()} PreLoadSong~~");
        Module<TW_MusicPlayerMod>.Inst.CheckYsdToken(false);
        long ysdsongCode = AgoraManager.inst.GetSongCode(song_code,true);
        AgoraManager.inst.PreLoadSong(ysdsongCode);
    }

    /// <summary>
    /// Deletes the current order on the server without a callback; the local list changes through
    /// the delete event.
    /// </summary>
    public void TrySwitchSong()
    {
        if (_CurSongInfo == null) return;
        DeleteSong(_CurSongInfo.order_id);
    }

    public void SetCurSongInfo(SongInfo songInfo)
    {
        _CurSongInfo = songInfo;
    }

    /// <summary>
    /// Returns every queued order of the song by any user, in queue order; the list is empty when
    /// there are no matches.
    /// </summary>
    public List<SongInfo> GetOrderSongInfosBySongCode(string song_code)
    {
        List<SongInfo> orderSongInfos = new List<SongInfo>();
        for (int i = 0; i < _OrderSongInfos.Count; i++)
        {
            SongInfo info = _OrderSongInfos[i];
            if (info.song_code.Equals(song_code))
            {
                orderSongInfos.Add(info);
            }
        }

        return orderSongInfos;
    }

    /// <summary>
    /// Copies only the code, name and singer; other YinsudaSongData fields keep their defaults.
    /// </summary>
    public YinsudaSongData SongInfo2YinsudaSongData(SongInfo songInfo)
    {
        return new YinsudaSongData()
        {
            song_code = songInfo.song_code,
            name = songInfo.name,
            singer = songInfo.singer,
        };
    }

    /// <summary>
    /// After the order list is refreshed, a backup singer sets the head song as current and plays
    /// it locally, and an audience member starts only its lyrics. A lead singer does nothing here.
    /// </summary>
    public void OnGetOrderSongsCallBack(bool ret)
    {
        if (ret)
        {
            var infos = Module<TW_KTVMod>.Inst.OrderSongInfos;
            if (infos == null) return;
            if (infos.Count == 0) return;
            var info = infos[0];
            if (Module<TW_KTVMod>.Inst.RoleState == KTVRoleState.BackupSinger)
            {
                Module<TW_KTVMod>.Inst.SetCurSongInfo(info);
                YinsudaSongData data = Module<TW_KTVMod>.Inst.SongInfo2YinsudaSongData(info);
                Module<TW_MusicPlayerMod>.Inst.ClickPlay(data);
            }
            else if (Module<TW_KTVMod>.Inst.RoleState == KTVRoleState.Audience)
            {
                Module<TW_MusicPlayerMod>.Inst.StartPlaySongLyric(info.song_code);
            }
        }
        else
        {
            Debugger.Log("OnGetOrderSongs Infos fail!");
        }
    }

    /// <summary>
    /// Reads the saved file if it exists and rethrows after logging if it cannot be read or parsed.
    /// Otherwise it builds defaults from the current mic value divided by 400 and the player
    /// volume; nothing is written until SaveKTVConsoleLocalData.
    /// </summary>
    public void LoadKTVConsoleLocalData()
    {
        string path = Path.Combine(Application.persistentDataPath, KTV_CONSOLE_LOCAL_DATA_FILE);
        if (File.Exists(path))
        {
            try
            {
                string dataAsJson = File.ReadAllText(path);
                _KTVConsoleLocalData = JsonConvert.DeserializeObject<KTVConsoleLocalData>(dataAsJson);
            }
            catch (System.Exception e)
            {
                Debugger.Log(e.ToString());
                throw;
            }
        }
        else
        {
            _KTVConsoleLocalData = new KTVConsoleLocalData();
            _KTVConsoleLocalData.PersonVolume = AgoraManager.inst.CurMicValue/400f;
            _KTVConsoleLocalData.BGMVolume = Module<TW_MusicPlayerMod>.Inst.GetVolume();
            _KTVConsoleLocalData.EarInIsOpen = false;
            _KTVConsoleLocalData.EarInVolume = 0f;
        }
    }

    /// <summary>
    /// Writes the current local settings as JSON, overwriting the file. Nothing happens while the
    /// settings are null, and write errors are logged and rethrown.
    /// </summary>
    public void SaveKTVConsoleLocalData()
    {
        if (_KTVConsoleLocalData != null)
        {
            string dataAsJson = JsonConvert.SerializeObject(_KTVConsoleLocalData);
            try
            {
                string path = Path.Combine(Application.persistentDataPath, KTV_CONSOLE_LOCAL_DATA_FILE);
                File.WriteAllText(path, dataAsJson);
            }
            catch (System.Exception e)
            {
                Debugger.Log(e.ToString());
                throw;
            }
        }
    }

    /// <summary>
    /// Log prefix for this module's messages.
    /// </summary>
    private string _Name()
    {
        return "[TW_KTVMod]";
    }

    /// <summary>
    /// Tag passed to the channel actions, presumably for their logging.
    /// </summary>
    private string _ActionName()
    {
        return "[KTVAction]";
    }

    /// <summary>
    /// Re-fetches the order list only on a resume that follows a recorded pause; a resume with no
    /// earlier pause does nothing.
    /// </summary>
    public void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            if (_IsPauseStatus)
            {
                Module<TW_KTVMod>.Inst.GetOrderSongs();
            }
        }
        _IsPauseStatus = pauseStatus;
    }
}
