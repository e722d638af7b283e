/*
 * Role-specific actions for a chorus room (audience, backing singer, guest, host) reconfigure
 * Agora channels and song playback when the local user's role changes. The BaseAction-derived
 * classes finish by setting _IsFinish: from an Agora or JoinChorus callback, from a poll in
 * OnUpdate, or at once when there is nothing to leave. The ExecuteOnceAction-derived classes do
 * all their work in OnInit. Main-channel updates set the client role and mic publishing, mute all
 * remote audio, and then allowlist uids drawn from the TW_RoomMod wheat list and the TW_ChorusMod
 * chorus user list up to a cap. Sub-channel and BGM-channel actions join or update a second
 * channel and block its remote audio except for allowlisted uids.
 */
using System.Collections.Generic;
using System.Linq;
using Agora.Rtc;
using Newtonsoft.Json.Linq;
using Selrevio;
using Selrevio.Const;
using Selrevio.Rtc;
using UnityEngine;
using IxsaRa;
using Action = System.Action;

#region Audience

/// <summary>
/// User 加入SubChannel
/// </summary>
public class ChorusAudienceJoinSubChannelAction : BaseAction
{
    private readonly string _ChannelId;
    private readonly string _Token;
    private readonly uint _Uid;
    /// <summary>
    /// The only remote uid allowlisted in the sub channel once this uid's join is confirmed.
    /// </summary>
    private readonly uint _RobotUid;

    public ChorusAudienceJoinSubChannelAction(string channelId, string token, uint uid, uint robotUid)
    {
        _ChannelId = channelId;
        _Token = token;
        _Uid = uid;
        _RobotUid = robotUid;
    }

    protected override void OnInit()
    {
        // Subscribing before the join request means a callback fired during
        // JoinOrUpdateMultiChannel is still caught; OnDispose removes the handler if no matching
        // join ever arrives.
        AgoraManager.inst.OnJoinChannel += _OnJoinChannel;

        var option = new ChannelMediaOptions();
        option.autoSubscribeAudio.SetValue(false);
        option.autoSubscribeVideo.SetValue(false);
        option.publishMicrophoneTrack.SetValue(false);
        option.publishCameraTrack.SetValue(false);
        option.publishMediaPlayerId.SetValue(0);
        option.publishMediaPlayerAudioTrack.SetValue(false);
        // Playout stays on for the audience sub channel so the allowlisted uid can be heard; the
        // backing-singer sub channel below turns it off.
        option.enableAudioRecordingOrPlayout.SetValue(true);
        option.clientRoleType.SetValue(CLIENT_ROLE_TYPE.CLIENT_ROLE_AUDIENCE);

        AgoraManager.inst.JoinOrUpdateMultiChannel(_ChannelId, _Token, _Uid, option);
    }

    /// <summary>
    /// Finishes on the join callback of its own channel and uid; one for another channel or uid is
    /// only logged, and the handler stays attached.
    /// </summary>
    private void _OnJoinChannel(string channelId, uint localUid)
    {
        if (_ChannelId.Equals(channelId) && _Uid == localUid)
        {
            _IsFinish = true;
            // 只订阅唱歌人测声音
            AgoraManager.inst.MuteSubAllRemoteAudioStreams(_ChannelId,true,_Uid);
            // Comes after the mute-all call so that _RobotUid is the single uid left in the sub
            // channel's allowlist.
            AgoraManager.inst.SetSubscribeAudioAllowlistEx(_ChannelId, _Uid, new []{_RobotUid});
        
            AgoraManager.inst.OnJoinChannel -= _OnJoinChannel;
            Debugger.Log($"[ChorusAction]: Audience Join Sub Channel Successfuly! channelId={channelId}");
        }
        else
        {
            Debugger.Log($"[ChorusAction] Audience _OnJoinChannel {_ChannelId} is not equal {channelId}");
        }
    }

    public override void OnUpdate()
    {
    }

    protected override void OnDispose()
    {
        AgoraManager.inst.OnJoinChannel -= _OnJoinChannel;
    }
}

