/// <summary>
/// Per their own comments, these two names are reverse transitions of each other.
/// </summary>
public class CameraAnimData
{
    /// <summary>
    /// 退出动画：从歌唱状态到自由状态
    /// </summary>
    public const string SING_FINISH = "NtoF";
    /// <summary>
    /// 进入动画：进入k行秀场
    /// </summary>
    public const string AVATAR_ENTER = "FtoN";
}

public class AvatarAnimData
{
    /// <summary>
    /// 歌唱动作
    /// </summary>
    public const string STANDING_SING = "stand_sing";
    /// <summary>
    /// 观众动作列表
    /// </summary>
    public const string SING = "sing";
}
