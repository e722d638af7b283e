/*
 * Manages karaoke and background-music playback for the current room on top of the Agora media
 * player reached through AgoraManager. It fetches song lists, playlists and the music token over
 * HTTP, keeps ordered songs as one JSON file per song code, and drives open, play, stop and
 * preload through polling async loops. Network listeners feed player state, position, lyric and
 * score events into shared fields such as curMediaPlayerState and curPlayPosition. Update reads
 * those fields each frame to extrapolate progress, broadcast lyric time and auto-advance
 * playlists. Init must run first, because it sets the storage path and registers the listeners
 * that Dispose later removes.
 */
namespace IxsaRa
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using Agora.Rtc;
    using Newtonsoft.Json;
    using UnityEngine;
    using Selrevio;
    using Selrevio.Rtc;
    using Const = Selrevio.Const;

    /// <summary>
    /// Single module that holds all playback state. Code inside the class reaches itself through
    /// IxsaRa.Singleton&lt;TW_MusicPlayerMod&gt;.Inst, so every caller shares one set of fields.
    /// </summary>
    public class TW_MusicPlayerMod: ModuleBase<TW_MusicPlayerMod>
    {
        // 当前音速达的Token
        public YinsudaToken curYinsudaToken;
        
        // 当前正在播放的歌曲
        public YinsudaSongData curYinsudaSongData;

        // 当前正在播放的歌曲的Code(这个才是当前正在播放歌曲的唯一ID)
        public long curSongCode;

        // 当前播放器的状态
        public MEDIA_PLAYER_STATE curMediaPlayerState;

        // 播放进度
        public long curPlayPosition;
        /// <summary>
        /// Timestamp from the latest position event, sent as the ntp field of outgoing lyric sync
        /// data. ResetPlayData puts it back to 0.
        /// </summary>
        public long timestampMs;
        /// <summary>
        /// Request id that AgoraManager.GetLyric returned for the current song. OnGetLyric parses
        /// an arriving lyric only when its requestId equals this value, and OnPreLoad logs progress
        /// only for this id.
        /// </summary>
        public string curLyricId;
        /// <summary>
        /// Parsed lyric of the current song. UpdatePlayPosition emits lyric time only while this is
        /// non-null and curSongCode is non-zero, so clearing it silences lyric sync.
        /// </summary>
        public LyricData curLyricData;
        
        /// <summary>
        /// Kept in the 0..1 range: AdjustVolume clamps its input into that range and GetVolume
        /// divides the engine value by 100.
        /// </summary>
        public float songVolume;
        public bool songVolumeAdjusting;

        /// <summary>
        /// 播放模式，默认为 MusicPlayMode.MusicPlayMode_AUDIO_Mixing
        /// </summary>
        public MusicPlayMode curMusicPlayMode = MusicPlayMode.MusicPlayMode_AUDIO_Mixing;

        // 发送歌词同步数据用的变量
        LyricSteamData _LyricSteamData = new LyricSteamData();

        /// <summary>
        /// Lyric results keyed by requestId. OnGetLyric adds or overwrites entries, and nothing in
        /// this class removes them, so StartPlaySongLyric can find a lyric that arrived before it
        /// began polling.
        /// </summary>
        public Dictionary<string, MediaLyricData> lyricMap = new Dictionary<string, MediaLyricData>();
        
        /// <summary>
        /// Set by the position event handler and consumed once by the next Update, which then sends
        /// that position with metadata.
        /// </summary>
        private bool IsPositionChanged = false;

        /// <summary>
        /// Room id captured when playback starts. UpdatePlayerState copies it before ResetPlayData
        /// zeroes it, so the stop message still carries the room.
        /// </summary>
        private int _CID = 0;

        /// <summary>
        /// Last lead-singer time accepted from the lyric stream. Within one song it only moves
        /// forward, because older or equal times are dropped.
        /// </summary>
        public long LeadSingerPosition => _LeadSingerPosition;
        private long _LeadSingerPosition = 0;

        /// <summary>
        /// song_code of the song opened or whose lyric was started. Incoming lyric stream packets
        /// that carry another songIdentifier are ignored.
        /// </summary>
        private string _CurSongID = null;
        
        /// <summary>
        /// Folder under Application.persistentDataPath. Each ordered song is stored there as a file
        /// named by its song_code.
        /// </summary>
        private const string OrderedSongInfoPath = "OrderedSongInfo";
        private string FullOrderedSongInfoPath;
        
        /// <summary>
        /// First accepted lyric stream packet of the current song. Its time field is overwritten in
        /// place as newer packets arrive, and a null value means the next packet is accepted
        /// unconditionally.
        /// </summary>
        private LyricSteamData _LastLyricSteamData = null;

        /// <summary>
        /// 库示显示的歌曲列表
        /// </summary>
        public List<YinsudaSongData> yinsudaMusicLibData = new List<YinsudaSongData>();

        /// <summary>
        /// 已点过的歌曲列表
        /// </summary>
        public List<YinsudaSongData> yinsudaOrderedData = new List<YinsudaSongData>();

        /// <summary>
        /// Keyword of the current search. UpdateSearchKeyword compares against it and resets the
        /// search paging when it changes.
        /// </summary>
        private string searchKeyWord = string.Empty;
        public List<YinsudaSongData> yinsudaSearchData = new List<YinsudaSongData>();
        public List<YinsudaSongData> yingsudaTagSearchData = new List<YinsudaSongData>();
        public Dictionary<int, List<YinsudaSongData>> bgmTableMap = new Dictionary<int, List<YinsudaSongData>>();

        /// <summary>
        /// 音乐库翻页字段
        /// </summary>
        private int pageIndex = 0;

        /// <summary>
        /// Total page count reported by the server for the library list. GetMoreSongList stops
        /// requesting once pageIndex reaches it.
        /// </summary>
        private int pageTotal = 0;
        /// <summary>
        /// Page size for library and search requests. The first tag-search request uses 50 instead.
        /// </summary>
        private const int PageLimit = 10;

        /// <summary>
        /// 搜索列表翻页字段
        /// </summary>
        private int pageSearchIndex = 0;

        /// <summary>
        /// Last page of the search list. UpdateSearchKeyword resets it to 1.
        /// </summary>
        private int pageSearchTotal = 0;

        // 标签搜索列表翻页字段
        private int _PageTagSearchIndex = 0;
        /// <summary>
        /// Paging and filter state of the tag search. GetSongListByType(page, limit, callback)
        /// builds its URL from _Cid and _SongType, so these must be set before it runs.
        /// </summary>
        private int _PageTagSearchTotal = 0;
        private int _Cid = 0;
        private int _SongType = 0;

        /// <summary>
        /// Single song fetched by GetWorkBgm. It stays cached until a failed response sets it back
        /// to null.
        /// </summary>
        public YinsudaSongData workBgm;
        /// <summary>
        /// Tabs returned by GetRecommendAndCustomTabs.
        /// </summary>
        public List<BgmTable> bgmTables;
        /// <summary>
        /// Playlists returned by GetPlaylist.
        /// </summary>
        public List<SongSheetInfo> bgmSongSheetInfos;
        /// <summary>
        /// Songs the background player cycles through. Update and PlayByOffset index into it with
        /// songIndex.
        /// </summary>
        public List<YinsudaSongData> curPlayList = new List<YinsudaSongData>();

        /// <summary>
        /// While true, Update moves to the next song in curPlayList when playback completes or
        /// fails. PauseSong clears it and ResumeSong sets it again.
        /// </summary>
        private bool BgmPlaying;
        /// <summary>
        /// Position of the current song in curPlayList.
        /// </summary>
        private int songIndex;
        /// <summary>
        /// Latch that makes one completed or failed state advance the playlist only once, not on
        /// every frame the state persists.
        /// </summary>
        private bool bgmAdvanced;

        /// <summary>
        /// 插队播放的逻辑字段
        /// </summary>
        private bool SongPlay;

        /// <summary>
        /// Set whenever state or position changes, so Update fires the progress UI event at most
        /// once per frame.
        /// </summary>
        private bool needUpdate = false;
        /// <summary>
        /// Time of the last successful token renewal. It starts at construction time, so the first
        /// non-forced CheckYsdToken waits five minutes.
        /// </summary>
        private DateTime ysdTokenUpdatedTime = DateTime.Now;

        private long LyricDuration;

        public override void Init()
        {
            base.Init();
            Debugger.Log("TW_MusicPlayerMod Init");
            // The path must be set before LoadOrderInfo and any save, delete or read of a song
            // file, because all of them combine file names with it.
            FullOrderedSongInfoPath = Path.Combine(Application.persistentDataPath, OrderedSongInfoPath);
            if (!Directory.Exists(FullOrderedSongInfoPath))
            {
                Directory.CreateDirectory(FullOrderedSongInfoPath);
            }
            LoadOrderInfo();
            // Each listener added here has a matching removal in Dispose using the same delegate,
            // so a new event needs both lines.
            AMessageProcess.AddMessageListenerNet((int) Agora.LiveEvent.PRE_LOAD_SONG, OnPreLoad);
            AMessageProcess.AddMessageListenerNet((int) Agora.LiveEvent.PITCH_LOAD_SONG, OnGetPitch);
            AMessageProcess.AddMessageListenerNet((int) Agora.LiveEvent.LOAD_SONG_LYRIC, OnGetLyric);
            AMessageProcess.AddMessageListenerNet((int) Agora.LiveEvent.PITCH, OnPitch);
            AMessageProcess.AddMessageListenerNet((int) Agora.LiveEvent.SCORE, OnScore);
            AMessageProcess.AddMessageListenerNet((int) Agora.LiveEvent.Volue, OnVolume);
            AMessageProcess.AddMessageListenerNet((int) Agora.LiveEvent.START_SCORE, OnStartScore);
            AMessageProcess.AddMessageListenerNet((int) Agora.LiveEvent.POSITION_CHANGE, OnPositionChanged);
            AMessageProcess.AddMessageListenerNet((int) Agora.LiveEvent.PLAYER_STATE_CHANGE, OnPlayerStateChanged);
            AMessageProcess.AddMessageListenerNet((int) Agora.LiveEvent.PLAY_EVENT, OnPreloadEvent);
            AMessageProcess.AddMessageListenerNet((int) Agora.LiveEvent.YSD_CHORUS_TOKEN_WILL_EXPIRE, OnTokenWillExpire);

            AMessageProcess.AddMessageListenerNet((int) Agora.LiveEvent.LYRIC_TIME_STEAM, _OnSetLyricTimeSteamMessageEvt);
        }

        public override void Dispose()
        {
            base.Dispose();
            Debugger.Log("TW_MusicPlayerMod Clear");
            AMessageProcess.DelMessageListenerNet((int) Agora.LiveEvent.PRE_LOAD_SONG, OnPreLoad);
            AMessageProcess.DelMessageListenerNet((int) Agora.LiveEvent.PITCH_LOAD_SONG, OnGetPitch);
            AMessageProcess.DelMessageListenerNet((int) Agora.LiveEvent.LOAD_SONG_LYRIC, OnGetLyric);
            AMessageProcess.DelMessageListenerNet((int) Agora.LiveEvent.PITCH, OnPitch);
            AMessageProcess.DelMessageListenerNet((int) Agora.LiveEvent.SCORE, OnScore);
            AMessageProcess.DelMessageListenerNet((int) Agora.LiveEvent.Volue, OnVolume);
            AMessageProcess.DelMessageListenerNet((int) Agora.LiveEvent.START_SCORE, OnStartScore);
            AMessageProcess.DelMessageListenerNet((int) Agora.LiveEvent.POSITION_CHANGE, OnPositionChanged);
            AMessageProcess.DelMessageListenerNet((int) Agora.LiveEvent.PLAYER_STATE_CHANGE, OnPlayerStateChanged);
            AMessageProcess.DelMessageListenerNet((int) Agora.LiveEvent.PLAY_EVENT, OnPreloadEvent);
            AMessageProcess.DelMessageListenerNet((int) Agora.LiveEvent.YSD_CHORUS_TOKEN_WILL_EXPIRE, OnTokenWillExpire);
            AMessageProcess.DelMessageListenerNet((int) Agora.LiveEvent.LYRIC_TIME_STEAM, _OnSetLyricTimeSteamMessageEvt);
        }

        public override void Update()
        {
            // A real position from the player takes priority over local extrapolation, and only
            // that path passes sendMetaData=true, so lead-singer sync goes out only on actual
            // position events.
            if (IsPositionChanged)
            {
                // 算上传过来的位置
                IsPositionChanged = false;
                UpdatePlayPosition(curPlayPosition,true);
            }
            else if (curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING) // 正在播放
            {
                // 数字化测试自增
                curPlayPosition += (int)(Time.deltaTime * 1000);
                UpdatePlayPosition(curPlayPosition,false);
            }
            if (needUpdate)
            {
                // Fires the progress event once per frame, however many changes this frame made.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicProgress");
                needUpdate = false;
            }

            if (BgmPlaying)
            {
                // Example: a list of 5 songs with songIndex 4 wraps to (4+1)%5 = 0. bgmAdvanced
                // blocks repeats while the state stays completed or failed, and the next branch
                // re-arms it once the state leaves those two values.
                if (!bgmAdvanced && (curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYBACK_COMPLETED || curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_FAILED)) // 暂停只能手动控制
                {
                    bgmAdvanced = true;
                    Debugger.Log($"继续播放下一首歌曲 {songIndex}");
   
                    songIndex ++;
                    songIndex %= curPlayList.Count;
                    AsyncPlay(curPlayList[songIndex]);
                }
                else if (curMediaPlayerState != MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYBACK_COMPLETED && curMediaPlayerState != MEDIA_PLAYER_STATE.PLAYER_STATE_FAILED)
                {
                    // Re-arms auto-advance once the player reports a state other than completed or
                    // failed, such as opening or playing the next song.
                    bgmAdvanced = false;
                }
            }
        }

        /// <summary>
        /// Clears everything tied to the current song and sets the player state to IDLE, which is
        /// one of the states AsyncPlay accepts before opening a song. Clearing SongPlay and
        /// LyricPlay also ends any running AsyncPlay or StartPlaySongLyric loop on its next pass.
        /// Playlist, play mode and the ordered list are kept.
        /// </summary>
        public void ResetPlayData()
        {
            Debugger.Log("ResetPlayData~~~");
            curSongCode = 0;
            curLyricData = null;
            curLyricId = "";
            curPlayPosition = 0;
            curYinsudaSongData = null;
            _CID = 0;
            curMediaPlayerState = MEDIA_PLAYER_STATE.PLAYER_STATE_IDLE;
            IsPositionChanged = false;
            _LeadSingerPosition = 0;
            _CurSongID = null;
            _LastLyricSteamData = null;
            timestampMs = 0;
            SongPlay = false;
            LyricPlay = false;
        }
        
        private void OnTokenWillExpire(NetResponse obj)
        {
            // Renews with the token string already cached, without fetching a new one, and does
            // not update ysdTokenUpdatedTime.
            AgoraManager.inst.RenewYsdToken(IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.curYinsudaToken.token);
        }

        private void OnPreloadEvent(NetResponse netRet)
        {
            if (netRet.data is PreloadEventData eventData)
            {
                switch (eventData.@event)
                {
                    case PLAYER_PRELOAD_EVENT.PLAYER_PRELOAD_EVENT_BEGIN:
                        Debugger.Log("开始预加载");
                        break;
                    case PLAYER_PRELOAD_EVENT.PLAYER_PRELOAD_EVENT_COMPLETE:
                        Debugger.Log("预加载完成");
                        break;
                    case PLAYER_PRELOAD_EVENT.PLAYER_PRELOAD_EVENT_ERROR:
                        Debugger.Log("预加载失败 " + eventData.src);
                        // Retries preloading curSongCode, the song last opened or lyric-started.
                        // That code may differ from the failed source, which is only logged.
                        AgoraManager.inst.PreLoadSong(curSongCode);
                        break;
                }
            }
        }
        
        private void OnPlayerStateChanged(NetResponse netRet)
        {
            if (netRet.data is PlayerStateData playerStateData)
            {
                // Every reported state goes through UpdatePlayerState, which ignores repeats of
                // the current state.
                UpdatePlayerState(playerStateData.state);
            }
        }
        
        private void OnPositionChanged(NetResponse netRet)
        {
            if (netRet.data is MeidaPositionData positionData)
            {
                // Only records the position here. Update applies it on the next frame, so the
                // broadcast logic runs on the main loop.
                curPlayPosition = positionData.positionMs;
                timestampMs = positionData.timestampMs;
                IsPositionChanged = true;
            }
        }

        private void OnStartScore(NetResponse netRet)
        {
            Debugger.Log("OnStartScore回调");
        }

        private void OnVolume(NetResponse netRet)
        {
        }
        
        /// <summary>
        /// 上报一句得分
        /// </summary>
        /// <param name="netRet"></param>
        private void OnScore(NetResponse netRet)
        {
            // Routes the per-line score to the KTV or chorus module, truncating pitchScore to int.
            // In any other room type the score is dropped.
            if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsKTVRoom())
            {
                var lineScoreData = netRet.data as LineScoreData;
                        
                IxsaRa.Singleton<TW_KTVMod>.Inst.C2SReportScore(lineScoreData.index, (int)lineScoreData.pitchScore);
            }
            else if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsYSDChorusRoom())
            {
                var lineScoreData = netRet.data as LineScoreData;
                IxsaRa.Singleton<TW_ChorusMod>.Inst.C2SReportScore(lineScoreData.index, (int)lineScoreData.pitchScore, 0);
            }
        }

        private void OnPitch(NetResponse netRet)
        {
            var pitchScoreData = netRet.data as RawScoreData;
            // Stores the latest pitch in the shared _LyricSteamData, so the next lyric sync from
            // the lead singer carries it.
            _LyricSteamData.pitch = pitchScoreData.speakerPitch;
        }
        
        /// <summary>
        /// 获取歌词回调
        /// </summary>
        /// <param name="netRet"></param>
        private void OnGetLyric(NetResponse netRet)
        {
            Debugger.Log("获取歌词回调");
            if (netRet.data is MediaLyricData lyricData)
            {
                // The cache is filled for every lyric, but parsing happens only when the id
                // matches the song started through _PlaySong. StartPlaySongLyric reads lyricMap
                // itself.
                lyricMap[lyricData.requestId] = lyricData;
                if (curLyricId == lyricData.requestId)
                {
                    curLyricData = Parse(lyricData.lyricPath);
                    Debugger.Log($"歌词数据准备完毕 curLyricData={curLyricData} {lyricData.requestId}");
                }
            }
        }
        /// <summary>
        /// 获取音高回调
        /// </summary>
        /// <param name="netRet"></param>
        private void OnGetPitch(NetResponse netRet)
        {
            Debugger.Log("获取音调回调");
        }
        
        /// <summary>
        /// 延迟加载歌曲回调
        /// </summary>
        /// <param name="netRet"></param>
        private void OnPreLoad(NetResponse netRet)
        {
            // The UI event fires for every download, while the log line only appears for the
            // current lyric id.
            var lyricData = netRet.data as MediaLyricData;

            if (lyricData.requestId == curLyricId)
            {
                Debugger.Log($"预加载歌曲回调 进度{lyricData.percent}");
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SONG_DOWN_LOAD_PROGRESS", lyricData);
        }

        private void _OnSetLyricTimeSteamMessageEvt(NetResponse netRet)
        {
            var data = netRet.data as LyricSteamData;

            // Only packets sent while the sender's player was playing are used. Packets for
            // another song are dropped through _CurSongID.
            if (data.playerState == (int)MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING)
            {
                if (_CurSongID != data.songIdentifier)
                {
                    return;
                }

                // The first packet after a song opens is accepted whatever its time. Later ones
                // must be strictly newer: with a last time of 5000, a packet at 4800 or 5000 is
                // dropped and one at 5200 is accepted.
                if (null == _LastLyricSteamData)
                {
                    _LastLyricSteamData = data;
                    _LeadSingerPosition = data.time;
                }
                else
                {
                    if (_LastLyricSteamData.time < data.time)
                    {
                        _LeadSingerPosition = data.time;
                        _LastLyricSteamData.time = data.time;
                    }
                    else
                    {
                        return;
                    }
                }
                
                // Only listeners take the lead singer's position, in KTV rooms the Audience role
                // and in chorus rooms the chorus Audience role. Singers keep their own player
                // position.
                if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsKTVRoom())
                {
                    if (IxsaRa.Singleton<TW_KTVMod>.Inst.RoleState != KTVRoleState.BackupSinger &&
                        IxsaRa.Singleton<TW_KTVMod>.Inst.RoleState == KTVRoleState.Audience)
                    {
                        // Overwrites the local position. Update keeps adding frame time to it only
                        // while the local player is in the playing state.
                        curPlayPosition = _LeadSingerPosition;
                        // 刷新进度
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicProgress");
                    }
                }
                else if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsYSDChorusRoom())
                {
                    if (IxsaRa.Singleton<TW_ChorusMod>.Inst.RoleState == ChorusRoleState.Audience)
                    {
                        curPlayPosition = _LeadSingerPosition;
                        // 刷新进度
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicProgress");
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the ordered list from the storage folder. Empty files are skipped, JSON that
        /// fails to deserialize is logged and skipped, and TryAdd keeps one entry per song_code.
        /// </summary>
        private void LoadOrderInfo()
        {
            yinsudaOrderedData = new List<YinsudaSongData>();

            var files= Directory.GetFiles(FullOrderedSongInfoPath);

            for (var i = 0; i < files.Length; i++)
            {
                var songJson = File.ReadAllText(files[i]);

                if(!string.IsNullOrEmpty(songJson))
                {
                    try
                    {
                        var songData = JsonConvert.DeserializeObject<YinsudaSongData>(songJson);
                        if (songData != null)
                        {
                            TryAdd(yinsudaOrderedData, songData);
                        }
                    }
                    catch (Exception e)
                    {
                        Debugger.LogWarning(e.Message);
                    }
                }
            }
            Debugger.Log($"LoadOrderInfo 添加本地存储 {yinsudaOrderedData.Count}");
        }

        /// <summary>
        /// IsPreloaded returns 0 for a ready song, as the checks in AsyncPlay also assume, so only
        /// a non-zero result triggers a preload.
        /// </summary>
        private void AddSong(long songCode)
        {
            if (AgoraManager.inst.IsPreloaded(songCode) != 0)
            {
                AgoraManager.inst.PreLoadSong(songCode);
            }
        }

        public void GetOrderedSongList(Action<bool, int, bool> callback)
        {
            // The ordered list lives entirely in memory, so the count is returned at once and
            // hasMore is false.
            callback?.Invoke(true, yinsudaOrderedData.Count, false);
        }

        private void SaveSongInfo(YinsudaSongData songData)
        {
            // The file name is the song_code. An existing file is not overwritten, so the first
            // saved copy of a song is kept.
            var songPath = Path.Combine(FullOrderedSongInfoPath, songData.song_code);

            if(!File.Exists(songPath))
            {
                File.WriteAllText(songPath, JsonConvert.SerializeObject(songData));
            }
        }

        private void DeleteSongInfo(YinsudaSongData songData)
        {
            var songPath = Path.Combine(FullOrderedSongInfoPath, songData.song_code);

            if (File.Exists(songPath))
            {
                File.Delete(songPath);
            }
        }

        private YinsudaSongData GetSongInfo(long songCode)
        {
            // Looks the song up by the numeric code turned into a string. A missing file or bad
            // JSON gives null.
            var songPath = Path.Combine(FullOrderedSongInfoPath, songCode.ToString());

            if (File.Exists(songPath))
            {
                var songJson = File.ReadAllText(songPath);
                try
                {
                    return JsonConvert.DeserializeObject<YinsudaSongData>(songJson);
                }
                catch (Exception e)
                {
                    Debugger.LogWarning(e.Message);
                }
            }

            return null;
        }

        private void TryAdd(List<YinsudaSongData> songList, YinsudaSongData songData)
        {
            // Linear search by song_code. A song already in the list is neither added again nor
            // replaced.
            int index = -1;
            for (int i = 0; i < songList.Count; i++)
            {
                if (songList[i].song_code == songData.song_code)
                {
                    index = i;
                    break;
                }
            }

            if (index == -1)
            {
                songList.Add(songData);
            }
        }

        private void TryRemove(List<YinsudaSongData> songList, YinsudaSongData songData)
        {
            // Removes only the first entry with a matching song_code and does nothing when none
            // matches.
            int index = -1;
            for (int i = 0; i < songList.Count; i++)
            {
                if (songList[i].song_code == songData.song_code)
                {
                    index = i;
                    break;
                }
            }

            if (index != -1)
            {
                songList.RemoveAt(index);
            }
        }

        #region 请求分页数据

        /// <summary>
        /// 读取列表
        /// </summary>
        /// <param name="callback"></param>
        public void GetSongList(Action<bool, int, bool> callback)
        {
            // Returns the cached library when it has songs. hasMore is pageIndex < pageTotal, both
            // updated from the last server response.
            if (yinsudaMusicLibData != null && yinsudaMusicLibData.Count > 0)
            {
                callback?.Invoke(true, yinsudaMusicLibData.Count, pageIndex < pageTotal);
                return;
            }

            // Starts again from page 1 when the cache is empty. The private overload overwrites
            // pageIndex and pageTotal from the response before this callback runs.
            pageIndex = 1;

            GetSongList(pageIndex, PageLimit, (a,b)=>
            {
                if (a)
                {
                    if (b != null)
                    {
                        yinsudaMusicLibData = b;
                    }
                    callback?.Invoke(true, yinsudaMusicLibData.Count, pageIndex < pageTotal);
                }
                else
                {
                    // A failed request still reports true to the caller, together with whatever
                    // the list already held.
                    callback?.Invoke(true, yinsudaMusicLibData.Count, pageIndex < pageTotal);
                }
            });
        }

        public void GetMoreSongList(Action<bool, int, bool> callback)
        {
            // Example: with pageTotal 3 and pageIndex 2, page 3 is requested, the response sets
            // pageIndex to 3, and hasMore comes back false. At 3 of 3 this returns at once.
            if (pageIndex == pageTotal)
            {
                callback?.Invoke(true, yinsudaMusicLibData.Count, pageIndex < pageTotal);
                return;
            }
            
            pageIndex++;
            GetSongList(pageIndex, PageLimit , (a,b)=>
            {
                if (a)
                {
                    if (b != null)
                    {
                        yinsudaMusicLibData.AddRange(b);
                    }
                    callback?.Invoke(true, yinsudaMusicLibData.Count, pageIndex < pageTotal);
                }
                else
                {
                    // Unlike the first-page path, a failed extra page reports false. pageIndex has
                    // already been incremented at this point unless a response reset it.
                    callback?.Invoke(false, yinsudaMusicLibData.Count, pageIndex <  pageTotal);
                }
            });
        }
        
        /// <summary>
        /// 分页搜索列表
        /// </summary>
        /// <param name="page"></param>
        /// <param name="limit"></param>
        /// <param name="callback"></param>
        private void GetSongList(int page = 1, int limit = 10, Action<bool, List<YinsudaSongData>> callback=null)
        {
            // The query adds page and limit to a base URL from Const. The lambda below runs when
            // HttpRequestUtil.AsyncGet delivers the body.
            var request = $"{Const.LE_API_Hall.YinsudaGetSongList}&page={page}&limit={limit}";
            Debugger.Log("GetSongList " + request);
            HttpRequestUtil.AsyncGet(request, "", json =>
            {
                try
                {
                    // Strips wrapping parentheses so the body parses as plain JSON. TrimStart and
                    // TrimEnd remove every leading '(' and trailing ')', not just one of each.
                    json = json.TrimStart('(').TrimEnd(')');

                    Debugger.Log("GetSongList " + request + " = " + json);

                    var ret = JsonConvert.DeserializeObject<SongListData>(json);
                    if (ret.error == 0)
                    {
                        // Paging is taken from the server, not from the requested page, before the
                        // callback runs, so callers see the new hasMore.
                        pageIndex = ret.page;
                        pageTotal = ret.totalPage;
                        // The data field is turned back into JSON text and deserialized a second
                        // time into the song list.
                        var list = JsonConvert.DeserializeObject<List<YinsudaSongData>>(ret.data.ToString());
                        callback?.Invoke(true, list);
                    }
                    else
                    {
                        UIHallUtils.ShowToast(ret.error_msg);
                        callback?.Invoke(false, null);
                    }
                }
                catch (Exception e)
                {
                    Debugger.LogWarning(e);
                    callback?.Invoke(false, null);
                }
            });
        }

        public void GetYinsudaToken(Action<bool, YinsudaToken> callback = null)
        {
            var request = $"{Const.LE_API_Hall.YinsudaGetToken}";

            // The cached token is reused while the current UTC time is before expire, read as Unix
            // seconds. Only an expired or missing token triggers a request.
            if (curYinsudaToken != null)
            {
                var systemTime = DateTime.UtcNow;
                var expireTime = DateTimeOffset.FromUnixTimeSeconds(curYinsudaToken.expire).DateTime;
                
                if (systemTime < expireTime)
                {
                    callback?.Invoke(true, curYinsudaToken);
                    return;
                }
            }
            
            HttpRequestUtil.AsyncGet(request, "", json =>
            {
                try
                {
                    Debugger.Log("GetYinsudaToken  " + request);
                    // This response is parsed without stripping parentheses, unlike the song list
                    // requests.
                    var ret = JsonConvert.DeserializeObject<NetResponse>(json);
                    if (ret.error == 0)
                    {
                        // 收到新的token
                        curYinsudaToken = JsonConvert.DeserializeObject<YinsudaToken>(ret.data.ToString());

                        // 将收到的Token回调出去 由调用者决定是否使用
                        callback?.Invoke(true, curYinsudaToken);
                    }
                    else
                    {
                        // 操作失败，提示对应的失败原因
                        UIHallUtils.ShowToast(ret.error_msg);
                        callback?.Invoke(false, null);
                    }
                }
                catch (Exception e)
                {
                    Debugger.LogWarning(e);
                    callback?.Invoke(false, null);
                    // The caller is told of the failure first, and then the exception is rethrown
                    // into whatever invoked this lambda.
                    throw;
                }
            });
        }

        public void UpdateSearchKeyword(string keyword)
        {
            // Search results and paging are reset only when the keyword changes, so repeating a
            // search with the same keyword serves the cache.
            if (!searchKeyWord.Equals(keyword))
            {
                searchKeyWord = keyword;
                yinsudaSearchData.Clear();
                pageSearchIndex = 1;
                pageSearchTotal = 1;
            }
        }

        public void GetSearchSongList( Action<bool, int, bool> callback)
        {
            // A non-empty cache is returned without a request. UpdateSearchKeyword clears it when
            // the keyword changes.
            if (yinsudaSearchData != null && yinsudaSearchData.Count > 0)
            {
                callback?.Invoke(true, yinsudaSearchData.Count, pageSearchIndex < pageSearchTotal);
                return;
            }

            pageSearchIndex = 1;

            GetSearchSongList(searchKeyWord, pageSearchIndex,PageLimit,(a, b) =>
            {

                if (a)
                {
                    // 将收到的回调出去 由调用者决定是否使用
                    if (b != null)
                    {
                        yinsudaSearchData = b;
                    }
                    callback?.Invoke(true, yinsudaSearchData.Count, pageSearchIndex < pageSearchTotal);
                }
                else
                {
                    // On failure the list is emptied and reported as zero items with success still
                    // true.
                    yinsudaSearchData.Clear();
                    callback?.Invoke(true, 0, false);
                }
            });
        }

        public void GetMoreSearchSongList(Action<bool, int, bool> callback)
        {
            // Stops when the index reaches the total. Otherwise it asks for the next page and
            // appends the results.
            if (pageSearchIndex == pageSearchTotal)
            {
                callback?.Invoke(true, yinsudaSearchData.Count, pageSearchIndex < pageSearchTotal);
                return;
            }
            
            pageSearchIndex++;
            GetSearchSongList(searchKeyWord, pageSearchIndex, PageLimit, (a, b) =>
            {
                if (a)
                {
                    // 将收到的回调出去 由调用者决定是否使用
                    if (b != null)
                    {
                        yinsudaSearchData.AddRange(b);
                    }
                    callback?.Invoke(true, yinsudaSearchData.Count, pageSearchIndex < pageSearchTotal);
                }
                else
                {
                    // 操作失败，隐藏冗余歌曲条目
                    if (yinsudaSearchData == null)
                    {
                        callback?.Invoke(true, 0, false);
                    }
                    else
                    {
                        callback?.Invoke(true, yinsudaSearchData.Count, pageSearchIndex < pageSearchTotal);
                    }
                }
            });
        }

        /// <summary>
        /// 按关键词分页搜索歌曲
        /// </summary>
        /// <param name="kw"></param>
        /// <param name="page"></param>
        /// <param name="limit"></param>
        /// <param name="callback"></param>
        public void GetSearchSongList(string kw, int page = 1, int limit = 10, Action<bool, List<YinsudaSongData>> callback = null)
        {
            // Only fetches and parses one page. Paging fields are left to the callers above.
            HttpRequestUtil.AsyncGet($"{Const.LE_API_Hall.YinsudaSearchSong}&kw={kw}&page={page}&limit={limit}", "", json =>
            {
                try
                {
                    json = json.TrimStart('(').TrimEnd(')');
                    var ret = JsonConvert.DeserializeObject<NetResponse>(json);
                    if (ret.error == 0)
                    {
                        var list = JsonConvert.DeserializeObject<List<YinsudaSongData>>(ret.data.ToString());
                        
                        // 将收到的歌曲列表回调出去 由调用者决定是否使用
                        callback?.Invoke(true, list);
                    }
                    else
                    {
                        // 操作失败，提示对应的失败原因
                        UIHallUtils.ShowToast(ret.error_msg);
                        callback?.Invoke(false, null);
                    }
                }
                catch (Exception e)
                {
                    Debugger.LogWarning(e);
                    // 操作失败，隐藏冗余歌曲条目
                    callback?.Invoke(false, null);
                    // Rethrown after the callback, as in GetYinsudaToken.
                    throw;
                }
            });
        }

        public void GetSongListByType(int cid,int type, Action<bool, int, bool> callback)
        {
            // The cache is keyed only by type, so a changed cid with the same type still returns
            // the cached list. hasMore uses <=, so index 1 of total 1 reports true.
            if (type.Equals(_SongType) && yingsudaTagSearchData != null && yingsudaTagSearchData.Count>0)
            {
                callback?.Invoke(true, yingsudaTagSearchData.Count, _PageTagSearchIndex <=  _PageTagSearchTotal);
                return;
            }

            _PageTagSearchIndex = 1;
            _PageTagSearchTotal = 1;
            _Cid = cid;
            _SongType = type;
            
            // The first request asks for 50 songs instead of PageLimit. The cid and type set just
            // above reach the URL through the fields.
            GetSongListByType(_PageTagSearchIndex, 50, (a,b)=>
            {
                if (a)
                {
                    // 将收到的回调出去 由调用者决定是否使用
                    if (b != null)
                    {
                        yingsudaTagSearchData = b;
                    }
                    callback?.Invoke(true, yingsudaTagSearchData.Count, _PageTagSearchIndex <=  _PageTagSearchTotal);
                }
                else
                {
                    callback?.Invoke(true, yingsudaTagSearchData.Count,  _PageTagSearchIndex <=  _PageTagSearchTotal);
                }
            });
        }
        
        public void GetSongListByType(int page = 1, int limit = 50,Action<bool, List<YinsudaSongData>> callback=null)
        {
            // Parameters come from _Cid and _SongType rather than from arguments, so calling this
            // directly reuses the last tag chosen through the overload above.
            var request = $"{Const.LE_API_Hall.KTV_SONGS_BY_TYPE}&cid={_Cid}&sub_type={_SongType}&page={page}&limit={limit}";
            Debugger.Log("GetSongListByType " + request);
            HttpRequestUtil.AsyncGet(request, "", json =>
            {
                try
                {
                    json = json.TrimStart('(').TrimEnd(')');
                    Debugger.Log("GetSongListByType " + request + " = " + json);
                    var ret = JsonConvert.DeserializeObject<NetResponse>(json);
                    if (ret.error == 0)
                    {
                        var listData = JsonConvert.DeserializeObject<KTVSongListData>(ret.data.ToString());
                        // The response list is stored in yingsudaTagSearchData before the callback
                        // runs, replacing the previous contents.
                        yingsudaTagSearchData = listData.SongDatas;
                        callback?.Invoke(true, yingsudaTagSearchData);
                    }
                    else
                    {
                        UIHallUtils.ShowToast(ret.error_msg);
                        // On a server error or exception the tag list is emptied before the caller
                        // is notified.
                        yingsudaTagSearchData.Clear();
                        callback?.Invoke(false, null);
                    }
                }
                catch (Exception e)
                {
                    Debugger.LogWarning(e);
                    yingsudaTagSearchData.Clear();
                    callback?.Invoke(false, null);
                    throw;
                }
            });
        }

        public void GetMoreTagSearchSongList(Action<bool, int, bool> callback)
        {
            // Returns the current count without a request once the tag index reaches the tag
            // total.
            if (_PageTagSearchIndex == _PageTagSearchTotal)
            {
                callback?.Invoke(true, yingsudaTagSearchData.Count, _PageTagSearchIndex < _PageTagSearchTotal);
                return;
            }
            
            pageSearchIndex++;
            
            GetSongListByType(pageSearchIndex, PageLimit , (a,b)=>
            {
                if (a)
                {
                    // 将收到的回调出去 由调用者决定是否使用
                    if (b != null)
                    {
                        yingsudaTagSearchData.AddRange(b);
                    }
                    callback?.Invoke(true, yingsudaTagSearchData.Count, _PageTagSearchIndex <=  _PageTagSearchTotal);
                }
                else
                {
                    // 操作失败，隐藏冗余歌曲条目
                    if (yingsudaTagSearchData == null)
                    {
                        callback?.Invoke(true, 0, false);
                    }
                    else
                    {
                        callback?.Invoke(true, yingsudaTagSearchData.Count, _PageTagSearchIndex <=  _PageTagSearchTotal);
                    }
                }
            });
        }
        #endregion

        public void GetWorkBgm()
        {
            // Fetched only while no song is cached. Since an error response sets workBgm to null,
            // a later call tries again. There is no callback: callers read workBgm afterwards.
            if (workBgm != null)
            {
                return;
            }

            var request = $"{Const.LE_API_Hall.GetWorkBgm}";

            HttpRequestUtil.AsyncGet(request, "", json =>
            {
                try
                {
                    json = json.TrimStart('(').TrimEnd(')');
                    Debugger.Log("GetWorkBgm " + request + " = " + json);
                    var ret = JsonConvert.DeserializeObject<SongListData>(json);
                    if (ret.error == 0)
                    {
                        workBgm = JsonConvert.DeserializeObject<YinsudaSongData>(ret.data.ToString());
                    }
                    else
                    {
                        workBgm = null;
                    }
                }
                catch (Exception e)
                {
                    Debugger.LogWarning(e);
                }
            });
        }
        
        /// <summary>
        /// The callback is invoked without a null check, so callers must pass one. The same holds
        /// for the three request methods below.
        /// </summary>
        public void GetRecommendAndCustomTabs(Action<bool> callback)
        {
            // 拼接请求URL
           var request = $"{Const.LE_API_Hall.GetRecommendAndCustomTabs}";

            // 发送请求
            HttpRequestUtil.AsyncGet(request, "", json =>
            {
                try
                {
                    json = json.TrimStart('(').TrimEnd(')');

                    Debugger.Log("GetRecommendAndCustomTabs " + request + " = " + json);

                    // 将收到的json转为对象
                    var ret = JsonConvert.DeserializeObject<SimpleResponse>(json);

                    // 检查操作的结果
                    if (ret.error == 0)
                    {
                        // 将收到的原始数据转换为目标数据
                        bgmTables = JsonConvert.DeserializeObject<List<BgmTable>>(ret.data.ToString());

                        // 将收到的回调出去 由调用者决定是否使用
                        callback.Invoke(true);
                    }
                    else
                    {
                        // 操作失败 隐藏冗余歌曲条目
                        callback.Invoke(false);
                    }
                }
                catch (Exception e)
                {
                    Debugger.LogWarning(e);
                    callback.Invoke(false);
                }
            });
        }

        public void GetRecommendAndCustomTabSongs(int tableId, Action<bool> callback)
        {
            // 拼接请求URL
            var request = $"{Const.LE_API_Hall.GetRecommendAndCustomTabSongs}&cid={IxsaRa.Singleton<TW_RoomMod>.Inst.Cid}&tabId={tableId}";
            
            // 发送请求
            HttpRequestUtil.AsyncGet(request, "", json =>
            {
                try
                {
                    json = json.TrimStart('(').TrimEnd(')');

                    Debugger.Log("GetRecommendAndCustomTabSongs " + request + " = " + json);

                    // 将收到的json转为对象
                    var ret = JsonConvert.DeserializeObject<SimpleResponse>(json);

                    // 检查操作的结果
                    if (ret.error == 0)
                    {
                        // A null data field stores an empty list, so a later ChoosePlaylistAndPlay
                        // on this tab finds an entry rather than failing the lookup.
                        if (ret.data != null)
                        {
                            // 将收到的原始数据转换为目标数据
                            bgmTableMap[tableId] = JsonConvert.DeserializeObject<List<YinsudaSongData>>(ret.data.ToString());
                        }
                        else
                        {
                            bgmTableMap[tableId] = new List<YinsudaSongData>();
                        }

                        // 将收到的回调出去 由调用者决定是否使用
                        callback.Invoke(true);
                    }
                    else
                    {
                        // 操作失败 隐藏冗余歌曲条目
                        callback.Invoke(false);
                    }
                }
                catch (Exception e)
                {
                    Debugger.LogWarning(e);
                    callback.Invoke(false);
                }
            });
        }
        
        public void GetPlaylist(Action<bool> callback)
        {
            // 拼接请求URL
            string request = $"{Const.LE_API_Hall.GetPlaylist}";

            // 发送请求
            HttpRequestUtil.AsyncGet(request, "", json =>
            {
                try
                {
                    json = json.TrimStart('(').TrimEnd(')');

                    Debugger.Log("GetPlaylist " + request + " = " + json);

                    // 将收到的json转为对象
                    var ret = JsonConvert.DeserializeObject<SimpleResponse>(json);

                    // 检查操作的结果
                    if (ret.error == 0)
                    {
                        // 将收到的原始数据转换为目标数据
                        bgmSongSheetInfos = JsonConvert.DeserializeObject<List<SongSheetInfo>>(ret.data.ToString());

                        // 将收到的回调出去 由调用者决定是否使用
                        callback.Invoke(true);
                    }
                    else
                    {
                        // 操作失败 隐藏冗余歌曲条目
                        callback.Invoke(false);
                    }
                }
                catch (Exception e)
                {
                    Debugger.LogWarning(e);
                    callback.Invoke(false);
                }
            });
        }
        
        public void GetPlaylistDetail(int playlistId, int id, Action<bool> callback)
        {
            // 拼接请求URL
            var request = $"{Const.LE_API_Hall.GetPlaylistDetail}&playlistId={playlistId}&id={id}&limit=200";

            // 发送请求
            HttpRequestUtil.AsyncGet(request, "", json =>
            {
                try
                {
                    json = json.TrimStart('(').TrimEnd(')');

                    Debugger.Log("GetPlaylistDetail " + request + " = " + json);

                    // 将收到的json转为对象
                    var ret = JsonConvert.DeserializeObject<SimpleResponse>(json);

                    // 检查操作的结果
                    if (ret.error == 0)
                    {
                        // 检查是否有返回的数据
                        if (ret.data != null)
                        {
                            // 将收到的原始数据转换为目标数据
                            bgmTableMap[playlistId] = JsonConvert.DeserializeObject<List<YinsudaSongData>>(ret.data.ToString());
                        }
                        else
                        {
                            bgmTableMap[playlistId] = new List<YinsudaSongData>();
                        }

                        callback.Invoke(true);
                    }
                    else
                    {
                        callback.Invoke(false);
                    }
                }
                catch (Exception e)
                {
                    Debugger.LogWarning(e);
                    callback.Invoke(false);
                }
            });
        }
        
        /// <summary>
        /// True only when both songs exist and share the song_code of workBgm.
        /// </summary>
        public bool IsInFileBgm(YinsudaSongData songData)
        {
            if (workBgm == null || songData == null)
            {
                return false;
            }
            return workBgm.song_code == songData.song_code;
        }

        public void ChoosePlaylistAndPlay(int id, YinsudaSongData songData)
        {
            // Indexing the dictionary throws KeyNotFoundException unless the tab or playlist with
            // this id was fetched first through GetRecommendAndCustomTabSongs or
            // GetPlaylistDetail.
            curPlayList = bgmTableMap[id];
            BgmPlaying = true;
            songIndex = 0;
            // Looks for the chosen song by song_code. When it is missing, songIndex stays 0 but
            // the chosen song is still played.
            for (var i = 0; i < curPlayList.Count; i++)
            {
                var itemData = curPlayList[i];
                if (itemData.song_code == songData.song_code)
                {
                    songIndex = i;
                    break;
                }
            }
            AsyncPlay(songData);
        }
        
        /// <summary>
        /// Same as ChoosePlaylistAndPlay but keeps the current list. With duplicate song codes the
        /// index lands on the first match.
        /// </summary>
        public void SetIndexAndPlay(YinsudaSongData songData)
        {
            BgmPlaying = true;
            songIndex = 0;
            for (var i = 0; i < curPlayList.Count; i++)
            {
                var itemData = curPlayList[i];
                if (itemData.song_code == songData.song_code)
                {
                    songIndex = i;
                    break;
                }
            }
            AsyncPlay(songData);
        }

        // 按偏移切换播放列表中的歌曲，首尾相接
        public void PlayByOffset(int step)
        {
            if (curPlayList.Count == 0)
            {
                return;
            }
            // The extra + Count keeps the result non-negative. With 5 songs, index 0 and step -1:
            // -1 % 5 = -1, plus 5 = 4, 4 % 5 = 4. Index 4 with step +1 gives 0.
            songIndex = ((songIndex + step) % curPlayList.Count + curPlayList.Count) % curPlayList.Count;
            SetIndexAndPlay(curPlayList[songIndex]);
        }

        public void SetRoomPlayState()
        {
            // Reads curYinsudaSongData.song_code, so a current song must be set. UpdatePlayerState
            // calls this only after checking that.
            var request = $"{Const.LE_API_Hall.AgoraSetSongPlay}&cid={IxsaRa.Singleton<TW_RoomMod>.Inst.Cid}&song_code={curYinsudaSongData.song_code}";

            HttpRequestUtil.AsyncGet(request, "", json =>
            {
                try
                {
                    // The response is only logged. Nothing here checks whether the server accepted
                    // the state.
                    Debugger.Log("SetRoomPlayState  " + request + " = " + json);
                }
                catch (Exception e)
                {
                    Debugger.LogWarning(e);
                    throw;
                }
            });
        }
        
        public void CheckYsdToken(bool force=false)
        {
            // Renews at most once per five minutes unless forced. Example: renewed at 10:00, a
            // call at 10:03 does nothing and a call at 10:06 renews. The time is stored only on
            // result 0, so a failed renewal is tried again on the next call.
            if (force || ysdTokenUpdatedTime.AddMinutes(5) < DateTime.Now)
            {
                // Without a cached token there is nothing to renew. GetYinsudaToken must have
                // succeeded first.
                if (curYinsudaToken == null)
                {
                    return;
                }

                var result = AgoraManager.inst.RenewYsdToken(curYinsudaToken.token);

                if (result == 0)
                {
                    ysdTokenUpdatedTime = DateTime.Now;
                    Debugger.Log($"CheckYsdToken {result}");
                }
            }
        }
        
        public void SwitchMusicPlayMode()
        {
            CheckYsdToken();

            // Toggles between the two modes. Any other value stays unchanged but is still passed
            // to the engine.
            switch (curMusicPlayMode)
            {
                case MusicPlayMode.MusicPlayMode_AUDIO_Mixing:
                    curMusicPlayMode = MusicPlayMode.MusicPlayMode_AUDIO_MyVocalAccompaniment;
                    break;
                case MusicPlayMode.MusicPlayMode_AUDIO_MyVocalAccompaniment:
                    curMusicPlayMode = MusicPlayMode.MusicPlayMode_AUDIO_Mixing;
                    break;
            }
            
            AgoraManager.inst.SwitchMusicPlayMode(curMusicPlayMode);
        } 
        
        /// <summary>
        /// 打开歌曲
        /// </summary>
        /// <param name="songData"></param>
        /// <param name="songCode"></param>
        private void _OpenSong(YinsudaSongData songData, long songCode)
        {
            // Called before opening, so a stale token is renewed before the engine call.
            CheckYsdToken();
            
            // The song identity is set before OpenSong, so state events and lyric stream packets
            // that follow are checked against the new song.
            curYinsudaSongData = songData;
            _CurSongID = songData.song_code; 
            curSongCode = songCode;
            // Clearing this lets the first lyric packet of the new song through even if its time
            // is lower than the last packet of the previous song.
            _LastLyricSteamData = null;
            AgoraManager.inst.OpenSong(songCode);
        }
        
        /// <summary>
        /// 播放歌曲
        /// </summary>
        /// <param name="songCode"></param>
        private void _PlaySong(long songCode)
        {
            AgoraManager.inst.PlaySong();
            // Captures the room at play time, for the start and stop messages that
            // UpdatePlayerState sends.
            _CID = IxsaRa.Singleton<TW_RoomMod>.Inst.Cid;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicLibrary");
            // Stores the lyric request id, so the matching OnGetLyric result is parsed into
            // curLyricData. AsyncPlay may call this on several passes while the player stays in
            // OPEN_COMPLETED.
            curLyricId = AgoraManager.inst.GetLyric(songCode);
        }

        /// <summary>
        /// 拖动进度条
        /// </summary>
        /// <param name="position"></param>
        public void Seek(long position)
        {
            CheckYsdToken();

            AgoraManager.inst.Seek(position);
        }
        
        /// <summary>
        /// 关闭歌曲  如果关闭了歌曲  开启歌词不起作用
        /// </summary>
        public void StopSong()
        {
            Debugger.Log("StopSong~~~");
            // Only playing, paused or all-loops-completed players are stopped. A player that is
            // still opening or open-completed is left alone here.
            if (curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING ||
                curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_PAUSED ||
                curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYBACK_ALL_LOOPS_COMPLETED)
            {
                CheckYsdToken();

                AgoraManager.inst.Stop();
            }
        }

        /// <summary>
        /// 暂停歌曲
        /// </summary>
        public void PauseSong()
        {
            CheckYsdToken();
            // Clearing BgmPlaying stops Update from auto-advancing while paused. ResumeSong sets
            // it again.
            BgmPlaying = false;
            AgoraManager.inst.Pause();
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicLibrary");
        }

        public void ResumeSong()
        {
            CheckYsdToken();
            BgmPlaying = true;

            AgoraManager.inst.Resume();
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicLibrary");
        }


        public void AddSong(YinsudaSongData songData)
        {
            // Persists first, so the song survives a restart, then updates the in-memory list and
            // the UI.
            SaveSongInfo(songData);
            TryAdd(yinsudaOrderedData, songData);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicLibrary");

            CheckYsdToken();

            // Maps the catalog song_code to the engine's numeric code, then preloads it if it is
            // not ready yet.
            var songCode = AgoraManager.inst.GetSongCode(songData.song_code);
            // 预加载歌曲
            AddSong(songCode);
        }
        public void DeleteSong(YinsudaSongData songData)
        {
            Debugger.Log($"DeleteSong curYinsudaSongData={curYinsudaSongData} songData.song_code={songData.song_code}");
            // Stops playback only when the deleted song is the current one and this user may
            // control playback. The stored record and list entry are removed either way.
            if (curYinsudaSongData != null && songData.song_code == curYinsudaSongData.song_code && CheckOperatable())
            {
                //删除的歌曲是当前播放的歌曲 并且是主唱
                // 立马关闭歌曲+歌词
                StopSong();
            }
            DeleteSongInfo(songData);
            TryRemove(yinsudaOrderedData, songData);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicLibrary");
        }

        /// <summary>
        /// 当前正在播放的歌曲是否是指定的歌曲
        /// </summary>
        /// <param name="songData"></param>
        /// <returns></returns>
        public bool IsPlaying(YinsudaSongData songData)
        {
            // Compares only song codes, so a paused current song also counts. With an empty
            // ordered list it returns false even if a song is current.
            if (curYinsudaSongData == null || yinsudaOrderedData.Count == 0) return false;

            return curYinsudaSongData.song_code == songData.song_code;
        }

        public bool IsSongOrdered(YinsudaSongData songData)
        {
            if (yinsudaOrderedData == null || yinsudaOrderedData.Count == 0)
                return false;
            for (int i = 0; i < yinsudaOrderedData.Count; i++)
            {
                if (yinsudaOrderedData[i].song_code == songData.song_code)
                {
                    return true;
                }
            }
            return false;
        }
        
        
        /// <summary>
        /// Same check as the overload above, taking the raw song_code string.
        /// </summary>
        public bool IsSongOrdered(string songCode)
        {
            if (yinsudaOrderedData == null || yinsudaOrderedData.Count == 0)
                return false;
            for (int i = 0; i < yinsudaOrderedData.Count; i++)
            {
                if (yinsudaOrderedData[i].song_code == songCode)
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// 声网播放器状态改变时
        /// </summary>
        /// <param name="newState"></param>
        private void UpdatePlayerState(MEDIA_PLAYER_STATE newState)
        {
            Debugger.Log($"UpdatePlayerState curMediaPlayerState={curMediaPlayerState} newState={newState} curYinsudaSongData={curYinsudaSongData}");
            
            // Repeated states are ignored, so the UI event and messages below fire once per real
            // transition.
            if (curMediaPlayerState == newState)
                return;

            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SONG_PLAYER_STATE_CHANGE", newState);

            var sendStopMessage = false;
            var sendStartMessage = false;
            // 如果是结束状态
            if ((newState == MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYBACK_ALL_LOOPS_COMPLETED ||
                 (curMediaPlayerState != MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYBACK_ALL_LOOPS_COMPLETED && newState == MEDIA_PLAYER_STATE.PLAYER_STATE_STOPPED)) && curYinsudaSongData != null)
            {
                sendStopMessage = true;
                // Copies taken before ResetPlayData clears the fields the stop message needs.
                var tempSongCode = curYinsudaSongData.song_code;
                var tempCID = _CID;
                
                ResetPlayData();

                Debugger.Log("UpdatePlayerState 发送停止消息");
                NetManager.Inst.Emit("setSongPlay", new
                {
                    id = tempSongCode,
                    uid = Const.Store.userData.uid,
                    cid = tempCID,
                    os = AppConst.platform.ToString(),
                    type = 0
                });
            }

            // Any transition out of OPEN_COMPLETED starts the lead-singer position from 0 for the
            // new song.
            if (curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_OPEN_COMPLETED)
            {
                _LeadSingerPosition = 0;
            }
            //如果是开始状态
            if (curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_OPEN_COMPLETED && newState == MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING && curYinsudaSongData != null)
            {
                sendStartMessage = true;
                SetRoomPlayState();
                // 向CALL发送开始指令 
                Debugger.Log("UpdatePlayerState 发送开始消息");
                NetManager.Inst.Emit("setSongPlay", new
                {
                    id = curYinsudaSongData.song_code,
                    uid = Const.Store.userData.uid,
                    cid = _CID,
                    os = AppConst.platform.ToString(),
                    name = curYinsudaSongData.name,
                    singer = curYinsudaSongData.singer,
                    type = 1
                });
            }

            // Assigned last, so the checks above compare against the old state. It also replaces
            // the IDLE value ResetPlayData may have set.
            curMediaPlayerState = newState;
            
            if (sendStopMessage || sendStartMessage)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicLibrary");
            }
            needUpdate = true;
        }

        /// <summary>
        /// 声网播放器进度发生改变时
        /// </summary>
        private void UpdatePlayPosition(long newPosition,bool sendMetaData)
        {
            curPlayPosition = newPosition;
            // Lyric time runs 300 ms ahead of the player position. Example: position 12000 is sent
            // as 12300.
            var time = curPlayPosition + 300;
            if (curLyricData != null && curSongCode != 0)
            {
                // Sent on every call, which means every frame while playing, to every listener of
                // setLrcTime.
                NetManager.Inst.Emit("setLrcTime", new
                {
                    id = curYinsudaSongData.song_code,
                    duration = curLyricData.Total,
                    time = time,
                    uid = Const.Store.userData.uid
                });
                
                if(IxsaRa.Singleton<TW_RoomMod>.Inst.IsKTVRoom())
                {
                    // Only the KTV lead singer, and only on real position events (sendMetaData),
                    // reports progress and sends stream data. Frame-extrapolated positions are not
                    // sent.
                    if (IxsaRa.Singleton<TW_KTVMod>.Inst.RoleState == KTVRoleState.LeadSinger &
                        sendMetaData)
                    {
                        // 上报进度
                        IxsaRa.Singleton<TW_KTVMod>.Inst.C2SReportProgress(time);               

                        // One shared _LyricSteamData object is reused, so the pitch stored by
                        // OnPitch goes out with these fields.
                        _LyricSteamData.cmd = "setLrcTime";
                        _LyricSteamData.ntp = timestampMs;
                        _LyricSteamData.duration = curLyricData.Total;
                        _LyricSteamData.time = time;
                        //声网那边歌词和音乐是两个线程，因此有不同步问题，这个值是由是否同步的~，先取值一样
                        _LyricSteamData.realTime = time;
                        _LyricSteamData.playerState = (int)curMediaPlayerState;
                        _LyricSteamData.songIdentifier = curYinsudaSongData.song_code;
                        _LyricSteamData.forward = true;
                        AgoraManager.inst.SendSyncLrc(_LyricSteamData);
                    }
                }
                //合唱的歌词歌曲同步
                else if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsYSDChorusRoom())
                {
                    // The chorus path sends the same stream data as KTV but does not call a
                    // progress report.
                    if (IxsaRa.Singleton<TW_ChorusMod>.Inst.IsLeadSinger() &
                        sendMetaData)
                    {
                        _LyricSteamData.cmd = "setLrcTime";
                        _LyricSteamData.ntp = timestampMs;
                        _LyricSteamData.duration = curLyricData.Total;
                        _LyricSteamData.time = time;
                        //声网那边歌词和音乐是两个线程，因此有不同步问题，这个值是由是否同步的~，先取值一样
                        _LyricSteamData.realTime = time;
                        _LyricSteamData.playerState = (int)curMediaPlayerState;
                        _LyricSteamData.songIdentifier = curYinsudaSongData.song_code;
                        _LyricSteamData.forward = true;
                        AgoraManager.inst.SendSyncLrc(_LyricSteamData);
                    }
                }
                else
                {
                    // Other room types send lyric time inside a serialized message on every call,
                    // with an empty pitch and method 61.
                    NetManager.Inst.Emit("message", new
                    {
                        msg = JsonConvert.SerializeObject(new
                        {
                            duration = curLyricData.Total,
                            time = time,
                            pitch = "",
                            method = 61,
                            songcode = curYinsudaSongData.song_code,
                            uid = Const.Store.userData.uid
                        }),
                    });
                }
            }

            needUpdate = true;
        }
        
        /// <summary>
        /// 调节播放器音量
        /// </summary>
        /// <param name="volume"></param>
        public void AdjustVolume(float volume)
        {
            CheckYsdToken();
            
            // Example: 1.4 becomes 1 and -0.2 becomes 0 before reaching the engine.
            songVolume = Mathf.Clamp01(volume);
            AgoraManager.inst.AdjustVolume(songVolume);
        }

        /// <summary>
        /// 获取播放器当前音量
        /// </summary>
        /// <returns></returns>
        public float GetVolume()
        {
            CheckYsdToken();
            
            // The engine returns 0..100. Example: 80 becomes 0.8. A negative result is treated as
            // full volume.
            songVolume = AgoraManager.inst.GetVolume() / 100f;
            if (songVolume < 0)
            {
                songVolume = 1;
            }

            return songVolume;
        }

        public MediaLyricData GetYSDLyricData(string lyricId)
        {
            MediaLyricData data;
            // Returns null when no lyric with this request id has arrived yet.
            if (lyricMap.TryGetValue(lyricId, out data))
            {
                return data;
            }

            return null;
        }

        /// <summary>
        /// Keeps the StartPlaySongLyric loop polling. StopPlaySongLyric and ResetPlayData clear it.
        /// </summary>
        private bool LyricPlay;
        /// <summary>
        /// Shows a lyric without playing audio here. It polls every 200 ms, first until the song is
        /// preloaded, then until its lyric is in lyricMap, then parses it and sets the current-song
        /// fields. async void means callers cannot await it. Clearing LyricPlay ends the loop
        /// between passes.
        /// </summary>
        public async void StartPlaySongLyric(string songId)
        {
            Debugger.Log("----------播放歌词");

            LyricPlay = true;
            
            CheckYsdToken();
            
            // 获取songcode
            var songCode = AgoraManager.inst.GetSongCode(songId);
            // 检查是否已经预加载完成
            var isLoaded = AgoraManager.inst.IsPreloaded(songCode) == 0;
            var preLoadTimeOut = 0;
            if (!isLoaded)
            {
                // 未记载完成，进行歌曲预加载
                AgoraManager.inst.PreLoadSong(songCode);
            }
            var lyricLoaded = false;
            string lyricId = "";
            LyricData lyricData = null;
            while (LyricPlay)
            {
                if (!isLoaded)
                {
                    // 播放歌词时，也检查是否已经预加载完成，歌曲开始播放时会检查这个
                    isLoaded = AgoraManager.inst.IsPreloaded(songCode) == 0;
                    
                    // The counter grows by 200 per pass, so the preload is sent again after about
                    // 10 seconds without a ready result: 200×51 = 10200 > 10000.
                    if (preLoadTimeOut > 10 * 1000)
                    {
                        preLoadTimeOut = 0;
                        AgoraManager.inst.PreLoadSong(songCode);
                    }
                    preLoadTimeOut += 200;
                    await Task.Delay(200);
                }
                else if(!lyricLoaded)
                {
                    // 已经加载完成
                    if (string.IsNullOrEmpty(lyricId))
                    {
                        // 获取歌词ID
                        lyricId = AgoraManager.inst.GetLyric(songCode);
                    }

                    // 检查是否获取到歌词
                    lyricLoaded = lyricMap.ContainsKey(lyricId);
                    await Task.Delay(200);
                }
                else
                {
                    //歌词数据为空时，开始播放歌词
                    if (lyricData == null)
                    {
                        // 解析歌词数据
                        lyricData = Parse(lyricMap[lyricId].lyricPath);
                        // 歌词进度
                        curSongCode = songCode;
                        _CurSongID = songId;
                        curLyricId = lyricId;
                        curLyricData = lyricData;
                        // Cleared so the next lead-singer packet for this song is accepted
                        // whatever its time.
                        _LastLyricSteamData = null;
                        
                        Debugger.Log($"歌词数据准备完毕 curLyricData={curLyricData}");
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicProgress");
                        break;
                    }

                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicProgress");
                    //开始播放歌词
                    break;
                }
            }
        }
        
        public void UpdateLyricDuration(long songDuration)
        {
              // Sets the play position to the given value, not a duration field, and refreshes the
              // progress UI.
              curPlayPosition = songDuration;
              LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicProgress");
        }

        public void StopPlaySongLyric()
        {
            Debugger.Log("----------关闭歌词 curLyricData=null");

            // Stops any running lyric loop and clears the lyric, so UpdatePlayPosition stops
            // emitting. curSongCode and _CurSongID are kept.
            LyricPlay = false;
            curLyricId = "";
            curLyricData = null;
            curPlayPosition = 0;
            
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicProgress");
        }

        /// <summary>
        /// 能否点歌
        /// </summary>
        /// <returns></returns>
        private bool CheckOperatable()
        {
            // In regular song rooms a singer uid of -1 means no singer is set, and then only the
            // owner check decides. Otherwise the user must be the singer.
            if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsRegularSongRoom())
            {
                //常规房间是否是点歌人
                var singerUid = IxsaRa.Singleton<TW_RoomMod>.Inst.GetSingerUid();
                if (singerUid == -1)
                {
                    //官方大房间 房主能点歌
                    if (!IxsaRa.Singleton<TW_RoomMod>.Inst.IsOfficialSmallSongRoomOwner())
                    {
                        return false;
                    }
                }
                else if (singerUid != Const.Store.userData.uid)
                {
                    //常歌小房间 点歌人是否是自己
                    return false;
                }
            }
            else
            {
                // KTV and chorus rooms allow every user here. Other rooms require the user to be
                // the uid returned by GetWheatUid(2).
                if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsKTVRoom() || IxsaRa.Singleton<TW_RoomMod>.Inst.IsYSDChorusRoom())
                {
                    return true;
                }
                else if (IxsaRa.Singleton<TW_RoomMod>.Inst.GetWheatUid(2) != Const.Store.userData.uid)
                {
                    //官方连麦房 是否是二号位
                    return false;
                }
            }

            return true;
        }

        public void ClickPlay(YinsudaSongData songData)
        {
            Debugger.Log($"ClickPlay~~ curYinsudaSongData={curYinsudaSongData}");
            // 能否点歌
            if (!CheckOperatable())
            {
                UIHallUtils.ShowToast("您还不是主唱~");
                return;
            }
            
            if (songData != null)
            {
                AsyncPlay(songData);
            }
        }

        /// <summary>
        /// Polls the player every 200 ms as a state machine: wait for the preload, open once from
        /// IDLE or STOPPED, wait through OPENING, call _PlaySong while OPEN_COMPLETED, and stop at
        /// PLAYING after applying the play mode. A previous song is stopped first. Setting SongPlay
        /// to true here revives the flag even if an older loop is still running.
        /// </summary>
        public async void AsyncPlay(YinsudaSongData songData)
        {
            StopSong();

            SongPlay = true;
            
            // 获取songcode
            var songCode = AgoraManager.inst.GetSongCode(songData.song_code);
            // 检查是否已经预加载完成
            var isLoaded = AgoraManager.inst.IsPreloaded(songCode) == 0;
            var preLoadTimeOut = 0;
            if (!isLoaded)
            {
                // 未记载完成，进行歌曲预加载
                AgoraManager.inst.PreLoadSong(songCode);
            }

            var hasOpen = false;
            var time = 0;

            while (SongPlay)
            {
                if (!isLoaded)
                {
                    // 循环开始时都检查是否已经预加载完成，歌曲开始播放时会检查这个
                    isLoaded = AgoraManager.inst.IsPreloaded(songCode) == 0;
                    
                    // Same preload retry as in StartPlaySongLyric: the preload is sent again after
                    // about 10 seconds.
                    if (preLoadTimeOut > 10 * 1000)
                    {
                        preLoadTimeOut = 0;
                        AgoraManager.inst.PreLoadSong(songCode);
                    }
                    preLoadTimeOut += 200;
                    await Task.Delay(200);
                    
                }
                else
                {
                    // 打开歌曲(有中间状态)
                    Debugger.Log($"isSongPlay={hasOpen} curMediaPlayerState = {curMediaPlayerState}");
                    // hasOpen stops OpenSong from being sent again while the open is still being
                    // processed.
                    if (!hasOpen)
                    {
                        if (curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_IDLE ||
                            curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_STOPPED)
                        {
                            hasOpen = true;
                            time = 0;
                            _OpenSong(songData, songCode);
                            await Task.Delay(200);
                            continue;
                        }
                    }

                    if (curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_OPENING)
                    {
                        await Task.Delay(200);
                    }
                    else if (curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_OPEN_COMPLETED)
                    {
                        // 播放歌曲(有中间状态)
                        _PlaySong(songCode);
                        // Repeats on each 200 ms pass while the state stays OPEN_COMPLETED.
                        await Task.Delay(200);
                    }
                    else if (curMediaPlayerState == MEDIA_PLAYER_STATE.PLAYER_STATE_PLAYING)
                    {
                        // The chosen vocal mode is applied once the song is actually playing.
                        AgoraManager.inst.SwitchMusicPlayMode(curMusicPlayMode);
                        // 已经开始播放了，最外层循环结束
                        break;
                    }
                    else
                    {
                        // In any other state, such as STOPPED after an open, 1000 ms (five passes)
                        // clears hasOpen. The next pass can then open the song again if the state
                        // is IDLE or STOPPED.
                        time += 200;
                        if (time >= 1000)
                        {
                            hasOpen = false;
                        }
                        await Task.Delay(200);
                    }
                }
            }

            // Reached when the loop ended because SongPlay was cleared rather than through the
            // break at PLAYING.
            if (!SongPlay)
            {
                // 歌曲播放被外部中止(被另外一首歌打断播放)
                StopSong();
            }
        }
        
        public void ClickStop()
        {
            if (!CheckOperatable())
            {
                return;
            }
            // Clearing SongPlay first ends any pending AsyncPlay loop, so it cannot start the song
            // after this stop.
            SongPlay = false;
            StopSong();
        }

        public void ClickPause()
        {
            if (!CheckOperatable())
            {
                return;
            }
            // Also ends a pending AsyncPlay loop, and PauseSong disables auto-advance.
            SongPlay = false;
            PauseSong();
        }
        
        public void ClickResume()
        {
            if (!CheckOperatable())
            {
                return;
            }
            // Clears SongPlay like the other clicks. ResumeSong re-enables auto-advance.
            SongPlay = false;
            ResumeSong();
        }
        
        
        /// <summary>
        /// 解析歌词文件 转为歌词数据
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public LyricData Parse(string filePath)
        {
            LyricData lyricInfo = new LyricData();
            var lyricLines = File.ReadAllLines(filePath);
            LyricLine lyricLine = null;
            foreach (var lyricLineStr in lyricLines)
            {
                // Lines that start with '[' and end with ']' are header tags. The lazy first group
                // stops at the first colon, so "[total:215000]" gives tag total and value 215000.
                if (lyricLineStr.StartsWith("[") && lyricLineStr.EndsWith("]"))
                {
                    var match = System.Text.RegularExpressions.Regex.Match(lyricLineStr, @"\[(.*?)\:(.*)\]");
                    if (match.Success)
                    {
                        var tag = match.Groups[1].Value;
                        var value = match.Groups[2].Value;
                        switch (tag)
                        {
                            case "ti":
                                lyricInfo.Title = value;
                                break;
                            case "ar":
                                lyricInfo.Artist = value;
                                break;
                            case "al":
                                lyricInfo.Album = value;
                                break;
                            case "by":
                                lyricInfo.LrcBy = value;
                                break;
                            case "id":
                                lyricInfo.Id = value;
                                break;
                            case "hash":
                                lyricInfo.Hash = value;
                                break;
                            case "sign":
                                lyricInfo.Sign = value;
                                break;
                            case "language":
                                lyricInfo.Language = value;
                                break;
                            case "qq":
                                lyricInfo.QQ = value;
                                break;
                            case "total":
                                // Non-numeric total or offset values are ignored and leave the
                                // default 0.
                                if (long.TryParse(value, out var total))
                                {
                                    lyricInfo.Total = total;
                                }
                                break;
                            case "offset":
                                if (long.TryParse(value, out var offset))
                                {
                                    lyricInfo.Offset = offset;
                                }
                                break;
                        }
                    }
                }
                else
                {
                    lyricLine = new LyricLine();
                    int endTimeIndex = lyricLineStr.IndexOf(']');
                    // Lines without ']' are skipped. A bracketed line with no colon, such as
                    // "[1000,2000]" with no words, fails the header regex and is dropped as well.
                    if (endTimeIndex < 0)
                    {
                        continue;
                    }
                    string timeStr = lyricLineStr.Substring(0, endTimeIndex).Replace("[", "").Replace("]", "");
                    var times = timeStr.Split(',');
                    // Only a start,duration pair is accepted. Any other number of comma-separated
                    // values skips the line.
                    if (times.Length == 2)
                    {
                        long currentLineBeginTime = long.Parse(times[0]);
                        long currentLineSpendTime = long.Parse(times[1]);

                        lyricLine.StartTime = currentLineBeginTime;
                        lyricLine.TotalTime = currentLineSpendTime;

                        // Splitting on '<' with empty entries removed gives segments like
                        // "1000,500,0>Hel". Each is split on '>' into timing and text.
                        var lrcLines = lyricLineStr.Substring(endTimeIndex + 1).Split('<', StringSplitOptions.RemoveEmptyEntries);

                        foreach (var item in lrcLines)
                        {
                            var lyricTime = item.Split('>', StringSplitOptions.None);
                            // A segment whose text also contains '>' splits into more than two
                            // parts and is skipped. The timing part must hold three numbers or
                            // indexing throws.
                            if (lyricTime.Length == 2)
                            {
                                var lyricLineTimes = lyricTime[0].Split(',');
                                TimedLyric timedLyric = new TimedLyric();

                                timedLyric.StartTime = long.Parse(lyricLineTimes[0]);
                                timedLyric.TotalTime = long.Parse(lyricLineTimes[1]);
                                timedLyric.OffsetTime = long.Parse(lyricLineTimes[2]);
                                timedLyric.Lyric = lyricTime[1];
                                lyricLine.TimedLyrics.Add(timedLyric);
                            }
                        }

                        lyricInfo.Lines.Add(lyricLine);
                    }
                }
            }

            return lyricInfo;
        }

        /// <summary>
        /// 返回当前应该被播放的一句/两句歌词
        /// </summary>
        /// <param name="currentTime">当前播放时间</param>
        /// <param name="lineCount">需要获取歌词的行数(1/2)</param>
        /// <returns></returns>
        public List<LyricLine> FindLyricLine(long currentTime, int lineCount = 2)
        {
            if (curLyricData == null)
            {
                return null;
            }
            
            List<LyricLine> result = new List<LyricLine>();

            for (var i = 0; i < curLyricData.Lines.Count; i++)
            {
                var line = curLyricData.Lines[i];
                if (line.StartTime <= currentTime && line.StartTime + line.TotalTime >= currentTime)
                {
                    if (i == curLyricData.Lines.Count - 1)
                    {
                        if (i > 0)
                        {
                            result.Add(curLyricData.Lines[i - 1]);
                        }
                        result.Add(line);
                    }
                    else
                    {
                        result.Add(line);
                        result.Add(curLyricData.Lines[i + 1]);
                    }

                    return result;
                }
            }
            // With no active line, the last two lines are returned whatever the time.
            if (curLyricData.Lines.Count > 1)
            {
                result.Add(curLyricData.Lines[curLyricData.Lines.Count-2]);
                result.Add(curLyricData.Lines[curLyricData.Lines.Count-1]);
                return result;
            }
 
            // With fewer than two lines the parsed list itself is returned, not a copy, so changes
            // by callers affect curLyricData.
            return curLyricData.Lines;
        }

        public string GetOneLineLyric(LyricLine line)
        {
            if (line == null)
            {
                return string.Empty;
            }

            // Joins the words of one line with no separator. A null line gives an empty string.
            var result = string.Empty;
            for (int i = 0; i < line.TimedLyrics.Count; i++)
            {
                result += line.TimedLyrics[i].Lyric;
            }

            return result;
        }
        
        public void ClearUserCache()
        {
            // Drops the cached token, so the next GetYinsudaToken requests a new one. Until then
            // CheckYsdToken does nothing.
            curYinsudaToken = null;
        }

        /// <summary>
        /// Result of Parse. Header tags fill the properties and each timed line adds one LyricLine.
        /// Total also becomes the duration sent with lyric time.
        /// </summary>
        public class LyricData
        {
            /// <summary>
            /// 歌曲名
            /// </summary>
            public string Title { get; set; }
            
            /// <summary>
            /// 歌手名(多个用“/”进行分隔)
            /// </summary>
            public string Artist { get; set; }
            
            /// <summary>
            /// 专辑名
            /// </summary>
            public string Album { get; set; }
            
            /// <summary>
            /// 歌词制作者
            /// </summary>
            public string LrcBy { get; set; }
            
            /// <summary>
            /// 时间补偿值
            /// </summary>
            public long Offset { get; set; }
            
            /// <summary>
            /// 歌曲总长度
            /// </summary>
            public long Total { get; set; }
            
            /// <summary>
            /// 歌曲ID
            /// </summary>
            public string Id { get; set; }
            
            /// <summary>
            /// 歌曲Hash值
            /// </summary>
            public string Hash { get; set; }
            
            /// <summary>
            /// QQ音乐平台歌曲ID
            /// </summary>
            public string QQ { get; set; }
            
            /// <summary>
            /// 必要时的API调用鉴权
            /// </summary>
            public string Sign { get; set; }
            
            /// <summary>
            /// 歌词语言
            /// </summary>
            public string Language { get; set; }
            
            /// <summary>
            /// 歌词行列表
            /// </summary>
            public List<LyricLine> Lines = new List<LyricLine>();
        }

        /// <summary>
        /// One timed lyric line: StartTime and TotalTime in ms, as FindLyricLine compares them,
        /// plus its words.
        /// </summary>
        public class LyricLine
        {
            /// <summary>
            /// 当前行的开始时间(毫秒值)
            /// </summary>
            public long StartTime { get; set; }
            
            /// <summary>
            /// 当前行的总时间(毫秒值)
            /// </summary>
            public long TotalTime { get; set; }
            
            /// <summary>
            /// 当前行的每一个字的时间信息
            /// </summary>
            public List<TimedLyric> TimedLyrics { get; set; }

            /// <summary>
            /// The list is created here, so Parse can add words without a null check.
            /// </summary>
            public LyricLine()
            {
                TimedLyrics = new List<TimedLyric>();
            }
        }

        /// <summary>
        /// One word or fragment of a line, with the three timing numbers Parse reads from its
        /// segment.
        /// </summary>
        public class TimedLyric
        {
            /// <summary>
            /// 当前字的开始时间(相对于歌曲的毫秒值)
            /// </summary>
            public long StartTime { get; set; }
            
            /// <summary>
            /// 当前字的总时间(毫秒值)
            /// </summary>
            public long TotalTime { get; set; }
            
            /// <summary>
            /// 相对于所属行的偏移值(废弃)
            /// </summary>
            public long OffsetTime { get; set; }
            
            /// <summary>
            /// 当前字
            /// </summary>
            public string Lyric { get; set; }

            /// <summary>
            /// Start time and text, used for quick inspection in logs.
            /// </summary>
            public override string ToString()
            {
                return $"{StartTime} {Lyric}";
            }
        }
    }
}