/// <summary>
/// 合唱结束--切换Main Channel
/// </summary>
public class ChorusAudienceUpdateMainChannelAction : ExecuteOnceAction
{
    protected override void OnInit()
    {
        var option = new ChannelMediaOptions();
        option.autoSubscribeAudio.SetValue(false);
        option.autoSubscribeVideo.SetValue(false);
        option.publishMicrophoneTrack.SetValue(false);
        option.publishCameraTrack.SetValue(false);
        // The media player id is set while its audio track stays unpublished, and recording and
        // playout are off on the main channel for this role.
        option.publishMediaPlayerId.SetValue(AgoraManager.inst.MediaPlayerId());
        option.publishMediaPlayerAudioTrack.SetValue(false);
        option.enableAudioRecordingOrPlayout.SetValue(false);

        option.publishScreenCaptureVideo.SetValue(false);
        option.clientRoleType.SetValue(CLIENT_ROLE_TYPE.CLIENT_ROLE_AUDIENCE);
        AgoraManager.inst.UpdateChannelMediaOptions(option);

        // 订阅静音用户
        AgoraManager.inst.MuteAllRemoteAudioStreams(true);
        // Together with the mute-all call, an empty allowlist means no remote audio is subscribed
        // on the main channel.
        AgoraManager.inst.SetSubscribeAudioAllowlist(new uint[] { });
        Debugger.Log("[ChorusAction]: Audience 更新Main Channel");
    }
}

/// <summary>
/// 切换到听众
/// </summary>
public class ChorusSwitch2AudienceAction : ExecuteOnceAction
{
    /// <summary>
    /// Only _OldState decides what happens; _NewState is used only in the log line.
    /// </summary>
    private readonly ChorusRoleState _OldState;
    private readonly ChorusRoleState _NewState;

    public ChorusSwitch2AudienceAction(ChorusRoleState oldState, ChorusRoleState newState)
    {
        _OldState = oldState;
        _NewState = newState;
    }

    protected override void OnInit()
    {
        // Leaving backing singer, guest or host restarts the song. Any other old state, including
        // Audience, does nothing and logs nothing.
        if (_OldState == ChorusRoleState.BackupSinger || _OldState == ChorusRoleState.Guest || _OldState == ChorusRoleState.Host)
        {
            //PK中上角切换到听众需要重新Stop/Start song
            if (IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.curYinsudaSongData != null &&
                IxsaRa.Singleton<TW_ChorusMod>.Inst.CurSongInfo != null)
            {
                // Stops first, then starts lyric playback again from the song_code of the chorus
                // module's current song.
                IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.StopSong();
                IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.StartPlaySongLyric(
                    IxsaRa.Singleton<TW_ChorusMod>.Inst.CurSongInfo.song_code);
                Debugger.Log($"[ChorusAction]: Audience {_OldState}-->{_NewState}");
            }
        }
    }
}

/// <summary>
/// Audience 加入合唱
/// </summary>
public class ChorusAudienceJoinChorusAction : BaseAction
{
    /// <summary>
    /// Chorus id passed to every JoinChorus call made by this action.
    /// </summary>
    private readonly int _Cid;
    // 尝试自动加入
    private bool _TryJoin;

    public ChorusAudienceJoinChorusAction(int cid)
    {
        _Cid = cid;
    }

    protected override void OnInit()
    {
        // _TryJoin stays true only while waiting for a preload. Every path that calls JoinChorus
        // clears it first, so at most one JoinChorus is issued from OnInit or OnUpdate.
        _TryJoin = true;
        // 歌曲没打开--直接加入
        if (IxsaRa.Singleton<TW_ChorusMod>.Inst.CurSongInfo == null)
        {
            _TryJoin = false;
            // With no song open there is nothing to preload, so it joins straight away. The
            // callback ignores ret and finishes the action whatever the result.
            IxsaRa.Singleton<TW_ChorusMod>.Inst.JoinChorus(
                _Cid, "", (ret) => { _IsFinish = true; }
            );
        }
        else
        {
            // The song code is converted through GetSongCode before the preload check. IsPreloaded
            // returning 0 is treated as ready, both here and in OnUpdate.
            var song_code =
                AgoraManager.inst.GetSongCode(IxsaRa.Singleton<TW_ChorusMod>.Inst.CurSongInfo.song_code, true);
            // 歌曲已预加载--直接加入
            if (AgoraManager.inst.IsPreloaded(song_code) == 0)
            {
                _TryJoin = false;
                IxsaRa.Singleton<TW_ChorusMod>.Inst.JoinChorus(
                    _Cid, "", (ret) => { _IsFinish = true; }
                );
            }
            else
            {
                // The song is not ready yet: auto play is requested and a preload is started, and
                // OnUpdate keeps polling until IsPreloaded reports 0.
                IxsaRa.Singleton<TW_ChorusMod>.Inst.AutoPlay();
                IxsaRa.Singleton<TW_ChorusMod>.Inst.PreLoadSong(IxsaRa.Singleton<TW_ChorusMod>.Inst.CurSongInfo
                    .song_code);
            }
        }
    }

