using System;

namespace WolfKill
{
    // Small data classes of WolfKill's pages; each is what its users set and read.

    /// <summary>A reward thing as a goods cell shows it (GoodsItem.SetData).</summary>
    public struct GoodsItemData
    {
        public int itemId;
        public string icon;
        public int count;
        public string itemName;
        public string goodTypeName;
        public string desc;
    }

    public enum PicWallNoticeType
    {
        Public,
        Event,
    }

    /// <summary>A notice line of a luxury room's picture wall; isLast marks the end of its kind.</summary>
    public class PicWallNoticeData
    {
        public PicWallNotice notice;
        public PicWallNoticeType noticeType;
        public bool isLast;
    }

    public enum DlgMsgType
    {
        Normal,
        Special,
    }

    /// <summary>One message DlgWkMessage shows in its turn.</summary>
    public class DlgMsg
    {
        public string content;
        public DlgMsgType type;
    }

    /// <summary>A button of the debug views: its label, what it does, and the key of its reply.</summary>
    public class BtnInfo
    {
        public string name;
        public Action action;
        public string funcKey;
    }

    /// <summary>The page of the room settings a request is for (RoomMod.GetRoomSetInfo).</summary>
    public enum DeluxeViewType
    {
        baseInfo = 0,
        price = 1,
        reward = 2,
    }

    /// <summary>A luxury room member's role, as PermanentRoomRole.roleType numbers it (RoleType).</summary>
    public static class DeluxeRoomJoinType
    {
        public const int TYPE_OWNER = (int)RoleType.Owner;
        public const int TYPE_MANAGER = (int)RoleType.Manager;
        public const int TYPE_ASSISTANT = (int)RoleType.SecondOwner;
    }
}
