using System;
using WolfKill.Config;
using SelveVia;
using IxsaRa;
namespace WolfKill
{
	/// <summary>
	/// 私聊聊天文本信息
	/// </summary>
	public class WKGamingPrivateMsgCellData
	{
		/// <summary>
		/// 聊天记录类型。对应举报界面枚举
		/// </summary>
		public int cellType;
		/// <summary>
		/// 发送者ID
		/// </summary>
		public int senderSeatId;
		/// <summary>
		/// 聊天内容大小
		/// </summary>
		public float cellSize;
		/// <summary>
		/// 聊天时间段
		/// </summary>
		public string midTime = "";
		/// <summary>
		/// 数据索引
		/// </summary>
		public int dataIndex;
		/// <summary>
		/// 聊天信息类
		/// </summary>
		public WkGamingChatMsgBase chatMsg;
	}
	/// <summary>
	/// 私聊UI玩家信息类
	/// </summary>
	public class WKGamingPrivateChatPlayerUIData: IComparable<WKGamingPrivateChatPlayerUIData>
	{
		/// <summary>
		/// Every field keeps its default until it is set afterwards.
		/// </summary>
		public WKGamingPrivateChatPlayerUIData() { }

		/// <summary>
		/// The player's seat, display and identity fields are copied once, so later changes to
		/// tablePlayer do not show here. tablePlayer must not be null.
		/// </summary>
		public WKGamingPrivateChatPlayerUIData(TablePlayer tablePlayer)
		{
			PlayerUID = tablePlayer.PlayerUID;
			SeatID = tablePlayer.SeatID;
			HeadIcon = tablePlayer.HeadIcon;
			RoleID = tablePlayer.RoleID;
			CampType = tablePlayer.CampType;
			IdentityType = tablePlayer.IdentityType;
			AmbiguousIdentityType = tablePlayer.AmbiguousIdentityType;
		}

		/// <summary>
		/// Sorts in ascending SeatID order, and a null other sorts before this instance.
		/// </summary>
		public int CompareTo(WKGamingPrivateChatPlayerUIData other)
		{
			if (other == null) return 1;
			return SeatID.CompareTo(other.SeatID);
		}
		/// <summary>
		/// 玩家ID
		/// </summary>
		public int PlayerUID { get; set; }
		/// <summary>
		/// 玩家座位号
		/// </summary>
		public int SeatID { get; set; }
		/// <summary>
		/// 玩家头像URL
		/// </summary>
		public string HeadIcon { get; set; }
		/// <summary>
		/// 角色ID
		/// </summary>
		public int RoleID { get; set; }
		/// <summary>
		/// 阵营类型
		/// </summary>
		public int CampType { get; set; }
		/// <summary>
		/// 身份类型
		/// </summary>
		public int IdentityType { get; set; }
		/// <summary>
		/// 含糊身份类型
		/// </summary>
		public int AmbiguousIdentityType { get; set; }

	}
}