    public override void OnUpdate()
    {
        // 歌曲没选择--直接IsFinish
        if (IxsaRa.Singleton<TW_ChorusMod>.Inst.CurSongInfo == null)
        {
            // If the song is cleared at any point, the action finishes without joining, even if a
            // JoinChorus callback is still pending. This check also guards the CurSongInfo
            // dereference below.
            _IsFinish = true;
        }

        if (_IsFinish)
        {
            return;
        }

        if (_TryJoin)
        {
            // Preload status is polled on each update until the song is ready; it is joined once.
            var song_code = IxsaRa.Singleton<TW_ChorusMod>.Inst.CurSongInfo.song_code;

            // 预加载完毕-直接自动加入
            var code = AgoraManager.inst.GetSongCode(song_code, true);
            // Example: the first few polls return nonzero and nothing happens; the first poll
            // returning 0 clears _TryJoin and issues the single JoinChorus, whose callback then
            // ends the action.
            if (AgoraManager.inst.IsPreloaded(code) == 0)
            {
                _TryJoin = false;
                IxsaRa.Singleton<TW_ChorusMod>.Inst.JoinChorus(
                    _Cid, "", (ret) => { _IsFinish = true; }
                );
            }
        }
    }
}

#endregion

#region BackSinger

/// <summary>
/// 伴唱获取Channel Token后加入SubChannel
/// </summary>
public class ChorusBackSingerJoinSubChannelAction : BaseAction
{
    private readonly string _ChannelId;
    private readonly string _Token;
    /// <summary>
    /// Sub-channel uid; the join callback must report both this uid and _ChannelId before the
    /// action finishes.
    /// </summary>
    private readonly uint _Uid;

    public ChorusBackSingerJoinSubChannelAction(string channelId, string token, uint uid)
    {
        _ChannelId = channelId;
        _Token = token;
        _Uid = uid;
    }

    protected override void OnInit()
    {
        // Attached before the join request; it is detached on a matching join or in OnDispose.
        AgoraManager.inst.OnJoinChannel += _OnJoinChannel;

        var option = new ChannelMediaOptions();
        option.autoSubscribeAudio.SetValue(false);
        option.autoSubscribeVideo.SetValue(false);
        option.publishMicrophoneTrack.SetValue(false);
        option.publishCameraTrack.SetValue(false);
        option.publishMediaPlayerId.SetValue(0);
        option.publishMediaPlayerAudioTrack.SetValue(false);
        // Unlike the audience sub channel, playout is off here, and no remote uid is allowlisted
        // after the join.
        option.enableAudioRecordingOrPlayout.SetValue(false);
        option.clientRoleType.SetValue(CLIENT_ROLE_TYPE.CLIENT_ROLE_AUDIENCE);

        AgoraManager.inst.JoinOrUpdateMultiChannel(_ChannelId, _Token, _Uid, option);
    }

    public override void OnUpdate()
    {
    }

    /// <summary>
    /// Finishes only on a join callback for its own channel and uid. Any other callback is logged
    /// and the handler stays attached for the next one.
    /// </summary>
    private void _OnJoinChannel(string channelId, uint localUid)
    {
        if (_ChannelId.Equals(channelId) && _Uid == localUid)
        {
            _IsFinish = true;
            // 只订阅唱歌人测声音
            AgoraManager.inst.MuteSubAllRemoteAudioStreams(_ChannelId,true,_Uid);
            // An empty allowlist after mute-all means this backing singer subscribes to no remote
            // audio in the sub channel.
            AgoraManager.inst.SetSubscribeAudioAllowlistEx(_ChannelId, _Uid, new uint[] { });
        
            AgoraManager.inst.OnJoinChannel -= _OnJoinChannel;
            Debugger.Log(
                $"[ChorusAction]: BackSinger Join Sub Channel Successfuly! channelId={channelId} localUid={_Uid}");
        }
        else
        {
            Debugger.Log($"[ChorusAction] BackSinger _OnJoinChannel {_ChannelId} is not equal {channelId} localUid={_Uid}");
        }
    }

