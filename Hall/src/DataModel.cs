using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// 大合唱搜索歌曲列表
/// </summary>
public class ChorusSearchSongInfo
{
    /// <summary>
    /// 歌曲id
    /// </summary>
    [JsonPropertyAttribute("song_code")]
    public string song_code;

    /// <summary>
    /// 歌曲名称
    /// </summary>
    [JsonPropertyAttribute("name")]
    public string name;

    /// <summary>
    /// 歌手
    /// </summary>
    [JsonPropertyAttribute("singer")]
    public string singer;

    /// <summary>
    /// 海报
    /// </summary>
    [JsonPropertyAttribute("poster")]
    public string poster;
    
    /// <summary>
    /// 歌曲时长
    /// </summary>
    [JsonPropertyAttribute("duration")]
    public long duration;
    
    /// <summary>
    /// 下单状态 0-未下单 1-已下单
    /// </summary>
    [JsonPropertyAttribute("order_status")]
    public int order_status;
}

/// <summary>
/// 大合唱点歌列表信息
/// </summary>
public class ChorusSongListData
{
    /// <summary>
    /// 歌曲列表
    /// </summary>
    [JsonProperty("list")]
    public List<ChorusSearchSongInfo> SongDatas;
}

/// <summary>
/// 大合唱进度
/// </summary>
public class ChorusSongProgress
{
    /// <summary>
    /// 歌曲总时长
    /// </summary>
    [JsonPropertyAttribute("total_duration")]
    public long total_duration;
    
    /// <summary>
    /// 歌曲已经播放时长
    /// </summary>
    [JsonPropertyAttribute("play_duration")]
    public long play_duration;
}

/// <summary>
/// 大合唱整体状态
/// </summary>
public class Chorus108StageData
{
    /// <summary>
    /// 阶段
    /// 0-准备阶段
    /// 1-倒计时阶段
    /// 2-演唱阶段
    /// 3-结算阶段
    /// </summary>
    [JsonPropertyAttribute("stage")]
    public int stage;

    /// <summary>
    /// 倒计时
    /// </summary>
    [JsonPropertyAttribute("countdown")]
    public int countdown;

    /// <summary>
    /// 排名
    /// </summary>
    [JsonPropertyAttribute("rank")]
    public int rank;

    /// <summary>
    /// 当前歌曲信息
    /// </summary>
    [JsonPropertyAttribute("song_info")]
    public ChorusSongInfo song_info;
}

/// <summary>
/// 大合唱房间点歌排序人员列表
/// </summary>
public class Chorus108UserListData
{
    /// <summary>
    /// 歌id
    /// </summary>
    [JsonPropertyAttribute("song_code")]
    public string song_code;

    /// <summary>
    /// 成员列表
    /// </summary>
    [JsonPropertyAttribute("user_list")]
    public List<ChorusUserInfo> user_list;
}

/// <summary>
/// 大合唱房间演唱完成后人员数据
/// </summary>
public class Chorus108PerfectData
{
    /// <summary>
    /// 人员id列表
    /// </summary>
    [JsonPropertyAttribute("uid_list")]
    public List<int> uid_list;
}

/// <summary>
/// 大合唱房间人员演唱每30s带来的音量反馈提示
/// </summary>
public class Chorus108VolumeData
{
    /// <summary>
    /// 音量列表
    /// </summary>
    [JsonPropertyAttribute("volume_list")]
    public List<ChorusVolumeInfo> volume_list;
}

/// <summary>
/// 大合唱房间得分
/// </summary>
public class Chorus108ScoreData
{
    /// <summary>
    /// 总得分
    /// </summary>
    [JsonPropertyAttribute("total_score")]
    public int total_score;
}

/// <summary>
/// 大合唱房间当前排名
/// </summary>
public class Chorus108RankData
{
    /// <summary>
    /// 今日排名
    /// </summary>
    [JsonPropertyAttribute("rank")]
    public int rank;
    
    /// <summary>
    /// 排名header文案
    /// </summary>
    [JsonPropertyAttribute("text")]
    public string text;
}

