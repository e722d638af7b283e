/*
 * Holds the plain configuration and payload classes used by the RTC layer: SDK init settings,
 * music player credentials, channel join data and callback data. Base classes carry the fields
 * every backend shares, and Agora subclasses add the SDK-specific ones. The lyric, pitch and
 * stream message classes map JSON keys with Newtonsoft.Json attributes.
 */
using Agora.Rtc;
using Newtonsoft.Json;

namespace Selrevio.Rtc
{
    #region Init

    public class AgoraRTCInitConfig : BaseRTCInitConfig
    {
        /// <summary>
        /// 设置频道场景。
        /// </summary>
        public CHANNEL_PROFILE_TYPE ChannelProfile;

        /// <summary>
        /// 设置音频场景。
        /// </summary>
        public AUDIO_SCENARIO_TYPE AudioScenario;

        /// <summary>
        /// SDK 运行日志文件的完整路径。
        /// </summary>
        public string LogPath;

        /// <summary>
        /// SDK 运行日志文件的大小，单位为 KB。默认值为 1024 KB。
        /// </summary>
        public uint LogFileSize = 1024;

        /// <summary>
        /// These defaults match those of BaseRtcServer.EnableAudioVolumeIndication, so either
        /// source gives the same settings.
        /// </summary>
        public int Interval = 1400;
        public int Smooth = 3;
        public bool ReportVad = true;

        /// <summary>
        /// Each config builds its own AudioFrameParameters objects, so changing one config's frame
        /// settings does not affect another config.
        /// </summary>
        public AudioFrameParameters RecordingAudioFrameParameters = new AudioFrameParameters();
        public AudioFrameParameters PlaybackAudioFrameParameters = new AudioFrameParameters();
    }

    /// <summary>
    /// Groups one instance of each handler type. AudioFrameObserver, MediaPlayerSourceObserver and
    /// ScoreEventHandler have internal constructors, so only this assembly can fill those fields
    /// with new objects.
    /// </summary>
    public class AgoraSDKHandlerConfig {
        public UserEventHandler UserEventHandler;
        public AudioFrameObserver AudioFrameObserver;
        public MediaPlayerSourceObserver MediaPlayerSourceObserver;
        public UserMusicContentCenterEventHandler UserMusicContentCenterEventHandler;
        public ScoreEventHandler ScoreEventHandler;
    }

    /// <summary>
    /// The defaults are 48000 Hz, 2 channels and 1024 samples per callback. At 48000 Hz, 1024
    /// samples cover about 21.3 ms of audio per call (1024 / 48000 ≈ 0.0213 s).
    /// </summary>
    public class AudioFrameParameters
    {
        /// <summary>
        /// 音频数据的读写权限
        /// </summary>
        public RAW_AUDIO_FRAME_OP_MODE_TYPE Type;

        /// <summary>
        /// 采样频率，16000/32000/44100/48000
        /// </summary>
        public int SampleRate = 48000;

        /// <summary>
        /// 声道， 1/2
        /// </summary>
        public int Channel = 2;

        /// <summary>
        /// 每个sdk回调需要的缓冲区大小
        /// </summary>
        public int SamplePerCall = 1024;
    }

    public class BaseRTCInitConfig
    {
        public string AppID;
        /// <summary>
        /// BaseRtcServer does not read these defaults, and its cached recording and playback
        /// volumes start at 0.
        /// </summary>
        public int DefaultRecordingVolume = 100;
        public int DefaultPlaybackVolume = 100;
    }

    #endregion

    #region 授权

    public class InitMusicPlayerBaseData
    {
        public string AppID;
        public string AppKey;
        public string Token;
        public string UserID;
    }

    /// <summary>
    /// Adds the device and chart settings to the shared credentials; TokenExpireTime defaults to
    /// 900 and ChartMode to 2.
    /// </summary>
    public class AgoraInitMusicPlayerData : InitMusicPlayerBaseData
    {
        public string DeviceID;
        public int TokenExpireTime = 900;
        public int ChartMode = 2;
    }

    #endregion

    #region 进入退出房间

