/*
 * Holds the full room snapshot found in Data.wolfGameData: identifiers, map and timing values, the
 * player dictionary, channel credentials, mode flags and many nested feature blocks. Each property
 * binds to one exact JSON key, so renaming a C# property leaves the mapping intact, but editing a
 * JsonProperty string changes which key is read. Nested keys bind to typed classes where one
 * exists. Several of those classes declare no members and keep nothing, while properties typed
 * object keep raw Json.NET values.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using Random = System.Random;

namespace Selrevio.Data
{
    /// <summary>
    /// 狼人杀数据
    /// </summary>
    [Serializable]
    public class WolfGameData {
        [JsonProperty("cId")]
        public string cId { get; set; }

        [JsonProperty("roomId")]
        public string roomId { get; set; }

        [JsonProperty("mapId")]
        public int mapId { get; set; }

        [JsonProperty("prepareMapId")]
        public int prepareMapId { get; set; }

        [JsonProperty("bgm")]
        public int bgm { get; set; }

        [JsonProperty("viewScaleParam")]
        public string viewScaleParam { get; set; }

        [JsonProperty("roundId")]
        public string roundId { get; set; }

        /// <summary>
        /// Keyed by string because JSON object keys are always strings; each value becomes an
        /// S_PlayerInfo, and a missing key leaves the dictionary null.
        /// </summary>
        [JsonProperty("playerList")]
        public Dictionary<string, S_PlayerInfo> playerList { get; set; }

        [JsonProperty("watcherMap")]
        public WatcherMap watcherMap { get; set; }

        [JsonProperty("watchCount")]
        public int watchCount { get; set; }

        [JsonProperty("readyList")]
        public ReadyList readyList { get; set; }

        [JsonProperty("roomTimestamp")]
        public long roomTimestamp { get; set; }

        [JsonProperty("roomStateInfo")]
        public RoomStateInfo roomStateInfo { get; set; }

        /// <summary>
        /// startTimestamp and endTimestamp also appear inside roomStateInfo; the two pairs come
        /// from different JSON objects and are not reconciled here.
        /// </summary>
        [JsonProperty("startTimestamp")]
        public long startTimestamp { get; set; }

        [JsonProperty("endTimestamp")]
        public long endTimestamp { get; set; }

        [JsonProperty("deadList")]
        public DeadList deadList { get; set; }

        [JsonProperty("roomName")]
        public string roomName { get; set; }

        [JsonProperty("items")]
        public Items items { get; set; }

        [JsonProperty("gameType")]
        public int gameType { get; set; }

        /// <summary>
        /// channelAgora, channelGhost, channelWolf and channelSwallow all carry the same name and
        /// token members, but each key binds to its own class.
        /// </summary>
        [JsonProperty("channelAgora")]
        public ChannelAgora channelAgora { get; set; }

        [JsonProperty("channelGhost")]
        public ChannelGhost channelGhost { get; set; }

        /// <summary>
        /// 狼人阵营频道
        /// </summary>
        [JsonProperty("channelWolf")]
        public ChannelWolf channelWolf { get; set; }

        /// <summary>
        /// 小恶魔阵营频道
        /// </summary>
        [JsonProperty("channelSwallow")]
        public ChannelSwallow channelSwallow { get; set; }

        [JsonProperty("shareWolfKillCDMode")]
        public bool shareWolfKillCDMode { get; set; }

        [JsonProperty("templatePlayerCount")]
        public int templatePlayerCount { get; set; }

        [JsonProperty("showProfession")]
        public bool showProfession { get; set; }

        [JsonProperty("visibleProfession")]
        public bool visibleProfession { get; set; }

        /// <summary>
        /// etaskList is a list of ints, while etaskTimeList maps only the keys 1004 and 1003, so
        /// any other keys in that object are dropped.
        /// </summary>
        [JsonProperty("etaskList")]
        public List<int> etaskList { get; set; }

        [JsonProperty("etaskTimeList")]
        public EtaskTimeList etaskTimeList { get; set; }

        [JsonProperty("builtType")]
        public int builtType { get; set; }

        [JsonProperty("addUid")]
        public int addUid { get; set; }

        /// <summary>
        /// roomManagers, roomBossInfo, tags, beastInfo and propRefreshInfos are typed object and
        /// hold raw Json.NET values with no schema check.
        /// </summary>
        [JsonProperty("roomManagers")]
        public object roomManagers { get; set; }

        [JsonProperty("playerAgora")]
        public PlayerAgora playerAgora { get; set; }

        [JsonProperty("roomBossInfo")]
        public object roomBossInfo { get; set; }

        [JsonProperty("disableWolfChannel")]
        public bool disableWolfChannel { get; set; }

        [JsonProperty("tags")]
        public object tags { get; set; }

        [JsonProperty("reviewTime")]
        public int reviewTime { get; set; }

        /// <summary>
        /// Uses the snake_case JSON key as its property name, unlike the camelCase keys around it.
        /// </summary>
        [JsonProperty("enable_boat")]
        public bool enable_boat { get; set; }

        /// <summary>
        /// boatInfo and boatBaseInfo come from separate keys: one carries pId, flags and followers,
        /// the other start and end positions with seconds.
        /// </summary>
        [JsonProperty("boatInfo")]
        public BoatInfo boatInfo { get; set; }

        [JsonProperty("boatBaseInfo")]
        public S_BoatBaseInfo boatBaseInfo { get; set; }

        [JsonProperty("treasureInfo")]
        public TreasureInfo treasureInfo { get; set; }

        [JsonProperty("screenRecordingText")]
        public string screenRecordingText { get; set; }

        [JsonProperty("needCoin")]
        public int needCoin { get; set; }

        [JsonProperty("roomTypeId")]
        public int roomTypeId { get; set; }

        [JsonProperty("roomChannelName")]
        public string roomChannelName { get; set; }

        /// <summary>
        /// An int, not a long like the timestamp fields above, so it cannot hold values beyond the
        /// int range.
        /// </summary>
        [JsonProperty("partyStartAt")]
        public int partyStartAt { get; set; }

        [JsonProperty("extraTaskTipTicker")]
        public ExtraTaskTipTicker extraTaskTipTicker { get; set; }

        [JsonProperty("extraTaskAddTicker")]
        public ExtraTaskAddTicker extraTaskAddTicker { get; set; }

        /// <summary>
        /// clipperCfg and clipperInfo come from separate keys: the first holds settings and
        /// positions, the second a pId, counters, a dead flag and followers.
        /// </summary>
        [JsonProperty("clipperCfg")]
        public ClipperCfg clipperCfg { get; set; }

        [JsonProperty("clipperInfo")]
        public ClipperInfo clipperInfo { get; set; }

        [JsonProperty("reduceBuffCDMapping")]
        public ReduceBuffCDMapping reduceBuffCDMapping { get; set; }

        [JsonProperty("beastInfo")]
        public object beastInfo { get; set; }

        [JsonProperty("builtReward")]
        public BuiltReward builtReward { get; set; }

        [JsonProperty("propRefreshInfos")]
        public object propRefreshInfos { get; set; }

        [JsonProperty("battleOpen")]
        public bool battleOpen { get; set; }

        [JsonProperty("battleAliveCount")]
        public int battleAliveCount { get; set; }
    }
}