    protected override void OnDispose()
    {
        AgoraManager.inst.OnJoinChannel -= _OnJoinChannel;
    }
}

/// <summary>
/// 主频道订阅--伴唱
/// </summary>
public class ChorusBackSingerUpdateMainChannelAction : ExecuteOnceAction
{
    /// <summary>
    /// Delegate read once in OnInit to decide whether the microphone track is published; later
    /// changes need another update action.
    /// </summary>
    private readonly GetIsPublishMic _IsPublishMicAction;
    /// <summary>
    /// Cap on the allowlist. In this backing-singer variant it is checked only in the chorus-user
    /// loop.
    /// </summary>
    private readonly int _RecvMaxNum;

    public ChorusBackSingerUpdateMainChannelAction(GetIsPublishMic action, int recvMaxNum)
    {
        _IsPublishMicAction = action;
        _RecvMaxNum = recvMaxNum;
    }

    protected override void OnInit()
    {
        var isPublishMic = _IsPublishMicAction();

        var option = new ChannelMediaOptions();
        option.autoSubscribeAudio.SetValue(false);
        option.autoSubscribeVideo.SetValue(false);
        option.publishScreenCaptureVideo.SetValue(false);
        option.publishCameraTrack.SetValue(false);
        option.publishMicrophoneTrack.SetValue(isPublishMic);
        option.enableAudioRecordingOrPlayout.SetValue(true);

        option.publishMediaPlayerId.SetValue(AgoraManager.inst.MediaPlayerId());
        option.publishMediaPlayerAudioTrack.SetValue(false);
        option.publishMixedAudioTrack.SetValue(false);
        // HostNew
        option.channelProfile.SetValue(CHANNEL_PROFILE_TYPE.CHANNEL_PROFILE_LIVE_BROADCASTING);
        // The live-broadcasting profile and broadcaster role let this user publish the microphone
        // when isPublishMic is true; the media player's audio track stays unpublished.
        option.clientRoleType.SetValue(CLIENT_ROLE_TYPE.CLIENT_ROLE_BROADCASTER);

        AgoraManager.inst.UpdateChannelMediaOptions(option);

        // 订阅静音用户
        AgoraManager.inst.MuteAllRemoteAudioStreams(true);

        {
            // The uids collected here are the only ones subscribed on the main channel after the
            // mute-all call above.
            List<uint> waitSubscribeUids = new List<uint>();

            // 静音上麦唱的人
            foreach (var item in IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList)
            {
                // Every wheat-list uid is added with no cap and without skipping the local uid,
                // unlike the guest and host variants. Example: with a cap of 3 and four wheat
                // entries, the list holds four uids, the first non-local chorus user makes five,
                // and the loop stops.
                waitSubscribeUids.Add((uint)item.Value.uid);
            }

            // 静音后续合唱的人
            for (int i = 0; i < IxsaRa.Singleton<TW_ChorusMod>.Inst.ChorusUserList.Count; i++)
            {
                var itemInfo = IxsaRa.Singleton<TW_ChorusMod>.Inst.ChorusUserList[i];
                // The local user is skipped in the chorus list, but not in the wheat list above.
                if (itemInfo.uid != Store.userData.uid)
                {
                    waitSubscribeUids.Add((uint)itemInfo.uid);

                    if (waitSubscribeUids.Count >= _RecvMaxNum)
                    {
                        break;
                    }
                }
            }

            // Duplicates between the wheat list and the chorus list are not removed before the
            // array is passed on.
            AgoraManager.inst.SetSubscribeAudioAllowlist(waitSubscribeUids.ToArray());
        }

        Debugger.Log($"[ChorusAction]: BackSinger 更新Main Channel isPublishMic={isPublishMic}");
    }
}

/// <summary>
/// 切换到SubChannel
/// </summary>
public class ChorusBackSingerUpdateSubChannelAction : ExecuteOnceAction
{
    private readonly string _ChannelId;
    private readonly string _Token;
    private readonly uint _Uid;

    public ChorusBackSingerUpdateSubChannelAction(string channelId, string token, uint uid)
    {
        _ChannelId = channelId;
        _Token = token;
        _Uid = uid;
    }

