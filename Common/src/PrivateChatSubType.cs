/// <summary>
/// 给h5发消息类型，字符串类型36～100
/// </summary>
public enum PrivateChatSubType
{
    /// <summary>
    /// Values are explicit and start at 3. Reordering members keeps the numbers, but renumbering
    /// changes what is sent.
    /// </summary>
    GETIMLIST = 3,
    ADDCHAT = 4,
    ENTERCHAT = 5,
    EXITCHAT = 6,
    /// <summary>
    /// 获取指定好友聊天信息
    /// </summary>
    GETMESSAGEBYUID = 7,
    /// <summary>
    /// 添加聊天纪录
    /// </summary>
    ADDMESSAGE = 8,
    /// <summary>
    /// 获取用户信息
    /// </summary>
    GETUSERINFOBYUID = 9,
    /// <summary>
    /// 发送文本信息
    /// </summary>
    SENDTXTMESSAGE = 10,
    /// <summary>
    /// 发送图片信息
    /// </summary>
    SENDIMGMESSAGE = 11
}
