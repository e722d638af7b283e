/*
 * Receives Agora music content center callbacks and relays them to a SelrevioAgoraServer. Most
 * overrides pass their arguments through unchanged. The lyric result is the exception: its
 * playMode string carries a JSON object, which is parsed into the nested OnLyricResultData before
 * the server gets the individual values. The only shared state is the server reference given at
 * construction.
 */
using Agora.Rtc;
using Newtonsoft.Json;

namespace Selrevio.Rtc
{
    public class UserMusicContentCenterEventHandler : IMusicContentCenterEventHandler
    {
        /// <summary>
        /// Set once by the internal constructor, and every callback below is forwarded to it.
        /// </summary>
        private readonly SelrevioAgoraServer _Server;

        internal UserMusicContentCenterEventHandler(SelrevioAgoraServer agoraServer)
        {
            _Server = agoraServer;
        }

        public override void OnMusicChartsResult(string requestId, MusicChartInfo[] result,
            MusicContentCenterStateReason reason)
        {
            _Server.OnMusicChartsResult(requestId, result, reason);
        }

        public override void OnMusicCollectionResult(string requestId, MusicCollection result,
            MusicContentCenterStateReason reason)
        {
            _Server.OnMusicCollectionResult(requestId, result, reason);
        }

        public override void OnLyricResult(string requestId, long internalSongCode, string playMode,
            MusicContentCenterStateReason reason)
        {
            // playMode is read as JSON text, not as a mode name. For example,
            // {"lyricPath":"a.lrc","songOffsetBegin":0,"songOffsetEnd":30000,"lyricOffset":500}
            // yields those four values. Any key missing from the text leaves its field at null or
            // 0.
            OnLyricResultData data = JsonConvert.DeserializeObject<OnLyricResultData>(playMode);
            // pitchPath is parsed but not passed on. The server gets the lyric path, the song's
            // begin and end offsets, and the lyric offset, in that order.
            _Server.OnLyricResult(requestId, internalSongCode, data.lyricPath,
                data.songOffsetBegin, data.songOffsetEnd, data.lyricOffset, reason);
        }

        public override void OnLyricInfoResult(string requestId, long songCode, ILyricInfo lyricInfo,
            MusicContentCenterStateReason reason)
        {
            _Server.OnLyricInfoResult(requestId, songCode, lyricInfo, reason);
        }

        public override void OnSongSimpleInfoResult(string requestId, long songCode, string simpleInfo,
            MusicContentCenterStateReason reason)
        {
            _Server.OnSongSimpleInfoResult(requestId, songCode, simpleInfo, reason);
        }

        public override void OnPreLoadEvent(string requestId, long internalSongCode, int percent, string payload,
            MusicContentCenterState status, MusicContentCenterStateReason reason)
        {
            _Server.OnPreLoadEvent(requestId, internalSongCode, percent, payload, status, reason);
        }

        public override void OnStartScoreResult(long internalSongCode, MusicContentCenterState status,
            MusicContentCenterStateReason reason)
        {
            _Server.OnStartScoreResult(internalSongCode, status, reason);
        }

        /// <summary>
        /// Shape of the JSON carried in OnLyricResult's playMode. Each JsonProperty attribute fixes
        /// the key a field reads from, so renaming a field does not change which key fills it.
        /// </summary>
        class OnLyricResultData
        {
            /** 歌词文件路径，如果没有获取到歌词文件，则返回 ""。 */
            [JsonProperty("lyricPath")] public string lyricPath;

            /** 音高文件路径，如果没有获取到音高文件，则返回 ""。 */
            [JsonProperty("pitchPath")] public string pitchPath;

            /**  请求歌曲起始时间（单位：毫秒） */
            [JsonProperty("songOffsetBegin")] public int songOffsetBegin;

            /**  请求歌曲结束时间（单位：毫秒） */
            [JsonProperty("songOffsetEnd")] public int songOffsetEnd;

            /** 歌词开始时间相对歌曲开始时间的偏移量(单位：毫秒) */
            [JsonProperty("lyricOffset")] public int lyricOffset;
        }
    }
}