    protected override void OnInit()
    {
        var option = new ChannelMediaOptions();
        option.autoSubscribeAudio.SetValue(false);
        option.autoSubscribeVideo.SetValue(false);
        option.publishMicrophoneTrack.SetValue(false);
        option.publishCameraTrack.SetValue(false);
        option.publishMediaPlayerId.SetValue(0);
        option.publishMediaPlayerAudioTrack.SetValue(false);
        option.enableAudioRecordingOrPlayout.SetValue(false);
        option.clientRoleType.SetValue(CLIENT_ROLE_TYPE.CLIENT_ROLE_AUDIENCE);
        // No join callback is awaited; the mute and the allowlist for the sub channel are issued
        // right after the request, and the action completes in OnInit.
        AgoraManager.inst.JoinOrUpdateMultiChannel(_ChannelId, _Token, _Uid, option);

        AgoraManager.inst.MuteSubAllRemoteAudioStreams(_ChannelId,true,_Uid);
        // Empty allowlist: after the mute-all call, no remote audio is subscribed in this sub
        // channel.
        AgoraManager.inst.SetSubscribeAudioAllowlistEx(_ChannelId, _Uid, new uint[] { });
        Debugger.Log(
            $"[ChorusAction]: BackSinger Update Sub Channel Successfuly! channelId={_ChannelId} localUid={_Uid}");
    }
}

/// <summary>
/// 切换到伴唱
/// </summary>
public class ChorusSwitch2BackSingerAction : ExecuteOnceAction
{
    private readonly ChorusRoleState _OldState;
    private readonly ChorusRoleState _NewState;

    public ChorusSwitch2BackSingerAction(ChorusRoleState oldState, ChorusRoleState newState)
    {
        _OldState = oldState;
        _NewState = newState;
    }

    protected override void OnInit()
    {
        // Only a change from Audience can start playback; other old states just log the
        // transition.
        if (_OldState == ChorusRoleState.Audience)
        {
            {
                // Playback starts only when the chorus is at Step3. A null song data conversion
                // skips ClickPlay, but the transition is still logged.
                if (IxsaRa.Singleton<TW_ChorusMod>.Inst.StageStep == ChorusStageStep.Step3)
                {
                    //播放
                    var data = IxsaRa.Singleton<TW_ChorusMod>.Inst.SongInfo2YinsudaSongData(IxsaRa.Singleton<TW_ChorusMod>.Inst.CurSongInfo);
                    if (data != null)
                    {
                        IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.ClickPlay(data);
                    }
                }
            }
        }
        Debugger.Log($"[ChorusAction]: BackSinger ChorusSwitch2BackSingerAction {_OldState}-->{_NewState}");
    }
}

#endregion

#region Guest

/// <summary>
/// 主频道订阅--Guest
/// </summary>
public class GuestUpdateMainChannelAction : ExecuteOnceAction
{
    private readonly GetIsPublishMic _IsPublishMicAction;
    /// <summary>
    /// Allowlist cap, checked in both loops only after an entry has been added.
    /// </summary>
    private readonly int _RecvMaxNum;

    public GuestUpdateMainChannelAction(GetIsPublishMic action, int recvMaxNum)
    {
        _IsPublishMicAction = action;
        _RecvMaxNum = recvMaxNum;
    }

