/*
 * Plain data for one seat in a room: server seat number, occupant identity and appearance, room
 * and audio flags, and season rank level.
 */
using WolfKill;

public class SeatInfo 
{
    //服务器位置
    public int SeatID;
    public int seatId = -1;
    //玩家ID
    public int UserID;
    //玩家昵称
    public string NickName;
    //玩家头像和年龄性别
    public string HeadImg;
    public int Gender;
    //玩家段位
    public string Grading;
    //玩家是否是房主
    public bool RoomOwner;
    //玩家是否在线
    public bool Online;
    public bool IsReady;
    //头像框
    public string HeadFrame;
    //是否是观众
    public bool isAudience;
    //头像类型
    public EHeadType headType;
    //座位状态
    public ESeatStatus seatStatus;
    //身份id
    public int idetityId;
    //头像Icon
    public string headIcon;
    public bool isTeacher;
    public string GrainUrl;
    public bool lwRating;
    public bool superLwRating;
    public bool IsMuted;
    /// <summary>
    /// Starts at -1, as does seatId, until a value is assigned.
    /// </summary>
    public int SeasonRankLevel = -1;
}
