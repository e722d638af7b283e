/*
 * Adapts the Agora RTC SDK to the BaseRtcServer hooks. It owns one engine, that engine's music
 * content center and one music player, and it passes SDK callbacks back to the SelrevioRtcServer
 * given to the constructor. OnInitSDK must run first to create the engine, register observers and
 * set up the content center. OnInitMusicPlayer then adds the vendor and creates the player, and
 * OnRelease tears all of it down. Most hooks return -1, or do nothing, while the object they need
 * is null. Shared state covers the cached main-channel options, the data stream id, a list of
 * extra-channel connections and the speaker volume table that volume callbacks fill.
 */
using System;
using System.Collections.Generic;
using Agora.Rtc;
using System.Text;

namespace Selrevio.Rtc
{
    internal class SelrevioAgoraServer : BaseRtcServer
    {
        /// <summary>
        /// Null until OnInitSDK runs and again after OnRelease. Most hooks test it first and return
        /// -1 while it is null.
        /// </summary>
        internal IRtcEngine RtcEngine;
        
        /// <summary>
        /// The same object as RtcEngine, cast to its extended interface for the multi-channel calls
        /// that take an RtcConnection.
        /// </summary>
        internal IRtcEngineEx RtcEngineEx;
        
        private AgoraRTCInitConfig _InitConfigData;

        internal IMusicContentCenter MusicContentCenter;
        internal IMusicPlayer MusicPlayer;
        /// <summary>
        /// Records whether OnInitMusicPlayer has done its full setup. OnRelease resets it so that
        /// the next call repeats that setup.
        /// </summary>
        private bool _IsInit = false;
        
        private MusicContentCenterVendorID _MusicContentCenterVendorID;

        private readonly SelrevioRtcServer _SelrevioServer;

        private AgoraSDKHandlerConfig _AgoraSDKHandlerConfig;

        /// <summary>
        /// Options for the main channel, kept from the last join or UpdateChannelMediaOptions call
        /// so that OnPublishMicrophoneTrack can change one flag and resend them. Cleared on leave.
        /// </summary>
        private ChannelMediaOptions _RtcEngineOptions;

        /// <summary>
        /// Filled by OnCreateDataSteamConfig and read by OnSendStreamMessage, so a stream must be
        /// created before messages are sent.
        /// </summary>
        private int _StreamId;

        /// <summary>
        /// Extra-channel connections identified by channel id and local uid. Added on JoinChannelEx
        /// and removed by the leave hooks or by the OnLeaveChannel callback.
        /// </summary>
        private List<RtcConnection> _RtcConnections = new List<RtcConnection>();

        /// <summary>
        /// Reused for every local volume report, so the entry stored under key 0 is overwritten in
        /// place each time.
        /// </summary>
        private AudioVolumeData _SelfAudioVolumeData = new AudioVolumeData();

        /// <summary>
        /// Pool of objects for remote volume reports, indexed by position in the speakers array. It
        /// starts with three objects and grows when a report lists more speakers.
        /// </summary>
        private List<AudioVolumeData> _RemoteAudioVolumeDataList = new List<AudioVolumeData>(3)
        {
            new AudioVolumeData(),
            new AudioVolumeData(),
            new AudioVolumeData()
        };

        /// <summary>
        /// Keeps the server that receives every Notice call and builds the SDK handler objects,
        /// each given this instance.
        /// </summary>
        public SelrevioAgoraServer(SelrevioRtcServer server)
        {
            _SelrevioServer = server;
           
            // The handler objects are built once here and reused by every init after a release,
            // because OnRelease does not replace them.
            _AgoraSDKHandlerConfig = new AgoraSDKHandlerConfig
            {
                UserEventHandler = new UserEventHandler(this),
                AudioFrameObserver = new AudioFrameObserver(this),
                MediaPlayerSourceObserver = new MediaPlayerSourceObserver(this),
                UserMusicContentCenterEventHandler = new UserMusicContentCenterEventHandler(this),
                ScoreEventHandler = new ScoreEventHandler(this)
            };
        }
        
        protected override void OnInitSDK(BaseRTCInitConfig config)
        {
            Debugger.Log(_Name()+" OnInitSDK");
            var data = config as AgoraRTCInitConfig;
            _InitConfigData = data;
            // The vendor is fixed here. The renew paths and song code lookups all use this same
            // id.
            _MusicContentCenterVendorID = MusicContentCenterVendorID.Vendor_MiGu;
            // Order matters: registering handlers and fetching the content center both need the
            // engine that _InitEngine creates.
            _InitEngine();
            _InitEventHandler();
            _InitMusicContentCenter();

            // Set only after all three steps, so an exception from the content center leaves the
            // SDK marked uninitialised.
            _HasInited = true;
        }
        
        private void _InitEngine()
        {
            RtcEngine = Agora.Rtc.RtcEngine.CreateAgoraRtcEngine();
            RtcEngineContext context = new RtcEngineContext();
            context.appId = _InitConfigData.AppID;
            context.channelProfile = _InitConfigData.ChannelProfile;
            context.audioScenario = _InitConfigData.AudioScenario;
            // The area code and the error-only log level are fixed here; the log path and file
            // size come from the config.
            context.areaCode = AREA_CODE.AREA_CODE_CN;
            LogConfig logConfig = new LogConfig(_InitConfigData.LogPath, _InitConfigData.LogFileSize, LOG_LEVEL.LOG_LEVEL_ERROR);
            context.logConfig = logConfig;
            int result =RtcEngine.Initialize(context);
            Debugger.Log($"{_Name()} RtcEngine.Initialize appid={context.appId} ret={result}");
            // The extended interface comes from casting the same engine, not from creating a
            // second one.
            RtcEngineEx = (IRtcEngineEx)RtcEngine;
            // Volume reporting and the default recording and playback levels are applied right
            // after Initialize, so they hold before any channel is joined.
            EnableAudioVolumeIndication(_InitConfigData.Interval, _InitConfigData.Smooth, _InitConfigData.ReportVad);
            RtcEngine.EnableAudio();
            SetRecordingSignalVolume(_InitConfigData.DefaultRecordingVolume);
            SetPlaybackSignalVolume(_InitConfigData.DefaultPlaybackVolume);
        }