    protected override void OnInit()
    {
        var isPublishMic = _IsPublishMicAction();

        var option = new ChannelMediaOptions();
        option.autoSubscribeAudio.SetValue(false);
        option.autoSubscribeVideo.SetValue(false);
        option.publishScreenCaptureVideo.SetValue(false);
        option.publishCameraTrack.SetValue(false);
        // The mic flag is the delegate's value at init time; the broadcaster role set below makes
        // publishing possible.
        option.publishMicrophoneTrack.SetValue(isPublishMic);
        option.enableAudioRecordingOrPlayout.SetValue(true);

        option.publishMediaPlayerId.SetValue(AgoraManager.inst.MediaPlayerId());
        option.publishMediaPlayerAudioTrack.SetValue(false);
        option.publishMixedAudioTrack.SetValue(false);
        // HostNew
        option.channelProfile.SetValue(CHANNEL_PROFILE_TYPE.CHANNEL_PROFILE_LIVE_BROADCASTING);
        option.clientRoleType.SetValue(CLIENT_ROLE_TYPE.CLIENT_ROLE_BROADCASTER);

        AgoraManager.inst.UpdateChannelMediaOptions(option);

        // 订阅静音用户
        AgoraManager.inst.MuteAllRemoteAudioStreams(true);

        {
            List<uint> waitSubscribeUids = new List<uint>();
            // 静音上麦唱的人
            foreach (var item in IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList)
            {
                // The local uid is skipped in the wheat list, so it never counts toward the cap
                // there.
                if (item.Value.uid == Store.userData.uid)
                {
                    continue;
                }

                waitSubscribeUids.Add((uint)item.Value.uid);
                if (waitSubscribeUids.Count >= _RecvMaxNum)
                {
                    break;
                }
            }

            // The cap is checked only after adding, and this loop neither skips the local uid nor
            // removes duplicates. So one chorus uid is added even when the wheat loop already
            // reached the cap. Example: a cap of 2 with wheat entries A and B gives A, B, and then
            // the first chorus uid, for three.
            for (int i = 0; i < IxsaRa.Singleton<TW_ChorusMod>.Inst.ChorusUserList.Count; i++)
            {
                var itemInfo = IxsaRa.Singleton<TW_ChorusMod>.Inst.ChorusUserList[i];
                waitSubscribeUids.Add((uint)itemInfo.uid);
                if (waitSubscribeUids.Count >= _RecvMaxNum)
                {
                    break;
                }
            }

            AgoraManager.inst.SetSubscribeAudioAllowlist(waitSubscribeUids.ToArray());
        }

        Debugger.Log($"[ChorusAction]: Guest 更新Main Channel isPublishMic={isPublishMic}");
    }
}

/// <summary>
/// 切换到SubChannel
/// </summary>
public class GuestUpdateSubChannelAction : ExecuteOnceAction
{
    private readonly string _ChannelId;
    private readonly string _Token;
    private readonly uint _Uid;

    public GuestUpdateSubChannelAction(string channelId, string token, uint uid)
    {
        _ChannelId = channelId;
        _Token = token;
        _Uid = uid;
    }

    protected override void OnInit()
    {
        var option = new ChannelMediaOptions();
        option.autoSubscribeAudio.SetValue(false);
        option.autoSubscribeVideo.SetValue(false);
        option.publishMicrophoneTrack.SetValue(false);
        option.publishCameraTrack.SetValue(false);
        option.publishMediaPlayerId.SetValue(0);
        option.publishMediaPlayerAudioTrack.SetValue(false);
        option.enableAudioRecordingOrPlayout.SetValue(false);
        option.clientRoleType.SetValue(CLIENT_ROLE_TYPE.CLIENT_ROLE_AUDIENCE);

        // Same flow as the backing-singer sub-channel update: join or update, then mute-all and an
        // empty allowlist without waiting for a callback.
        AgoraManager.inst.JoinOrUpdateMultiChannel(_ChannelId, _Token, _Uid, option);
        AgoraManager.inst.MuteSubAllRemoteAudioStreams(_ChannelId,true,_Uid);
        AgoraManager.inst.SetSubscribeAudioAllowlistEx(_ChannelId, _Uid, new uint[] { });
        Debugger.Log(
            $"[ChorusAction]: Guest Update Sub Channel Successfuly! channelId={_ChannelId} localUid={_Uid}");
    }
}

/// <summary>
/// 切换到Guest
/// </summary>
public class Switch2GuestAction : ExecuteOnceAction
{
    private readonly ChorusRoleState _OldState;
    private readonly ChorusRoleState _NewState;

    public Switch2GuestAction(ChorusRoleState oldState, ChorusRoleState newState)
    {
        _OldState = oldState;
        _NewState = newState;
    }

    protected override void OnInit()
    {
        // Mirrors the backing-singer switch: only Audience at Step3 with convertible song data
        // starts playback through ClickPlay.
        if (_OldState == ChorusRoleState.Audience)
        {
            {
                if (IxsaRa.Singleton<TW_ChorusMod>.Inst.StageStep == ChorusStageStep.Step3)
                {
                    //播放
                    var data = IxsaRa.Singleton<TW_ChorusMod>.Inst.SongInfo2YinsudaSongData(IxsaRa.Singleton<TW_ChorusMod>.Inst.CurSongInfo);
                    if (data != null)
                    {
                        IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.ClickPlay(data);
                    }
                }
            }
        }
        Debugger.Log($"[ChorusAction]: Guest Switch2GuestAction {_OldState}-->{_NewState}");
    }
}