/// <summary>
/// 大合唱房间动态配置下载歌曲结果
/// </summary>
public class Chorus108DownLoadSongData
{
    /// <summary>
    /// 下载成功的歌曲列表
    /// </summary>
    [JsonPropertyAttribute("song_list")]
    public List<int> song_list;

    /// <summary>
    /// 歌曲信息
    /// </summary>
    [JsonPropertyAttribute("song_info")]
    public ChorusSongInfo song_info;
}

/// <summary>
/// 大合唱声音信息
/// </summary>
public class ChorusVolumeInfo
{
    /// <summary>
    /// 用户id
    /// </summary>
    [JsonPropertyAttribute("uid")]
    public long uid;
    
    /// <summary>
    /// 音量, 音量区间0-9
    /// </summary>
    [JsonPropertyAttribute("volume")]
    public int volume;
}

/// <summary>
/// 申请上凳列表
/// </summary>
public class ChorusUserListData
{
    /// <summary>
    /// 成员列表
    /// </summary>
    [JsonPropertyAttribute("user_list")]
    public List<ChorusUserInfo> user_list;
}

/// <summary>
/// 房间大合唱厅点歌次数
/// </summary>
public class ChorusOrderNumData
{
    /// <summary>
    /// 点歌次数
    /// </summary>
    [JsonPropertyAttribute("num")]
    public int num;
}

/// <summary>
/// 大花魁排名
/// </summary>
public class ChorusRankData
{
    /// <summary>
    /// 当前操作人排名信息
    /// </summary>
    [JsonPropertyAttribute("self_data")]
    public ChorusPlayerRankData self_data;

    /// <summary>
    /// 排名列表数据
    /// </summary>
    [JsonPropertyAttribute("list")]
    public List<ChorusPlayerRankData> list;
}

/// <summary>
/// 大合唱玩家排名信息
/// </summary>
public class ChorusPlayerRankData
{
    /// <summary>
    /// 房间信息
    /// </summary>
    [JsonPropertyAttribute("room_info")]
    public ChorusRankRoomInfo room_info;
    
    /// <summary>
    /// 玩家总得分
    /// </summary>
    [JsonPropertyAttribute("score")]
    public int score;
    
    /// <summary>
    /// 玩家排名
    /// </summary>
    [JsonPropertyAttribute("rank")]
    public int rank;
    
}

/// <summary>
/// 房间排名信息
/// </summary>
public class ChorusRankRoomInfo
{
    /// <summary>
    /// 房间cid
    /// </summary>
    [JsonPropertyAttribute("cid")]
    public int cid;
    
    /// <summary>
    /// 房间名称
    /// </summary>
    [JsonPropertyAttribute("title")]
    public string title;
    
    /// <summary>
    /// 海报
    /// </summary>
    [JsonPropertyAttribute("pic")]
    public string pic;
}

/// <summary>
/// 当天结算数据
/// </summary>
public class ChorusEndRankData
{
    /// <summary>
    /// 当前操作人排名信息
    /// </summary>
    [JsonPropertyAttribute("self_data")]
    public ChorusPlayerRankData self_data;

    /// <summary>
    /// 排名列表数据
    /// </summary>
    [JsonPropertyAttribute("list")]
    public List<ChorusPlayerRankData> list;
    
    /// <summary>
    /// 奖励数据
    /// </summary>
    [JsonPropertyAttribute("award_list")]
    public List<ChorusAwardData> award_list;
}

/// <summary>
/// 排名奖励数据
/// </summary>
public class ChorusAwardData
{
    /// <summary>
    /// 奖励名称
    /// </summary>
    [JsonPropertyAttribute("title")]
    public string title;
    
    /// <summary>
    /// 奖励图标
    /// </summary>
    [JsonPropertyAttribute("pic")]
    public string pic;
}

/// <summary>
/// 大花魁总排行
/// </summary>
public class ChorusTotalData
{
    /// <summary>
    /// 当前操作人排名信息
    /// </summary>
    [JsonPropertyAttribute("self_data")]
    public ChorusPlayerRankData self_data;

    /// <summary>
    /// 排名列表数据
    /// </summary>
    [JsonPropertyAttribute("list")]
    public List<ChorusPlayerRankData> list;
}
