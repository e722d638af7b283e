/*
 * Runs the client side of a chorus room: the singer roles, audio channel moves, song preloading
 * and playback, and the HTTP calls for song lists, scores and ranks. Enter registers the
 * push-event handlers and opens the dialogs, and InitData then loads saved settings, the ordered
 * list, the backup-singer list and the stage held in _BaseData, which GetBaseData must already
 * have filled. Once both the wheat info and the user list have been flagged, the role is
 * recomputed, and the channel steps for that role go into _ActionQueue. Update moves those steps
 * into _ListAction every frame, pulls the local player toward the lead singer's position,
 * throttles volume reports and starts playback once the preloaded song is complete. Leave
 * unregisters the handlers and closes the dialogs, and Clear resets the per-room state.
 */
using Agora.Rtc;
using LitJson;
using IxsaRa;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using Selrevio.Rtc;
using UnityEngine;

/// <summary>
/// A module built on ModuleBase&lt;TW_ChorusMod&gt;. Its own code reaches it through
/// TW_ChorusMod.Inst as well as through this. Update must be called every frame, because channel
/// switching, position correction, report throttling and automatic playback all advance only from
/// there.
/// </summary>
public class TW_ChorusMod : ModuleBase<TW_ChorusMod>
{
    /// <summary>
    /// Holds the channel steps queued by the role methods. They reach _ListAction only when
    /// _UpdateActions drains this queue at the start of a frame, and they keep their enqueue order.
    /// </summary>
    private ConcurrentQueue<IAction> _ActionQueue = new ConcurrentQueue<IAction>();

    /// <summary>
    /// The pending join action created by TryJoinChorus. _UpdateActions updates it every frame and
    /// drops it once it reports IsFinish.
    /// </summary>
    private ChorusAudienceJoinChorusAction _ChorusAudienceJoinChorusAction;

    /// <summary>
    /// Defaults to 2. SetOrigin documents 1 as accompaniment and 2 as original. This value is
    /// stored apart from LocalRecordData.Origin, which the role methods and LoadLocalData use for
    /// the BGM state.
    /// </summary>
    private int _Origin = 2;

    /// <summary>
    /// Set true by the final queued step of a host, guest or backup-singer switch, and false by the
    /// audience switch. Some main-channel actions receive it through the delegate _GetIsPublishMic
    /// rather than as a value, so they read the flag whenever they invoke that delegate.
    /// </summary>
    private bool _IsPublishMic;

    //2秒上报一次
    private const float REPORT_VOLUME_INTERVAL = 2f;

    //请求分页的数量
    private const int PageLimit = 10;

    /// <summary>
    /// The file name under Application.persistentDataPath that LoadLocalData reads and
    /// SaveLocalData writes as JSON.
    /// </summary>
    private const string CHORUS_LOCAL_DATA_FILE = "ChorusLocalData.txt";

    /// <summary>
    /// Null until LoadLocalData runs, and SaveLocalData writes nothing while it is null. Clear does
    /// not reset it, so the saved volume and origin stay in memory across rooms.
    /// </summary>
    private ChorusLocalRecordData _LocalRecordData;

    /// <summary>
    /// The role applied most recently. It is compared with the newly computed role to choose
    /// between the full switch branch and the adjust-only branch. Enter and Clear set it to None,
    /// and a computed role is never None, so the first update after entering always takes the
    /// switch branch.
    /// </summary>
    private ChorusRoleState _RoleState;

    /// <summary>
    /// The lead-singer flag from the previous role update. Paired with the current IsLeadSinger
    /// result, it decides whether the BGM channel is joined (false to true) or left (true to
    /// false).
    /// </summary>
    private bool _IsLeadSinger;

    /// <summary>
    /// Created anew by each Enter and null before the first one. The role methods and
    /// _UpdateActions call AddAction on it, so Enter must run before any role update.
    /// </summary>
    private ListAction _ListAction;

    /// <summary>
    /// The lead position at the last correction seek. Update seeks only when the lead position
    /// differs from this value, so a lead position that stops changing triggers at most one seek.
    /// </summary>
    private long _LasLeadPosition;

    /// <summary>
    /// The song now in use for this room. It is set from the base data, from a Ready stage push or
    /// from a download push, and cleared on End. Position correction, download progress and
    /// automatic playback all do nothing while it is null.
    /// </summary>
    private ChorusSongInfo _CurSongInfo;

    private int _OrerId;

    /// <summary>
    /// Filled only by a successful GetBaseData. InitData, the role methods and Leave dereference it
    /// directly, so that request must have completed first.
    /// </summary>
    private ChorusBaseData _BaseData;

    /// <summary>
    /// The room id copied from TW_RoomMod in Enter and used by most requests. Clear sets it to 0.
    /// </summary>
    private int _Cid;

    /// <summary>
    /// One half of the gate in _TryUpdatePlayerState. Clear resets it, so after re-entering both
    /// the wheat info and the user list must be reported again before any role switch runs.
    /// </summary>
    private bool _HasInitUserList;

    private bool _HasInitWheatInfo;

    /// <summary>
    /// True between Enter and Leave. Leave returns at once while it is false, so a second Leave
    /// does nothing.
    /// </summary>
    private bool _IsIn;

    /// <summary>
    /// Set from _BaseData.stage in InitData and from every stage push, by a direct cast from the
    /// int value.
    /// </summary>
    private ChorusStageStep _StageStep;

    /// <summary>
    /// The backup singers, replaced as a whole by _SetUserList. It may be null after Clear or after
    /// a failed request, so every reader checks for null.
    /// </summary>
    private List<ChorusUserInfo> _ChorusUserList = new List<ChorusUserInfo>();

    /// <summary>
    /// The latest volume push, null until the first one arrives. GetUserListVolume returns 0 while
    /// it is null.
    /// </summary>
    private List<ChorusVolumeInfo> _VolumeList;

    /// <summary>
    /// Tracks the song being preloaded: its code, its progress from 0 to 100, and whether playback
    /// or lyrics have already started. Enter creates a fresh one.
    /// </summary>
    private DownLoadSongData _DownLoadSongData;

    /// <summary>
    /// Seconds since the last volume report. It starts at the interval, so the first report after
    /// Enter or Clear is sent at once.
    /// </summary>
    private float _ReportVolumeTime = REPORT_VOLUME_INTERVAL;

    /// <summary>
    /// Once set, _UpdateReciveEvent starts playback as soon as the tracked download reaches 100. It
    /// is set by the Playing stage, by InitData and by AutoPlay, and only Clear resets it.
    /// </summary>
    private bool _AutoPlay;

    /// <summary>
    /// Sent as sub_type on every _GetSongListByTag request. Category requests set it to the chosen
    /// tag, and the history and ordered requests set it to 1.
    /// </summary>
    private int _Tag;

    /// <summary>
    /// The category whose songs the type 1 entry of _Tag2SongData holds. The history and ordered
    /// requests reset _Tag but not this.
    /// </summary>
    private int _LibTag;

    /// <summary>
    /// The current page for the song listings. Category, history, ordered and keyword requests all
    /// share it, so the paging state belongs to whichever listing was requested last.
    /// </summary>
    private int _PageTagSearchIndex = 1;

    /// <summary>
    /// The page total that is compared with _PageTagSearchIndex to report whether more pages exist.
    /// Each first-page request resets it to 1.
    /// </summary>
    private int _PageTagSearchTotal = 1;

    /// <summary>
    /// Song lists keyed by request type: 1 the category, 2 the history and 3 the ordered list. An
    /// entry can hold null after a failed request.
    /// </summary>
    private Dictionary<int, List<ChorusSearchSongInfo>> _Tag2SongData = new Dictionary<int, List<ChorusSearchSongInfo>>();

    /// <summary>
    /// The ordered queue. IsSongPlaying treats its first entry as the song now playing. A
    /// successful GetOrderedSongList replaces the whole list.
    /// </summary>
    private List<ChorusSearchSongInfo> _OrderSongInfos = new List<ChorusSearchSongInfo>();

    /// <summary>
    /// The history list. A successful GetHistorySongList replaces it, and a failed one clears it in
    /// place.
    /// </summary>
    private List<ChorusSearchSongInfo> _HistorSongInfos = new List<ChorusSearchSongInfo>();

    /// <summary>
    /// The current search keyword. UpdateSearchKeyword clears the cached results whenever it
    /// changes.
    /// </summary>
    private string _KeyWord = string.Empty;

    /// <summary>
    /// Results for _KeyWord. While it is non-empty, TryGetKWSearchSongList answers from it without
    /// sending a request.
    /// </summary>
    private List<ChorusSearchSongInfo> _KeyWordsSearchData = new List<ChorusSearchSongInfo>();

    /// <summary>
    /// 设置角色状态-主持
    /// </summary>
    /// <param name="oldState"></param>
    /// <param name="newState"></param>
    /// <param name="lastIsLeadSinger"></param>
    /// <param name="newIsLeadSinger"></param>
    private void _SetHost(ChorusRoleState oldState, ChorusRoleState newState, bool lastIsLeadSinger, bool newIsLeadSinger)
    {
        //上一个状态和现在的状态不一样
        if (oldState != newState)
        {
            //调整为主播通道
            _ActionQueue.Enqueue(new HostUpdateMainChannelAction(delegate
            {
                // On a role change the main-channel action gets a delegate that always returns
                // true. The unchanged branch passes _GetIsPublishMic instead, and here
                // _IsPublishMic may still hold the previous role's value, because the step that
                // sets it is queued last.
                return true;
            }, _BaseData.subscribe_num));
            //离开副频道
            _ActionQueue.Enqueue(new LeaveSubChannelAction(_BaseData.sub_channel, (uint)Store.userData.uid, _ActionName()));


            // The two checks are mutually exclusive. For example, with last false and new true
            // only the join is queued, and when the flag is unchanged neither is queued.
            if (_NeedLeaveBGMChannel(lastIsLeadSinger, newIsLeadSinger))
            {
                // Leaving the BGM connection means leaving the room's own channel under
                // host_bgm_uid, through the same sub-channel leave action used for sub_channel.
                _ActionQueue.Enqueue(new LeaveSubChannelAction(Singleton<TW_RoomMod>.Inst.RoomInfo.Channel, (uint)_BaseData.host_bgm_uid, _ActionName()));
            }

            if (_NeedJoinBGMChannel(lastIsLeadSinger, newIsLeadSinger))
            {
                // Joins the room channel under host_bgm_uid using host_bgm_channel_key. The uid is
                // cast to uint, as it is for every channel action here.
                _ActionQueue.Enqueue(new JoinBGMChannelAction(Singleton<TW_RoomMod>.Inst.RoomInfo.Channel, _BaseData.host_bgm_channel_key, (uint)_BaseData.host_bgm_uid, _ActionName()));
            }

            // This step is added straight to _ListAction instead of _ActionQueue. It therefore
            // goes in ahead of the steps enqueued just above, which reach _ListAction only on the
            // next _UpdateActions.
            _ListAction.AddAction(new ExecuteAction(delegate
            {
                // Uses the saved Origin, so LoadLocalData must have set _LocalRecordData before a
                // role change is applied. InitData calls it first.
                DlgChorusRoom._ins.SetBGMState(_LocalRecordData.Origin);
                AgoraManager.inst.StopScore();
            }));

            //设置发布Mic
            _ActionQueue.Enqueue(new ExecuteAction(delegate
            {
                // Queued last, so the mic flag turns true only after the channel steps above have
                // been placed in the queue.
                _IsPublishMic = true;
                DlgChorusRoom._ins.OnReportWheatCallBack();
            }));
        }
        else
        {
            //调整为主播通道
            _ActionQueue.Enqueue(new HostUpdateMainChannelAction(_GetIsPublishMic, _BaseData.subscribe_num));

            if (_NeedLeaveBGMChannel(lastIsLeadSinger, newIsLeadSinger))
            {
                _ActionQueue.Enqueue(new LeaveSubChannelAction(Singleton<TW_RoomMod>.Inst.RoomInfo.Channel, (uint)_BaseData.host_bgm_uid, _ActionName()));
            }

            if (_NeedJoinBGMChannel(lastIsLeadSinger, newIsLeadSinger))
            {
                _ActionQueue.Enqueue(new JoinBGMChannelAction(Singleton<TW_RoomMod>.Inst.RoomInfo.Channel, _BaseData.host_bgm_channel_key, (uint)_BaseData.host_bgm_uid, _ActionName()));
            }
        }
    }

