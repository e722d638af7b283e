using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    /// <summary>
    /// The room the room-info request answers with (LoginRoomInfoResponse.data): the room's kind
    /// (Typeid, Live, Gameid ...), its voice channel, its socket login (Uid, Time, SocketToken)
    /// and its display. A template change merges a partial room info into this one by these JSON
    /// names (TW_RoomMod.ChangeRoomTemplate).
    /// </summary>
    public class LoginRoomInfoData
    {
        [JsonProperty("cid")] public int Cid { get; set; }
        [JsonProperty("pcid")] public int Pcid { get; set; }
        [JsonProperty("typeid")] public int Typeid { get; set; }
        [JsonProperty("ptype")] public int Ptype { get; set; }
        [JsonProperty("live")] public int Live { get; set; }
        [JsonProperty("gameid")] public int Gameid { get; set; }
        [JsonProperty("pgameid")] public int Pgameid { get; set; }
        [JsonProperty("game_type")] public int GameType { get; set; }
        [JsonProperty("room_type")] public int RoomType { get; set; }
        [JsonProperty("plist_type")] public int PListType { get; set; }
        [JsonProperty("request_webinfo")] public int RequestWebinfo { get; set; }

        /// <summary>The voice channel and its key.</summary>
        [JsonProperty("channel")] public string Channel { get; set; }
        [JsonProperty("channel_key")] public string ChannelKey { get; set; }
        [JsonProperty("asmr")] public int Asmr { get; set; }

        /// <summary>The room socket's login: the user, the time and the token it was signed at.</summary>
        [JsonProperty("uid")] public int Uid { get; set; }
        [JsonProperty("time")] public int Time { get; set; }
        [JsonProperty("socket_token")] public string SocketToken { get; set; }
        [JsonProperty("socket_domain")] public string SocketDomain { get; set; }
        [JsonProperty("socket_port")] public int SocketPort { get; set; }

        [JsonProperty("title")] public string Title { get; set; }
        [JsonProperty("desc")] public string Desc { get; set; }
        [JsonProperty("rule_desc")] public string RuleDesc { get; set; }
        [JsonProperty("img_cover")] public string ImgCover { get; set; }
        [JsonProperty("img_cover_app")] public string ImgCoverApp { get; set; }
        [JsonProperty("all_wheat_icon")] public string AllWheatIcon { get; set; }
        [JsonProperty("fleet_list_img")] public string FleetListImg { get; set; }
        [JsonProperty("h5url")] public string h5url { get; set; }

        /// <summary>Seats on the mic, the hosts' and the waiters' uids.</summary>
        [JsonProperty("seats")] public int Seats { get; set; }
        [JsonProperty("anchor_ids")] public List<string> AnchorIds { get; set; } = new List<string>();
        [JsonProperty("waiter_ids")] public List<string> WaiterIds { get; set; } = new List<string>();
        [JsonProperty("vipid")] public int Vipid { get; set; }
        [JsonProperty("is_hall_captain")] public int IsHallCaptain { get; set; }

        /// <summary>Team rooms: fleet kind and size, stage and countdowns.</summary>
        [JsonProperty("fleet_type")] public int FleetType { get; set; }
        [JsonProperty("fleetnum")] public int Fleetnum { get; set; }
        [JsonProperty("team_stage")] public int TeamStage { get; set; }
        [JsonProperty("team_count_down")] public int TeamCountDown { get; set; }
        [JsonProperty("team_cd_count_down")] public int TeamCDCountDown { get; set; }

        [JsonProperty("order_song")] public int OrderSong { get; set; }
        [JsonProperty("is_single_chorus")] public int IsSingleChorus { get; set; }
        [JsonProperty("new_chat_mode")] public int NewChatMode { get; set; }

        /// <summary>Speaking volumes are reported when VolumeLog is 1, every VolumeTime seconds.</summary>
        [JsonProperty("volume_log")] public int VolumeLog { get; set; }
        [JsonProperty("volume_time")] public int VolumeTime { get; set; }

        [JsonProperty("room_pet")] public RoomPet RoomPet { get; set; }
        [JsonProperty("game_custom")] public CustomGame GameCustom { get; set; }
        [JsonProperty("game_info")] public object game_info { get; set; }
        [JsonProperty("mini_game_id")] public int miniGameId { get; set; }
        [JsonProperty("mini_game_win_url")] public string miniGameWinUrl { get; set; }
    }
}
