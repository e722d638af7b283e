using System.Collections.Generic;
using Google.Protobuf.Collections;
using WolfKill;

/// <summary>
/// Holds the room seat fields plus in-game death and camp state.
/// </summary>
public class SeatGameInfo 
{
    //服务器位置
    public int SeatID;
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
    //是否是老师席位
    public bool isTeacher;
    public string GrainUrl;
    //------ 游戏内数据 ------------
    //玩家是否死亡
    public bool isDead;
    //玩家死亡原因
    public PBDeathReasonEnum DeathReason;
    //玩家死亡参数
    public int DeadParam;
    //玩家玩家死亡轮数
    public int DeathDay;
    //阵营类型
    public int CampType;
    //最终攻击人的uid列表
    public List<int> attackUid = new List<int>();
    //玩家角色死亡技能或者事件角色ID
    public RoleDeathSkillIDForIcon DeathSkillIDForIcon;
    /// <summary>
    /// Defaults to -1, unlike SeatID, which defaults to 0.
    /// </summary>
    public int seatId = -1;


}