    private bool _NeedJoinBGMChannel(bool lastIsLeadSinger, bool newIsLeadSinger)
    {
        // True only for the false-to-true transition of the lead-singer flag.
        return lastIsLeadSinger == false && newIsLeadSinger == true;
    }

    private bool _NeedLeaveBGMChannel(bool lastIsLeadSinger, bool newIsLeadSinger)
    {
        // True only for the true-to-false transition. At most one of this and _NeedJoinBGMChannel
        // holds for a given pair.
        return lastIsLeadSinger == true && newIsLeadSinger == false;
    }

    /// <summary>
    /// 设置角色状态-嘉宾
    /// </summary>
    /// <param name="oldState"></param>
    /// <param name="newState"></param>
    /// <param name="lastIsLeadSinger"></param>
    /// <param name="newIsLeadSinger"></param>
    private void _SetGuest(ChorusRoleState oldState, ChorusRoleState newState, bool lastIsLeadSinger, bool newIsLeadSinger)
    {
        //上一个状态和现在的状态不一样
        if (oldState != newState)
        {
            // Like the host, a guest changing role gets a main-channel delegate that always
            // returns true.
            _ActionQueue.Enqueue(new GuestUpdateMainChannelAction(delegate
            {
                // Unlike the host branch, the guest switch branch then leaves sub_channel and
                // rejoins it with the backup-singer join action, so a guest ends up in the sub
                // channel whatever role it had before.
                return true;
            }, _BaseData.subscribe_num));
            //离开副频道- 备唱通道
            _ActionQueue.Enqueue(new LeaveSubChannelAction(_BaseData.sub_channel, (uint)Store.userData.uid, _ActionName()));
            // 加入备唱副频道-嘉宾角色模拟备唱方式
            _ActionQueue.Enqueue(new BackSingerJoinSubChannelAction(_BaseData.sub_channel, _BaseData.sub_channel_key, (uint)Store.userData.uid));

            // Same BGM rule as for the host: leave on a true-to-false change of the lead-singer
            // flag and join on false-to-true.
            if (_NeedLeaveBGMChannel(lastIsLeadSinger, newIsLeadSinger))
            {
                _ActionQueue.Enqueue(new LeaveSubChannelAction(Singleton<TW_RoomMod>.Inst.RoomInfo.Channel, (uint)_BaseData.host_bgm_uid, _ActionName()));
            }

            if (_NeedJoinBGMChannel(lastIsLeadSinger, newIsLeadSinger))
            {
                _ActionQueue.Enqueue(new JoinBGMChannelAction(Singleton<TW_RoomMod>.Inst.RoomInfo.Channel, _BaseData.host_bgm_channel_key, (uint)_BaseData.host_bgm_uid, _ActionName()));
            }

            // Added directly to _ListAction, so it lands ahead of the queued guest steps, as in
            // _SetHost.
            _ListAction.AddAction(new ExecuteAction(delegate
            {
                DlgChorusRoom._ins.SetBGMState(_LocalRecordData.Origin);
                // Guests and hosts stop scoring here. The backup-singer switch does not, because
                // _UpdateReciveEvent starts scoring only for backup singers.
                AgoraManager.inst.StopScore();
            }));
            // Queued after the channel steps and before the mic flag step. It receives both states
            // so the action can see which role is being left.
            _ActionQueue.Enqueue(new Switch2GuestAction(oldState, newState));
            //设置发布Mic
            _ActionQueue.Enqueue(new ExecuteAction(delegate
            {
                // Marks the mic as published once the guest steps have been queued, then notifies
                // the room dialog.
                _IsPublishMic = true;
                DlgChorusRoom._ins.OnReportWheatCallBack();
            }));
        }
        else
        {
            //调整为嘉宾通道
            _ActionQueue.Enqueue(new GuestUpdateMainChannelAction(delegate
            {
                // An unchanged guest still passes an always-true delegate, while the unchanged
                // host and backup-singer branches pass _GetIsPublishMic.
                return true;
            }, _BaseData.subscribe_num));
            //调整备唱模式
            _ActionQueue.Enqueue(new GuestUpdateSubChannelAction(_BaseData.sub_channel, _BaseData.sub_channel_key, (uint)Store.userData.uid));

            if (_NeedLeaveBGMChannel(lastIsLeadSinger, newIsLeadSinger))
            {
                _ActionQueue.Enqueue(new LeaveSubChannelAction(Singleton<TW_RoomMod>.Inst.RoomInfo.Channel, (uint)_BaseData.host_bgm_uid, _ActionName()));
            }

            if (_NeedJoinBGMChannel(lastIsLeadSinger, newIsLeadSinger))
            {
                _ActionQueue.Enqueue(new JoinBGMChannelAction(Singleton<TW_RoomMod>.Inst.RoomInfo.Channel, _BaseData.host_bgm_channel_key, (uint)_BaseData.host_bgm_uid, _ActionName()));
            }
        }
    }

    /// <summary>
    /// 设置角色状态-备唱
    /// </summary>
    /// <param name="oldState"></param>
    /// <param name="newState"></param>
    /// <param name="lastIsLeadSinger"></param>
    /// <param name="newIsLeadSinger"></param>
    private void _SetBackupSinger(ChorusRoleState oldState, ChorusRoleState newState, bool lastIsLeadSinger, bool newIsLeadSinger)
    {
        //上一个状态和现在的状态不一样
        if (oldState != newState)
        {
            //调整为备唱通道
            _ActionQueue.Enqueue(new ChorusBackSingerUpdateMainChannelAction(_GetIsPublishMic, _BaseData.subscribe_num));
            //离开副频道- 备唱通道
            _ActionQueue.Enqueue(new LeaveSubChannelAction(_BaseData.sub_channel, (uint)Store.userData.uid, _ActionName()));
            // 加入备唱副频道
            _ActionQueue.Enqueue(new ChorusBackSingerJoinSubChannelAction(_BaseData.sub_channel, _BaseData.sub_channel_key, (uint)Store.userData.uid));

            // Backup singers pass _GetIsPublishMic in both branches, so even a role change uses
            // the flag as it stands when the action invokes the delegate.
            if (_NeedLeaveBGMChannel(lastIsLeadSinger, newIsLeadSinger))
            {
                _ActionQueue.Enqueue(new LeaveSubChannelAction(Singleton<TW_RoomMod>.Inst.RoomInfo.Channel, (uint)_BaseData.host_bgm_uid, _ActionName()));
            }

            // The same lead-singer rule applies. A backup singer who becomes lead singer joins the
            // BGM channel in the room channel.
            if (_NeedJoinBGMChannel(lastIsLeadSinger, newIsLeadSinger))
            {
                _ActionQueue.Enqueue(new JoinBGMChannelAction(Singleton<TW_RoomMod>.Inst.RoomInfo.Channel, _BaseData.host_bgm_channel_key, (uint)_BaseData.host_bgm_uid, _ActionName()));
            }

            // Added directly to _ListAction like the host and guest BGM steps. It has no
            // StopScore, because backup singers are the role that scores.
            _ListAction.AddAction(new ExecuteAction(delegate
            {
                DlgChorusRoom._ins.SetBGMState(_LocalRecordData.Origin);
            }));
            // Receives the old and new states. It runs after the sub-channel rejoin and before the
            // mic flag turns true.
            _ActionQueue.Enqueue(new ChorusSwitch2BackSingerAction(oldState, newState));
            //设置发布Mic
            _ActionQueue.Enqueue(new ExecuteAction(delegate
            {
                // Marks the mic as published for the backup singer, then notifies the room dialog.
                _IsPublishMic = true;
                DlgChorusRoom._ins.OnReportWheatCallBack();
            }));
        }
        else
        {
            //调整为备唱通道
            _ActionQueue.Enqueue(new ChorusBackSingerUpdateMainChannelAction(_GetIsPublishMic, _BaseData.subscribe_num));
            //调整备唱模式
            _ActionQueue.Enqueue(new ChorusBackSingerUpdateSubChannelAction(_BaseData.sub_channel, _BaseData.sub_channel_key, (uint)Store.userData.uid));

            // An unchanged backup singer only adjusts its channels, and the BGM join or leave
            // still follows the lead-singer flags.
            if (_NeedLeaveBGMChannel(lastIsLeadSinger, newIsLeadSinger))
            {
                _ActionQueue.Enqueue(new LeaveSubChannelAction(Singleton<TW_RoomMod>.Inst.RoomInfo.Channel, (uint)_BaseData.host_bgm_uid, _ActionName()));
            }

            if (_NeedJoinBGMChannel(lastIsLeadSinger, newIsLeadSinger))
            {
                _ActionQueue.Enqueue(new JoinBGMChannelAction(Singleton<TW_RoomMod>.Inst.RoomInfo.Channel, _BaseData.host_bgm_channel_key, (uint)_BaseData.host_bgm_uid, _ActionName()));
            }
        }
    }