#endregion

#region Host

/// <summary>
/// 主频道订阅--主唱
/// </summary>
public class HostUpdateMainChannelAction : ExecuteOnceAction
{
    private readonly GetIsPublishMic _IsPublishMicAction;
    /// <summary>
    /// Allowlist cap; the same add-then-check rule as the guest variant applies in both loops.
    /// </summary>
    private readonly int _RecvMaxNum;

    public HostUpdateMainChannelAction(GetIsPublishMic action, int recvMaxNum)
    {
        _IsPublishMicAction = action;
        _RecvMaxNum = recvMaxNum;
    }

    protected override void OnInit()
    {
        var isPublishMic = _IsPublishMicAction();
        var option = new ChannelMediaOptions();
        option.autoSubscribeAudio.SetValue(false);
        option.autoSubscribeVideo.SetValue(false);
        option.publishScreenCaptureVideo.SetValue(false);
        option.publishCameraTrack.SetValue(false);
        option.publishMicrophoneTrack.SetValue(isPublishMic);
        option.enableAudioRecordingOrPlayout.SetValue(true);

        option.publishMediaPlayerId.SetValue(AgoraManager.inst.MediaPlayerId());
        option.publishMediaPlayerAudioTrack.SetValue(false);
        option.publishMixedAudioTrack.SetValue(false);
        // HostNew
        option.channelProfile.SetValue(CHANNEL_PROFILE_TYPE.CHANNEL_PROFILE_LIVE_BROADCASTING);
        // As a broadcaster in the live profile, the host publishes the mic only when the delegate
        // returned true at init.
        option.clientRoleType.SetValue(CLIENT_ROLE_TYPE.CLIENT_ROLE_BROADCASTER);

        AgoraManager.inst.UpdateChannelMediaOptions(option);

        // 订阅静音用户
        AgoraManager.inst.MuteAllRemoteAudioStreams(true);

        {
            List<uint> waitSubscribeUids = new List<uint>();
            // 静音上麦唱的人
            foreach (var item in IxsaRa.Singleton<TW_RoomMod>.Inst.m_WheatList)
            {
                // Own wheat seat skipped so the host never allowlists its own uid from the wheat
                // list.
                if (item.Value.uid == Store.userData.uid)
                {
                    continue;
                }

                waitSubscribeUids.Add((uint)item.Value.uid);
                if (waitSubscribeUids.Count >= _RecvMaxNum)
                {
                    break;
                }
            }

            // 静音后续合唱的人
            for (int i = 0; i < IxsaRa.Singleton<TW_ChorusMod>.Inst.ChorusUserList.Count; i++)
            {
                var itemInfo = IxsaRa.Singleton<TW_ChorusMod>.Inst.ChorusUserList[i];
                // Added before the cap check and without a local-uid filter, so a full list still
                // gains one chorus uid when the chorus list is non-empty.
                waitSubscribeUids.Add((uint)itemInfo.uid);
                if (waitSubscribeUids.Count >= _RecvMaxNum)
                {
                    break;
                }
            }

            // The combined list may hold duplicates; it is passed as is.
            AgoraManager.inst.SetSubscribeAudioAllowlist(waitSubscribeUids.ToArray());
        }

        Debugger.Log($"[ChorusAction]: Host 更新Main Channel isPublishMic={isPublishMic}");
    }
}

#endregion

#region Host/Guest/BackSinger CommonCode

/// <summary>
/// 用户加入BGM频道
/// </summary>
public class JoinBGMChannelAction : BaseAction
{
    private readonly string _ChannelId;
    private readonly string _Token;
    private readonly uint _Uid;
    /// <summary>
    /// Used only as the tag in log messages; the defaults of this constructor and
    /// LeaveSubChannelAction's differ only in the logs.
    /// </summary>
    private readonly string _ModelName;

    public JoinBGMChannelAction(string channelId, string token, uint uid, string modelName = "UnKnown")
    {
        _ChannelId = channelId;
        _Token = token;
        _Uid = uid;
        _ModelName = modelName;
    }