        private void _InitEventHandler()
        {
            RtcEngine.InitEventHandler(_AgoraSDKHandlerConfig.UserEventHandler);
            // The observer is registered at the recording position in raw-data mode, which is what
            // feeds OnRecordAudioFrame with microphone audio.
            RtcEngine.RegisterAudioFrameObserver(_AgoraSDKHandlerConfig.AudioFrameObserver,
                AUDIO_FRAME_POSITION.AUDIO_FRAME_POSITION_RECORD, OBSERVER_MODE.RAW_DATA);
            // Sample rate, channel count, mode and samples per call for each position come from
            // the config.
            RtcEngine.SetRecordingAudioFrameParameters(_InitConfigData.RecordingAudioFrameParameters.SampleRate, 
                _InitConfigData.RecordingAudioFrameParameters.Channel, 
                _InitConfigData.RecordingAudioFrameParameters.Type,
                _InitConfigData.RecordingAudioFrameParameters.SamplePerCall);
            RtcEngine.SetPlaybackAudioFrameParameters(_InitConfigData.PlaybackAudioFrameParameters.SampleRate, 
                _InitConfigData.PlaybackAudioFrameParameters.Channel, 
                _InitConfigData.PlaybackAudioFrameParameters.Type,
                _InitConfigData.PlaybackAudioFrameParameters.SamplePerCall);
        }

        protected override void OnRelease()
        {
            // Returns early when there is no engine, so a second release does nothing.
            if (RtcEngine == null)
            {
                return;
            }
            // The player is unhooked and destroyed through the content center before the content
            // center handler and the engine are released.
            if (MusicPlayer != null)
            {
                MusicPlayer.UnregisterAudioFrameObserver();
                MusicPlayer.UnregisterMediaPlayerAudioSpectrumObserver();
                MusicContentCenter.DestroyMusicPlayer(MusicPlayer);
                MusicPlayer = null;
            }
            _HasInited = false;
            // Clearing _IsInit makes the next OnInitMusicPlayer add the vendor and create a player
            // again.
            _IsInit = false;
            MusicContentCenter.UnregisterEventHandler();
            RtcEngine.InitEventHandler(null);
            RtcEngine.LeaveChannel();
            RtcEngine.Dispose(false);
            RtcEngine = null;
            
        }
        
        #region Music Central Control

        private void _InitMusicContentCenter()
        {
            MusicContentCenter = RtcEngine.GetMusicContentCenter();
            MusicContentCenterConfiguration musicContentCenterConfiguration = new MusicContentCenterConfiguration(10);
            int ret = MusicContentCenter.Initialize(musicContentCenterConfiguration);
            // Any non-zero code aborts OnInitSDK before _HasInited is set.
            if (ret != 0)
            {
                throw new Exception($"MusicContentCenter Initialize failed with error code: {ret}");
            }
        }
        
        protected override int OnInitMusicPlayer(InitMusicPlayerBaseData data)
        {
            AgoraInitMusicPlayerData initData = data as AgoraInitMusicPlayerData;
            // After the first call, this method only renews the token. The vendor, event handlers
            // and player are set up once per SDK initialisation.
            if (_IsInit )
            {
                // Returns the renew result, and no other state changes.
                return MusicContentCenter.RenewToken(_MusicContentCenterVendorID, initData.Token);
            }
            
            _IsInit = true;
            // The vendor settings reach the SDK as a JSON string that AgoraJson builds from this
            // object.
            var musicContentCenterVendor2Configuration = new MusicContentCenterVendor2Configuration
            {
                appId = initData.AppID,
                appKey = initData.AppKey,
                token = initData.Token,
                userId = initData.UserID,
                deviceId = initData.DeviceID,
                urlTokenExpireTime = initData.TokenExpireTime,
                chargeMode = initData.ChartMode
            };
            string strMusicContentCenterVendor2Configuration =
                AgoraJson.ToJson(musicContentCenterVendor2Configuration);
            // A failing AddVendor or CreateMusicPlayer throws. The content center handlers are
            // registered only after the vendor is added.
            int ret = MusicContentCenter.AddVendor(_MusicContentCenterVendorID, strMusicContentCenterVendor2Configuration);
            if (ret != 0)
            {
                throw new Exception($"MusicContentCenter AddVendor failed with error code: {ret}");
            }

            Debugger.Log($"OnInitMusicPlayer ret1={ret}");
            MusicContentCenter.RegisterEventHandler(_AgoraSDKHandlerConfig.UserMusicContentCenterEventHandler);
            MusicContentCenter.RegisterScoreEventHandler(_AgoraSDKHandlerConfig.ScoreEventHandler);

            MusicPlayer = MusicContentCenter.CreateMusicPlayer();
            if (MusicPlayer == null)
            {
                throw new Exception($"MusicContentCenter CreateMusicPlayer failed");
            }
            
            Debugger.Log($"OnInitMusicPlayer MusicPlayer={MusicPlayer}");
            
             // On the first call the caller gets the player's InitEventHandler code, not the
             // vendor result, which is only logged.
             var ret3 = MusicPlayer.InitEventHandler(_AgoraSDKHandlerConfig.MediaPlayerSourceObserver);
            Debugger.Log($"OnInitMusicPlayer ret2={ret3}");
            return ret3;
        }
        protected override int OnMediaPlayerID()
        {
            if (MusicPlayer == null)
            {
                // -1 stands in for the id while no player exists.
                return -1;
            }
            return MusicPlayer.GetId();
        }