    /// <summary>
    /// Has no members; it is only a shared parameter type, and each backend downcasts it, for
    /// example to AgoraJoinChannelData.
    /// </summary>
    public class JoinChannelBaseData
    {
    }

    public class AgoraJoinChannelData : JoinChannelBaseData
    {
        public string Token;
        public string ChannelName;
        public uint UserID;
        public ChannelMediaOptions Options;
    }

    #endregion

    #region 音乐 - 回调提示数据

    /// <summary>
    /// Each JsonProperty name matches its property name exactly, so the attributes fix the JSON
    /// keys even if a property is renamed.
    /// </summary>
    public class MediaLyricData
    {
        [JsonProperty("requestId")] public string requestId { get; set; }
        [JsonProperty("lyricPath")] public string lyricPath { get; set; }
        [JsonProperty("songCode")] public long songCode { get; set; }
        [JsonProperty("songOffsetBegin")] public int songOffsetBegin { get; set; }
        [JsonProperty("songOffsetEnd")] public int songOffsetEnd { get; set; }
        [JsonProperty("lyricOffset")] public int lyricOffset { get; set; }
        [JsonProperty("percent")] public int percent { get; set; }
    }

    public class PitchData
    {
        [JsonProperty("requestId")] public string requestId { get; set; }
        [JsonProperty("songCode")] public long songCode { get; set; }
        [JsonProperty("pitchPath")] public string pitchPath { get; set; }
        [JsonProperty("songOffsetBegin")] public int songOffsetBegin { get; set; }
        [JsonProperty("songOffsetEnd")] public int songOffsetEnd { get; set; }
    }

    /// <summary>
    /// Uses public fields, not properties; Newtonsoft.Json reads and writes public fields too. The
    /// trailing comments show sample values.
    /// </summary>
    public class LyricSteamData
    {
        [JsonProperty("cmd")] public string cmd; //:"sing.midiLyric",
        [JsonProperty("ntp")] public long ntp; //:1601456036241,
        [JsonProperty("duration")] public long duration; //:149294,
        [JsonProperty("time")] public long time; //:0,
        [JsonProperty("realTime")] public long realTime; // :1601456036254
        [JsonProperty("playerState")] public int playerState;
        [JsonProperty("pitch")] public float pitch; //:0,
        [JsonProperty("songIdentifier")] public string songIdentifier; //:null,
        [JsonProperty("forward")] public bool forward; //:false

        /// <summary>
        /// Writes every field as name=value pairs on one line; a null songIdentifier shows up as
        /// empty text.
        /// </summary>
        public override string ToString() {
            return
                $"cmd={cmd} ntp={ntp} duration={duration} time={time} realTime={realTime} playerState={playerState} pitch={pitch} songIdentifier={songIdentifier} forward={forward}";
        }
    }

    /// <summary>
    /// Holds the two values from the media player position callback, positionMs and timestampMs.
    /// </summary>
    public class MeidaPositionData
    {
        public long positionMs;
        public long timestampMs;
    }

    /// <summary>
    /// Stores the player reason in a field named error.
    /// </summary>
    public class PlayerStateData
    {
        public MEDIA_PLAYER_STATE state;
        public MEDIA_PLAYER_REASON error;
    }

    public class PreloadEventData
    {
        public string src;
        public PLAYER_PRELOAD_EVENT @event;
    }

    /// <summary>
    /// The parameterless constructor sets every field to 0, which is already its default.
    /// </summary>
    public class AudioVolumeData
    {
        public uint uid;
        public uint volume;
        public uint vad;
        public double voicePitch;

        public AudioVolumeData() {
            uid = 0;
            volume = 0;
            vad = 0;
            voicePitch = 0;
        }

        public AudioVolumeData(uint uid, uint volume, uint vad, double voicePitch) {
            this.uid = uid;
            this.volume = volume;
            this.vad = vad;
            this.voicePitch = voicePitch;
        }
    }

    /// <summary>
    /// Records a mute change for one uid, together with the channel it applies to.
    /// </summary>
    public class UserMuteAudioData
    {
        public uint uid;
        public bool muted;
        public string channelId;
    }

    #endregion
}