    protected override void OnInit()
    {
        // Attached before JoinOrUpdateMultiChannel so a callback fired during the request is still
        // seen; OnDispose covers an unmatched end.
        AgoraManager.inst.OnJoinChannel += _OnJoinChannel;
        var option = new ChannelMediaOptions();
        option.autoSubscribeAudio.SetValue(false);
        option.autoSubscribeVideo.SetValue(false);
        option.publishMicrophoneTrack.SetValue(false);
        option.enableAudioRecordingOrPlayout.SetValue(false);
        option.publishCameraTrack.SetValue(false);
        option.publishMediaPlayerId.SetValue(AgoraManager.inst.MediaPlayerId());
        // This channel carries the media player's audio as a broadcaster, with the mic, the camera
        // and local playout all off.
        option.publishMediaPlayerAudioTrack.SetValue(true);
        option.channelProfile.SetValue(CHANNEL_PROFILE_TYPE.CHANNEL_PROFILE_LIVE_BROADCASTING);
        option.clientRoleType.SetValue(CLIENT_ROLE_TYPE.CLIENT_ROLE_BROADCASTER);
        AgoraManager.inst.JoinOrUpdateMultiChannel(_ChannelId, _Token, _Uid, option);
    }

    public override void OnUpdate()
    {
    }

    /// <summary>
    /// Finishes on the join callback of its own channel and uid; on a mismatch the handler stays
    /// attached.
    /// </summary>
    private void _OnJoinChannel(string channelId, uint localUid)
    {
        if (_ChannelId.Equals(channelId) && _Uid == localUid)
        {
            _IsFinish = true;
            // 只订阅测声音
            AgoraManager.inst.MuteSubAllRemoteAudioStreams(_ChannelId,true,_Uid);
            // An empty allowlist after mute-all keeps this channel from subscribing to any remote
            // audio.
            AgoraManager.inst.SetSubscribeAudioAllowlistEx(_ChannelId, _Uid, new uint[] { });

            AgoraManager.inst.OnJoinChannel -= _OnJoinChannel;
            Debugger.Log($"[{_ModelName}]: LeadSinger Joins Sub Channel Successfuly! channelId={channelId}");
        }
        else
        {
            Debugger.Log($"[{_ModelName}] LeadSinger _OnJoinChannel {_ChannelId} is not equal {channelId}");
        }
    }

    protected override void OnDispose()
    {
        AgoraManager.inst.OnJoinChannel -= _OnJoinChannel;
    }
}

/// <summary>
/// 离开频道
/// </summary>
public class LeaveSubChannelAction : BaseAction
{
    private readonly string _ChannelId;
    private readonly uint _Uid;
    private readonly string _ModelName;

    public LeaveSubChannelAction(string channelId, uint uid, string modelName = "Unknow")
    {
        _ChannelId = channelId;
        _Uid = uid;
        _ModelName = modelName;
    }

    protected override void OnInit()
    {
        // When the manager has no sub channel for this id and uid, the action finishes at once
        // without waiting for a callback.
        if (AgoraManager.inst.HasSubChannel(_ChannelId, _Uid))
        {
            // The handler is attached before the leave request so a callback raised during it is
            // still caught.
            AgoraManager.inst.OnLeaveChannel += _OnLeaveChannel;
            AgoraManager.inst.LeaveMultiChannel(_ChannelId, _Uid);
        }
        else
        {
            _IsFinish = true;
            Debugger.Log($"[{_ModelName}] _OnLeaveChannel {_ChannelId} Is Not Exit!");
        }
    }

    private void _OnLeaveChannel(string channelId, uint localUid)
    {
        // Any leave callback finishes the action, even one for another channel or uid; the handler
        // is detached here only on a match, otherwise OnDispose removes it.
        _IsFinish = true;
        if (_ChannelId.Equals(channelId) && _Uid == localUid)
        {
            AgoraManager.inst.OnLeaveChannel -= _OnLeaveChannel;
            Debugger.Log($"[{_ModelName}] Leave Channel Successfuley! channelId={channelId} localUid={_Uid}");
        }
        else
        {
            Debugger.Log(
                $"[{_ModelName}] _OnLeaveChannel {_ChannelId} is not equal {channelId} localUid={_Uid}");
        }
    }

    public override void OnUpdate()
    {
    }

    protected override void OnDispose()
    {
        // Also covers the cases where the leave was never requested or the callback did not match.
        AgoraManager.inst.OnLeaveChannel -= _OnLeaveChannel;
    }
}

#endregion