        protected override int OnPlayMusic(string filePath, bool isLoop)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            // isLoop true gives a cycle count of -1, which repeats the file; false plays it once.
            var count = isLoop ? -1 : 1;
            // The file is mixed through the engine, not the music player, so the stop, pause and
            // resume mixing hooks act on this mix and leave MusicPlayer untouched.
            return RtcEngine.StartAudioMixing(filePath, true, count);
        }

        protected override int OnPauseAudioMixing()
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            return RtcEngine.PauseAudioMixing();
        }

        protected override int OnResumeAudioMixing()
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            return RtcEngine.ResumeAudioMixing();
        }

        protected override int OnStopMusic()
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            return RtcEngine.StopAudioMixing();
        }

        protected override int OnSetMusicVolume(int volume)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            return RtcEngine.AdjustAudioMixingVolume(volume);
        }
        
        
        #endregion

        #region Join Channel

        protected override int OnTryJoinChannel(JoinChannelBaseData data)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            var agoraJoinChannelData = data as AgoraJoinChannelData;
            // The options object is kept by reference, so later edits in OnPublishMicrophoneTrack
            // change this same instance.
            _RtcEngineOptions = agoraJoinChannelData.Options;
            int result = RtcEngine.JoinChannel(agoraJoinChannelData.Token, agoraJoinChannelData.ChannelName, agoraJoinChannelData.UserID, agoraJoinChannelData.Options);
            // Audio is re-enabled on every join because OnTryLeaveChannel disables it.
            RtcEngine.EnableAudio();
            return result;
        }
        
        protected override int OnTryLeaveChannel()
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            // With the cache cleared, OnPublishMicrophoneTrack returns -1 until the next join or
            // options update.
            _RtcEngineOptions = null;
            // Leaving keeps audio mixing and effects running and stops only microphone recording.
            // Audio is then disabled until the next join.
            int result =RtcEngine.LeaveChannel(new LeaveChannelOptions
            {
                stopAudioMixing = false,
                stopAllEffect = false,
                stopMicrophoneRecording = true
            });
            RtcEngine.DisableAudio();
            return result;
        }
        
        #endregion

        #region Set Signal Volume

        protected override void OnSetRecordingSignalVolume(int volume)
        {
            if (RtcEngine == null)
            {
                return;
            }
            RtcEngine.AdjustRecordingSignalVolume(volume);
        }
        
        
        protected override void OnSetPlaybackSignalVolume(int volume)
        {
            if (RtcEngine == null)
            {
                return;
            }
            RtcEngine.AdjustPlaybackSignalVolume(volume);
        }
        
        protected override int OnEnableAudioVolumeIndication(int interval, int smooth, bool reportVad)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            return RtcEngine.EnableAudioVolumeIndication(interval,  smooth,  reportVad);
        }
        
        #endregion

        #region Mute

        protected override int OnUpdateChannelMediaOptions(object options)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            // An argument that is not a ChannelMediaOptions casts to null, and that null is both
            // cached and sent.
            _RtcEngineOptions = options as ChannelMediaOptions;
            return RtcEngine.UpdateChannelMediaOptions(_RtcEngineOptions);
        }
        
        protected override int OnMuteAllRemoteAudioStreams(bool mute)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            int ret = RtcEngine.MuteAllRemoteAudioStreams(mute);
            return ret;
        }
        
        protected override int OnMuteLocalAudioStream(bool mute)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            int ret = RtcEngine.MuteLocalAudioStream(mute);
            return ret;
        }

        protected override int OnSetClientRole(int role)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            // The int is cast to CLIENT_ROLE_TYPE without a range check.
            int ret = RtcEngine.SetClientRole((CLIENT_ROLE_TYPE)role);
            return ret;
        }
        
        protected override int OnMuteRemoteAudioByUid(int uid, bool mute)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            // The uid is cast unchecked, so a negative value wraps; for example, -1 becomes
            // 4294967295.
            int ret = RtcEngine.MuteRemoteAudioStream((uint)uid, mute);
            return ret;
        }

        protected override int OnPublishMicrophoneTrack(bool publish)
        {
            // Needs options cached by OnTryJoinChannel or OnUpdateChannelMediaOptions.
            if (RtcEngine == null || _RtcEngineOptions == null)
            {
                return -1;
            }
            // Only the microphone flag changes; all other cached options are resent unchanged.
            _RtcEngineOptions.publishMicrophoneTrack.SetValue(publish);
            return RtcEngine.UpdateChannelMediaOptions(_RtcEngineOptions);
        }

        #endregion

        #region Data Steam

        protected override int OnCreateDataSteamConfig()
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            // The stream is ordered and synced with audio. Creating it also switches the engine's
            // audio scenario to chorus, replacing the one set at init.
            var config = new DataStreamConfig();
            config.syncWithAudio = true;
            config.ordered = true;
            RtcEngine.SetAudioScenario(AUDIO_SCENARIO_TYPE.AUDIO_SCENARIO_CHORUS);
            // The new id is written into _StreamId by reference, and the SDK status is returned.
            return RtcEngine.CreateDataStream(ref _StreamId, config);
        }

        protected override int OnSetSubscribeAudioAllowlist(uint[] uids)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            // The count is taken from the array, so an empty array passes a count of 0.
            return RtcEngine.SetSubscribeAudioAllowlist(uids, uids.Length);
        }

        protected override int OnSetSubscribeAudioBlocklist(uint[] uids)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            return RtcEngine.SetSubscribeAudioBlocklist(uids, uids.Length);
        }

        #endregion

        #region Channel Ex

        protected override int OnTryJoinChannelEx(JoinChannelBaseData data)
        {
            if (RtcEngineEx == null)
            {
                return -1;
            }
            var agoraJoinChannelData = data as AgoraJoinChannelData;
            // A second join for the same channel and uid is refused with -1, and nothing is sent
            // to the SDK.
            var rtcConnection = _FindRtcConnection(agoraJoinChannelData.ChannelName, agoraJoinChannelData.UserID);
            if (rtcConnection != null)
            {
                return -1;
            }
        
            RtcConnection connection = new RtcConnection(agoraJoinChannelData.ChannelName, agoraJoinChannelData.UserID);
            int result =RtcEngineEx.JoinChannelEx(agoraJoinChannelData.Token, connection, agoraJoinChannelData.Options);
            // The connection is recorded whatever JoinChannelEx returns, so even a failed join
            // counts for OnHasChannelEx until it is left.
            _RtcConnections.Add(connection);
            return result;
        }
        
        
        protected override int OnTryJoinOrUpdateChannelEx(JoinChannelBaseData data)
        {
            if (RtcEngineEx == null)
            {
                return -1;
            }
            var agoraJoinChannelData = data as AgoraJoinChannelData;
            var rtcConnection = _FindRtcConnection(agoraJoinChannelData.ChannelName, agoraJoinChannelData.UserID);
            // An existing connection only has its options updated. The update result is discarded
            // and -1 is returned, so -1 from this hook can also mean an update took place.
            if (rtcConnection != null)
            {
                RtcEngineEx.UpdateChannelMediaOptionsEx(agoraJoinChannelData.Options, rtcConnection);
                return -1;
            }
        
            RtcConnection connection = new RtcConnection(agoraJoinChannelData.ChannelName, agoraJoinChannelData.UserID);
            int result =RtcEngineEx.JoinChannelEx(agoraJoinChannelData.Token, connection, agoraJoinChannelData.Options);
            _RtcConnections.Add(connection);
            return result;
        }

        protected override int OnTryLeaveChannelEx(string channelId, uint uid)
        {
            if (RtcEngineEx == null)
            {
                return -1;
            }
            int result = -1;
            // An unknown pair returns -1 without calling the SDK. A found connection is removed
            // from the list whatever LeaveChannelEx returns.
            var rtcConnection = _FindRtcConnection(channelId, uid);
            if (rtcConnection != null)
            {
                result = RtcEngineEx.LeaveChannelEx(rtcConnection);
                _RtcConnections.Remove(rtcConnection);
            }
            return result;
        }

        protected override void OnTryLeaveAllChannelEx()
        {
            if (RtcEngineEx == null)
            {
                return;
            }

            // Each tracked connection is left, the individual results are ignored, and the list is
            // then emptied.
            foreach (var rtcConnection in _RtcConnections)
            {
                RtcEngineEx.LeaveChannelEx(rtcConnection);
            }
            _RtcConnections.Clear();
            
        }
        
        protected override int OnMuteLocalAudioStreamEx(string channelId, bool muted, uint optionalUid)
        {
            if (RtcEngineEx == null)
            {
                return -1;
            }
            // This hook and the Ex hooks after it share one shape: -1 when the engine or the
            // tracked connection is missing, otherwise the SDK result for that connection.
            int result = -1;
            var rtcConnection = _FindRtcConnection(channelId, optionalUid);
            if (rtcConnection != null)
            {
                result = RtcEngineEx.MuteLocalAudioStreamEx(muted, rtcConnection);
            }
            return result;
        }

        protected override int OnUpdateChannelOptionsEx(string channelId, uint uid, object options)
        {
            if (RtcEngineEx == null)
            {
                return -1;
            }
            int result = -1;
            var rtcConnection = _FindRtcConnection(channelId, uid);
            if (rtcConnection != null)
            {
                // An argument that is not a ChannelMediaOptions is passed on as null.
                var data = options as ChannelMediaOptions;
                result = RtcEngineEx.UpdateChannelMediaOptionsEx(data, rtcConnection);
            }
            return result;
        }
        
        protected override int OnMuteAllRemoteAudioStreamEx(string channelId, bool muted, uint uid)
        {
            if (RtcEngineEx == null)
            {
                return -1;
            }
            int result = -1;
            var rtcConnection = _FindRtcConnection(channelId, uid);
            if (rtcConnection != null)
            {
                result = RtcEngineEx.MuteAllRemoteAudioStreamsEx(muted, rtcConnection);
            }
            return result;
        }

        protected override int OnAdjustRecordingSignalVolumeEx(string channelId, uint uid, int volume)
        {
            if (RtcEngineEx == null)
            {
                return -1;
            }
            int result = -1;
            var rtcConnection = _FindRtcConnection(channelId, uid);
            if (rtcConnection != null)
            {
                result = RtcEngineEx.AdjustRecordingSignalVolumeEx(volume, rtcConnection);
            }
            return result;
        }

        protected override bool OnHasChannelEx(string channelId, uint uid)
        {
            if (RtcEngineEx == null)
            {
                return false;
            }

            return _FindRtcConnection(channelId, uid) != null;
        }

        protected override int OnSetSubscribeAudioAllowlistEx(string channelId, uint uid, uint[] allowlist)
        {
            if (RtcEngineEx == null)
            {
                return -1;
            }
            int result = -1;
            var rtcConnection = _FindRtcConnection(channelId, uid);
            if (rtcConnection != null)
            {
                result = RtcEngineEx.SetSubscribeAudioAllowlistEx(allowlist, allowlist.Length, rtcConnection);
            }
            return result;
        }

        protected override int OnSendStreamMessage(string json)
        {

            if (RtcEngine == null)
            {
                return -1;
            }
            // The string is sent as UTF-8 bytes, so length counts bytes, not characters; "é" is
            // one character but two bytes.
            var bytes = Encoding.UTF8.GetBytes(json);
            uint length = (uint) bytes.Length;
            return RtcEngine.SendStreamMessage(_StreamId, bytes, length);
        }
        #endregion
        
        #region Sound Effect

        protected override int OnPreLoadEffect(string filePath, int startPos = 0)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            // Local names are resolved under AppConst.resPath, while anything beginning with
            // "http" is used as given. For example, "sfx/a.mp3" becomes AppConst.resPath +
            // "sfx/a.mp3".
            string path = AppConst.resPath + filePath;
            if (filePath.StartsWith("http"))
            {
                 path = filePath;
            }

            // The sound id is the hash of the resolved path and is not returned. Only the SDK
            // status comes back, so a caller playing the effect must derive the same hash.
            int soundId = path.GetHashCode();
            return RtcEngine.PreloadEffect(soundId, path, 0);
        }

        protected override int OnPlayEffect(int soundId, string path, int loopCount, float pitch, float pan, int volume)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            // soundId must match the id used at preload, which OnPreLoadEffect takes from the path
            // hash.
            return RtcEngine.PlayEffect(soundId, path, loopCount, pitch, pan, volume, false, 0);
        }

        protected override int OnGetEffectsVolume()
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            return RtcEngine.GetEffectsVolume();
        }

        protected override void OnStopAllEffects()
        {
            if (RtcEngine == null)
            {
                return;
            }
            RtcEngine.StopAllEffects();
        }

        protected override int OnGetEffectCurrentPosition(int soundId)
        {
            if (RtcEngine == null)
            {
                return 1;
            }
            return RtcEngine.GetEffectCurrentPosition(soundId);
        }

        
        protected override int OnSetEffectsVolume(int volume)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            return RtcEngine.SetEffectsVolume(volume);
        }

        
        protected override int OnUnloadAllEffects()
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            return RtcEngine.UnloadAllEffects();
        }

        #endregion

        #region Music Player

        protected override int OnOpen(long songCode, long startPos = 0)
        {
            if (MusicPlayer == null)
            {
                return -1;
            }
            // The song code is expected to be the internal code from OnGetSongCode; startPos is
            // passed through.
            int ret = MusicPlayer.Open(songCode, startPos);
            return ret;
        }

        protected override int OnSetLoopCount(int count)
        {
            if (MusicPlayer == null)
            {
                return -1;
            }
            return MusicPlayer.SetLoopCount(count);
        }

        protected override int OnPlay()
        {
            if (MusicPlayer == null)
            {
                return -1;
            }
            return MusicPlayer.Play();
        }

        protected override int OnResume()
        {
            if (MusicPlayer == null)
            {
                return -1;
            }
            return MusicPlayer.Resume();
        }

        protected override int OnPause()
        {
            if (MusicPlayer == null)
            {
                return -1;
            }
            return MusicPlayer.Pause();
        }

        protected override int OnStop()
        {
            if (MusicPlayer == null)
            {
                return -1;
            }
            return MusicPlayer.Stop();
        }

        protected override int OnSeek(long newPos)
        {
            if (MusicPlayer == null)
            {
                return -1;
            }
            return MusicPlayer.Seek(newPos);
        }

        protected override int OnSetPlayMode(int mode)
        {
            if (MusicPlayer == null)
            {
                return -1;
            }
            // The int is cast to MusicPlayMode without a range check.
            return MusicPlayer.SetPlayMode((MusicPlayMode)mode);
        }

        #endregion

        #region Music Central

        protected override long OnGetSongCode(string songId, string jsonOption)
        {
            if (MusicContentCenter == null)
            {
                return -1;
            }
            long ret = -1;
            // The song code comes back through ret, and the status code is only logged. A failed
            // lookup therefore returns the initial -1 unless the SDK wrote another value.
            int result = MusicContentCenter.GetInternalSongCode(_MusicContentCenterVendorID, songId, jsonOption, ref ret);
            Debugger.Log($"MusicContentCenter.GetInternalSongCode ret={result} songId={songId} jsonOption={jsonOption} songCode={ret}");
            return ret;
        }

        protected override int OnIsPreloaded(long songCode)
        {
            if (MusicContentCenter == null)
            {
                return -1;
            }
            return MusicContentCenter.IsPreloaded(songCode);
        }

        protected override int OnPreLoadSong(long songCode)
        {
            if (MusicContentCenter == null)
            {
                return -1;
            }

            var requestId = "";
            // Only the status is returned. The request id is logged, and progress arrives later
            // through OnPreLoadEvent.
            int result = MusicContentCenter.Preload(ref requestId, songCode);
            Debugger.Log($"PreLoadSong requestId={requestId} songCode={songCode} ret={result}");
            return result;
        }

        protected override int OnRemoveCache(long songCode)
        {
            if (MusicContentCenter == null)
            {
                return -1;
            }
            // Codes of zero or below are rejected before they reach the SDK.
            if (songCode <= 0)
            {
                return -1;
            }

            int result = MusicContentCenter.RemoveCache(songCode);
            Debugger.Log($"OnRemoveCache songCode={songCode} ret={result}");
            return result;
        }

        protected override string OnGetLyric(long songCode)
        {
            if (MusicContentCenter == null)
            {
                return "";
            }
            
            var requestId = "";
            // Returns the request id, not the status, so a caller can match it against the later
            // OnLyricResult callback. An empty string comes back when no content center exists.
            int result = MusicContentCenter.GetLyric(ref requestId, songCode, 0);
            Debugger.Log($"OnGetLyric requestId={requestId} songCode={songCode} ret={result}");
            return requestId;
        }

        #endregion

        #region Music Player

        protected override int OnGetState()
        {
            if (MusicPlayer == null)
            {
                return -1;
            }
            // The player state enum is returned as its integer value.
            return (int) MusicPlayer.GetState();
        }

        
        protected override void OnAdjustPlayoutVolume(int volume)
        {
            if (MusicPlayer == null)
            {
                return;
            }
            MusicPlayer.AdjustPlayoutVolume(volume);
        }
        
        protected override void OnAdjustPublishSignalVolume(int volume)
        {
            if (MusicPlayer == null)
            {
                return;
            }
            MusicPlayer.AdjustPublishSignalVolume(volume);
        }
        
        protected override int OnGetPlayoutVolume()
        {
            if (MusicPlayer == null)
            {
                return -1;
            }

            int volume = 0;
            // The call's status is ignored; 0 is returned if the SDK leaves the variable
            // unchanged.
            MusicPlayer.GetPlayoutVolume(ref volume);
            return volume;
        }

        protected override int OnRenewToken(string newToken)
        {
            if (MusicContentCenter == null)
            {
                return -1;
            }
            // Uses the same vendor id as the renew path in OnInitMusicPlayer.
            return MusicContentCenter.RenewToken(_MusicContentCenterVendorID, newToken);
        }

        protected override long OnGetDuration()
        {
            if (MusicPlayer == null)
            {
                return -1;
            }

            long duration = 0;
            // As with the playout volume, the status is dropped and 0 remains if nothing is
            // written.
            MusicPlayer.GetDuration(ref duration);
            return duration;
        }
        
        protected override long OnGetPlayPosition()
        {
            if (MusicPlayer == null)
            {
                return -1;
            }

            long duration = 0;
            // The position is read through a local named duration; the status is ignored here too.
            MusicPlayer.GetPlayPosition(ref duration);
            return duration;
        }
        #endregion

        #region Score
        protected override int OnStartScore(long songCode)
        {
            if (MusicContentCenter == null)
            {
                return -1;
            }
            return MusicContentCenter.StartScore(songCode);
        }

        protected override int OnStopScore()
        {
            if (MusicContentCenter == null)
            {
                return -1;
            }
            return MusicContentCenter.StopScore();
        }

        protected override int OnSetScoreLevel(int level)
        {
            if (MusicContentCenter == null)
            {
                return -1;
            }
            // The int is cast to ScoreLevel without a range check.
            return MusicContentCenter.SetScoreLevel((ScoreLevel) level);
        }

        protected override int OnPauseScore()
        {
            if (MusicContentCenter == null)
            {
                return -1;
            }
            return MusicContentCenter.PauseScore();
        }

        protected override int OnResumeScore()
        {
            if (MusicContentCenter == null)
            {
                return -1;
            }
            return MusicContentCenter.ResumeScore();
        }

        #endregion

        #region IAudioFrameObserver

        /// <summary>
        /// Empty frames, and frames that arrive while _NeedCalculateLocalBPM is off, are dropped;
        /// otherwise the raw bytes, sample rate and channel count go to the server. True is
        /// returned in every case.
        /// </summary>
        public bool OnRecordAudioFrame(string channelId, AudioFrame audioFrame)
        {
            if (audioFrame.RawBuffer.Length == 0)
            {
                return true;
            }
            if (!_NeedCalculateLocalBPM)
            {
                return true;
            }

            _SelrevioServer.NoticeOnRecordAudioRecv(audioFrame.RawBuffer,audioFrame.samplesPerSec,audioFrame.channels);
            return true;
        }

        /// <summary>
        /// Returns true whether or not _NeedCalculateLocalBPM is set, and does nothing with the
        /// frame.
        /// </summary>
        public bool OnPlaybackAudioFrame(string channelId, AudioFrame audioFrame)
        {
            if (!_NeedCalculateLocalBPM)
            {
                return true;
            }
            return true;
        }

        public bool OnPlaybackAudioFrameBeforeMixing(string channelId, string userId, AudioFrame audioFrame)
        {
            // Returns false without reading the frame.
            return false;
        }
        #endregion

        #region IMediaPlayerSourceObserver

        public void OnPlayerSourceStateChanged(MEDIA_PLAYER_STATE state, MEDIA_PLAYER_REASON reason)
        {
            // Player state, position and preload callbacks are forwarded unchanged. The other
            // player callbacks in this region only log or do nothing.
            _SelrevioServer.NoticePlayerStateChanged(state, reason);
        }

        public void OnPositionChanged(long positionMs, long timestampMs)
        {
            _SelrevioServer.NoticePositionChanged(positionMs,timestampMs);
        }

        public void OnPlayerEvent(MEDIA_PLAYER_EVENT eventCode, long elapsedTime, string message)
        {
            Debugger.Log($"OnPlayerEvent eventCode = {eventCode}, elapsedTime = {elapsedTime}, message = {message}");
        }

        public void OnMetaData(byte[] data, int length)
        {
        }

        public void OnPlayBufferUpdated(long playCachedBuffer)
        {
        }

        public void OnPreloadEvent(string src, PLAYER_PRELOAD_EVENT @event)
        {
            _SelrevioServer.NoticePreloadEvent(src, @event);
        }

        public void OnPlayerSrcInfoChanged(SrcInfo from, SrcInfo to)
        {
        }

        public void OnPlayerInfoUpdated(PlayerUpdatedInfo info)
        {
        }

        public void OnPlayerCacheStats(CacheStatistics stats)
        {
        }

        public void OnAudioVolumeIndication2(int volume)
        {
        }

        #endregion

        #region IMusicContentCenterEventHandler

        public void OnAgoraCDNTokenWillExpire()
        {
            // In this region only the token, lyric, preload and score callbacks are forwarded. The
            // chart, collection, lyric info and simple info results are ignored.
            _SelrevioServer.NoticeOnCDNTokenWillExpire();
        }

        public void OnMusicChartsResult(string requestId, MusicChartInfo[] result, MusicContentCenterStateReason reason)
        {
        }

        public void OnMusicCollectionResult(string requestId, MusicCollection result, MusicContentCenterStateReason reason)
        {
        }

        public void OnLyricResult(string requestId, long internalSongCode, string lyricPath, int songOffsetBegin, int songOffsetEnd, int lyricOffset,
            MusicContentCenterStateReason reason)
        {
            // requestId here is the one OnGetLyric returned.
            _SelrevioServer.NoticeOnLyricResult(requestId, internalSongCode, lyricPath, songOffsetBegin, songOffsetEnd, lyricOffset, reason);
        }

        public void OnLyricInfoResult(string requestId, long songCode, ILyricInfo lyricInfo, MusicContentCenterStateReason reason)
        {
        }

        public void OnSongSimpleInfoResult(string requestId, long songCode, string simpleInfo, MusicContentCenterStateReason reason)
        {
        }

        public void OnPreLoadEvent(string requestId, long internalSongCode, int percent, string payload, MusicContentCenterState status,
            MusicContentCenterStateReason reason)
        {
            // Reports progress for a preload started by OnPreLoadSong, identified by request id
            // and song code.
            _SelrevioServer.NoticeOnPreLoadEvent(requestId, internalSongCode, percent, payload, status, reason);
        }
        
        public void OnStartScoreResult(long internalSongCode, MusicContentCenterState status, MusicContentCenterStateReason reason)
        {
            _SelrevioServer.NoticeOnStartScoreResult(internalSongCode, status, reason);
        }

        #endregion

        #region IScoreEventHandler

        public void OnPitch(long songCode, RawScoreData rawScoreData)
        {
            _SelrevioServer.NoticeOnPitch(songCode,rawScoreData);
        }

        public void OnLineScore(long songCode, LineScoreData lineScoreData)
        {
            _SelrevioServer.NoticeOnLineScore(songCode,lineScoreData);
        }
        #endregion
        
        #region IRtcEngineEventHandler
        
        public void OnError(int err, string msg)
        {
            _SelrevioServer.NoticeError(err, msg);
        }

        public void OnJoinChannelSuccess(string channelId, uint localUid, int elapsed)
        {
            _SelrevioServer.NoticeJoinChannel(channelId, localUid,elapsed);
        }

        public void OnRejoinChannelSuccess(string channelId, uint localUid)
        {
            _SelrevioServer.NoticeReJoinChannel(channelId, localUid);
        }

        public void OnLeaveChannel(string channelId, uint localUid)
        {
            // A matching extra-channel connection is dropped from the list before the server is
            // told, which keeps OnHasChannelEx in step with the leave.
            var rtcConnection = _FindRtcConnection(channelId, localUid);
            if (rtcConnection != null)
            {
                _RtcConnections.Remove(rtcConnection);
            }
            _SelrevioServer.NoticeLeaveChannel(channelId, localUid);
        }

        public void OnUserJoined(RtcConnection connection, uint remoteUid, int elapsed)
        {
            // Only the uid and elapsed time are passed on; the connection argument is not used.
            _SelrevioServer.NoticeOnUserJoined(remoteUid,elapsed);
        }

        public void OnUserOffline(RtcConnection connection, uint remoteUid, USER_OFFLINE_REASON_TYPE reason)
        {
            _SelrevioServer.NoticeOnUserOffline(remoteUid);
        }

        public void OnUserMuteAudio(uint remoteUid, bool muted)
        {
            _SelrevioServer.NoticeRemoteMute(remoteUid, muted);
        }

        public void OnAudioPublishStateChanged(STREAM_PUBLISH_STATE oldState, STREAM_PUBLISH_STATE newState)
        {
            // Both publish states are passed as their underlying integer values.
            _SelrevioServer.NoticeLocalMute((uint)oldState, (uint)newState);
        }

        public void OnAudioVolumeIndication(AudioVolumeInfo[] speakers, uint speakerNumber, int totalVolume)
        {
            // A report that holds uid 0 is treated as the local user's, and only the key 0 entry
            // is rewritten. Any other report is treated as the remote list: it replaces every
            // other key and keeps key 0.
            AudioVolumeInfo info = null;
            // Only the first uid-0 entry is used.
            for (int i = 0; i < speakers.Length; i++)
            {
                if (speakers[i].uid == 0)
                {
                    info = speakers[i];
                    break;
                }
            }

            if (info != null)
            {
                // Writes into the shared _SelfAudioVolumeData, so the object stored under key 0 is
                // the same object every time.
                _SpeakersDic[(int) info.uid] = _AudioVolumeInfo2AudioVolumeData(info, _SelfAudioVolumeData);
            }
            else
            {
                // The local entry is saved before Clear and put back afterwards, so remote reports
                // never erase it.
                AudioVolumeData local = null;
                if (_SpeakersDic.ContainsKey(0))
                {
                    local = _SpeakersDic[0];
                }
                _SpeakersDic.Clear();
                // Example: speakers with uid 7 at volume 50 and uid 9 at volume 10 fill pool slots
                // 0 and 1, giving keys 7 and 9 plus the kept 0. A fourth speaker would add a new
                // pool object.
                for (int i = 0; i < speakers.Length; i++)
                {
                    var sp = speakers[i];
                    if (i >= _RemoteAudioVolumeDataList.Count)
                    {
                        _RemoteAudioVolumeDataList.Add(new AudioVolumeData());
                    }
                    // Pool objects are overwritten in place on the next report, so any code
                    // holding a value taken from _SpeakersDic sees it change.
                    var item = _RemoteAudioVolumeDataList[i];
                    // The uint uid is cast to int unchecked, so uids above int.MaxValue become
                    // negative keys.
                    _SpeakersDic[(int) sp.uid] = _AudioVolumeInfo2AudioVolumeData(sp, item);
                }
                if (local != null)
                {
                    _SpeakersDic[0] = local;
                }
            }
            // The server is told after every report, local or remote.
            _SelrevioServer.NoticeVolume();

            // Self volume goes out only for a local report whose vad is 1.
            if (info != null && info.vad == 1)
            {
                _SelrevioServer.NoticeSelfVolume(info.volume, info.vad, info.voicePitch);
            }
        }

        /// <summary>
        /// Copies four fields into the given object and returns it, which lets callers reuse pooled
        /// objects instead of allocating new ones.
        /// </summary>
        private AudioVolumeData _AudioVolumeInfo2AudioVolumeData(AudioVolumeInfo info, AudioVolumeData data)
        {
            data.uid = info.uid;
            data.volume = info.volume;
            data.vad = info.vad;
            data.voicePitch = info.voicePitch;
            return data;
        }

        public void OnClientRoleChanged(RtcConnection connection, CLIENT_ROLE_TYPE oldRole, CLIENT_ROLE_TYPE newRole,
            ClientRoleOptions newRoleOptions)
        {
            _SelrevioServer.NoticeOnClientRoleChanged(oldRole, newRole);
        }

        public void OnStreamMessage(uint remoteUid, int streamId, byte[] data, ulong length, ulong sentTs)
        {
            // Only the first length bytes of data are decoded as UTF-8.
            var json = Encoding.UTF8.GetString(data, 0, (int)length);
            _SelrevioServer.NoticeStreamMessage(remoteUid, streamId, json);
        }
        #endregion

        #region Inner Method

        /// <summary>
        /// A linear scan that returns the first connection whose channel id and local uid both
        /// match, or null.
        /// </summary>
        private RtcConnection _FindRtcConnection(string channelId, uint localUid)
        {
            foreach (var rtcConnection in _RtcConnections)
            {
                if (rtcConnection.channelId.Equals(channelId) && rtcConnection.localUid == localUid)
                {
                    return rtcConnection;
                }
            }

            return null;
        }

        #endregion

        protected override int OnSetAudioProfile(int type)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            // The int is cast to AUDIO_PROFILE_TYPE without a range check; the scenario,
            // beautifier and effect preset hooks below cast the same way.
            return RtcEngine.SetAudioProfile((AUDIO_PROFILE_TYPE)type);

        }

        protected override int OnSetAudioScenario(int type)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            return RtcEngine.SetAudioScenario((AUDIO_SCENARIO_TYPE)type);
        }

        protected override int OnSetVoiceBeautifierPreset(int preset)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            return RtcEngine.SetVoiceBeautifierPreset((VOICE_BEAUTIFIER_PRESET)preset);
        }

        protected override int OnSetAudioEffectPreset(int preset)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            return RtcEngine.SetAudioEffectPreset((AUDIO_EFFECT_PRESET)preset);
        }
        
        protected override int OnEnableInEarMonitoring(bool enabled, int includeAudioFilters)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            return RtcEngine.EnableInEarMonitoring(enabled, includeAudioFilters);
        }

        protected override int OnSetInEarMonitoringVolume(int volume)
        {
            if (RtcEngine == null)
            {
                return -1;
            }
            return RtcEngine.SetInEarMonitoringVolume(volume);
        }
        
        /// <summary>
        /// True when the uid has an entry whose volume is strictly above minVolume. With the
        /// default of 4, volume 4 gives false and volume 5 gives true.
        /// </summary>
        protected override bool OnGetVolumeByUid(int uid, int minVolume = 4)
        {
            if (_SpeakersDic.ContainsKey(uid))
            {
                var vol = _SpeakersDic[uid].volume;
                if (vol > minVolume)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Like OnGetVolumeByUid, but also requires vad to equal 1, so a loud entry without voice
        /// activity gives false.
        /// </summary>
        protected override bool OnHasVolumeByUid(int uid, int minVolume = 4)
        {
            if (_SpeakersDic.ContainsKey(uid))
            {
                if (_SpeakersDic[uid].vad == 1)
                {
                    var vol = _SpeakersDic[uid].volume;
                    if (vol > minVolume)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// An absent uid reads as 0, the same value a silent speaker would give.
        /// </summary>
        protected override int OnGetVolumeValueByUid(int uid)
        {
            if (_SpeakersDic.TryGetValue(uid, out var data))
            {
                return (int)data.volume;
            }
            return 0;
        }
    }
}