    /// <summary>
    /// 设置角色状态-听众
    /// </summary>
    /// <param name="oldState"></param>
    /// <param name="newState"></param>
    private void _SetAudience(ChorusRoleState oldState, ChorusRoleState newState)
    {
        //上一个状态和现在的状态不一样
        if (oldState != newState)
        {
            // Only a change into Audience queues anything, so a repeated update while already
            // Audience does nothing. The lead-singer flags are not used: the room-channel
            // connection under host_bgm_uid is left unconditionally.
            _ActionQueue.Enqueue(new ChorusAudienceUpdateMainChannelAction());
            //离开主频道
            _ActionQueue.Enqueue(new LeaveSubChannelAction(Singleton<TW_RoomMod>.Inst.RoomInfo.Channel, (uint)_BaseData.host_bgm_uid, _ActionName()));
            //离开副频道
            _ActionQueue.Enqueue(new LeaveSubChannelAction(_BaseData.sub_channel, (uint)Store.userData.uid, _ActionName()));
            // 加入副频道
            _ActionQueue.Enqueue(new ChorusAudienceJoinSubChannelAction(_BaseData.sub_channel, _BaseData.sub_channel_key, (uint)Store.userData.uid, (uint)_BaseData.robot_uid));
            // Then the audience is rejoined to sub_channel together with robot_uid, followed by
            // this state switch.
            _ActionQueue.Enqueue(new ChorusSwitch2AudienceAction(oldState, newState));
            //设置发布Mic
            _ActionQueue.Enqueue(new ExecuteAction(delegate
            {
                // Audience members do not publish the mic. Scoring is stopped as part of the same
                // final step.
                _IsPublishMic = false;
                DlgChorusRoom._ins.OnReportWheatCallBack();
                AgoraManager.inst.StopScore();
            }));
        }
    }

    /// <summary>
    /// 尝试加入合唱
    /// </summary>
    public void TryJoinChorus()
    {
        // Replaces any join still pending and captures _Cid as it is now. _UpdateActions then
        // drives the new action each frame.
        _ChorusAudienceJoinChorusAction = new ChorusAudienceJoinChorusAction(_Cid);
    }

    /// <summary>
    /// 更新队列
    /// </summary>
    private void _UpdateActions()
    {
        // Moves every queued step into _ListAction. This needs the _ListAction created by Enter.
        IAction action;
        while (_ActionQueue.TryDequeue(out action))
        {
            _ListAction.AddAction(action);
        }

        // A finished list is cleared; otherwise Update advances it. The cleared list is reused for
        // steps added later.
        if (_ListAction != null)
        {
            //先判断是否已经结束, 提前更新队列
            if (_ListAction.IsFinish)
            {
                _ListAction.Clear();
            }
            else
            {
                _ListAction.Update();
            }
        }

        if (_ChorusAudienceJoinChorusAction != null)
        {
            // IsFinish is checked right after Update, so an action that finishes this frame is
            // released in the same frame.
            _ChorusAudienceJoinChorusAction.Update();
            if (_ChorusAudienceJoinChorusAction.IsFinish)
            {
                _ChorusAudienceJoinChorusAction = null;
            }
        }
    }

    /// <summary>
    /// Exposes _Origin as set by SetOrigin, default 2. It is separate from LocalRecordData.Origin.
    /// </summary>
    public int Origin => _Origin;

    /// <summary>
    /// 是否发布Mic
    /// </summary>
    public bool IsPublishMic => _IsPublishMic;

    /// <summary>
    /// 设置音源
    /// </summary>
    /// <param name="origin">1: 伴奏 2: 原唱</param>
    public void SetOrigin(int origin)
    {
        // Stores the value without checking it. The documented values are 1 and 2.
        this._Origin = origin;
    }

    /// <summary>
    /// 获取是否发布Mic
    /// </summary>
    /// <returns></returns>
    private bool _GetIsPublishMic()
    {
        // Used as the publish-mic delegate for the host and backup-singer main-channel actions.
        return _IsPublishMic;
    }

    /// <summary>
    /// 设置是否发布MIc
    /// </summary>
    /// <param name="isPublishMic"></param>
    public void SetPublishMic(bool isPublishMic)
    {
        // Sets the flag directly. The final step of the next role switch overwrites it.
        this._IsPublishMic = isPublishMic;
    }

    /// <summary>
    /// 获取本地缓存数据
    /// </summary>
    public ChorusLocalRecordData LocalRecordData => _LocalRecordData;

    /// <summary>
    /// 加载本地数据
    /// </summary>
    public void LoadLocalData()
    {
        // The same path that SaveLocalData writes.
        string path = Path.Combine(UnityEngine.Application.persistentDataPath, CHORUS_LOCAL_DATA_FILE);
        if (File.Exists(path))
        {
            // Any read or parse exception is logged, and the record is reset to null so the
            // defaults below take over.
            string json = "";
            // A file that cannot be read or parsed is logged, and the defaults below are used.
            try
            {
                json = File.ReadAllText(path);
                _LocalRecordData = Newtonsoft.Json.JsonConvert.DeserializeObject<ChorusLocalRecordData>(json);
            }
            catch (Exception e)
            {
                Debugger.LogError(e.ToString());
                _LocalRecordData = null;
            }
        }
        // This runs when the file is missing, unreadable or unparsable, and also when it holds
        // JSON that deserializes to null. For example, a file containing only "null" leads here
        // and gets the defaults.
        if (!File.Exists(path) || _LocalRecordData == null)
        {
            // With no usable saved file, the defaults are the music player's current volume and the
            // original vocal.
            _LocalRecordData = new ChorusLocalRecordData();
            // The default volume is whatever the music player reports at this moment.
            _LocalRecordData.BGMVolume = Singleton<TW_MusicPlayerMod>.Inst.GetVolume();
            //默认原唱
            _LocalRecordData.Origin = 2;
        }

        // The loaded or default settings are applied at once. DlgChorusRoom._ins must exist at
        // this point.
        DlgChorusRoom._ins.SetBGMState(_LocalRecordData.Origin);
        Singleton<TW_MusicPlayerMod>.Inst.AdjustVolume(_LocalRecordData.BGMVolume);
    }

