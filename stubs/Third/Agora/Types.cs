// Stand-in of Agora's RTC SDK for Unity (a voice device and server): the plain data types that
// its calls take and its callbacks carry.
using System.Text.Json;

namespace Agora.Rtc
{
    /// <summary>
    /// A value that may be left unset; an unset option keeps the engine's current setting.
    /// </summary>
    public class Optional<T>
    {
        private T value;

        public bool HasValue() { return hasValue; }
        private bool hasValue;

        public T GetValue() { return value; }

        public void SetValue(T val)
        {
            value = val;
            hasValue = true;
        }
    }

    public class ChannelMediaOptions
    {
        public Optional<bool> publishCameraTrack = new Optional<bool>();
        public Optional<bool> publishMicrophoneTrack = new Optional<bool>();
        public Optional<bool> publishScreenCaptureVideo = new Optional<bool>();
        public Optional<bool> publishMediaPlayerAudioTrack = new Optional<bool>();
        public Optional<bool> publishMixedAudioTrack = new Optional<bool>();
        public Optional<int> publishMediaPlayerId = new Optional<int>();
        public Optional<bool> autoSubscribeAudio = new Optional<bool>();
        public Optional<bool> autoSubscribeVideo = new Optional<bool>();
        public Optional<bool> enableAudioRecordingOrPlayout = new Optional<bool>();
        public Optional<CHANNEL_PROFILE_TYPE> channelProfile = new Optional<CHANNEL_PROFILE_TYPE>();
        public Optional<CLIENT_ROLE_TYPE> clientRoleType = new Optional<CLIENT_ROLE_TYPE>();
    }

    public class RtcConnection
    {
        public string channelId;
        public uint localUid;

        public RtcConnection() { }

        public RtcConnection(string channelId, uint localUid)
        {
            this.channelId = channelId;
            this.localUid = localUid;
        }
    }

    public class LogConfig
    {
        public string filePath;
        public uint fileSizeInKB;
        public LOG_LEVEL level;

        public LogConfig(string filePath, uint fileSizeInKB, LOG_LEVEL level)
        {
            this.filePath = filePath;
            this.fileSizeInKB = fileSizeInKB;
            this.level = level;
        }
    }

    public class RtcEngineContext
    {
        public string appId;
        public CHANNEL_PROFILE_TYPE channelProfile;
        public AUDIO_SCENARIO_TYPE audioScenario;
        public AREA_CODE areaCode;
        public LogConfig logConfig;
    }

    public class LeaveChannelOptions
    {
        public bool stopAudioMixing = true;
        public bool stopAllEffect = true;
        public bool stopMicrophoneRecording = true;
    }

    public class DataStreamConfig
    {
        public bool syncWithAudio;
        public bool ordered;
    }

    public class AudioFrame
    {
        public int samplesPerChannel;
        public int bytesPerSample;
        public int channels;
        public int samplesPerSec;
        public byte[] RawBuffer = new byte[0];
    }

    public class AudioVolumeInfo
    {
        public uint uid;
        public uint volume;
        public uint vad;
        public double voicePitch;
    }

    /// <summary>
    /// Only the call's duration and user count are kept here, while the SDK's RtcStats also carries
    /// many more counters for the call, such as bytes sent and received.
    /// </summary>
    public class RtcStats
    {
        public uint duration;
        public uint userCount;
    }

    /// <summary>
    /// Carries no fields here, unlike the SDK's LocalAudioStats, which reports statistics of the
    /// local audio stream.
    /// </summary>
    public class LocalAudioStats { }

    public class RemoteAudioStats
    {
        public uint uid;
    }

    public class ClientRoleOptions { }

    public class SrcInfo { }

    public class PlayerUpdatedInfo { }

    public class CacheStatistics { }

    public class MusicChartInfo { }

    public class MusicCollection { }

    public interface ILyricInfo { }

    public class RawScoreData
    {
        public float speakerPitch;
    }

    public class LineScoreData
    {
        public int index;
        public float pitchScore;
    }

    public class MusicContentCenterConfiguration
    {
        public int maxCacheSize;

        public MusicContentCenterConfiguration(int maxCacheSize)
        {
            this.maxCacheSize = maxCacheSize;
        }
    }

    public class MusicContentCenterVendor2Configuration
    {
        public string appId;
        public string appKey;
        public string token;
        public string userId;
        public string deviceId;
        public int urlTokenExpireTime;
        public int chargeMode;
    }

    public static class AgoraJson
    {
        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
