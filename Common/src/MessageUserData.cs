using IxsaRa;
using UnityEngine;
using Selrevio.Proto;
using Selrevio.Const;
using Selrevio;
using GameCode.Scripts.Manager;

/// <summary>
/// One row of the message list. time is display text and intTime is a long, so comparisons should
/// use intTime, not the string.
/// </summary>
public class MessageUserData
{
    /// <summary>
    /// 昵称
    /// </summary>
    public string name;
    /// <summary>
    /// 头像地址
    /// </summary>
    public string iconUrl;
    /// <summary>
    /// 最新一条消息
    /// </summary>
    public string title;
    /// <summary>
    /// 时间
    /// </summary>
    public string time;
    /// <summary>
    /// 未读数量
    /// </summary>
    public int unreadCount;
    /// <summary>
    /// 用户Id
    /// </summary>
    public int uid;
    /// <summary>
    /// 统一时间戳
    /// </summary>
    public long intTime;
    /// <summary>
    /// 是否已拒绝
    /// </summary>
    public bool isRefused;
}
