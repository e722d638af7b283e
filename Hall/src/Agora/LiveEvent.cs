namespace Agora
{
    /// <summary>
    /// The message ids the voice server (Common's SelrevioRtcServer) posts its song, score and
    /// volume news under, as the music player listens for them.
    /// </summary>
    public enum LiveEvent
    {
        LYRIC_TIME_STEAM = -100000,
        YSD_CHORUS_TOKEN_WILL_EXPIRE = -10020,
        PLAY_EVENT = -10012,
        PLAYER_STATE_CHANGE = -10011,
        POSITION_CHANGE = -10010,
        START_SCORE = -10005,
        PRE_LOAD_SONG = -10004,
        PITCH = -10003,
        SCORE = -10002,
        PITCH_LOAD_SONG = -10001,
        LOAD_SONG_LYRIC = -10000,
        Volue = -1001,
    }
}
