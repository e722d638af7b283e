/*
 * Puts one RTC server object behind a Unity MonoBehaviour singleton, so the rest of the game can
 * drive voice channels, music playback, karaoke scoring and sound effects through a single
 * component. Start publishes the instance as inst and builds the server in InitSDK with the
 * microphone unpublished. It then listens for net message -100001 to play effects. The server's
 * join, rejoin and leave callbacks are relayed through public delegates after RemoteMute is
 * reapplied. Every change of remote muting is also posted as message -3000 to ILCodeHelper's
 * DoMsg, and Update advances the server once per frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Agora.Rtc;
using Newtonsoft.Json;
using Selrevio;
using Selrevio.Const;
using Selrevio.Rtc;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Application = UnityEngine.Application;

/// <summary>
/// Scene component that forwards every voice, music and effect call to one SelrevioRtcServer. Apart
/// from Update, members assume InitSDK has already assigned it.
/// </summary>
public class AgoraManager : MonoBehaviour
{
    /// <summary>
    /// Holds the last value passed to MuteAllRemoteAudioStreams. The join and rejoin callbacks
    /// reapply it, so a reconnect keeps the remote muting the user had before.
    /// </summary>
    public bool RemoteMute = false;

    /// <summary>
    /// Released only in OnDestroy; each InitSDK call replaces the reference with a new instance.
    /// </summary>
    private SelrevioRtcServer _RtcServer;
    
    /// <summary>
    /// Invoked by _OnJoinChannelCallBack with the channel id and local uid, after remote muting has
    /// been reapplied.
    /// </summary>
    public OnJoinOrLeaveChannel OnJoinChannel;
    public OnJoinOrLeaveChannel OnReJoinChannel;
    public OnJoinOrLeaveChannel OnLeaveChannel;

    /// <summary>
    /// Stored user id cast to uint; JoinMultiChannel uses it when optionalUid is 0.
    /// </summary>
    private uint Uid { get { return (uint)Store.userData.uid; } }
    
    /// <summary>
    /// AppConst.IS_DEV selects the pair of music credentials that InitMusicPlayer sends.
    /// </summary>
    private string Music_AppId { get { return AppConst.IS_DEV == true ? "YOUR_MUSIC_APP_ID_DEV" : "YOUR_MUSIC_APP_ID"; } }
    private string Music_AppKey { get { return AppConst.IS_DEV == true ? "YOUR_MUSIC_APP_KEY_DEV" : "YOUR_MUSIC_APP_KEY"; } }

    /// <summary>
    /// Android runtime permission name that CheckPermissions tests and requests.
    /// </summary>
    string permission_mic = "android.permission.RECORD_AUDIO";//麦克风权限

    /// <summary>
    /// 单例
    /// </summary>
    public static AgoraManager inst { get; private set; }

    /// <summary>
    /// Id of the most recently started effect. PlayEffect and PlayEffectByHttp overwrite it, and
    /// the parameterless GetEffectCurrentPosition reads it, so it only follows the latest effect.
    /// </summary>
    int SoundId = 0;
    /// <summary>
    /// Used by PlayAgoraEffect to download remote effect files into the Audio cache folder.
    /// </summary>
    public MWebClient w3 = new MWebClient();
    /// <summary>
    /// Per-uid volume data read straight from the server's SpeakersDic, keyed by int uid.
    /// </summary>
    public Dictionary<int, AudioVolumeData> m_SpeakersDic
    {
        get
        {
            return _RtcServer.SpeakersDic;
        }
    }
    /// <summary>
    /// Both BPM flags are plain pass-throughs to the server and hold no state here.
    /// </summary>
    public bool NeedCalculateLocalBPM
    {
        get
        {
            return _RtcServer.NeedCalculateLocalBPM;
        }
        set
        {
            _RtcServer.NeedCalculateLocalBPM = value;
        }
    }
    public bool NeedCalculateRemoteBPM
    {
        get
        {
            return _RtcServer.NeedCalculateRemoteBPM;
        }
        set
        {
            _RtcServer.NeedCalculateRemoteBPM = value;
        }
    }

    #region 生命周期
    /// <summary>
    /// inst is set before InitSDK, so code reached during initialisation can already use the
    /// singleton. The effect listener is added last because _OnPlayEffect needs a constructed
    /// server. The two ThreadUtils calls bracket initialisation with labelled pthread-key checks.
    /// </summary>
    void Start()
    {
        ThreadUtils.DetectCurrentPthreadKeyRemainCount("Agora Start");
        inst = this;
        InitSDK();
        ThreadUtils.DetectCurrentPthreadKeyRemainCount("Agora Finish");
        AMessageProcess.AddMessageListenerNet(-100001, _OnPlayEffect);
    }

    /// <summary>
    /// Removes the listener that Start added, so message -100001 no longer reaches this component
    /// once the server is released.
    /// </summary>
    void OnDestroy()
    {
        Debugger.Log("OnDestroy");
        _RtcServer.Release();
        AMessageProcess.DelMessageListenerNet(-100001, _OnPlayEffect);
    }
    #endregion
    #region##初始化相关
    /// <summary>
    /// Initialises the server for Agora as a live-broadcasting, game-streaming client. It uses 100
    /// playback and recording volume and volume reports every 1400 ms with smoothing 3 and voice
    /// activity on. Recording frames are 16 kHz mono, read-write, 1024 samples per call.
    /// </summary>
    public void InitSDK()
    {
        _RtcServer = new SelrevioRtcServer();
        _RtcServer.SetUseSDKType(RtcType.Agora);
        _RtcServer.InitSDK(new AgoraRTCInitConfig()
        {
            AppID = "YOUR_AGORA_APP_ID",
            DefaultPlaybackVolume = 100,
            DefaultRecordingVolume = 100,
            ChannelProfile = CHANNEL_PROFILE_TYPE.CHANNEL_PROFILE_LIVE_BROADCASTING,
            AudioScenario = AUDIO_SCENARIO_TYPE.AUDIO_SCENARIO_GAME_STREAMING,
            LogPath = AppConst.logPath + "agoraLog.txt",
            Interval = 1400,
            Smooth = 3,
            ReportVad = true,
            RecordingAudioFrameParameters = new AudioFrameParameters() { SampleRate = 16000, Channel = 1, Type = RAW_AUDIO_FRAME_OP_MODE_TYPE.RAW_AUDIO_FRAME_OP_MODE_READ_WRITE, SamplePerCall = 1024 },
        });
        // Unpublishes the microphone before any channel is joined. Because mute is true, no
        // permission prompt is raised at startup.
        MuteLocalAudioStream(true, true);
        _RtcServer.OnJoinChannelDelegate += _OnJoinChannelCallBack;
        _RtcServer.OnReJoinChannelDelegate += OnReJoinChannelCallBack;
        _RtcServer.OnLeaveChannelDelegate += OnLeaveChannelCallBack;
    }
    /// <summary>
    /// Reapplies RemoteMute before notifying listeners, so they observe remote audio already in the
    /// stored state. This also resends message -3000.
    /// </summary>
    private void _OnJoinChannelCallBack(string channelid, uint localuid)
    {
        //Mute流
        MuteAllRemoteAudioStreams(RemoteMute);
        OnJoinChannel?.Invoke(channelid, localuid);
    }
    private void OnReJoinChannelCallBack(string channelid, uint localuid)
    {
        //Mute流
        MuteAllRemoteAudioStreams(RemoteMute);
        OnReJoinChannel?.Invoke(channelid, localuid);
    }
    private void OnLeaveChannelCallBack(string channelid, uint localuid)
    {
        OnLeaveChannel?.Invoke(channelid, localuid);
    }

    #endregion
    /// <summary>
    /// Does nothing once microphone access is granted. The Unity permission request is
    /// asynchronous, so the grant is not known when this returns.
    /// </summary>
    public void CheckPermissions()
    {
        if (!Permission.HasUserAuthorizedPermission(permission_mic))
        {
            // When this AppConst flag is set, a prompt is shown first via
            // RALBETOR.OpenPerssionTip, and the system request is made only from its callback.
            if (AppConst.isHuaWei)
            {
                RALBETOR.OpenPerssionTip(3, "说话", (o) =>
                {
                    Permission.RequestUserPermission(permission_mic);
                });
            }
            else
            {
                Permission.RequestUserPermission(permission_mic);//麦克风权限Agora
            }
        }
    }

    #region## 音乐播放器 AIRtcMediaPlayer

    public void PauseScore() { _RtcServer.PauseScore(); }
    public void ResumeScore() { _RtcServer.ResumeScore(); }
    /// <summary>
    /// StartScore and StopScore log the server's return code. PauseScore, ResumeScore and
    /// SetScoreLevel discard it. SetScoreLevel forwards the enum as an int and defaults to
    /// SCORE_LEVEL_MAX.
    /// </summary>
    public void StartScore(long songCode) { int ret = _RtcServer.StartScore(songCode); Debugger.Log($"StartScore = {ret}"); }
    public void SetScoreLevel(ScoreLevel level = ScoreLevel.SCORE_LEVEL_MAX) { _RtcServer.SetScoreLevel((int)level); }

    public void StopScore()
    {
        int ret = _RtcServer.StopScore();
        Debugger.Log($"StopScore = {ret}");
    }
    public long GetSongCode(string songId, bool fullNotPart = true)
    {
        return _RtcServer.GetSongCode(songId, "");
    }
    /// <summary>
    /// 预先加载
    /// </summary>
    /// <param name="songCode"></param>
    public void PreLoadSong(long songCode)
    {
        _RtcServer.PreLoadSong(songCode);
    }
    public int IsPreloaded(long songCode)
    {
        return _RtcServer.IsPreloaded(songCode);
    }
    public string GetLyric(long songCode)
    {
        return _RtcServer.GetLyric(songCode);
    }
    /// <summary>
    /// 打开
    /// </summary>
    /// <param name="songCode"></param>
    /// <param name="startPos">开始的时间(ms)</param>
    /// <returns></returns>
    public int OpenSong(long songCode, long startPos = 0)
    {
        return _RtcServer.Open(songCode, startPos);
    }
    /// <summary>
    /// 音乐播放
    /// </summary>
    /// <returns></returns>
    public int PlaySong()
    {
        return _RtcServer.Play();
    }

    /// <summary>
    /// 设置最大循环次数(0 代表只播放一次，1 代表播放两次，-1代表无限循环)
    /// </summary>
    /// <param name="count"></param>
    public int SetLoopCount(int count)
    {
        return _RtcServer.SetLoopCount(count);
    }
    public long GetDuration()
    {
        return _RtcServer.GetDuration();
    }
    /// <summary>
    /// 当前播放时间
    /// </summary>
    public long GetPlayPosition()
    {
        return _RtcServer.GetPlayPosition();
    }
    /// <summary>
    /// 获取播放状态
    /// </summary>
    /// <returns></returns>
    public Agora.Rtc.MEDIA_PLAYER_STATE GetState()
    {
        // A plain cast, so the server's int state codes must line up with Agora's
        // MEDIA_PLAYER_STATE values.
        return (Agora.Rtc.MEDIA_PLAYER_STATE)_RtcServer.GetState();
    }
    /// <summary>
    /// 继续播放
    /// </summary>
    public void Resume()
    {
        _RtcServer.Resume();
    }
    /// <summary>
    /// 暂停播放
    /// </summary>
    public void Pause()
    {
        _RtcServer.Pause();
    }
    /// <summary>
    /// 停止播放
    /// </summary>
    public void Stop()
    {
        _RtcServer.Stop();
    }
    /// <summary>
    /// 清除歌曲缓存
    /// </summary>
    /// <param name="songCode"></param>
    public void RemoveCache(long songCode)
    {
        _RtcServer.RemoveCache(songCode);
    }
    /// <summary>
    /// 音乐跳转到pos
    /// </summary>
    /// <param name="newPos"></param>
    public void Seek(long newPos)
    {
        _RtcServer.Seek(newPos);
    }
    /// <summary>
    /// 本地切歌 不需要打开frame级回调
    /// </summary>
    /// <param name="mode"></param>
    public void SwitchMusicPlayMode(MusicPlayMode mode)
    {
        // MusicPlayMode reaches the server as its underlying integer.
        _RtcServer.SetPlayMode((int)mode);
    }
    public int RenewYsdToken(string token)
    {
        return _RtcServer.RenewToken(token);
    }
    /// <summary>
    /// Requires a music token. The token expiry sent is 900. When userId is empty, the stored user
    /// uid is sent as the user id.
    /// </summary>
    public void InitMusicPlayer(string token, string userId = "")
    {
        ThreadUtils.DetectCurrentPthreadKeyRemainCount("MusicPlayer Start");
        // 自动生成并本地存储 deviceId 如果已有则沿用
        string deviceid = PlayerPrefs.GetString("YSD_DEVICEID", "");
        if (String.IsNullOrEmpty(deviceid))
        {
            // The id is a random float in [0, 9.223372E+18] rendered with default formatting, for
            // example 4.123457E+18, so it carries only float precision.
            deviceid = UnityEngine.Random.Range(0.0f, 9.223372E+18f).ToString();
            PlayerPrefs.SetString("YSD_DEVICEID", deviceid);
        }

        _RtcServer.InitMusicPlayer(new AgoraInitMusicPlayerData()
        {
            AppID = Music_AppId,
            AppKey = Music_AppKey,
            Token = token,
            DeviceID = deviceid,
            UserID = String.IsNullOrEmpty(userId) ? Store.userData.uid.ToString() : userId,
            TokenExpireTime = 900,
        });
        ThreadUtils.DetectCurrentPthreadKeyRemainCount("MusicPlayer Finish");
    }
    /// <summary>
    /// filePath must not be null. Values starting with http are used unchanged; anything else is
    /// prefixed with AppConst.resPath, so "bgm/a.mp3" becomes AppConst.resPath + "bgm/a.mp3".
    /// </summary>
    public void PlayMusic(string filePath, bool isLoop = true)
    {
        string resPath = AppConst.resPath + filePath;
        if (filePath.StartsWith("http"))
        {
            resPath = filePath;
        }
        _RtcServer.PlayMusic(resPath, isLoop);
    }
    public void PauseAudioMixing()
    {
        _RtcServer.PauseAudioMixing();
    }
    public void ResumeAudioMixing()
    {
        _RtcServer.ResumeAudioMixing();
    }
    public void StopMusic()
    {
        _RtcServer.StopMusic();
    }
    //调整音乐音量
    public void SetMusicVolume(int volume = 100)
    {
        _RtcServer.SetMusicVolume(volume);
    }
    /// <summary>
    /// Reads and writes the server's recording volume directly. OnMicValueChange sets the same
    /// value from a float.
    /// </summary>
    public int CurMicValue
    {
        get
        {
            return _RtcServer.CurRecordingSignalVolume;
        }
        set
        {
            _RtcServer.CurRecordingSignalVolume = value;
        }
    }

    /// <summary>
    /// Playback counterpart of CurMicValue; OnSoundValueChange writes the same server property.
    /// </summary>
    public int CurSoundValue
    {
        get
        {
            return _RtcServer.CurPlaybackSignalVolume;
        }
        set
        {
            _RtcServer.CurPlaybackSignalVolume = value;
        }
    }
    #endregion

    public int MediaPlayerId()
    {
        return _RtcServer.MediaPlayerID();
    }

    /// <summary>
    /// Scales a fraction to a percentage and applies it to both the playout volume and the
    /// published volume. For example, 0.75 gives 75 for both. The cast truncates, so 0.999 gives
    /// 99.
    /// </summary>
    public void AdjustVolume(float volume)
    {
        int vol = (int)(volume * 100f);
        _RtcServer.AdjustPlayoutVolume(vol);
        _RtcServer.AdjustPublishSignalVolume(vol);
    }

    /// <summary>
    /// Reads back only the playout side of what AdjustVolume set.
    /// </summary>
    public int GetVolume()
    {
        return _RtcServer.GetPlayoutVolume();
    }

    /// <summary>
    /// The float cast truncates toward zero, so 42.9 sets 42.
    /// </summary>
    public void OnMicValueChange(float value)
    {
        _RtcServer.CurRecordingSignalVolume = (int)value;
    }

    public void OnSoundValueChange(float value)
    {
        _RtcServer.CurPlaybackSignalVolume = (int)value;
    }


    ///设置上报角色音量信息的时间间隔
    public void SetVolumeInterval(int value)
    {
        // Only the interval varies. Smoothing 3 and voice activity reporting match the InitSDK
        // settings.
        _RtcServer.EnableAudioVolumeIndication(value, 3, true);
    }

    /// <summary>
    /// Tracks whether the local microphone track is published. GetVolumeByUid and HasVolumeByUid
    /// use it to report uid 0 as silent. PublishMicrophoneTrack and MuteLocalAudioStream update it,
    /// but TurnOnGlobalMic and TurnOffGlobalMic leave it alone.
    /// </summary>
    public bool isOpenMic = true;

    public void PublishMicrophoneTrack(bool publish)
    {
        _RtcServer.PublishMicrophoneTrack(publish);
        isOpenMic = publish;
    }

    /// <summary>
    /// Unmuting starts the permission check first. The track is then published when mute is false,
    /// and isOpenMic follows the same value.
    /// </summary>
    public void MuteLocalAudioStream(bool mute = true, bool disChangeRole = true)
    {
        if (!mute)
        {
            CheckPermissions();
        }
        _RtcServer.PublishMicrophoneTrack(!mute);
        isOpenMic = !mute;
    }

    public void MuteRemoteAudioByUid(int uid, bool mute)
    {
        _RtcServer.MuteRemoteAudioByUid(uid, mute);
    }
    public void UpdateChannelMediaOptions(ChannelMediaOptions options)
    {
        _RtcServer.UpdateChannelMediaOptions(options);
    }



    /// <summary>
    /// Stores the flag, applies it on the server, then hands DoMsg a RecvMsg with ID -3000 whose
    /// data is the flag. Join, leave, the global mic toggles and effect start callbacks all go
    /// through here, so each of them also emits this message.
    /// </summary>
    public void MuteAllRemoteAudioStreams(bool mute)
    {
        RemoteMute = mute;
        _RtcServer.MuteAllRemoteAudioStreams(mute);

        RecvMsg _Msg = new RecvMsg()
        { 
            ID = -3000,
            m_Data = new NetResponse() { data = RemoteMute }
        };
        // Clearing first leaves this message as the only entry in ms_SysParamList when DoMsg runs.
        ILParams.Clear();
        ILParams.ms_SysParamList.Add(_Msg);
        ILCodeHelper.Get().DoFunc("DoMsg");
    }

    public void SetSubscribeAudioAllowlist(uint[] uids)
    {
        _RtcServer.SetSubscribeAudioAllowlist(uids);
    }

    public void SetSubscribeAudioBlocklist(uint[] uids)
    {
        _RtcServer.SetSubscribeAudioBlocklist(uids);
    }
    public void CreateDataSteamConfig()
    {
        _RtcServer.CreateDataSteamConfig();
    }
    #region 主频道 multiChannel
    /// <summary>
    /// An empty channel name or token only logs and returns, and the current channel is not
    /// touched.
    /// </summary>
    public void JoinChannel(string channelName = "", string token = "", string ysdToken = "")
    {
        if (string.IsNullOrEmpty(channelName))
        {
            Debugger.Log("JoinChannel channelName is null");
            return;
        }
        if (string.IsNullOrEmpty(token))
        {
            Debugger.Log("JoinChannel token is null");
            return;
        }
        // Leaving first mutes the microphone and remote audio, so every join starts with the
        // microphone unpublished and isOpenMic false.
        LeaveChannel();

        ChannelMediaOptions options = new ChannelMediaOptions();
        options.publishMicrophoneTrack.SetValue(false);
        options.autoSubscribeAudio.SetValue(true);
        options.channelProfile.SetValue(CHANNEL_PROFILE_TYPE.CHANNEL_PROFILE_LIVE_BROADCASTING);
        options.clientRoleType.SetValue(CLIENT_ROLE_TYPE.CLIENT_ROLE_BROADCASTER);
        options.enableAudioRecordingOrPlayout.SetValue(true);
        options.publishMediaPlayerAudioTrack.SetValue(true);

        // Media player ids of 0 or less leave publishMediaPlayerId unset, and the options still
        // ask to publish player audio.
        int MediaPlayerId = _RtcServer.MediaPlayerID();
        if (MediaPlayerId > 0)
        {
            options.publishMediaPlayerId.SetValue(MediaPlayerId);
        }
        int result = _RtcServer.JoinChannel(new AgoraJoinChannelData()
        {
            Token = token,
            ChannelName = channelName,
            UserID = (uint)Store.userData.uid,
            Options = options
        });
        Debugger.Log($"JoinChannel ChannelName={channelName} uid={Store.userData.uid}  ret={result}");

        // Remote audio is unmuted as soon as JoinChannel returns, whatever its result. The join
        // callback later reapplies RemoteMute, which is false by then.
        MuteAllRemoteAudioStreams(false);
    }

    //退出房间
    public void LeaveChannel()
    {
        ThreadUtils.DetectCurrentPthreadKeyRemainCount("Agora LeaveChannel Start");
        MuteLocalAudioStream(true, true);
        MuteAllRemoteAudioStreams(true);
        int ret = _RtcServer.LeaveChannel();
        Debugger.Log($"LeaveChannel ret={ret}");
        ThreadUtils.DetectCurrentPthreadKeyRemainCount("Agora LeaveChannel Finish");
    }

    public void TurnOnGlobalMic()
    {
        // Uses the server's local stream mute rather than the microphone publish flag, so
        // isOpenMic is unchanged.
        _RtcServer.MuteLocalAudioStream(false);
        MuteAllRemoteAudioStreams(false);
    }

    public void TurnOffGlobalMic()
    {
        _RtcServer.MuteLocalAudioStream(true);
        MuteAllRemoteAudioStreams(true);
    }

    public int SetClientRole(CLIENT_ROLE_TYPE role)
    {
        return _RtcServer.SetClientRole((int)role);
    }

    #endregion
    #region 子频道 multiChannel
    /// <summary>
    /// 加入一个聊天房间
    /// </summary>
    /// <param name="channelName"></param>
    /// <param name="optionalUid">0 代表玩家自己的UID</param>
    public void JoinMultiChannel(string token, string channelName, int optionalUid, bool[] channelMediaOptions = null)
    {
        var options = new ChannelMediaOptions();
        bool autoSubscribeAudio = channelMediaOptions == null || channelMediaOptions.Length <= 0 || channelMediaOptions[0]; //是否订阅所有经主频道 和其它子频道有发布的流
        options.autoSubscribeAudio.SetValue(autoSubscribeAudio);
        bool pulishMicrophoneTrack = channelMediaOptions == null || channelMediaOptions.Length <= 1 || channelMediaOptions[1];//是否推麦克风


        options.publishMicrophoneTrack.SetValue(pulishMicrophoneTrack);
        options.clientRoleType.SetValue(CLIENT_ROLE_TYPE.CLIENT_ROLE_BROADCASTER);
        var JoinChannelData = new AgoraJoinChannelData()
        {
            Token = token,
            ChannelName = channelName,
            UserID = optionalUid == 0 ? Uid : (uint)optionalUid,
            Options = options
        };

        int ret = _RtcServer.JoinChannelEx(JoinChannelData);
        Debugger.Log($"JoinChannelEx returns: {ret} {channelName} ");
    }
    //订阅指定用户的音频流
    public void SetSubscribeAudioAllowlistEx(string channelName, uint localUid, uint[] uids)
    {
        // The uid array is logged as JSON together with the server's return code.
        int ret = _RtcServer.SetSubscribeAudioAllowlistEx(channelName, localUid, uids);


        Debugger.Log($"SetSubscribeAudioAllowlistEx uids={JsonConvert.SerializeObject(uids)} ret={ret}");

    }
    /// <summary>
    /// Passes the caller's options through unchanged. optionalUid is sent as given, and 0 is not
    /// replaced with Uid.
    /// </summary>
    public void JoinOrUpdateMultiChannel(string channelName, string token, uint optionalUid, ChannelMediaOptions options)
    {
        var JoinChannelData = new AgoraJoinChannelData()
        {
            Token = token,
            ChannelName = channelName,
            UserID = optionalUid,
            Options = options
        };
        int ret = _RtcServer.JoinOrUpdateChannelEx(JoinChannelData);
        Debugger.Log($"JoinChannelEx returns: {ret} {channelName} ");
    }

    /// <summary>
    /// 推送音频流
    /// </summary>
    /// <param name="channelId"></param>
    /// <param name="muted"></param>
    /// <param name="optionalUid">0 玩家自己的UID</param>
    public void MuteSubLocalAudioStream(string channelId, bool muted, int optionalUid = 0)
    {
        // The uint cast wraps negatives, so -1 becomes 4294967295.
        _RtcServer.MuteLocalAudioStreamEx(channelId, muted, (uint)optionalUid);
    }

    /// <summary>
    /// role is applied twice, globally through SetClientRole and for this channel through options
    /// that carry only clientRoleType. The main connection's role therefore changes as well. The
    /// default 0 is cast to CLIENT_ROLE_TYPE unchanged.
    /// </summary>
    public void SetSubRole(string channelId, int role = 0, uint localUid = 0)
    {
        _RtcServer.SetClientRole(role);
        ChannelMediaOptions channelMediaOptions = new ChannelMediaOptions();
        channelMediaOptions.clientRoleType.SetValue((CLIENT_ROLE_TYPE)role);
        _RtcServer.UpdateChannelOptionsEx(channelId, localUid, channelMediaOptions);
    }

    /// <summary>
    /// 订阅频道对方的音频流
    /// </summary>
    /// <param name="channelId"></param>
    /// <param name="muted"></param>
    public void MuteSubAllRemoteAudioStreams(string channelId, bool muted, uint localUid = 0)
    {
        _RtcServer.MuteAllRemoteAudioStreamEx(channelId, muted, localUid);
    }

    public void LeaveMultiChannel(string channelId, uint localUid = 0)
    {
        // Logs the channel id with the return code; the result is not otherwise acted on.
        var ret = _RtcServer.LeaveChannelEx(channelId, localUid);
        Debugger.Log($"LeaveMultiChannel channelId={channelId} ret={ret}");
    }
    /// <summary>
    /// LeaveAllMultiChannel主要目的是保证只保存两个频道（一个是系统主频道,一个是游戏广播频道）
    /// </summary>
    public void LeaveAllMultiChannel()
    {
        _RtcServer.LeaveAllChannelEx();
    }
    /// <summary>
    /// 支持同时推送耳返消息到主频道和 某个子频道
    /// 功能二选一
    ///  消息1 推送耳返到主频道
    /// _RtcServer.AdjustRecordingSignalVolume(value);
    /// 消息2 主频道和子频道能听到自己说话 
    /// _RtcServer.AdjustRecordingSignalVolumeEx(channelId,Uid, value)
    /// 如果两个消息 使用的麦克风是同一个 则只能推送  消息1
    /// 如果两个麦克风设备不同 则消息1 和消息2可以同时推送  自己唱的歌播放到耳机里
    /// </summary>
    /// <param name="channelId"></param>
    /// <param name="volume"></param>
    public void AdjustMultiRecordingSignalVolume(string channelId, int volume, uint localUid = 0)
    {
        _RtcServer.AdjustRecordingSignalVolumeEx(channelId, localUid, volume);
    }


    /// <summary>
    /// 收到对方数据时调用此接口 确记是否可以订阅
    /// </summary>
    /// <param name="channelId"></param>
    public bool HasSubChannel(string channelId, uint localUid)
    {

        return _RtcServer.HasChannelEx(channelId, localUid);
    }
    #endregion

    /// <summary>
    /// Handler for net message -100001. obj.data must be a string path, which is played with loop
    /// count 0 and the other PlayEffect defaults.
    /// </summary>
    private void _OnPlayEffect(NetResponse obj)
    {
        PlayEffect((string)obj.data, 0);
    }

    public void PreLoadEffect(string filePath)
    {
        // Preloads under sound id 0, not under the path hash that PlayEffect assigns.
        _RtcServer.PreLoadEffect(filePath, 0);
    }

    /// <summary>
    /// 流行的网络音效，支持http地址格式
    /// </summary>
    /// <param name="url"></param>
    /// <param name="loopCount"></param>
    /// <param name="isStop"></param>
    public void PlayAgoraEffect(string url, int loopCount = 0, bool isStop = false)
    {
        // A null or empty url does nothing. Non-http values go through PlayEffect with its default
        // loop and stop settings, so the path gets the resPath prefix.
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        if (!url.StartsWith("http"))
        {
            inst.PlayEffect(url);
        }
        else
        {
            // Downloaded effects are cached under persistentDataPath/Audio/, and the folder is
            // created on first use.
            string path = Application.persistentDataPath + "/Audio/";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
                Debugger.LogError("目录不存在，创建目录:" + path);
            }

            // The cache file name is the url's string hash plus .mp3; a url hashing to -12345 maps
            // to -12345.mp3.
            string hasCodeName = url.GetHashCode().ToString() + ".mp3";

            string savePath = path + hasCodeName;
            if (!File.Exists(savePath))
            {
                // On a cache miss the url is streamed immediately while the download runs in
                // parallel, so the effect does not wait for the file.
                inst.PlayEffectByHttp(url, "", loopCount, isStop);
                // Appends .mp3 to the file name the download reports. The handler is replaced on
                // every miss, so only the latest one stays attached to w3.
                w3.DownLoadFileCompleted = (name, type, fileUrl) =>
                {
                    var localPath = path + name;
                    if (File.Exists(localPath))
                        File.Move(localPath, localPath + ".mp3");
                };

                w3.DownLoadFileAsync(url, "", path);
            }
            else
            {
                // Passing the local path as both arguments makes SoundId the hash of that path
                // rather than of the web address.
                inst.PlayEffectByHttp(savePath, savePath, loopCount, isStop);
            }
        }
    }
    /// <summary>
    /// 流行的网络音效
    /// </summary>
    /// <param name="url"></param>
    public void PlayEffectByHttp(string url, string filePath = "", int loopCount = 0, bool isStop = false)
    {
        // isStop stops every running effect before this one starts.
        if (isStop)
        {
            StopAllEffects();
        }
        string resPath = url;
        // SoundId always comes from url, even when filePath supplies the path that is actually
        // played.
        SoundId = url.GetHashCode();
        if (!string.IsNullOrEmpty(filePath))
        {
            resPath = filePath;
        }
        // Plays at the server's current effects volume, so SetEffectVolume applies to this effect.
        int effectsVolume = _RtcServer.GetEffectsVolume();
        _RtcServer.PlayEffect(SoundId, resPath, loopCount, 1, 0, effectsVolume);
    }
    public void StopAllEffects()
    {
        _RtcServer.StopAllEffects();
    }

    /// <summary>
    /// 获取此音效文件的当前播放进度。
    /// </summary>
    /// <param name="soundId"></param>
    /// <returns></returns>
    public int GetEffectCurrentPosition(int soundId)
    {
        return _RtcServer.GetEffectCurrentPosition(soundId);
    }

    /// <summary>
    /// 获取此音效文件的当前播放进度。
    /// </summary>
    /// <returns></returns>
    public int GetEffectCurrentPosition()
    {
        // Only the most recently started effect can be queried this way, because SoundId is
        // shared.
        return _RtcServer.GetEffectCurrentPosition(SoundId);
    }

    public void SetEffectVolume(int volume = 100)
    {
        _RtcServer.SetEffectsVolume(volume);
    }
    public void UnloadAllEffects()
    {
        _RtcServer.UnloadAllEffects();
    }

    /// <summary>
    /// Polling timer for the start callback of the latest PlayEffect call. The previous timer is
    /// removed once a call gets past the early returns.
    /// </summary>
    public GmTimer m_ApplayTimer;
    /// <summary>
    /// Resolves filePath like PlayMusic, picks a sound id, and plays at the current effects volume.
    /// When startCallback is given, a repeating 0.5 s timer is set up, and the callback fires once
    /// the effect reports a positive position.
    /// </summary>
    public void PlayEffect(string filePath, int loopCount = 0, bool isStop = false, Action<string> startCallback = null, bool StopOne = false, bool isRepeat = false)
    {
        ThreadUtils.DetectCurrentPthreadKeyRemainCount("Agora PlayEffect Start");
        // With an uninitialised server, nothing plays. A given callback is still invoked at once
        // and remote audio is muted, so callers waiting on it proceed; without a callback the
        // method just returns.
        if (!_RtcServer.HasInited)
        {
            //避免录制环节listen卡死
            if (startCallback != null)
            {
                startCallback(filePath);
                MuteAllRemoteAudioStreams(true);
            }
            return;
        }
        if (isStop)
            StopAllEffects();
        string resPath = AppConst.resPath + filePath;
        if (filePath.StartsWith("http"))
        {
            resPath = filePath;
        }
        // Repeat plays step the shared id and reset it to 0 on reaching 200, so 198 goes to 199
        // and then to 0. After a non-repeat play, SoundId holds a path hash, so a negative hash
        // keeps counting up from that value instead.
        if (isRepeat == true)
        {
            SoundId++;
            if (SoundId >= 200)
            {
                SoundId = 0;
            }
        }
        else
        {
            SoundId = resPath.GetHashCode();
            // StopOne skips the call when the same path's id already reports a positive position,
            // that is, while it is still playing.
            if (StopOne == true)
            {
                int tPos = GetEffectCurrentPosition(SoundId);
                if (tPos > 0)
                {
                    return;
                }
            }
        }
        Debugger.Log(resPath);
        int effectsVolume = _RtcServer.GetEffectsVolume();
        _RtcServer.PlayEffect(SoundId, resPath, loopCount, 1, 0, effectsVolume);

        ThreadUtils.DetectCurrentPthreadKeyRemainCount("Agora PlayEffect Finish");

        // Cancels any pending start timer from an earlier call, so only the newest callback can
        // fire.
        TimerManager.Instance.RemoveTimer(m_ApplayTimer); m_ApplayTimer = null;
        if (startCallback != null)
        {
            m_ApplayTimer = TimerManager.Instance.CreateTimer(TimerType.TimeScaleOfUpdate, true, 0.5f, () =>
            {
                // Reads the position of the current SoundId, so if another effect starts first,
                // that effect's position decides when this callback runs.
                if (GetEffectCurrentPosition() > 0)
                {
                    MuteAllRemoteAudioStreams(true);
                    startCallback(filePath);
                    TimerManager.Instance.RemoveTimer(m_ApplayTimer); m_ApplayTimer = null;
                }
            });
        }
    }
    public void SetAudioProfile(int type)
    {
        Debugger.Log("SetAudioProfile==="+type);
        // Both defaults are always overwritten, because every branch, including the final else,
        // assigns a profile and a scenario.
        AUDIO_PROFILE_TYPE profile = AUDIO_PROFILE_TYPE.AUDIO_PROFILE_DEFAULT;
        AUDIO_SCENARIO_TYPE scenario = AUDIO_SCENARIO_TYPE.AUDIO_SCENARIO_DEFAULT;
        // 4 maps to high quality, 3 to high quality stereo, and 2 to standard stereo, all with
        // game streaming. 1 maps to standard stereo with the default scenario, 0 to standard with
        // chorus, and any other value to standard with game streaming. For example, 3 sets
        // MUSIC_HIGH_QUALITY_STEREO with GAME_STREAMING.
        if (type == 4)
        {
            profile = AUDIO_PROFILE_TYPE.AUDIO_PROFILE_MUSIC_HIGH_QUALITY;
            scenario = AUDIO_SCENARIO_TYPE.AUDIO_SCENARIO_GAME_STREAMING;
        }
        else if (type == 3)
        {
            profile = AUDIO_PROFILE_TYPE.AUDIO_PROFILE_MUSIC_HIGH_QUALITY_STEREO;
            scenario = AUDIO_SCENARIO_TYPE.AUDIO_SCENARIO_GAME_STREAMING;
        }
        else if (type == 2)
        {
            profile = AUDIO_PROFILE_TYPE.AUDIO_PROFILE_MUSIC_STANDARD_STEREO;
            scenario = AUDIO_SCENARIO_TYPE.AUDIO_SCENARIO_GAME_STREAMING;
        }
        else if (type == 1)
        {
            profile = AUDIO_PROFILE_TYPE.AUDIO_PROFILE_MUSIC_STANDARD_STEREO;
            scenario = AUDIO_SCENARIO_TYPE.AUDIO_SCENARIO_DEFAULT;
        }
        else if (type == 0)
        {
            profile = AUDIO_PROFILE_TYPE.AUDIO_PROFILE_MUSIC_STANDARD;
            scenario = AUDIO_SCENARIO_TYPE.AUDIO_SCENARIO_CHORUS;
        }
        else
        {
            profile = AUDIO_PROFILE_TYPE.AUDIO_PROFILE_MUSIC_STANDARD;
            scenario = AUDIO_SCENARIO_TYPE.AUDIO_SCENARIO_GAME_STREAMING;
        }
        _RtcServer.SetAudioProfile((int)profile);
        _RtcServer.SetAudioScenario((int)scenario);
    }
    public int SetVoiceBeautifierPreset(VOICE_BEAUTIFIER_PRESET preset)
    {
        return _RtcServer.SetVoiceBeautifierPreset((int)preset);
    }
    public int SetAudioEffectPreset(AUDIO_EFFECT_PRESET preset)
    {
        return _RtcServer.SetAudioEffectPreset((int)preset);
    }
    public void SendSyncLrc(Selrevio.Rtc.LyricSteamData lyricSteamData)
    {
        // Sends the lyric data as JSON over the server's stream message call. A negative return
        // code is only logged.
        string sendMessage = JsonConvert.SerializeObject(lyricSteamData);

        int ret = _RtcServer.SendStreamMessage(sendMessage);
        if (ret < 0)
        {
            Debugger.Log($"SendSyncLrc() sendStreamMessage called returned: ret = {ret}");
        }
    }
    public bool GetVolumeByUid(int uid)
    {
        // uid 0 reads as silent without asking the server while the microphone is unpublished.
        // Otherwise the server check uses a fixed threshold of 4.
        if (uid == 0 && isOpenMic == false)
        {
            return false;
        }
        return _RtcServer.GetVolumeByUid(uid, 4);
    }
    public bool HasVolumeByUid(int uid, int minVolume = 4)
    {
        // Follows the same rule as GetVolumeByUid but takes a caller-chosen threshold, which
        // defaults to 4.
        if (uid == 0 && isOpenMic == false)
        {
            return false;
        }
        return _RtcServer.HasVolumeByUid(uid, minVolume);
    }

    public int GetVolumeValueByUid(int uid)
    {
        // Has no isOpenMic check, so uid 0 returns whatever the server holds even while the
        // microphone is unpublished.
        return _RtcServer.GetVolumeValueByUid(uid);
    }

    public int EnableInEarMonitoring(bool enabled, int includeAudioFilters)
    {
        return _RtcServer.EnableInEarMonitoring(enabled, includeAudioFilters);
    }

    /// <summary>
    /// 设置耳返信号的音量。
    /// </summary>
    /// <param name="volume">耳返信号音量。音量范围为 0（最小值）~ 100（最大值）</param>
    /// <returns>返回 0: 方法调用成功 <0: 方法调用失败
    ///INT_MIN: 未定义错误。</returns>
    public int SetInEarMonitoringVolume(int volume)
    {
        return _RtcServer.SetInEarMonitoringVolume(volume);
    }

    /// <summary>
    /// 启用说话音量提示。
    /// </summary>
    /// <param name="interval">指定音量提示的时间间隔：
    ///≤ 0: 禁用音量提示功能
    ///> 0: 返回音量提示的时间间隔，最小值为 ＞ 82，建议设置为大于 200 毫秒。
    /// </param>
    /// <param name="smooth">平滑系数可以放缓音量指示的波动。该值越大，波动越小。取值范围 [0,10]，推荐值为 3</param>
    /// <param name="reportVad">是否开启本地语音识别。还可用于屏蔽键盘的声音：
    /// true: 开启本地语音识别  在报告音量提示的总周期内，只有当 userId 中包含本地用户且本地用户发言时，totalVolume 和 vad 有效。  
    ///   
    ///在其他情况下，totalVolume 为 0 且 vad 为 false。 即使 userId 包含本地用户，本地用户屏蔽本地采集的音频时检测不到本地采集的语音。  
    /// 
    ///false: （默认）禁用本地语音识别 在报告音量提示的总周期内，totalVolume 有效而 vad 始终为 false
    ///</param>
    /// <returns>返回 0: 方法调用成功 <0: 方法调用失败
    ///INT_MIN: 未定义错误。</returns>
    public int EnableAudioVolumeIndication(int interval, int smooth, bool reportVad)
    {
        return _RtcServer.EnableAudioVolumeIndication(interval, smooth, reportVad);
    }
    void Update()
    {
        // Advances the server once per frame.
        _RtcServer?.Update();
    }
}
