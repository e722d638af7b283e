/*
 * A lazily created singleton facade that implements the RTC interfaces by forwarding nearly every
 * call to a BaseRtcServer backend chosen in SetUseSDKType, so that method must run before any
 * forwarded member or the call throws NullReferenceException on the null _Impl. Most Notice*
 * handlers do not act at once: they enqueue an action on a ConcurrentQueue, and Update drains it,
 * so the work runs on whatever thread calls Update. Queued handlers usually wrap a payload in a
 * RecvMsg with a negative ID, place it in ILParams.ms_SysParamList and call "DoMsg" through
 * ILCodeHelper. Join, rejoin and leave delegates instead run immediately on the caller's thread.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrevio.Rtc
{
    public class SelrevioRtcServer : ISelrevioSetRtcSDK, ISelrevioRtcServerLifecycle,
        ISelrevioRtcAudioMixing,
        ISelrevioRtcChannel, ISelrevioRtcChannelEx, ISelrevioRtcDataSync, ISelrevioRtcEffect,
        ISelrevioRtcMusic, ISelrevioRtcScore,
        ISelrevioRtcCallBack, ISDKNotification, ISelrevioRtcSetting, ISelrevioRtcVolumeCheck
    {
        private static SelrevioRtcServer _instance;
        public static SelrevioRtcServer Instance
        {
            get
            {
                // The instance is created on the first read of Instance, and the same object is
                // returned afterward.
                if (_instance == null)
                {
                    _instance = new SelrevioRtcServer();
                }

                return _instance;
            }
        }

        private BaseRtcServer _Impl;

        public void SetUseSDKType(RtcType type)
        {
            // The switch expression has a single Agora arm, so any other RtcType value throws
            // SwitchExpressionException and leaves _Impl as it was. Calling it again with Agora
            // replaces the backend with a new object that receives this facade.
            _Impl = type switch
            {
                RtcType.Agora => new SelrevioAgoraServer(this),
            };
        }

        /// <summary>
        /// These values live on the backend, so they reset whenever SetUseSDKType installs a new
        /// one.
        /// </summary>
        public int CurRecordingSignalVolume { get => _Impl.CurRecordingSignalVolume; set => _Impl.CurRecordingSignalVolume = value; }
        public int CurPlaybackSignalVolume { get => _Impl.CurPlaybackSignalVolume; set => _Impl.CurPlaybackSignalVolume = value; }

        public bool HasInited => _Impl.HasInited;
        public bool NeedCalculateLocalBPM { get => _Impl.NeedCalculateLocalBPM; set => _Impl.NeedCalculateLocalBPM = value; }
        public bool NeedCalculateRemoteBPM { get => _Impl.NeedCalculateRemoteBPM; set => _Impl.NeedCalculateRemoteBPM = value; }

        /// <summary>
        /// Needs SetUseSDKType first; HasInited reports the backend's own flag.
        /// </summary>
        public void InitSDK(BaseRTCInitConfig config)
        {
            _Impl.InitSDK(config);
        }

        public int InitMusicPlayer(InitMusicPlayerBaseData data) => _Impl.InitMusicPlayer(data);

        public int MediaPlayerID() => _Impl.MediaPlayerID();

        /// <summary>
        /// Forwards only: _Impl, the callback queue and the audio buffer are left as they are.
        /// </summary>
        public void Release() => _Impl.Release();

        public int PlayMusic(string filePath, bool isLoop = true) => _Impl.PlayMusic(filePath, isLoop);
        public int PauseAudioMixing() => _Impl.PauseAudioMixing();
        public int ResumeAudioMixing() => _Impl.ResumeAudioMixing();
        public int StopMusic() => _Impl.StopMusic();
        public int SetMusicVolume(int volume = 100) => _Impl.SetMusicVolume(volume);

        public int JoinChannel(JoinChannelBaseData data) => _Impl.JoinChannel(data);
        public int LeaveChannel() => _Impl.LeaveChannel();

        /// <summary>
        /// Public multicast fields that callers can add to or overwrite; each Notice method below
        /// invokes its delegate synchronously and skips it when it is null.
        /// </summary>
        public OnJoinOrLeaveChannel OnJoinChannelDelegate;
        public OnJoinOrLeaveChannel OnReJoinChannelDelegate;
        public OnJoinOrLeaveChannel OnLeaveChannelDelegate;
        public void SetRecordingSignalVolume(int volume)
        {
            // The value is stored on the property first and then applied, so
            // CurRecordingSignalVolume reflects the last requested level even if the backend call
            // fails.
            CurRecordingSignalVolume = volume;
            _Impl.SetRecordingSignalVolume(volume);
        }

        public void SetPlaybackSignalVolume(int volume)
        {
            CurPlaybackSignalVolume = volume;
            _Impl.SetPlaybackSignalVolume(volume);
        }

        /// <summary>
        /// The defaults (1400, 3, true) go to the backend unchanged; nothing here checks ranges.
        /// </summary>
        public int EnableAudioVolumeIndication(int interval = 1400, int smooth = 3, bool reportVad = true)
            => _Impl.EnableAudioVolumeIndication(interval, smooth, reportVad);

        public int MuteAllRemoteAudioStreams(bool mute) => _Impl.MuteAllRemoteAudioStreams(mute);
        public int MuteLocalAudioStream(bool mute) => _Impl.MuteLocalAudioStream(mute);
        public int SetClientRole(int role) => _Impl.SetClientRole(role);
        public int MuteRemoteAudioByUid(int uid, bool mute) => _Impl.MuteRemoteAudioByUid(uid, mute);

        public int PublishMicrophoneTrack(bool publish) => _Impl.PublishMicrophoneTrack(publish);
        public int UpdateChannelMediaOptions(object options) => _Impl.UpdateChannelMediaOptions(options);

        public int CreateDataSteamConfig() => _Impl.CreateDataSteamConfig();

        public int SetSubscribeAudioAllowlist(uint[] uids) => _Impl.SetSubscribeAudioAllowlist(uids);
        public int SetSubscribeAudioBlocklist(uint[] uids) => _Impl.SetSubscribeAudioBlocklist(uids);

        public int JoinChannelEx(JoinChannelBaseData data) => _Impl.JoinChannelEx(data);

        public int JoinOrUpdateChannelEx(JoinChannelBaseData data) => _Impl.JoinOrUpdateChannelEx(data);

        public int LeaveChannelEx(string channelId, uint uid) => _Impl.LeaveChannelEx(channelId, uid);
        public void LeaveAllChannelEx() => _Impl.LeaveAllChannelEx();

        public int MuteLocalAudioStreamEx(string channelId, bool muted, uint optionalUid) => _Impl.MuteLocalAudioStreamEx(channelId, muted, optionalUid);

        public int UpdateChannelOptionsEx(string channelId, uint uid, object options) => _Impl.UpdateChannelOptionsEx(channelId, uid, options);
        public int MuteAllRemoteAudioStreamEx(string channelId, bool muted, uint uid) => _Impl.MuteAllRemoteAudioStreamEx(channelId, muted, uid);
        public int AdjustRecordingSignalVolumeEx(string channelId, uint uid, int volume) => _Impl.AdjustRecordingSignalVolumeEx(channelId, uid, volume);
        public bool HasChannelEx(string channelId, uint uid) => _Impl.HasChannelEx(channelId, uid);

        public int SetSubscribeAudioAllowlistEx(string channelId, uint uid, uint[] allowlist) =>
            _Impl.SetSubscribeAudioAllowlistEx(channelId, uid, allowlist);


        public int SendStreamMessage(string json) => _Impl.SendStreamMessage(json);

        public int PreLoadEffect(string filePath, int startPos = 0) => _Impl.PreLoadEffect(filePath, startPos);
        public int PlayEffect(int soundId,
            string path,
            int loopCount = 0,
            float pitch = 1,
            float pan = 0,
            int volume = 0) => _Impl.PlayEffect(soundId,
            path,
            loopCount,
            pitch,
            pan,
            volume);

        public int GetEffectsVolume() => _Impl.GetEffectsVolume();
        public void StopAllEffects() => _Impl.StopAllEffects();
        public int GetEffectCurrentPosition(int soundId) => _Impl.GetEffectCurrentPosition(soundId);
        public int SetEffectsVolume(int volume = 100) => _Impl.SetEffectsVolume(volume);
        public int UnloadAllEffects() => _Impl.UnloadAllEffects();

        /// <summary>
        /// The song-code player and scoring calls from Open to ResumeScore pass their arguments and
        /// results through unchanged.
        /// </summary>
        public int Open(long songCode, long startPos = 0) => _Impl.Open(songCode, startPos);
        public int SetLoopCount(int count) => _Impl.SetLoopCount(count);
        public int Play() => _Impl.Play();
        public int Resume() => _Impl.Resume();
        public int Pause() => _Impl.Pause();
        public int Stop() => _Impl.Stop();
        public int Seek(long newPos) => _Impl.Seek(newPos);
        public int SetPlayMode(int mode) => _Impl.SetPlayMode(mode);
        public long GetSongCode(string songId, string jsonOption) => _Impl.GetSongCode(songId, jsonOption);
        public int IsPreloaded(long songCode) => _Impl.IsPreloaded(songCode);
        public int PreLoadSong(long songCode) => _Impl.PreLoadSong(songCode);
        public int RemoveCache(long songCode) => _Impl.RemoveCache(songCode);
        public string GetLyric(long songCode) => _Impl.GetLyric(songCode);
        public int GetState() => _Impl.GetState();
        public void AdjustPlayoutVolume(int volume) => _Impl.AdjustPlayoutVolume(volume);
        public void AdjustPublishSignalVolume(int volume) => _Impl.AdjustPublishSignalVolume(volume);
        public int GetPlayoutVolume() => _Impl.GetPlayoutVolume();
        public int RenewToken(string newToken) => _Impl.RenewToken(newToken);
        public long GetDuration() => _Impl.GetDuration();
        public long GetPlayPosition() => _Impl.GetPlayPosition();
        public int StartScore(long songCode) => _Impl.StartScore(songCode);
        public int StopScore() => _Impl.StopScore();
        public int SetScoreLevel(int level) => _Impl.SetScoreLevel(level);
        public int PauseScore() => _Impl.PauseScore();
        public int ResumeScore() => _Impl.ResumeScore();

        protected System.Collections.Concurrent.ConcurrentQueue<System.Action> _CallBackQueue = new();
        /// <summary>
        /// Runs actions until TryDequeue finds the queue empty, so actions enqueued by other
        /// threads while it is draining run in the same call. If an action throws, the exception
        /// leaves Update and the rest stay queued for the next call.
        /// </summary>
        public void Update()
        {
            while (_CallBackQueue.TryDequeue(out var action))
            {
                action();
            }
        }

        public void AddCallBack(System.Action action)
        {
            // Null actions are dropped here so Update never invokes a null delegate.
            if (action == null) return;
            _CallBackQueue.Enqueue(action);
        }


        public void NoticeError(int err, string msg)
        {
            // Logged immediately on the calling thread, not queued.
            Debugger.LogError($"[SelrevioRtcServer] NoticeError  err = {err}, msg = {msg}");
        }

        /// <summary>
        /// The user-joined, user-offline and role-change notices are accepted and ignored.
        /// </summary>
        public void NoticeOnUserJoined(uint remoteUid, int elapsed)
        {
        }

        public void NoticeOnUserOffline(uint remoteUid)
        {
        }

        public void NoticeOnClientRoleChanged(Agora.Rtc.CLIENT_ROLE_TYPE oldRole, Agora.Rtc.CLIENT_ROLE_TYPE newRole)
        {
        }

        public void NoticeJoinChannel(string channelId, uint localUid, int elapsed = 0)
        {
            // The message is sent at the next Update, but the delegate below fires now, so
            // delegate handlers normally run before the message goes out.
            AddCallBack(() =>
            {
                Debugger.Log($"[SelrevioRtcServer] NoticeJoinChannel channelId={channelId} localUid={localUid}");
                var sdkBack = new SDKBackData()
                {
                    subType = 10000,
                    code = 0,
                    channelName = channelId,
                    elapsed = elapsed
                };
                AMessageEvent.DoMessageStr(1, JsonConvert.SerializeObject(sdkBack));
            });
            OnJoinChannelDelegate?.Invoke(channelId, localUid);
        }

        public void NoticeReJoinChannel(string channelId, uint localUid)
        {
            // Rejoin and leave only log and invoke their delegate; no message is queued.
            Debugger.Log($"[SelrevioRtcServer] NoticeReJoinChannel channelId={channelId} localUid={localUid}");
            OnReJoinChannelDelegate?.Invoke(channelId, localUid);
        }

        public void NoticeLeaveChannel(string channelId, uint localUid)
        {
            Debugger.Log($"[SelrevioRtcServer] NoticeLeaveChannel channelId={channelId} localUid={localUid}");
            OnLeaveChannelDelegate?.Invoke(channelId, localUid);
        }
        
        public void NoticeRemoteMute(uint remoteUid, bool muted)
        {
            // Captured values are serialized when the action runs; for uid 5 muted true, data is
            // the string {"uid":5,"muted":true}.
            AddCallBack(() =>
            {
                var msg = new RecvMsg();
                msg.ID = -4000;
                msg.m_Data = new NetResponse();
                msg.m_Data.data = JsonConvert.SerializeObject(new {uid = remoteUid, muted = muted});
                // The parameter store is reset, this message is added to ms_SysParamList and
                // "DoMsg" is called by name. Every queued handler below repeats this sequence, and
                // because Update runs actions one after another, the sequences never interleave.
                ILParams.Clear();
                ILParams.ms_SysParamList.Add(msg);
                ILCodeHelper.Get().DoFunc("DoMsg");
            });
        }
        
        public void NoticeLocalMute(uint oldState, uint newState)
        {
            AddCallBack(() =>
            {
                var msg = new RecvMsg();
                msg.ID = -4001;
                msg.m_Data = new NetResponse();
                // For example, old state 0 and new state 1 give {"oldState":0,"newState":1}.
                msg.m_Data.data = JsonConvert.SerializeObject(new {oldState = oldState, newState = newState});
                ILParams.Clear();
                ILParams.ms_SysParamList.Add(msg);
                ILCodeHelper.Get().DoFunc("DoMsg");
            });
        }
        
        public void NoticeVolume()
        {
            AddCallBack(() =>
            {
                // No m_Data is assigned, so the receiver gets only the ID with no payload.
                var msg = new RecvMsg();
                msg.ID = -1000;
                ILParams.Clear();
                ILParams.ms_SysParamList.Add(msg);
                ILCodeHelper.Get().DoFunc("DoMsg");
            });
        }

        public void NoticeSelfVolume(uint volume, uint vad, double pitch)
        {
            AddCallBack(() =>
            {
                var msg = new RecvMsg();
                msg.ID = -1001;
                msg.m_Data = new NetResponse();
                // For volume 120, vad 1 and pitch 0 this produces
                // {"volume":120,"vad":1,"pitch":0.0}.
                msg.m_Data.data = JsonConvert.SerializeObject(
                    new {volume = volume, vad = vad, pitch = pitch}
                );
                ILParams.Clear();
                ILParams.ms_SysParamList.Add(msg);
                ILCodeHelper.Get().DoFunc("DoMsg");
            });
        }

        public void NoticeStreamMessage(uint remoteUid, int streamId, string json)
        {
            AddCallBack(() =>
            {
                // A plain substring test on the raw text: only a message containing
                // "cmd":"setLrcTime" with no space around the colon is forwarded, and every other
                // stream message is dropped. A null json throws NullReferenceException when the
                // action runs inside Update.
                if (json.Contains("\"cmd\":\"setLrcTime\""))
                {
                    var steamData = JsonConvert.DeserializeObject<LyricSteamData>(json);
                    var msg = new RecvMsg();
                    msg.ID = -100000;
                    msg.m_Data = new NetResponse();
                    // Unlike the mute handlers, the payload is the deserialized LyricSteamData
                    // object, not a JSON string.
                    msg.m_Data.data = steamData;
                    ILParams.Clear();
                    ILParams.ms_SysParamList.Add(msg);
                    ILCodeHelper.Get().DoFunc("DoMsg");
                }
            });
        }

        public void NoticePositionChanged(long positionMs, long timestampMs
        )
        {
            AddCallBack(() =>
            {
                var msg = new RecvMsg();
                msg.ID = -10010;
                var netMsg = new NetResponse();
                // Position and timestamp travel as a typed object; they are passed as received,
                // with no unit conversion.
                var data = new MeidaPositionData() {positionMs = positionMs, timestampMs = timestampMs};
                netMsg.data = data;
                msg.m_Data = netMsg;
                ILParams.Clear();
                ILParams.ms_SysParamList.Add(msg);
                ILCodeHelper.Get().DoFunc("DoMsg");
            });
        }

        public void NoticePlayerStateChanged(
            Agora.Rtc.MEDIA_PLAYER_STATE
                state,
            Agora.Rtc.MEDIA_PLAYER_REASON
                reason
        )
        {
            AddCallBack(() =>
            {
                var msg = new RecvMsg();
                msg.ID = -10011;
                var netMsg = new NetResponse();
                // The reason argument is stored in the field named error.
                var data = new PlayerStateData() {state = state, error = reason};
                netMsg.data = data;
                msg.m_Data = netMsg;
                ILParams.Clear();
                ILParams.ms_SysParamList.Add(msg);
                ILCodeHelper.Get().DoFunc("DoMsg");
            });
        }

        public void NoticePreloadEvent(string src,
            Agora.Rtc.PLAYER_PRELOAD_EVENT
                @event)
        {
            AddCallBack(() =>
            {
                var msg = new RecvMsg();
                msg.ID = -10012;
                var netMsg = new NetResponse();
                // The source string and preload event are forwarded as received.
                var data = new PreloadEventData() {src = src, @event = @event};
                netMsg.data = data;
                msg.m_Data = netMsg;
                ILParams.Clear();
                ILParams.ms_SysParamList.Add(msg);
                ILCodeHelper.Get().DoFunc("DoMsg");
            });
        }

        public void NoticeOnLyricResult(string requestId,
            long songCode,
            string lyricUrl,
            int songOffsetBegin,
            int songOffsetEnd,
            int lyricOffset,
            Agora.Rtc.MusicContentCenterStateReason reason)
        {
            AddCallBack(() =>
            {
                var msg = new RecvMsg();
                msg.ID = -10000;
                var netMsg = new NetResponse();
                // The lyricUrl argument is stored in lyricPath, and reason is not included in the
                // message.
                var data = new MediaLyricData()
                {
                    requestId = requestId,
                    songCode = songCode,
                    lyricPath = lyricUrl,
                    songOffsetBegin = songOffsetBegin,
                    songOffsetEnd = songOffsetEnd,
                    lyricOffset = lyricOffset,
                };
                netMsg.data = data;
                msg.m_Data = netMsg;
                ILParams.Clear();
                ILParams.ms_SysParamList.Add(msg);
                ILCodeHelper.Get().DoFunc("DoMsg");
            });
        }

        public void NoticeOnPreLoadEvent(string requestId,
            long songCode,
            int percent,
            string lyricPath,
            Agora.Rtc.MusicContentCenterState status,
            Agora.Rtc.MusicContentCenterStateReason reason)
        {
            AddCallBack(() =>
            {
                var msg = new RecvMsg();
                msg.ID = -10004;
                var netMsg = new NetResponse();
                // This reuses MediaLyricData but fills only requestId, songCode and percent;
                // lyricPath, status and reason are not placed in the message.
                var data = new MediaLyricData()
                {
                    requestId = requestId,
                    songCode = songCode,
                    percent = percent,
                };
                netMsg.data = data;
                msg.m_Data = netMsg;
                ILParams.Clear();
                ILParams.ms_SysParamList.Add(msg);
                ILCodeHelper.Get().DoFunc("DoMsg");
            });
        }

        public void NoticeOnStartScoreResult(long songCode,
            Agora.Rtc.MusicContentCenterState status,
            Agora.Rtc.MusicContentCenterStateReason reason)
        {
            AddCallBack(() =>
            {
                var msg = new RecvMsg();
                msg.ID = -10005;
                var netMsg = new NetResponse();
                // Only songCode is filled in; status and reason are not carried.
                var data = new MediaLyricData()
                {
                    songCode = songCode,
                };
                netMsg.data = data;
                msg.m_Data = netMsg;
                ILParams.Clear();
                ILParams.ms_SysParamList.Add(msg);
                ILCodeHelper.Get().DoFunc("DoMsg");
            });
        }

        public void NoticeOnPitch(long songCode, Agora.Rtc.RawScoreData rawScoreData)
        {
            AddCallBack(() =>
            {
                var msg = new RecvMsg();
                msg.ID = -10003;
                var netMsg = new NetResponse();
                // The engine's RawScoreData value itself is the payload, with no conversion.
                netMsg.data = rawScoreData;
                msg.m_Data = netMsg;
                ILParams.Clear();
                ILParams.ms_SysParamList.Add(msg);
                ILCodeHelper.Get().DoFunc("DoMsg");
            });
        }


        public void NoticeOnLineScore(long songCode,
            Agora.Rtc.LineScoreData
                lineScoreData)
        {
            AddCallBack(() =>
            {
                var msg = new RecvMsg();
                msg.ID = -10002;
                var netMsg = new NetResponse();
                // As with pitch, the LineScoreData value is passed through as received.
                netMsg.data = lineScoreData;
                msg.m_Data = netMsg;
                ILParams.Clear();
                ILParams.ms_SysParamList.Add(msg);
                ILCodeHelper.Get().DoFunc("DoMsg");
            });
        }

        public void NoticeOnRecordAudioRecv(byte[] temp, int frequency, int channels)
        {
            // Conversion and analysis run inside the queued action, so audio frames are processed
            // on the Update thread, not the thread that delivered them.
            AddCallBack(() =>
            {
                try
                {
                    // _RecordStoreLocker is held while the shared _AllSecond buffer is appended
                    // to, trimmed and copied.
                    lock (_RecordStoreLocker)
                    {
                        var tempFloat = ConvertByteToFloat16(temp);

                        _AllSecond.AddRange(tempFloat);

                        // The buffer is capped at 2048 samples per channel: with 2 channels the
                        // cap is 4096, so a buffer of 5000 loses its first 904 samples and keeps
                        // the newest 4096.
                        if (_AllSecond.Count > 2048 * channels)
                        {
                            _AllSecond.RemoveRange(0, _AllSecond.Count - 2048 * channels);
                        }

                        // ToArray hands the analyzer a copy of the current window, up to the cap,
                        // on every frame.
                        _RealtimeRhythmAnalyzer.AnalyzeOnce(_AllSecond.ToArray(), frequency, channels);
                    }
                }
                catch (System.Exception e)
                {
                    // Any failure in conversion or analysis is logged as a warning and swallowed,
                    // so one bad frame does not stop Update from draining the rest of the queue.
                    Debugger.LogWarning(e);
                }
            });
        }

        public void NoticeOnUserMuteVideo(uint remoteUid, string channelId, bool muted)
        {
            AddCallBack(() =>
            {
                // The payload type is UserMuteAudioData, filled with channel, uid and muted flag
                // under ID -100002.
                var msg = new RecvMsg();
                msg.ID = -100002;
                var netMsg = new NetResponse();
                var data = new UserMuteAudioData();
                data.channelId = channelId;
                data.uid = remoteUid;
                data.muted = muted;
                netMsg.data = data;
                msg.m_Data = netMsg;
                ILParams.Clear();
                ILParams.ms_SysParamList.Add(msg);
                ILCodeHelper.Get().DoFunc("DoMsg");
            });
        }
        
        /// <summary>
        /// These three fields persist across frames; _AllSecond grows until it reaches the cap set
        /// in NoticeOnRecordAudioRecv.
        /// </summary>
        private object _RecordStoreLocker = new();
        private List<float> _AllSecond = new List<float>();
        private RealtimeRhythmAnalyzer _RealtimeRhythmAnalyzer = new RealtimeRhythmAnalyzer();
        internal static float[] ConvertByteToFloat16(byte[] byteArray)
        {
            // Each pair of bytes becomes one sample; with an odd length the last byte is ignored,
            // so 5 bytes give 2 floats.
            float[] floatArray = new float[byteArray.Length / 2];
            for (int i = 0; i < floatArray.Length; i++)
            {
                // BitConverter reads a signed 16-bit value in machine byte order and divides it by
                // 32768, giving -1.0 to just under 1.0; on little-endian hardware bytes 0x00, 0x40
                // read as 16384, which gives 0.5.
                floatArray[i] = System.BitConverter.ToInt16(byteArray, i * 2) / 32768.0f;
            }

            return floatArray;
        }

        /// <summary>
        /// Like the other handlers, this dispatches through the queue when Update drains it.
        /// </summary>
        public void NoticeOnCDNTokenWillExpire()
        {
            AddCallBack(() =>
            {
                var msg = new RecvMsg();
                msg.ID = -10020;
                var netMsg = new NetResponse();
                // An empty NetResponse is attached, whereas NoticeVolume attaches none.
                msg.m_Data = netMsg;
                ILParams.Clear();
                ILParams.ms_SysParamList.Add(msg);
                ILCodeHelper.Get().DoFunc("DoMsg");
            });
        }

        /// <summary>
        /// The audio profile, scenario, voice and in-ear settings are passed to the backend as
        /// plain ints, without mapping or checks.
        /// </summary>
        public int SetAudioProfile(int type) => _Impl.SetAudioProfile(type);

        public int SetAudioScenario(int type) => _Impl.SetAudioScenario(type);

        public int SetVoiceBeautifierPreset(int preset) => _Impl.SetVoiceBeautifierPreset(preset);

        public int SetAudioEffectPreset(int preset) => _Impl.SetAudioEffectPreset(preset);

        public int EnableInEarMonitoring(bool enabled, int includeAudioFilters) =>
            _Impl.EnableInEarMonitoring(enabled, includeAudioFilters);

        public int SetInEarMonitoringVolume(int volume)
            => _Impl.SetInEarMonitoringVolume(volume);


        /// <summary>
        /// Volume data is read from the backend when accessed; this class keeps no copy of its own.
        /// </summary>
        public Dictionary<int, AudioVolumeData> SpeakersDic => _Impl.SpeakersDic;
        /// <summary>
        /// The minVolume default of 4 is passed to the backend unchanged, which applies it as the
        /// threshold.
        /// </summary>
        public bool GetVolumeByUid(int uid, int minVolume = 4) => _Impl.GetVolumeByUid(uid, minVolume);

        public bool HasVolumeByUid(int uid, int minVolume = 4) => _Impl.HasVolumeByUid(uid, minVolume);

        public int GetVolumeValueByUid(int uid) => _Impl.GetVolumeValueByUid(uid);
    }
}
