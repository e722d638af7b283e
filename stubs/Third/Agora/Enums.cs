// Stand-in of Agora's RTC SDK for Unity (a voice device and server): the enumerations its callers
// name.
namespace Agora.Rtc
{
    public enum CHANNEL_PROFILE_TYPE
    {
        CHANNEL_PROFILE_COMMUNICATION = 0,
        CHANNEL_PROFILE_LIVE_BROADCASTING = 1,
    }

    public enum CLIENT_ROLE_TYPE
    {
        CLIENT_ROLE_BROADCASTER = 1,
        CLIENT_ROLE_AUDIENCE = 2,
    }

    public enum AUDIO_SCENARIO_TYPE
    {
        AUDIO_SCENARIO_DEFAULT = 0,
        AUDIO_SCENARIO_GAME_STREAMING = 3,
        AUDIO_SCENARIO_CHORUS = 7,
    }

    public enum AUDIO_PROFILE_TYPE
    {
        AUDIO_PROFILE_DEFAULT = 0,
        AUDIO_PROFILE_MUSIC_STANDARD = 2,
        AUDIO_PROFILE_MUSIC_STANDARD_STEREO = 3,
        AUDIO_PROFILE_MUSIC_HIGH_QUALITY = 4,
        AUDIO_PROFILE_MUSIC_HIGH_QUALITY_STEREO = 5,
    }

    /// <summary>
    /// Members take 0 to 4 here, unlike Agora's SDK, where only AUDIO_EFFECT_OFF is 0.
    /// </summary>
    public enum AUDIO_EFFECT_PRESET
    {
        AUDIO_EFFECT_OFF,
        ROOM_ACOUSTICS_KTV,
        ROOM_ACOUSTICS_VOCAL_CONCERT,
        ROOM_ACOUSTICS_SPACIAL,
        STYLE_TRANSFORMATION_POPULAR,
    }

    public enum VOICE_BEAUTIFIER_PRESET
    {
        VOICE_BEAUTIFIER_OFF,
        CHAT_BEAUTIFIER_FRESH,
        TIMBRE_TRANSFORMATION_MELLOW,
        TIMBRE_TRANSFORMATION_RESOUNDING,
        ULTRA_HIGH_QUALITY_VOICE,
    }

    public enum EAR_MONITORING_FILTER_TYPE
    {
        EAR_MONITORING_FILTER_NONE,
        EAR_MONITORING_FILTER_BUILT_IN_AUDIO_FILTERS,
    }

    public enum AUDIO_FRAME_POSITION
    {
        AUDIO_FRAME_POSITION_RECORD = 2,
    }

    public enum OBSERVER_MODE
    {
        RAW_DATA = 1,
    }

    public enum RAW_AUDIO_FRAME_OP_MODE_TYPE
    {
        RAW_AUDIO_FRAME_OP_MODE_READ_ONLY = 0,
        RAW_AUDIO_FRAME_OP_MODE_READ_WRITE = 2,
    }

    /// <summary>
    /// Here CN is 0 and GLOB is 1, unlike Agora's SDK, whose area codes are bit flags (CN 0x1, GLOB
    /// 0xFFFFFFFF).
    /// </summary>
    public enum AREA_CODE
    {
        AREA_CODE_CN,
        AREA_CODE_GLOB,
    }

    /// <summary>
    /// Numbered 0 to 4 here, while Agora's SDK uses bit flags (INFO 0x1, WARN 0x2, ERROR 0x4, FATAL
    /// 0x8), so ERROR and FATAL differ.
    /// </summary>
    public enum LOG_LEVEL
    {
        LOG_LEVEL_NONE,
        LOG_LEVEL_INFO,
        LOG_LEVEL_WARN,
        LOG_LEVEL_ERROR,
        LOG_LEVEL_FATAL,
    }

    public enum USER_OFFLINE_REASON_TYPE
    {
        USER_OFFLINE_QUIT = 0,
        USER_OFFLINE_DROPPED = 1,
        USER_OFFLINE_BECOME_AUDIENCE = 2,
    }

    public enum STREAM_PUBLISH_STATE
    {
        PUB_STATE_IDLE = 0,
        PUB_STATE_NO_PUBLISHED = 1,
        PUB_STATE_PUBLISHING = 2,
        PUB_STATE_PUBLISHED = 3,
    }

    public enum REMOTE_AUDIO_STATE
    {
        REMOTE_AUDIO_STATE_STOPPED = 0,
        REMOTE_AUDIO_STATE_STARTING = 1,
        REMOTE_AUDIO_STATE_DECODING = 2,
    }

    public enum REMOTE_AUDIO_STATE_REASON
    {
        REMOTE_AUDIO_REASON_INTERNAL = 0,
        REMOTE_AUDIO_REASON_REMOTE_MUTED = 5,
        REMOTE_AUDIO_REASON_REMOTE_UNMUTED = 6,
    }

    public enum MEDIA_PLAYER_STATE
    {
        PLAYER_STATE_IDLE = 0,
        PLAYER_STATE_OPENING = 1,
        PLAYER_STATE_OPEN_COMPLETED = 2,
        PLAYER_STATE_PLAYING = 3,
        PLAYER_STATE_PAUSED = 4,
        PLAYER_STATE_PLAYBACK_COMPLETED = 5,
        PLAYER_STATE_PLAYBACK_ALL_LOOPS_COMPLETED = 6,
        PLAYER_STATE_STOPPED = 7,
        PLAYER_STATE_FAILED = 100,
    }

    public enum MEDIA_PLAYER_REASON
    {
        PLAYER_REASON_NONE = 0,
        PLAYER_REASON_INVALID_ARGUMENTS = -1,
        PLAYER_REASON_INVALID_STATE = -4,
        PLAYER_REASON_OBJ_NOT_INITIALIZED = -7,
    }

    public enum MEDIA_PLAYER_EVENT
    {
        PLAYER_EVENT_SEEK_BEGIN = 0,
        PLAYER_EVENT_SEEK_COMPLETE = 1,
    }

    public enum PLAYER_PRELOAD_EVENT
    {
        PLAYER_PRELOAD_EVENT_BEGIN = 0,
        PLAYER_PRELOAD_EVENT_COMPLETE = 1,
        PLAYER_PRELOAD_EVENT_ERROR = 2,
    }

    public enum MusicPlayMode
    {
        kMusicPlayModeOriginal = 0,
        kMusicPlayModeAccompany = 1,
        kMusicPlayModeLeadSing = 2,
        MusicPlayMode_AUDIO_Mixing = 3,
        MusicPlayMode_AUDIO_MyVocalAccompaniment = 4,
    }

    public enum MusicContentCenterVendorID
    {
        Vendor_Default = 1,
        Vendor_MiGu = 2,
    }

    public enum MusicContentCenterState
    {
        kMusicContentCenterStatePreloadOk = 0,
        kMusicContentCenterStatePreloadError = 1,
        kMusicContentCenterStatePreloading = 2,
        kMusicContentCenterStateStartScoreCompleted = 3,
        kMusicContentCenterStateStartScoreFailed = 4,
    }

    public enum MusicContentCenterStateReason
    {
        kMusicContentCenterReasonOk = 0,
        kMusicContentCenterReasonError = 1,
    }

    public enum ScoreLevel
    {
        SCORE_LEVEL_1 = 1,
        SCORE_LEVEL_2 = 2,
        SCORE_LEVEL_3 = 3,
        SCORE_LEVEL_4 = 4,
        SCORE_LEVEL_5 = 5,
        SCORE_LEVEL_MAX = SCORE_LEVEL_5,
    }
}