    /// <summary>
    /// 保存本地数据
    /// </summary>
    public void SaveLocalData()
    {
        // Does nothing while no data has been loaded.
        if (_LocalRecordData != null)
        {
            // Serialization runs outside the try, so only the file write is logged here.
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(_LocalRecordData);
            try
            {
                File.WriteAllText(System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, CHORUS_LOCAL_DATA_FILE), json);
            }
            catch (Exception e)
            {
                Debugger.LogError(e.ToString());
                // Unlike LoadLocalData, a write failure is logged and then rethrown to the caller.
                throw;
            }
        }
    }

    /// <summary>
    /// 获取角色状态
    /// </summary>
    public ChorusRoleState RoleState => _RoleState;

    /// <summary>
    /// 获取当前播放的歌曲
    /// </summary>
    public ChorusSongInfo CurSongInfo => this._CurSongInfo;

    /// <summary>
    /// 获取模式基础数据
    /// </summary>
    public ChorusBaseData BaseData => this._BaseData;

    /// <summary>
    /// 获取当前状态机
    /// </summary>
    public ChorusStageStep StageStep => _StageStep;

    /// <summary>
    /// 是否已进入合唱背景
    /// </summary>
    public bool IsIn => _IsIn;

    /// <summary>
    /// Nothing is prepared here. Per-room setup happens in Enter.
    /// </summary>
    public override void Init()
    {
    }

    /// <summary>
    /// Dispose only resets state, through Clear.
    /// </summary>
    public override void Dispose()
    {
        Clear();
    }

    /// <summary>
    /// Resets the per-room state. It leaves _IsIn, _BaseData, _LocalRecordData, _LibTag, _Tag, the
    /// paging counters and the keyword cache as they are. Leave calls it last, after it has
    /// finished using _BaseData.
    /// </summary>
    public override void Clear()
    {
        _Cid = 0;
        _RoleState = ChorusRoleState.None;
        _CurSongInfo = null;
        _OrerId = -1;
        _LasLeadPosition = 0;
        // Disposes the step list only if it has not finished. The list object itself stays until
        // the next Enter replaces it.
        _DisposeActions();
        // The user list becomes null rather than empty, so readers must check for null.
        _ChorusUserList = null;
        _VolumeList = null;

        // Emptying the cache means a later category request for the same _LibTag finds an empty
        // type-1 list and fetches again.
        _Tag2SongData.Clear();
        _OrderSongInfos.Clear();
        _HistorSongInfos.Clear();

        _HasInitUserList = false;
        _HasInitWheatInfo = false;
        // Steps still waiting in the queue are dropped without running.
        _ActionQueue.Clear();
        // Restores the timer so the first volume report after re-entering is not delayed.
        _ReportVolumeTime = REPORT_VOLUME_INTERVAL;
        _DownLoadSongData = null;
        _ChorusAudienceJoinChorusAction = null;
        _IsLeadSinger = false;
        _AutoPlay = false;
        // With the state back at None and _RoleState at None, the next role update takes the full
        // switch branch.
        _StageStep = ChorusStageStep.None;
    }

    /// <summary>
    /// Order each frame: position correction, the queued channel steps, the report timer, then the
    /// playback check.
    /// </summary>
    public override void Update()
    {
        //合唱启动的时候伴奏
        if (_RoleState == ChorusRoleState.Guest && HasHost() || _RoleState == ChorusRoleState.BackupSinger || _RoleState == ChorusRoleState.Host && !IsLeadSinger())
        {
            // Corrects only while a song is set, the player has a current song and its state is
            // PLAYING.
            if (_CurSongInfo != null && Singleton<TW_MusicPlayerMod>.Inst.curYinsudaSongData != null && Singleton<TW_MusicPlayerMod>.Inst.curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING)
            {
                //主播比对
                long currPlayPosition = Singleton<TW_MusicPlayerMod>.Inst.curPlayPosition;
                // Worked case: with the current position at 5000, the lead position at 6500 and
                // the last seek at 0, the difference of 1500 exceeds 1000, so the player seeks to
                // 6500 and stores it. While the lead position stays at 6500, no further seek
                // happens.
                long leadPosition = Singleton<TW_MusicPlayerMod>.Inst.LeadSingerPosition;
                if (_LasLeadPosition != leadPosition && Mathf.Abs(leadPosition - currPlayPosition) > 1000)
                {
                    Debugger.Log($"纠正位置~~~ postion1={currPlayPosition}  postion2={leadPosition}");
                    Singleton<TW_MusicPlayerMod>.Inst.Seek(leadPosition);
                    _LasLeadPosition = leadPosition;
                }
            }
        }

        // The queued channel steps run after position correction.
        _UpdateActions();
        _UpdateReport();
        _UpdateReciveEvent();
    }

    public void Enter()
    {
        // The call order is Enter, then GetBaseData's callback, then InitData. InitData reads
        // _BaseData, which Enter does not set.
        Debugger.Log(_Name() + " Enter");
        _IsIn = true;
        // A new step list replaces the previous one, including any steps it still held.
        _ListAction = new ListAction();
        // Handlers are registered before any data request, so pushes that arrive during InitData
        // are handled.
        _RegisterEvt();
        _Cid = Singleton<TW_RoomMod>.Inst.RoomInfo.Cid;
        _RoleState = ChorusRoleState.None;
        _StageStep = ChorusStageStep.None;
        // Fresh download data, so _TryPreLoadSong does not treat a song from an earlier room as
        // already loaded.
        _DownLoadSongData = new DownLoadSongData();
        AgoraManager.inst.MuteLocalAudioStream(false, true);
        // Audio and data-stream setup is done through AgoraManager before the dialogs open.
        AgoraManager.inst.CreateDataSteamConfig();
        DlgChorusConsole._ins.SetUIState(UIState.Open);
        DlgChorusMusicLibrary._ins.SetUIState(UIState.Open);
        DlgChorusPlayerView._ins.SetUIState(UIState.Open);
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData()
    {
        // Runs after GetBaseData has filled _BaseData.
        Debugger.Log(_Name() + " InitData");
        // Local data is loaded first, because the role steps queued later read
        // LocalRecordData.Origin.
        LoadLocalData();
        //刷新已点歌曲
        GetOrderedSongList((a, b, c) => { });
        // The callback stores the list again, although GetChorusUserList already stored it, and
        // marks the user-list half of the role gate. No role switch happens until
        // OnUpdateWheatInfoState has also been called.
        GetChorusUserList(_Cid, "", (list) =>
        {
            _SetUserList(list);
            OnUpdateUserListState();
            //刷新合唱UI
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHORUS_ROOM_REFRESH_USER_LIST");
        });
        // 设置当前阶段
        _StageStep = (ChorusStageStep)_BaseData.stage;
        // Only Ready and Playing need work here. Any other stage just sets _StageStep.
        switch (_BaseData.stage)
        {
            // Unlike a Ready push, this path preloads for the host too.
            case (int)ChorusStageStep.Ready:
                {
                    //开始加载音乐
                    _CurSongInfo = _BaseData.song_info;
                    // Hides the tips and then fills them with the song name and the countdown from
                    // the base data.
                    DlgChorusRoom._ins.SetTipsActive(false);
                    DlgChorusRoom._ins.UpdateTips(_BaseData.song_info.name, _BaseData.countdown);
                    // 预先加载歌曲
                    _TryPreLoadSong(_CurSongInfo.song_code);
                }
                break;
            // Entering mid-song: automatic playback is armed, so _UpdateReciveEvent starts the
            // song once the preload reaches 100.
            case (int)ChorusStageStep.Playing:
                {
                    //开始歌曲
                    _AutoPlay = true;
                    _CurSongInfo = _BaseData.song_info;
                    // 预先加载歌曲
                    _TryPreLoadSong(_CurSongInfo.song_code);
                }
                break;
        }
    }

    public void Leave()
    {
        // Leave can be called more than once. Only the first call after Enter does any work.
        if (_IsIn == false)
        {
            return;
        }
        Debugger.Log(_Name() + " Leave");
        _IsIn = false;
        _UnRegisterEvt();
        // Leaves sub_channel for the local user while _BaseData is still set, since Clear runs
        // last.
        AgoraManager.inst.LeaveMultiChannel(_BaseData.sub_channel, (uint)Store.userData.uid);
        AgoraManager.inst.StopScore();
        DlgChorusConsole._ins.SetUIState(UIState.Close);
        DlgChorusMusicLibrary._ins.SetUIState(UIState.Close);
        DlgChorusPlayerView._ins.SetUIState(UIState.Close);
        DlgChorusConsole._ins.Close();
        DlgChorusMusicLibrary._ins.Close();
        DlgChorusPlayerView._ins.Close();
        DlgChorusEndRank._ins.Close();
        DlgChorusRoom._ins.Close();
        DlgChorusBigRank._ins.Close();
        // The song is stopped before Clear removes the room state.
        Singleton<TW_MusicPlayerMod>.Inst.StopSong();
        // Clear resets roles, songs and caches but keeps the saved local settings.
        Clear();
    }

    /// <summary>
    /// 更新WheatInfo状态
    /// </summary>
    public void OnUpdateWheatInfoState()
    {
        // Marks the wheat info as ready. The role is recomputed only if the user list is ready
        // too.
        _HasInitWheatInfo = true;
        _TryUpdatePlayerState();
    }

    /// <summary>
    /// 更新用户列表状态
    /// </summary>
    public void OnUpdateUserListState()
    {
        // Marks the user list as ready. Once both flags are set, every later call of either method
        // recomputes the role.
        _HasInitUserList = true;
        _TryUpdatePlayerState();
    }

    /// <summary>
    /// 尝试更新玩家角色状态
    /// </summary>
    private void _TryUpdatePlayerState()
    {
        // Both halves are needed because the role depends on the wheat positions and on the
        // backup-singer list.
        if (_HasInitWheatInfo && _HasInitUserList)
        {
            _OnUpdatePlayerState();
        }
    }

    /// <summary>
    /// 更新玩家角色状态
    /// </summary>
    private void _OnUpdatePlayerState()
    {
        Debugger.Log(_Name() + " OnUpdatePlayerState~~~");
        Singleton<TW_RoomMod>.Inst.DebugAllPlayerWheatInfo();
        // Priority runs host, then guest, then backup singer; anything else is Audience. For
        // example, a user at wheat position 3 who is also in the chorus list becomes Guest.
        ChorusRoleState newState = ChorusRoleState.None;

        int selfUid = Store.userData.uid;
        bool isHost = TW_ChorusMod.Inst.IsHost();
        bool isGuest = TW_ChorusMod.Inst.IsGuest();
        bool isBackupSinger = TW_ChorusMod.Inst.IsBackupSinger();
        // The current lead-singer flag is compared with _IsLeadSinger, the previous one, to decide
        // the BGM join or leave.
        bool isLeadSinger = IsLeadSinger();

        Debugger.Log($"{_Name()} Store.userData.uid={selfUid}  isHost={isHost} isGuest={isGuest} isBackupSinger={isBackupSinger} isLeadSinger={isLeadSinger}");

        if (isHost)
        {
            newState = ChorusRoleState.Host;
        }
        else if (isGuest)
        {
            newState = ChorusRoleState.Guest;
        }
        else if (isBackupSinger)
        {
            newState = ChorusRoleState.BackupSinger;
        }
        else
        {
            // Unlike IsAudience, this counts a user on any other wheat position as Audience.
            newState = ChorusRoleState.Audience;
        }
        Debugger.Log($"{_Name()} newState={newState}  oldState={_RoleState}");

        if (newState == ChorusRoleState.Host)
        {
            // The transition methods get the stored _RoleState and _IsLeadSinger as the old
            // values, so both must be updated only after this dispatch.
            _SetHost(_RoleState, newState, _IsLeadSinger, isLeadSinger);
        }
        else if (newState == ChorusRoleState.Guest)
        {
            _SetGuest(_RoleState, newState, _IsLeadSinger, isLeadSinger);
        }
        else if (newState == ChorusRoleState.BackupSinger)
        {
            _SetBackupSinger(_RoleState, newState, _IsLeadSinger, isLeadSinger);
        }
        else if (newState == ChorusRoleState.Audience)
        {
            _SetAudience(_RoleState, newState);
        }
        else
        {
            Debugger.Log($"{_Name()} Error state={newState}");
        }
        // The new role and lead flag are stored after the steps are queued, and then the dialog
        // and the user list are refreshed.
        _RoleState = newState;
        _IsLeadSinger = isLeadSinger;
        DlgChorusRoom._ins.RoleStateChange();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHORUS_ROOM_REFRESH_USER_LIST");
    }

    private void _DisposeActions()
    {
        // A finished list needs no dispose. An unfinished one is disposed so its pending steps
        // stop.
        if (_ListAction != null && !_ListAction.IsFinish)
        {
            _ListAction.Dispose();
        }
    }


    /// <summary>
    /// 获取合唱模式基础数据
    /// </summary>
    /// <param name="cid"></param>
    /// <param name="callBack"></param>
    public void GetBaseData(int cid, Action callBack)
    {
        // The query starts with an ampersand because HttpRequestUtil.AsyncGet receives the API
        // base separately.
        string request = $"&cid={cid}";
        HttpRequestUtil.AsyncGet(LE_API_Hall.CHORUS_BASET_DATA, request, (json) =>
        {
            // An empty or null response shows a toast and returns without invoking the callback.
            if (_ShowNetError(json))
            {
                return;
            }
            Debugger.Log($"{_Name()} GetBaseData cid = {cid}  ChorusBaseData = {json}");
            // Unlike the other requests, this body is parsed without stripping parentheses, and a
            // parse exception is not caught here.
            var response = Newtonsoft.Json.JsonConvert.DeserializeObject<ChorusBaseDataResponse>(json);
            if (response.error == 0)
            {
                // The callback runs only on success, after _BaseData has been replaced.
                _BaseData = response.data;
                callBack?.Invoke();
            }
            else
            {
                UIHallUtils.ShowToast(response.error_msg);
            }
        }, null, false, false);
    }

    /// <summary>
    /// 显示网络错误提示
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    private bool _ShowNetError(string json)
    {
        // Null or empty text counts as a network error and shows a toast.
        if (string.IsNullOrEmpty(json))
        {
            UIHallUtils.ShowToast("网络错误");
            return true;
        }
        return false;
    }

    private string _Name()
    {
        // The prefix used in this module's log lines.
        return "[TW_ChorusMod]";
    }

    private string _ActionName()
    {
        // The name passed to the channel join and leave actions.
        return "[ChorusAction]";
    }

    /// <summary>
    /// 获取主持UID
    /// </summary>
    /// <returns></returns>
    public int GetHostUid()
    {
        // Returns the uid at wheat position 2, or -1 when no entry holds that position.
        foreach (var item in Singleton<TW_RoomMod>.Inst.m_WheatList)
        {
            if (item.Value.position == 2)
            {
                return (int)item.Value.uid;
            }
        }
        return -1;
    }

    /// <summary>
    /// 获取嘉宾的UID
    /// </summary>
    /// <returns></returns>
    public int GetGuestUid()
    {
        // Returns the uid at wheat position 3, or -1 when no entry holds that position.
        foreach (var item in Singleton<TW_RoomMod>.Inst.m_WheatList)
        {
            if (item.Value.position == 3)
            {
                return (int)item.Value.uid;
            }
        }
        return -1;
    }

    /// <summary>
    /// 本人是否是主持
    /// </summary>
    /// <returns></returns>
    public bool IsHost()
    {
        // True when the local uid sits at wheat position 2.
        foreach (var item in Singleton<TW_RoomMod>.Inst.m_WheatList)
        {
            if (item.Value.position == 2 && item.Value.uid == Store.userData.uid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 本人是否是嘉宾
    /// </summary>
    /// <returns></returns>
    public bool IsGuest()
    {
        // True when the local uid sits at wheat position 3.
        foreach (var item in Singleton<TW_RoomMod>.Inst.m_WheatList)
        {
            if (item.Value.position == 3 && item.Value.uid == Store.userData.uid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 本人是否是备唱
    /// </summary>
    /// <returns></returns>
    public bool IsBackupSinger()
    {
        // A backup singer is anyone whose uid appears in the chorus user list. A null list gives
        // false.
        if (_ChorusUserList != null)
        {
            foreach (var user in _ChorusUserList)
            {
                if (user.uid == Store.userData.uid)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 本人是否是听众
    /// </summary>
    /// <returns></returns>
    public bool IsAudience()
    {
        // Audience means the uid is on no wheat position and not in the chorus list.
        foreach (var item in Singleton<TW_RoomMod>.Inst.m_WheatList)
        {
            if (item.Value.uid == Store.userData.uid)
            {
                return false;
            }
        }

        if (_ChorusUserList != null)
        {
            foreach (var user in _ChorusUserList)
            {
                if (user.uid == Store.userData.uid)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// 现在是否有主持进来
    /// </summary>
    /// <returns></returns>
    public bool HasHost()
    {
        // True if any wheat entry holds position 2, whoever it is.
        foreach (var item in Singleton<TW_RoomMod>.Inst.m_WheatList)
        {
            if (item.Value.position == 2)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 现在是否有嘉宾进来
    /// </summary>
    /// <returns></returns>
    public bool HasGuest()
    {
        // True if any wheat entry holds position 3, whoever it is.
        foreach (var item in Singleton<TW_RoomMod>.Inst.m_WheatList)
        {
            if (item.Value.position == 3)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 现在是否有备唱进来
    /// </summary>
    /// <returns></returns>
    public bool HasBackupSinger()
    {
        // True when the chorus list exists and has at least one entry.
        if (_ChorusUserList != null && _ChorusUserList.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取当前玩家位置
    /// </summary>
    /// <param name="uid"></param>
    /// <returns></returns>
    public int GetWheatPos(int uid)
    {
        // The room's position comes first. Only a negative result falls back to the chorus list,
        // and if the uid is found in neither, the room's negative value is returned.
        int pos = Singleton<TW_RoomMod>.Inst.GetWheatPos(uid);
        if (pos < 0 && _ChorusUserList != null)
        {
            foreach (var user in _ChorusUserList)
            {
                if (user.uid == uid)
                {
                    pos = user.position;
                    break;
                }
            }
        }
        return pos;
    }

    /// <summary>
    /// uid 通过位置获取
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public int GetUidByPos(int pos)
    {
        // The room wheat list is keyed by position, so a direct lookup comes first and the chorus
        // list is searched after it.
        if (Singleton<TW_RoomMod>.Inst.m_WheatList.ContainsKey(pos))
        {
            return (int)Singleton<TW_RoomMod>.Inst.m_WheatList[pos].uid;
        }

        // A null chorus list is treated as empty, and the method returns -1 when no entry matches.
        foreach (var user in _ChorusUserList ?? new List<ChorusUserInfo>())
        {
            if (user.position == pos)
            {
                return (int)user.uid;
            }
        }
        return -1;
    }

    /// <summary>
    /// 获取用户的声音
    /// </summary>
    /// <param name="uid"></param>
    /// <returns></returns>
    public int GetUserListVolume(long uid)
    {
        // Returns 0 both when no volume push has arrived yet and when the uid is not listed.
        if (_VolumeList == null)
        {
            return 0;
        }

        foreach (var volumeInfo in _VolumeList)
        {
            if (volumeInfo.uid == uid)
            {
                return volumeInfo.volume;
            }
        }
        return 0;
    }

    /// <summary>
    /// 是否是歌曲播放控制器
    /// </summary>
    /// <returns></returns>
    public bool IsSongSynchronizer()
    {
        // The host controls playback whenever it is present.
        if (IsHost())
        {
            //本人是主持
            return true;
        }

        // A guest controls playback only while no host holds position 2.
        if (IsGuest() && HasHost() == false)
        {
            //本人是嘉宾，但现在没有主播
            return true;
        }
        return false;
    }

    /// <summary>
    /// 信息字段转换
    /// </summary>
    /// <param name="songInfo"></param>
    /// <returns></returns>
    public YinsudaSongData SongInfo2YinsudaSongData(ChorusSearchSongInfo songInfo)
    {
        // Copies only the code, name and singer. This overload does not check for null.
        return new YinsudaSongData()
        {
            song_code = songInfo.song_code,
            name = songInfo.name,
            singer = songInfo.singer
        };
    }

    /// <summary>
    /// 信息字段转换
    /// </summary>
    /// <param name="songInfo"></param>
    /// <returns></returns>
    public YinsudaSongData SongInfo2YinsudaSongData(ChorusSongInfo songInfo)
    {
        // A null song gives null here, so _UpdateReciveEvent callers would pass null on.
        if (songInfo == null)
        {
            return null;
        }
        return new YinsudaSongData()
        {
            song_code = songInfo.song_code,
            name = songInfo.name,
            singer = songInfo.singer
        };
    }

    /// <summary>
    /// 检查歌曲是否已经点歌
    /// </summary>
    /// <param name="songData"></param>
    /// <returns></returns>
    public bool IsSongOrdered(ChorusSearchSongInfo songData)
    {
        // Matches by song_code against the ordered list. A null or empty list gives false.
        var list = TW_ChorusMod.Inst.OrderSongInfos;
        if (list == null || list.Count == 0)
        {
            return false;
        }
        for (int i = 0; i < list.Count; i++)
        {
            var data = list[i];
            if (data.song_code == songData.song_code)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 检查歌曲正在播放
    /// </summary>
    /// <param name="songData"></param>
    /// <returns></returns>
    public bool IsSongPlaying(ChorusSearchSongInfo songData)
    {
        // The first entry of the ordered list counts as the one playing.
        var list = TW_ChorusMod.Inst.OrderSongInfos;
        if (list == null || list.Count == 0)
        {
            return false;
        }
        var data = list[0];
        return data.song_code == songData.song_code;
    }

    /// <summary>
    /// 设置用户列表
    /// </summary>
    /// <param name="userInfos"></param>
    private void _SetUserList(List<ChorusUserInfo> userInfos)
    {
        // Stores the given list reference itself, which may be null.
        _ChorusUserList = userInfos;
    }

    /// <summary>
    /// 获取是否是主唱
    /// </summary>
    /// <returns></returns>
    public bool IsLeadSinger()
    {
        // True only when the local uid's wheat entry has is_lead_singer set. Backup singers
        // outside the wheat list are never the lead here.
        foreach (var item in Singleton<TW_RoomMod>.Inst.m_WheatList)
        {
            if (item.Value.uid == Store.userData.uid && item.Value.is_lead_singer == true)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 预加载歌曲
    /// </summary>
    /// <param name="song_code"></param>
    public void PreLoadSong(string song_code)
    {
        Debugger.Log(_Name() + " PreLoadSong~~");
        // Runs the music player's token check, then preloads the id that GetSongCode returns for
        // song_code. Calling this directly bypasses _DownLoadSongData, so its progress events
        // count only if songCode already matches.
        Singleton<TW_MusicPlayerMod>.Inst.CheckYsdToken(false);
        var id = AgoraManager.inst.GetSongCode(song_code, true);
        AgoraManager.inst.PreLoadSong(id);
    }

    /// <summary>
    /// 自动播放
    /// </summary>
    public void AutoPlay()
    {
        // Arms automatic playback. It takes effect in _UpdateReciveEvent once the tracked download
        // reaches 100.
        _AutoPlay = true;
    }

    /// <summary>
    /// 是否是同一个房间合唱
    /// </summary>
    /// <param name="cid"></param>
    /// <returns></returns>
    public bool IsInSameYSDChorusRoom(int cid)
    {
        // Compares with the cid stored at Enter, which is 0 after Clear.
        return _Cid == cid;
    }

    /// <summary>
    /// 获取用户列表
    /// </summary>
    public List<ChorusUserInfo> ChorusUserList => _ChorusUserList;

    /// <summary>
    /// 获取音量列表
    /// </summary>
    public List<ChorusVolumeInfo> VolumeList => _VolumeList;

    private void _RegisterEvt()
    {
        // Each event registered here has a matching DelEvent with the same handler in
        // _UnRegisterEvt.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CHORUS_ROOM_MSG_108_STAGE", _OnMsg108StageEvt);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CHORUS_ROOM_MSG_108_USER_LIST", _OnMsg108UserListEvt);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CHORUS_ROOM_MSG_108_PERFECT", _OnMsg108PerfectEvt);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CHORUS_ROOM_MSG_108_VOLUME", _OnMsg108VolumeEvt);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CHORUS_ROOM_MSG_108_SCORE", _OnMsg108ScoreEvt);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CHORUS_ROOM_MSG_108_RANK", _OnMsg108RankEvt);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CHORUS_ROOM_MSG_108_HAND_CLAP", _OnMsg108HandClapEvt);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CHORUS_ROOM_MSG_108_DOWNLOAD", _OnMsg108DownLoadEvt);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SONG_DOWN_LOAD_PROGRESS", _OnSongDownLoadProgress);
    }

    private void _UnRegisterEvt()
    {
        // Called from Leave, so pushes stop reaching this module after leaving.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CHORUS_ROOM_MSG_108_STAGE", _OnMsg108StageEvt);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CHORUS_ROOM_MSG_108_USER_LIST", _OnMsg108UserListEvt);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CHORUS_ROOM_MSG_108_PERFECT", _OnMsg108PerfectEvt);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CHORUS_ROOM_MSG_108_VOLUME", _OnMsg108VolumeEvt);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CHORUS_ROOM_MSG_108_SCORE", _OnMsg108ScoreEvt);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CHORUS_ROOM_MSG_108_RANK", _OnMsg108RankEvt);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CHORUS_ROOM_MSG_108_HAND_CLAP", _OnMsg108HandClapEvt);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CHORUS_ROOM_MSG_108_DOWNLOAD", _OnMsg108DownLoadEvt);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SONG_DOWN_LOAD_PROGRESS", _OnSongDownLoadProgress);
    }

    /// <summary>
    /// 处理推送消息
    /// </summary>
    /// <param name="list"></param>
    private void _OnMsg108StageEvt(object list)
    {
        // The payload is cast with as. The stage is stored before the switch, so _StageStep holds
        // even stage values that the switch does not handle.
        Chorus108StageData data = list as Chorus108StageData;
        Debugger.Log($"[{_Name()}] _OnMsg108StageEvt stage={data.stage}");
        _StageStep = (ChorusStageStep)data.stage;
        switch (data.stage)
        {
            // No song: the tips area is shown again.
            case (int)ChorusStageStep.None:
                {
                    DlgChorusRoom._ins.SetTipsActive(true);
                    DlgChorusRoom._ins.HideSetTipsSong(false);
                }
                break;
            // Ready: the tips show the countdown, and non-hosts start preloading at once.
            case (int)ChorusStageStep.Ready:
                {

                    _CurSongInfo = data.song_info;
                    DlgChorusRoom._ins.SetTipsActive(false);
                    DlgChorusRoom._ins.UpdateTips(data.song_info.name, data.countdown);

                    if (!IsHost())
                    {
                        // 预先加载歌曲
                        _TryPreLoadSong(_CurSongInfo.song_code);
                    }
                    //关闭结算界面
                    DlgChorusEndRank._ins.Close();
                }
                break;
            // Playing: after automatic playback is armed, the check runs at once, so a song that
            // has already finished loading starts this frame rather than on the next Update.
            case (int)ChorusStageStep.Playing:
                {
                    //开始歌曲
                    _AutoPlay = true;
                    _UpdateReciveEvent();
                    //关闭结算界面
                    DlgChorusEndRank._ins.Close();
                }
                break;
            // End: lyrics, download tracking and the song are stopped, and then the end-rank
            // dialog opens.
            case (int)ChorusStageStep.End:
                {
                    //停止歌词播放
                    Singleton<TW_MusicPlayerMod>.Inst.StopPlaySongLyric();
                    //重置下载缓存数据
                    _DownLoadSongData.Reset();
                    Singleton<TW_MusicPlayerMod>.Inst.StopSong();
                    // With the song cleared, position correction and automatic playback stop until
                    // the next song is set.
                    _CurSongInfo = null;
                    DlgChorusRoom._ins.SetTipsActive(true);
                    DlgChorusRoom._ins.HideSetTipsSong(false);
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicProgress");
                    DlgChorusEndRank._ins.Open();
                }
                break;
        }
        // Runs after every stage push, whatever its value.
        RefreshMusicLibrary();
    }

    /// <summary>
    /// 处理推送消息
    /// </summary>
    /// <param name="list"></param>
    private void _OnMsg108UserListEvt(object list)
    {
        // Replaces the list and refreshes the UI, then marks the user-list half, which may
        // recompute the role.
        Debugger.Log($"[" + _Name() + "] _OnMsg108UserListEvt");
        Chorus108UserListData data = list as Chorus108UserListData;
        _SetUserList(data.user_list);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHORUS_ROOM_REFRESH_USER_LIST");
        OnUpdateUserListState();
    }

    /// <summary>
    /// 处理推送消息
    /// </summary>
    /// <param name="list"></param>
    private void _OnMsg108PerfectEvt(object list)
    {
        // Forwarded to listeners unchanged.
        Chorus108PerfectData data = list as Chorus108PerfectData;
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHORUS_ROOM_PERFECT", (object)data);
    }

    /// <summary>
    /// 处理推送消息
    /// </summary>
    /// <param name="list"></param>
    private void _OnMsg108VolumeEvt(object list)
    {
        // Stores the pushed list, which GetUserListVolume and VolumeList then read.
        Chorus108VolumeData data = list as Chorus108VolumeData;
        _VolumeList = data.volume_list;
        // A null payload tells listeners to read VolumeList.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHORUS_ROOM_REFRESH_VOLUME", (object)null);
    }

    /// <summary>
    /// 处理推送消息
    /// </summary>
    /// <param name="list"></param>
    private void _OnMsg108ScoreEvt(object list)
    {
        // Only total_score is forwarded.
        Chorus108ScoreData data = list as Chorus108ScoreData;
        //刷新排行榜分数
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHORUS_ROOM_REFRESH_ORDER_SCORE", (object)data.total_score);
    }

    /// <summary>
    /// 处理推送消息
    /// </summary>
    /// <param name="list"></param>
    private void _OnMsg108RankEvt(object list)
    {
        // Only logged.
        Debugger.Log($"[" + _Name() + "] _OnMsg108RankEvt ");
    }

    /// <summary>
    /// 处理推送消息
    /// </summary>
    /// <param name="list"></param>
    private void _OnMsg108HandClapEvt(object list)
    {
    }

    /// <summary>
    /// 处理推送消息
    /// </summary>
    /// <param name="list"></param>
    private void _OnMsg108DownLoadEvt(object list)
    {
        // Sets the current song and preloads it for every role, host included. _TryPreLoadSong
        // skips the call if that code is already tracked.
        Chorus108DownLoadSongData data = list as Chorus108DownLoadSongData;
        Debugger.Log($"[" + _Name() + "] _OnMsg108DownLoadEvt ");
        _CurSongInfo = data.song_info;
        // 预先加载歌曲
        _TryPreLoadSong(_CurSongInfo.song_code);
    }

    /// <summary>
    /// Two independent requests, so their callbacks can arrive in either order. The count event
    /// receives -1 when that request fails.
    /// </summary>
    public void RefreshMusicLibrary()
    {
        //刷新已点歌曲数量
        GetOrderSongNum((num) =>
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHORUS_ROOM_REFRESH_ORDER_NUM", num);
        });

        //刷新已点歌曲
        GetOrderedSongList((a, b, c) =>
        {
            // GetOrderedSongList resets the paging counters and _Tag, so this refresh also resets
            // the paging of the category listing.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicLibrary");
        });
    }

    /// <summary>
    /// 处理歌曲下载
    /// </summary>
    /// <param name="list"></param>
    private void _OnSongDownLoadProgress(object list)
    {
        // Progress is applied only when a current song exists and its code matches the tracked
        // download.
        MediaLyricData media_Lyric = list as MediaLyricData;
        if (_CurSongInfo != null && _DownLoadSongData.songCode == _CurSongInfo.song_code)
        {
            _DownLoadSongData.Progress = media_Lyric.percent;
            // The percentage is kept in the 0 to 100 range, while the dialogs receive a fraction.
            // For example, 45 becomes 0.45.
            float progress = media_Lyric.percent * 0.01f;

            if (IsHost())
            {
                DlgChorusRoom._ins.SetLeaderProgress(progress);
            }
            else
            {
                DlgChorusRoom._ins.SetChorusProgress(progress);
            }

            // Each progress event at 100 or above sends another load-complete report.
            if (progress >= 1f)
            {
                C2SReportSongLoadComplete();
            }
        }
    }

    private void _UpdateReciveEvent()
    {
        // Automatic playback needs a current song, tracking data and a finished download.
        if (_CurSongInfo == null)
        {
            return;
        }

        if (_DownLoadSongData == null)
        {
            return;
        }

        // Stays idle until the tracked download reports at least 100.
        if (_DownLoadSongData.Progress < 100f)
        {
            return;
        }

        // Roles are taken from the live wheat and chorus lists here, not from _RoleState.
        if (IsHost() || IsGuest() || IsBackupSinger())
        {
            if (!_DownLoadSongData.IsPlay && _AutoPlay)
            {
                // IsPlay is set before playback starts, so the song is started once per preload.
                _DownLoadSongData.IsPlay = true;
                var data = TW_ChorusMod.Inst.SongInfo2YinsudaSongData(_CurSongInfo);
                Debugger.Log("_UpdateReciveEvent ClickPlay " + _CurSongInfo.song_code + " " + _CurSongInfo.name);
                Singleton<TW_MusicPlayerMod>.Inst.ClickPlay(data);
                // Only backup singers start scoring, using the same id lookup as PreLoadSong.
                if (IsBackupSinger())
                {
                    var id = AgoraManager.inst.GetSongCode(_CurSongInfo.song_code, true);
                    AgoraManager.inst.StartScore(id);
                }
            }
        }
        else
        {
            //听众开始歌词显示
            if (!_DownLoadSongData.IsPlay && _AutoPlay)
            {
                // Listeners get lyrics only. Audio reaches them through the channels.
                _DownLoadSongData.IsPlay = true;
                Singleton<TW_MusicPlayerMod>.Inst.StartPlaySongLyric(_CurSongInfo.song_code);
            }
        }
    }

    private void _TryPreLoadSong(string song_code)
    {
        Debugger.Log(_Name() + " _TryPreLoadSong~~ ");
        // The same code is skipped even if its earlier load has not reached 100. For example, a
        // Ready push and a download push for song A preload it once, while a later song B resets
        // progress to 0 and IsPlay to false.
        if (_DownLoadSongData.songCode == song_code)
        {
            Debugger.Log(_Name() + " PreLoadSong~~ 已经下载完毕过");
            return;
        }
        _DownLoadSongData.songCode = song_code;
        _DownLoadSongData.Progress = 0;
        _DownLoadSongData.IsPlay = false;
        PreLoadSong(song_code);
    }

    /// <summary>
    /// C->S 上报得分
    /// </summary>
    /// <param name="score"></param>
    public void C2SReportScore(int sentence_id, int score, int word_index = 0, Action<bool> callback = null)
    {
        // Scores of zero or less are dropped without a request.
        if (score <= 0)
        {
            return;
        }
        // With no current song, the song_code parameter goes out empty.
        string song_code = TW_ChorusMod.Inst.CurSongInfo?.song_code;
        string request = $"{LE_API_Hall.CHORUS_REPORT_SCORE}&cid={_Cid}&song_code={song_code}&sentence_id={sentence_id}&score={score}&word_index={word_index}";
        HttpRequestUtil.AsyncGet(request, "", (json) =>
        {
            try
            {
                // Leading and trailing parentheses are stripped before parsing. A null response
                // makes this line throw, and the catch handles it.
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log(_Name() + " C2SReportScore " + request + " = " + json);
                NetResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
                if (response.error == 0)
                {
                    callback?.Invoke(true);
                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                    callback?.Invoke(false);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callback?.Invoke(false);
                // The callback gets false first, and then the exception is rethrown to
                // HttpRequestUtil.
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// 上报音量大小
    /// </summary>
    /// <param name="volume"></param>
    public void C2SReportVolume(int volume, Action<bool> callback = null)
    {
        // Reports only as a backup singer and at most once per REPORT_VOLUME_INTERVAL. For
        // example, a call 0.5 seconds after the last report is dropped.
        if (_ReportVolumeTime < REPORT_VOLUME_INTERVAL || _RoleState != ChorusRoleState.BackupSinger)
        {
            return;
        }
        // The timer resets before the request is sent, so a failed report still waits the full
        // interval.
        _ReportVolumeTime = 0;
        // The song code comes from the music player's current song rather than _CurSongInfo.
        string song_code = Singleton<TW_MusicPlayerMod>.Inst.curYinsudaSongData?.song_code;
        string request = $"{LE_API_Hall.CHORUS_REPORT_VOLUME}&cid={_Cid}&song_code={song_code}&volume={volume}";
        HttpRequestUtil.AsyncGet(request, "", (json) =>
        {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log(_Name() + " ReportVolume " + request + " = " + json);
                NetResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
                if (response.error == 0)
                {
                    callback?.Invoke(true);
                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                    callback?.Invoke(false);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callback?.Invoke(false);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// 发送跟拍event 
    /// </summary>
    public void C2SReportHandClap(Action<bool> callback = null)
    {
        // Sent on every call, with no throttle and no role check.
        string song_code = Singleton<TW_MusicPlayerMod>.Inst.curYinsudaSongData?.song_code;
        string request = $"{LE_API_Hall.CHORUS_REPORT_CLAP}&cid={_Cid}&song_code={song_code}";
        HttpRequestUtil.AsyncGet(request, "", (json) =>
        {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log(_Name() + " ReportHandClap " + request + " = " + json);
                NetResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
                if (response.error == 0)
                {
                    callback?.Invoke(true);
                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                    callback?.Invoke(false);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callback?.Invoke(false);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// 上报点歌
    /// </summary>
    public void C2SOrderSong(string song_code, Action<bool> callback)
    {
        // Adds song_code to the ordered list on the server. The callback gets true only for error
        // 0.
        string request = $"{LE_API_Hall.CHORUS_ORDER_SONG}&cid={_Cid}&song_code={song_code}";
        Debugger.Log(_Name() + " C2SOrderSong request=" + request);
        HttpRequestUtil.AsyncGet(request, "", (json) =>
        {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log(_Name() + " C2SOrderSong " + request + " = " + json);
                NetResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
                if (response.error == 0)
                {
                    callback?.Invoke(true);
                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                    callback?.Invoke(false);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callback?.Invoke(false);
                throw;
            }

        }, null, false, true);
    }

    /// <summary>
    /// 点歌->切歌
    /// </summary>
    /// <param name="song_code"></param>
    /// <param name="callback"></param>
    public void C2SChangeSong(string song_code, Action<bool> callback)
    {
        // The callback gets false on an error code and also on a parse failure, after which the
        // exception is rethrown.
        string request = $"{LE_API_Hall.CHORUS_CHANGE_SONG}&cid={_Cid}&song_code={song_code}";
        HttpRequestUtil.AsyncGet(request, "", (json) =>
        {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log(_Name() + " ChangeSong " + request + " = " + json);
                NetResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
                if (response.error == 0)
                {
                    callback?.Invoke(true);
                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                    callback?.Invoke(false);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callback?.Invoke(false);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// 上报歌曲加载完成
    /// </summary>
    public void C2SReportSongLoadComplete(Action<bool> callback = null)
    {
        // Called from _OnSongDownLoadProgress once progress reaches 100. The song code is empty if
        // _CurSongInfo is null.
        string song_code = TW_ChorusMod.Inst.CurSongInfo?.song_code;
        string request = $"{LE_API_Hall.CHORUS_REPORT_LOAD_COMPLETE}&cid={_Cid}&song_code={song_code}";
        Debugger.Log(_Name() + " ReportSongLoadComplete request=" + request);
        HttpRequestUtil.AsyncGet(request, "", (json) =>
        {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log(_Name() + " ReportSongLoadComplete " + request + " = " + json);
                var response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
                if (response.error == 0)
                {
                    callback?.Invoke(true);
                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                    callback?.Invoke(false);
                }
            }
            catch (Exception e)
            {
                Debugger.LogWarning(e);
                callback?.Invoke(false);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// 更新频率控制
    /// </summary>
    private void _UpdateReport()
    {
        // Accumulates only up to the interval. For example, 1.99 plus a frame of 0.033 gives
        // 2.023, and the value then stays there until a report resets it.
        if (_ReportVolumeTime < REPORT_VOLUME_INTERVAL)
        {
            _ReportVolumeTime += Time.deltaTime;
        }
    }

    public List<ChorusSearchSongInfo> KeyWordsSearchData
    {
        // The live cache list. The next keyword search can replace it.
        get { return _KeyWordsSearchData; }
    }

    public List<ChorusSearchSongInfo> OrderSongInfos
    {
        // A successful GetOrderedSongList replaces this list, so a reference held from before goes
        // stale.
        get { return _OrderSongInfos; }
    }

    public List<ChorusSearchSongInfo> HistorSongInfos
    {
        // After a successful request this is the same list object stored under type 2 in
        // _Tag2SongData.
        get { return _HistorSongInfos; }
    }


    public List<ChorusSearchSongInfo> GetSongDataByTag(int type)
    {
        // A missing type gives a new empty list that is not stored, while a null stored after a
        // failure is returned as null.
        if (_Tag2SongData.ContainsKey(type))
        {
            return _Tag2SongData[type];
        }
        return new List<ChorusSearchSongInfo>();
    }

    /// <summary>
    /// 获取歌曲分类列表
    /// </summary>
    /// <param name="cid"></param>
    /// <param name="callBack"></param>
    public void GetSongTypeList(int cid, Action<List<SongTypeInfo>> callBack)
    {
        // The data payload is serialized back to text and parsed as SongTypeInfoData. The callback
        // gets null on an error or a parse failure.
        var request = $"{LE_API_Hall.CHORUS_SONG_TYPE_LSIT}&cid={cid}";
        HttpRequestUtil.AsyncGet(request, "", (json) =>
        {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log(_Name() + " GetSongTypeList " + request + " = " + json);
                NetResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
                if (response.error == 0)
                {
                    SongTypeInfoData data = Newtonsoft.Json.JsonConvert.DeserializeObject<SongTypeInfoData>(response.data.ToString());
                    callBack?.Invoke(data.SongTypes);
                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                    callBack?.Invoke(null);
                }
            }
            catch (Exception e)
            {
                Debugger.LogError(e);
                callBack?.Invoke(null);
                throw;
            }

        }, null, false, true);
    }


    /// <summary>
    /// 请求分类列表
    /// </summary>
    /// <param name="tag"></param>
    /// <param name="callback"></param>
    public void GetOrderLibSongListByTag(int tag, Action<bool, int, bool> callback)
    {
        // Reads the type-1 cache, which belongs to the category held in _LibTag.
        List<ChorusSearchSongInfo> songData = GetSongDataByTag(1);
        // The category list cached under type 1 is reused only when it holds this tag's songs and
        // is non-empty. Otherwise paging restarts from page 1.
        if (tag.Equals(_LibTag) && songData != null && songData.Count > 0)
        {
            // When the cache is used, the callback reports its size and whether the page index is
            // still within the total.
            callback?.Invoke(true, songData.Count, _PageTagSearchIndex <= _PageTagSearchTotal);
        }
        else
        {
            // A new or empty category resets paging and requests page 1 with a limit of 50.
            _PageTagSearchIndex = 1;
            _PageTagSearchTotal = 1;
            _Tag = tag;
            _LibTag = tag;
            _GetSongListByTag(_Cid, 1, _PageTagSearchIndex, 50, (success, data) =>
            {
                if (success)
                {
                    callback?.Invoke(true, data.Count, _PageTagSearchIndex <= _PageTagSearchTotal);
                }
                else
                {
                    // A failed request still reports true, with a count of 0.
                    callback?.Invoke(true, 0, _PageTagSearchIndex <= _PageTagSearchTotal);
                }
            });
        }
    }


    /// <summary>
    /// 获取历史记录列表
    /// </summary>
    public void GetHistorySongList(Action<bool, int, bool> callback)
    {
        // History is type 2. It resets paging and sets _Tag to 1 before the request.
        _PageTagSearchIndex = 1;
        _PageTagSearchTotal = 1;
        _Tag = 1;
        _GetSongListByTag(_Cid, 2, _PageTagSearchIndex, 50, (success, data) =>
        {
            if (success)
            {
                // The response list is the same object that _GetSongListByTag stored under type 2.
                _HistorSongInfos = data;
                callback?.Invoke(true, data.Count, _PageTagSearchIndex <= _PageTagSearchTotal);
            }
            else
            {
                _HistorSongInfos.Clear();
                callback?.Invoke(true, 0, _PageTagSearchIndex <= _PageTagSearchTotal);
            }
        });
    }

    /// <summary>
    /// 获取已点列表
    /// </summary>
    public void GetOrderedSongList(Action<bool, int, bool> callback = null)
    {
        // The ordered list is type 3. Like history, it resets paging and _Tag.
        _PageTagSearchIndex = 1;
        _PageTagSearchTotal = 1;
        _Tag = 1;
        _GetSongListByTag(_Cid, 3, _PageTagSearchIndex, 50, (success, data) =>
        {
            if (success)
            {
                // Shares its list object with the type-3 cache entry.
                _OrderSongInfos = data;
                callback?.Invoke(true, data.Count, _PageTagSearchIndex <= _PageTagSearchTotal);
            }
            else
            {
                _OrderSongInfos.Clear();
                callback?.Invoke(true, 0, _PageTagSearchIndex <= _PageTagSearchTotal);
            }
        });
    }


    /// <summary>
    /// 获取分类的歌曲数组
    /// </summary>
    /// <param name="cid"></param>
    /// <param name="type"></param>
    /// <param name="callback"></param>
    public void TryGetMoreTagSearchSongList(int cid, int type, Action<bool, int, bool> callback)
    {
        // The list is taken before the request, and the new page is appended to that list.
        var songData = GetSongDataByTag(type);
        // With the index equal to the total, no request is sent and the more-pages flag is false.
        // For example, index 1 and total 1 report the current count and false.
        if (_PageTagSearchIndex == _PageTagSearchTotal)
        {
            callback?.Invoke(true, songData.Count, _PageTagSearchIndex < _PageTagSearchTotal);
            return;
        }

        // The index advances before the request is sent, and later pages are fetched in PageLimit
        // steps of 10.
        _PageTagSearchIndex++;
        _GetSongListByTag(cid, type, _PageTagSearchIndex, PageLimit, (success, data) =>
        {
            if (success)
            {
                if (data != null)
                    songData.AddRange(data);
                callback?.Invoke(true, songData.Count, _PageTagSearchIndex <= _PageTagSearchTotal);
            }
            else
            {
                if (songData == null)
                {
                    callback?.Invoke(true, 0, false);
                }
                else
                {
                    callback?.Invoke(true, songData.Count, _PageTagSearchIndex <= _PageTagSearchTotal);
                }
            }
        });
    }

    /// <summary>
    /// 获取分类的歌曲数组
    /// </summary>
    /// <param name="cid"></param>
    /// <param name="type"></param>
    /// <param name="page"></param>
    /// <param name="limit"></param>
    /// <param name="callBack"></param>
    private void _GetSongListByTag(int cid, int type, int page = 1, int limit = 50,
        Action<bool, List<ChorusSearchSongInfo>> callback = null)
    {
        // sub_type is read from _Tag when the request is built, so the caller must set _Tag before
        // calling.
        string request =
            $"{LE_API_Hall.CHORUS_SEARCH_SONG_BY_TYPE}&cid={cid}&type={type}&sub_type={_Tag}&page={page}&limit={limit}";
        Debugger.Log($"_GetSongListByTagType " + request);
        HttpRequestUtil.AsyncGet(request, "", (json) =>
        {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log($"_GetSongListByTagType " + request + " = " + json);
                NetResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
                if (response.error == 0)
                {
                    ChorusSongListData data =
                        Newtonsoft.Json.JsonConvert.DeserializeObject<ChorusSongListData>(response.data.ToString());
                    // Each response replaces the cache entry for this type, which the library
                    // reads: 1 the category, 2 the history and 3 the ordered list. A failure
                    // stores null under that type.
                    _Tag2SongData[type] = data.SongDatas;
                    // The callback receives the same list that was just stored in the cache.
                    callback?.Invoke(true, data.SongDatas);
                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                    _Tag2SongData[type] = null;
                    callback?.Invoke(false, null);
                }
            }
            catch (Exception e)
            {
                Debugger.LogError(e);
                _Tag2SongData[type] = null;
                callback?.Invoke(false, null);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// 更新搜索关健词
    /// </summary>
    public void UpdateSearchKeyword(string keyword)
    {
        // Compared with Equals. The same keyword keeps the cached results and the paging.
        if (!_KeyWord.Equals(keyword))
        {
            _KeyWord = keyword;
            _KeyWordsSearchData.Clear();
            _PageTagSearchIndex = 1;
            _PageTagSearchTotal = 1;
        }
    }

    /// <summary>
    /// 根据关健词获取歌曲列表
    /// </summary>
    /// <param name="cid"></param>
    /// <param name="callback"></param>
    public void TryGetKWSearchSongList(int cid, Action<bool, int, bool> callback)
    {
        // A non-empty cache answers without a request, using the more-pages flag computed with
        // less-or-equal.
        if (_KeyWordsSearchData != null && _KeyWordsSearchData.Count > 0)
        {
            callback?.Invoke(true, _KeyWordsSearchData.Count, _PageTagSearchIndex <= _PageTagSearchTotal);
        }
        else
        {
            // Only the index is reset here. A fresh result's flag uses strict less-than, so with
            // index 1 and total 1 it reports false, where the cached branch would report true.
            _PageTagSearchIndex = 1;
            _GetKWSearchSongList(cid, _KeyWord, (success, data) =>
            {
                if (success)
                {
                    // A successful null result leaves the existing list in place.
                    if (data != null)
                        _KeyWordsSearchData = data;
                    callback?.Invoke(true, _KeyWordsSearchData.Count, _PageTagSearchIndex < _PageTagSearchTotal);
                }
                else
                {
                    _KeyWordsSearchData.Clear();
                    callback?.Invoke(true, 0, false);
                }
            });
        }
    }


    /// <summary>
    /// 获取搜索关健词的的歌曲数组
    /// </summary>
    /// <param name="cid"></param>
    /// <param name="kw"></param>
    /// <param name="callBack"></param>
    private void _GetKWSearchSongList(int cid, string kw, Action<bool, List<ChorusSearchSongInfo>> callback = null)
    {
        // kw is inserted into the query exactly as given.
        string request = $"{LE_API_Hall.CHORUS_SEARCH_BY_KEY_WORD}&kw={kw}&cid={cid}";
        HttpRequestUtil.AsyncGet(request, "", (json) =>
        {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                NetResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
                if (response.error == 0)
                {
                    // Here the payload is parsed directly as a list, with no wrapper object.
                    List<ChorusSearchSongInfo> data =
                        Newtonsoft.Json.JsonConvert.DeserializeObject<List<ChorusSearchSongInfo>>(
                            response.data.ToString());
                    callback?.Invoke(true, data);
                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                    callback?.Invoke(false, null);
                }
            }
            catch (Exception e)
            {
                Debugger.LogError(e);
                callback?.Invoke(false, null);
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// 获取已点歌曲数量
    /// </summary>
    /// <param name="callback"></param>
    public void GetOrderSongNum(Action<int> callback)
    {
        // The callback gets the count, or -1 on an error or a parse failure.
        string request = $"{LE_API_Hall.CHORUS_ORDER_SONG_NUM}&cid={_Cid}";
        Debugger.Log(_Name() + " GetSearchSongList " + request);
        HttpRequestUtil.AsyncGet(request, "", (json) =>
        {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log(_Name() + " GetOrderSongNum " + request + " = " + json);
                NetResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
                if (response.error == 0)
                {
                    ChorusOrderNumData data =
                        Newtonsoft.Json.JsonConvert.DeserializeObject<ChorusOrderNumData>(response.data.ToString());
                    callback?.Invoke(data.num);
                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                    callback?.Invoke(-1);
                }
            }
            catch (Exception e)
            {
                Debugger.LogError(e);
                callback?.Invoke(-1);
                throw;
            }

        }, null, false, true);
    }

    /// <summary>
    /// 刷新合唱室用户列表
    /// </summary>
    /// <param name="cid"></param>
    /// <param name="callBack"></param>
    public void GetChorusUserList(int cid, string songCode, Action<List<ChorusUserInfo>> callBack)
    {
        // Stores the list itself before invoking the callback, so IsBackupSinger sees it even if
        // the callback does nothing with it.
        string request = $"{LE_API_Hall.CHORUS_USER_LIST}&cid={cid}&song_code={songCode}";
        Debugger.Log(_Name() + " GetChorusUserList " + request);
        HttpRequestUtil.AsyncGet(request, "", (json) =>
        {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log(_Name() + " GetChorusUserList " + request + " = " + json);
                NetResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
                if (response.error == 0)
                {
                    ChorusUserListData data =
                        Newtonsoft.Json.JsonConvert.DeserializeObject<ChorusUserListData>(response.data.ToString());
                    _SetUserList(data.user_list);
                    callBack?.Invoke(data.user_list);
                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                    // On failure the stored list becomes null, and the callback also gets null.
                    _SetUserList(null);
                    callBack?.Invoke(null);
                }
            }
            catch (Exception e)
            {
                Debugger.LogError(e);
                _SetUserList(null);
                callBack?.Invoke(null);
                throw;
            }

        }, null, false, true);
    }

    /// <summary>
    /// 获取当前歌曲进度
    /// </summary>
    /// <param name="cid"></param>
    /// <param name="callBack"></param>
    public void GetSongProgress(int cid, string songCode, Action<ChorusSongProgress> callBack)
    {
        // The callback gets the parsed progress, or null on an error or a parse failure.
        string request = $"{LE_API_Hall.CHORUS_SONG_PROGRES}&cid={cid}&song_code={songCode}";
        Debugger.Log(_Name() + " GetSongProgress " + request);
        HttpRequestUtil.AsyncGet(request, "", (json) =>
        {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log(_Name() + " GetSongProgress  " + request + " = " + json);
                NetResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
                if (response.error == 0)
                {
                    ChorusSongProgress data = Newtonsoft.Json.JsonConvert.DeserializeObject<ChorusSongProgress>(response.data.ToString());
                    callBack?.Invoke(data);
                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                    callBack?.Invoke(null);
                }
            }
            catch (Exception e)
            {
                Debugger.LogError(e);
                callBack?.Invoke(null);
                throw;
            }

        }, null, false, true);
    }

    /// <summary>
    /// 加入合唱
    /// </summary>
    /// <param name="cid"></param>
    /// <param name="songCode"></param>
    /// <param name="callBack"></param>
    public void JoinChorus(int cid, string songCode, Action<bool> callBack)
    {
        // The request string is built first so it can be logged even when no request is sent.
        string request = $"{LE_API_Hall.CHORUS_JOIN}&cid={cid}&song_code={songCode}";
        Debugger.Log(_Name() + " JoinChorus " + request);
        // Without a host at position 2, the callback gets false and no request is sent.
        if (TW_ChorusMod.Inst.HasHost() == false)
        {
            callBack?.Invoke(false);
            Debugger.Log(_Name() + " JoinChorus " + request + " 没有主持, 无法加入合唱");
            return;
        }

        HttpRequestUtil.AsyncGet(request, "", (json) =>
         {
             try
             {
                 json = json.TrimStart('(').TrimEnd(')');
                 Debugger.Log(_Name() + " JoinChorus " + request + " = " + json);
                 NetResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
                 if (response.error == 0)
                 {
                     callBack?.Invoke(true);
                 }
                 else
                 {
                     UIHallUtils.ShowToast(response.error_msg);
                     callBack?.Invoke(false);
                 }
             }
             catch (Exception e)
             {
                 Debugger.LogError(e);
                 callBack?.Invoke(false);
                 throw;
             }

         }, null, false, true);
    }

    /// <summary>
    /// 退出合唱
    /// </summary>
    /// <param name="cid"></param>
    /// <param name="songCode"></param>
    /// <param name="callBack"></param>
    public void ExitChorus(int cid, string songCode, Action<bool> callBack)
    {
        // Unlike JoinChorus, exiting has no host check.
        string request = $"{LE_API_Hall.CHORUS_EXIT}&cid={cid}&song_code={songCode}";
        Debugger.Log(_Name() + " ExitChorus " + request);
        HttpRequestUtil.AsyncGet(request, "", (json) =>
         {
             try
             {
                 json = json.TrimStart('(').TrimEnd(')');
                 Debugger.Log(_Name() + " ExitChorus " + request + " = " + json);
                 NetResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
                 if (response.error == 0)
                 {
                     callBack?.Invoke(true);
                 }
                 else
                 {
                     UIHallUtils.ShowToast(response.error_msg);
                     callBack?.Invoke(false);
                 }
             }
             catch (Exception e)
             {
                 Debugger.LogError(e);
                 callBack?.Invoke(false);
                 throw;
             }

         }, null, false, true);
    }

    /// <summary>
    /// 获取歌曲排名
    /// </summary>
    /// <param name="songCode"></param>
    /// <param name="callBack"></param>
    public void GetSongRank(string songCode, Action<ChorusRankData> callBack)
    {
        // On an error or a parse failure the callback gets an empty ChorusRankData rather than
        // null.
        string request = $"{LE_API_Hall.CHORUS_GET_SONG_RANK}&cid={_Cid}&song_code={songCode}";
        Debugger.Log(_Name() + " GetSongRank " + request);
        HttpRequestUtil.AsyncGet(request, "", (json) =>
        {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log(_Name() + " GetSongRank " + request + " = " + json);
                NetResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
                if (response.error == 0)
                {
                    callBack?.Invoke(Newtonsoft.Json.JsonConvert.DeserializeObject<ChorusRankData>(response.data.ToString()));
                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                    callBack?.Invoke(new ChorusRankData());
                }
            }
            catch (Exception e)
            {
                Debugger.LogError(e);
                callBack?.Invoke(new ChorusRankData());
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// 获取本轮排名
    /// </summary>
    /// <param name="callBack"></param>
    public void GetEndRank(Action<ChorusEndRankData> callBack)
    {
        // On failure the callback gets an empty ChorusEndRankData rather than null.
        string request = $"{LE_API_Hall.CHORUS_GET_END_RANK}&cid={_Cid}";
        Debugger.Log(_Name() + " GetEndRank " + request);
        HttpRequestUtil.AsyncGet(request, "", (json) =>
        {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log(_Name() + " GetEndRank " + request + " = " + json);
                NetResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
                if (response.error == 0)
                {
                    callBack?.Invoke(Newtonsoft.Json.JsonConvert.DeserializeObject<ChorusEndRankData>(response.data.ToString()));
                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                    callBack?.Invoke(new ChorusEndRankData());
                }
            }
            catch (Exception e)
            {
                Debugger.LogError(e);
                callBack?.Invoke(new ChorusEndRankData());
                throw;
            }
        }, null, false, true);
    }

    /// <summary>
    /// 获取总排名
    /// </summary>
    /// <param name="callBack"></param>
    public void GetTotalRank(Action<ChorusTotalData> callBack)
    {
        // On failure the callback gets an empty ChorusTotalData rather than null.
        string request = $"{LE_API_Hall.CHOURS_GET_TOTAL_RANK}&cid={_Cid}";
        Debugger.Log(_Name() + " GetTotalRank " + request);
        HttpRequestUtil.AsyncGet(request, "", (json) =>
        {
            try
            {
                json = json.TrimStart('(').TrimEnd(')');
                Debugger.Log(_Name() + " GetTotalRank " + request + " = " + json);
                NetResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<NetResponse>(json);
                if (response.error == 0)
                {
                    callBack?.Invoke(Newtonsoft.Json.JsonConvert.DeserializeObject<ChorusTotalData>(response.data.ToString()));
                }
                else
                {
                    UIHallUtils.ShowToast(response.error_msg);
                    callBack?.Invoke(new ChorusTotalData());
                }
            }
            catch (Exception e)
            {
                Debugger.LogError(e);
                callBack?.Invoke(new ChorusTotalData());
                throw;
            }
        }, null, false, true);
    }
}
