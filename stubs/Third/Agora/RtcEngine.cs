// Stand-in of Agora's RTC SDK for Unity: a voice device and server that cannot be had here. The
// engine accepts the calls, keeps the settings it is given, and raises the callbacks the caller
// waits for. The server is this process: engines that join one channel name meet there, so a join,
// leave, mute or stream message of one reaches the others. No sound is captured or played.
// Callbacks arrive in order on a worker thread, after the call that caused them returns, as the
// SDK's do.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Agora.Rtc
{
    public abstract class IRtcEngine
    {
        /// <summary>Callbacks are raised one after another, each after the last has finished.</summary>
        private Task _callbacks = Task.CompletedTask;
        private readonly object _callbackLock = new object();

        internal IRtcEngineEventHandler Handler;
        internal RtcConnection Main;
        private readonly Stopwatch _joinClock = new Stopwatch();
        private bool _initialized;
        private MusicContentCenter _musicContentCenter;
        private int _nextStreamId;

        public CLIENT_ROLE_TYPE ClientRole { get; private set; } = CLIENT_ROLE_TYPE.CLIENT_ROLE_AUDIENCE;
        public bool AudioEnabled { get; private set; }
        public bool LocalAudioMuted { get; private set; }
        public bool AllRemoteAudioMuted { get; private set; }
        public int RecordingSignalVolume { get; private set; } = 100;
        public int PlaybackSignalVolume { get; private set; } = 100;
        public int AudioMixingVolume { get; private set; } = 100;
        public string AudioMixingFile { get; private set; }
        public bool AudioMixingPaused { get; private set; }
        public int EffectsVolume { get; private set; } = 100;
        public int VolumeIndicationInterval { get; private set; }
        public AUDIO_SCENARIO_TYPE AudioScenario { get; private set; }
        public AUDIO_PROFILE_TYPE AudioProfile { get; private set; }
        public VOICE_BEAUTIFIER_PRESET VoiceBeautifierPreset { get; private set; }
        public AUDIO_EFFECT_PRESET AudioEffectPreset { get; private set; }
        public bool InEarMonitoring { get; private set; }
        public int InEarMonitoringVolume { get; private set; } = 100;
        public uint[] SubscribeAudioAllowlist { get; private set; } = new uint[0];
        public uint[] SubscribeAudioBlocklist { get; private set; } = new uint[0];
        private readonly HashSet<uint> _mutedRemote = new HashSet<uint>();
        private readonly Dictionary<int, string> _effects = new Dictionary<int, string>();

        internal void Raise(Action<IRtcEngineEventHandler> callback)
        {
            var handler = Handler;
            if (handler == null) return;
            Post(() => callback(handler));
        }

        internal void Post(Action action)
        {
            lock (_callbackLock)
            {
                _callbacks = _callbacks.ContinueWith(_ => action(), TaskScheduler.Default);
            }
        }

        public int Initialize(RtcEngineContext context)
        {
            if (context == null || string.IsNullOrEmpty(context.appId)) return -2;
            AudioScenario = context.audioScenario;
            _initialized = true;
            return 0;
        }

        public int InitEventHandler(IRtcEngineEventHandler handler)
        {
            Handler = handler;
            return 0;
        }

        /// <summary>No sound is captured here, so the observer is never handed a frame.</summary>
        public int RegisterAudioFrameObserver(IAudioFrameObserver audioFrameObserver, AUDIO_FRAME_POSITION position, OBSERVER_MODE mode)
        {
            return 0;
        }

        public void Dispose(bool sync = false)
        {
            LeaveChannel();
            Handler = null;
            _initialized = false;
        }

        public IMusicContentCenter GetMusicContentCenter()
        {
            return _musicContentCenter ??= new MusicContentCenter(this);
        }

        public int EnableAudio() { AudioEnabled = true; return 0; }

        public int DisableAudio() { AudioEnabled = false; return 0; }

        public int SetRecordingAudioFrameParameters(int sampleRate, int channel, RAW_AUDIO_FRAME_OP_MODE_TYPE mode, int samplesPerCall)
        {
            return sampleRate > 0 && channel > 0 && samplesPerCall > 0 ? 0 : -2;
        }

        public int SetPlaybackAudioFrameParameters(int sampleRate, int channel, RAW_AUDIO_FRAME_OP_MODE_TYPE mode, int samplesPerCall)
        {
            return sampleRate > 0 && channel > 0 && samplesPerCall > 0 ? 0 : -2;
        }

        public int JoinChannel(string token, string channelId, uint uid, ChannelMediaOptions options)
        {
            if (!_initialized) return -7;
            if (string.IsNullOrEmpty(channelId)) return -2;
            if (Main != null) return -17;
            Apply(options);
            Main = new RtcConnection(channelId, uid == 0 ? VoiceServer.NewUid() : uid);
            _joinClock.Restart();
            var connection = Main;
            // This is read right after the restart, so the reported join time is about 0 ms; the
            // SDK reports how long joining actually took.
            int elapsed = (int)_joinClock.ElapsedMilliseconds;
            Raise(h => h.OnJoinChannelSuccess(connection, elapsed));
            VoiceServer.Join(this, connection);
            return 0;
        }

        public int LeaveChannel()
        {
            return LeaveChannel(new LeaveChannelOptions());
        }

        public int LeaveChannel(LeaveChannelOptions options)
        {
            if (options.stopAudioMixing) StopAudioMixing();
            if (options.stopAllEffect) StopAllEffects();
            if (Main == null) return 0;
            var connection = Main;
            Main = null;
            VoiceServer.Leave(this, connection);
            // Only the call's length is filled in; the other statistics the SDK reports stay at
            // their defaults.
            var stats = new RtcStats { duration = (uint)(_joinClock.ElapsedMilliseconds / 1000) };
            Raise(h => h.OnLeaveChannel(connection, stats));
            return 0;
        }

        public int UpdateChannelMediaOptions(ChannelMediaOptions options)
        {
            if (options == null) return -2;
            Apply(options);
            return 0;
        }

        private void Apply(ChannelMediaOptions options)
        {
            if (options == null) return;
            if (options.clientRoleType.HasValue()) SetClientRole(options.clientRoleType.GetValue());
            if (options.publishMicrophoneTrack.HasValue()) PublishMicrophone(options.publishMicrophoneTrack.GetValue());
        }

        private void PublishMicrophone(bool publish)
        {
            bool muted = !publish;
            if (muted == LocalAudioMuted) return;
            LocalAudioMuted = muted;
            if (Main == null) return;
            var oldState = muted ? STREAM_PUBLISH_STATE.PUB_STATE_PUBLISHED : STREAM_PUBLISH_STATE.PUB_STATE_NO_PUBLISHED;
            var newState = muted ? STREAM_PUBLISH_STATE.PUB_STATE_NO_PUBLISHED : STREAM_PUBLISH_STATE.PUB_STATE_PUBLISHED;
            string channel = Main.channelId;
            Raise(h => h.OnAudioPublishStateChanged(channel, oldState, newState, 0));
            VoiceServer.MuteChanged(this, Main, muted);
        }

        public int MuteLocalAudioStream(bool mute)
        {
            PublishMicrophone(!mute);
            return 0;
        }

        public int MuteAllRemoteAudioStreams(bool mute)
        {
            AllRemoteAudioMuted = mute;
            return 0;
        }

        public int MuteRemoteAudioStream(uint uid, bool mute)
        {
            lock (_mutedRemote)
            {
                if (mute) _mutedRemote.Add(uid);
                else _mutedRemote.Remove(uid);
            }
            return 0;
        }

        public int SetClientRole(CLIENT_ROLE_TYPE role)
        {
            if (role != CLIENT_ROLE_TYPE.CLIENT_ROLE_BROADCASTER && role != CLIENT_ROLE_TYPE.CLIENT_ROLE_AUDIENCE) return -2;
            var oldRole = ClientRole;
            ClientRole = role;
            if (Main != null && oldRole != role)
            {
                var connection = Main;
                Raise(h => h.OnClientRoleChanged(connection, oldRole, role, new ClientRoleOptions()));
            }
            return 0;
        }

        public int AdjustRecordingSignalVolume(int volume) { return SetVolume(volume, v => RecordingSignalVolume = v, 400); }

        public int AdjustPlaybackSignalVolume(int volume) { return SetVolume(volume, v => PlaybackSignalVolume = v, 400); }

        public int AdjustAudioMixingVolume(int volume) { return SetVolume(volume, v => AudioMixingVolume = v, 100); }

        public int SetEffectsVolume(int volume) { return SetVolume(volume, v => EffectsVolume = v, 100); }

        public int SetInEarMonitoringVolume(int volume) { return SetVolume(volume, v => InEarMonitoringVolume = v, 400); }

        private static int SetVolume(int volume, Action<int> set, int max)
        {
            if (volume < 0 || volume > max) return -2;
            set(volume);
            return 0;
        }

        public int GetEffectsVolume() { return EffectsVolume; }

        /// <summary>
        /// Only the interval is kept. No volume report is ever raised here, while the SDK calls
        /// OnAudioVolumeIndication at that interval when it is above 0.
        /// </summary>
        public int EnableAudioVolumeIndication(int interval, int smooth, bool reportVad)
        {
            VolumeIndicationInterval = interval;
            return 0;
        }

        public int StartAudioMixing(string filePath, bool loopback, int cycle)
        {
            if (string.IsNullOrEmpty(filePath)) return -2;
            AudioMixingFile = filePath;
            AudioMixingPaused = false;
            return 0;
        }

        public int PauseAudioMixing() { if (AudioMixingFile == null) return -3; AudioMixingPaused = true; return 0; }

        public int ResumeAudioMixing() { if (AudioMixingFile == null) return -3; AudioMixingPaused = false; return 0; }

        public int StopAudioMixing() { AudioMixingFile = null; AudioMixingPaused = false; return 0; }

        public int SetAudioScenario(AUDIO_SCENARIO_TYPE scenario) { AudioScenario = scenario; return 0; }

        public int SetAudioProfile(AUDIO_PROFILE_TYPE profile) { AudioProfile = profile; return 0; }

        public int SetVoiceBeautifierPreset(VOICE_BEAUTIFIER_PRESET preset) { VoiceBeautifierPreset = preset; return 0; }

        public int SetAudioEffectPreset(AUDIO_EFFECT_PRESET preset) { AudioEffectPreset = preset; return 0; }

        public int EnableInEarMonitoring(bool enabled, int includeAudioFilters) { InEarMonitoring = enabled; return 0; }

        public int CreateDataStream(ref int streamId, DataStreamConfig config)
        {
            streamId = ++_nextStreamId;
            return 0;
        }

        public int SendStreamMessage(int streamId, byte[] data, uint length)
        {
            if (Main == null) return -5;
            if (streamId <= 0 || streamId > _nextStreamId || data == null || length > data.Length) return -2;
            var copy = new byte[length];
            Array.Copy(data, copy, length);
            // No size or rate limit is enforced on the message here, unlike the SDK, which limits
            // both.
            VoiceServer.StreamMessage(this, Main, streamId, copy);
            return 0;
        }

        public int SetSubscribeAudioAllowlist(uint[] uidList, int uidNumber)
        {
            SubscribeAudioAllowlist = Take(uidList, uidNumber);
            return 0;
        }

        public int SetSubscribeAudioBlocklist(uint[] uidList, int uidNumber)
        {
            SubscribeAudioBlocklist = Take(uidList, uidNumber);
            return 0;
        }

        internal static uint[] Take(uint[] uids, int count)
        {
            var list = new uint[Math.Min(count, uids == null ? 0 : uids.Length)];
            if (list.Length > 0) Array.Copy(uids, list, list.Length);
            return list;
        }

        public int PreloadEffect(int soundId, string filePath, int startPos = 0)
        {
            if (string.IsNullOrEmpty(filePath)) return -2;
            _effects[soundId] = filePath;
            return 0;
        }

        public int PlayEffect(int soundId, string filePath, int loopCount, double pitch, double pan, int gain, bool publish = false, int startPos = 0)
        {
            if (string.IsNullOrEmpty(filePath) && !_effects.ContainsKey(soundId)) return -2;
            _effects[soundId] = filePath ?? _effects[soundId];
            return 0;
        }

        /// <summary>No sound plays, so an effect is always at its start; -1 for an unknown one.</summary>
        public int GetEffectCurrentPosition(int soundId) { return _effects.ContainsKey(soundId) ? 0 : -1; }

        /// <summary>
        /// The body is empty because no effect ever plays here; the SDK stops every playing effect.
        /// </summary>
        public int StopAllEffects() { return 0; }

        public int UnloadAllEffects() { _effects.Clear(); return 0; }
    }

    public abstract class IRtcEngineEx : IRtcEngine
    {
        private readonly List<RtcConnection> _exConnections = new List<RtcConnection>();

        private RtcConnection FindEx(RtcConnection connection)
        {
            if (connection == null) return null;
            return _exConnections.Find(c => c.channelId == connection.channelId && c.localUid == connection.localUid);
        }

        public int JoinChannelEx(string token, RtcConnection connection, ChannelMediaOptions options)
        {
            if (connection == null || string.IsNullOrEmpty(connection.channelId)) return -2;
            if (FindEx(connection) != null) return -17;
            var joined = new RtcConnection(connection.channelId, connection.localUid == 0 ? VoiceServer.NewUid() : connection.localUid);
            _exConnections.Add(joined);
            Raise(h => h.OnJoinChannelSuccess(joined, 0));
            VoiceServer.Join(this, joined);
            return 0;
        }

        public int LeaveChannelEx(RtcConnection connection)
        {
            var joined = FindEx(connection);
            if (joined == null) return -2;
            _exConnections.Remove(joined);
            VoiceServer.Leave(this, joined);
            Raise(h => h.OnLeaveChannel(joined, new RtcStats()));
            return 0;
        }

        public int UpdateChannelMediaOptionsEx(ChannelMediaOptions options, RtcConnection connection)
        {
            // Only checks that the connection is joined; the options are not applied, whereas the
            // SDK updates that connection's role and publishing.
            return options == null || FindEx(connection) == null ? -2 : 0;
        }

        public int MuteLocalAudioStreamEx(bool mute, RtcConnection connection)
        {
            var joined = FindEx(connection);
            if (joined == null) return -2;
            VoiceServer.MuteChanged(this, joined, mute);
            return 0;
        }

        /// <summary>
        /// This method and the two below only check the connection (and the volume range) and keep
        /// nothing, while the SDK applies each setting to that connection.
        /// </summary>
        public int MuteAllRemoteAudioStreamsEx(bool mute, RtcConnection connection)
        {
            return FindEx(connection) == null ? -2 : 0;
        }

        public int AdjustRecordingSignalVolumeEx(int volume, RtcConnection connection)
        {
            return FindEx(connection) == null || volume < 0 || volume > 400 ? -2 : 0;
        }

        public int SetSubscribeAudioAllowlistEx(uint[] uidList, int uidNumber, RtcConnection connection)
        {
            return FindEx(connection) == null ? -2 : 0;
        }
    }

    public sealed class RtcEngine : IRtcEngineEx
    {
        private RtcEngine() { }

        public static IRtcEngine CreateAgoraRtcEngine()
        {
            return new RtcEngine();
        }
    }

    /// <summary>
    /// The voice server: who is in which channel. It tells each member of a channel when another
    /// joins, leaves, mutes or sends a stream message.
    /// </summary>
    internal static class VoiceServer
    {
        private class Member
        {
            public IRtcEngine Engine;
            public RtcConnection Connection;
        }

        private static readonly Dictionary<string, List<Member>> Channels = new Dictionary<string, List<Member>>();
        private static readonly Random Uids = new Random();

        internal static uint NewUid()
        {
            lock (Uids) return (uint)Uids.Next(1, int.MaxValue);
        }

        private static List<Member> Others(IRtcEngine engine, RtcConnection connection)
        {
            lock (Channels)
            {
                List<Member> members;
                if (!Channels.TryGetValue(connection.channelId, out members)) return new List<Member>();
                return members.FindAll(m => m.Engine != engine || m.Connection.localUid != connection.localUid);
            }
        }

        internal static void Join(IRtcEngine engine, RtcConnection connection)
        {
            var others = Others(engine, connection);
            lock (Channels)
            {
                List<Member> members;
                if (!Channels.TryGetValue(connection.channelId, out members)) Channels[connection.channelId] = members = new List<Member>();
                members.Add(new Member { Engine = engine, Connection = connection });
            }
            foreach (var other in others)
            {
                var otherConnection = other.Connection;
                other.Engine.Raise(h => h.OnUserJoined(otherConnection, connection.localUid, 0));
                engine.Raise(h => h.OnUserJoined(connection, otherConnection.localUid, 0));
            }
        }

        internal static void Leave(IRtcEngine engine, RtcConnection connection)
        {
            lock (Channels)
            {
                List<Member> members;
                if (Channels.TryGetValue(connection.channelId, out members))
                {
                    members.RemoveAll(m => m.Engine == engine && m.Connection.localUid == connection.localUid);
                    if (members.Count == 0) Channels.Remove(connection.channelId);
                }
            }
            foreach (var other in Others(engine, connection))
            {
                var otherConnection = other.Connection;
                other.Engine.Raise(h => h.OnUserOffline(otherConnection, connection.localUid, USER_OFFLINE_REASON_TYPE.USER_OFFLINE_QUIT));
            }
        }

        internal static void MuteChanged(IRtcEngine engine, RtcConnection connection, bool muted)
        {
            foreach (var other in Others(engine, connection))
            {
                var otherConnection = other.Connection;
                other.Engine.Raise(h => h.OnUserMuteAudio(otherConnection, connection.localUid, muted));
            }
        }

        internal static void StreamMessage(IRtcEngine engine, RtcConnection connection, int streamId, byte[] data)
        {
            ulong sentTs = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            foreach (var other in Others(engine, connection))
            {
                var otherConnection = other.Connection;
                other.Engine.Raise(h => h.OnStreamMessage(otherConnection, connection.localUid, streamId, data, (ulong)data.Length, sentTs));
            }
        }
    }
}
