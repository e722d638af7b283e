namespace WolfKill
{
    /// <summary>Where the socket manager is: not in a room, in a room, in a game.</summary>
    public enum WebGameSate
    {
        Ready,
        Room,
        Game,
    }

    public enum EReconnectedStatus
    {
        NONE,
        ReConnecting,
        ReConnectFailed,
    }

    /// <summary>The items of the room's drawer, in the order the drawer lists their icons.</summary>
    public enum EDrawerItemType
    {
        LIBAO,
        TUTORIAL,
        CAPTAIN_TASK,
        TUWANXIU,
        FUDAI,
        BARRAGE,
        TASK,
        YUEKA,
        PASSPORT,
        SHOP,
    }

    public enum ERoomRedPoint
    {
        YUEKA,
        FUDAI,
    }

    /// <summary>The passport page's tabs (an activity's actType), in their page order.</summary>
    public enum ActivityType
    {
        DuanweiReward,
        Passport,
        LogicPassport,
        Gift,
        PASSPORT_TYPE_K,
    }

    public enum MissionActType
    {
        Passport = 1,
    }

    public enum eShareType
    {
        Achievement,
        StarUp,
        RankLv,
    }

    public enum eShareChannel
    {
        Friend,
        WeChat,
        QQ,
        Luxury,
        SavePng,
    }

    public enum eSpeakStatus
    {
        Off,
        On,
    }

    public enum WkGamingChatMsgType
    {
        TextMsg,
        ImageMsg,
    }

    /// <summary>The camps a game can be won by, as the replay shows them.</summary>
    public enum EVictoryCamp
    {
        GoodPeople = 1,
        Wolf,
        ThirdPart,
    }

    /// <summary>What a line of the replay records: a skill use or one of the votes.</summary>
    public enum EReplayType
    {
        NORMAL_SKILL,
        SKILL_NORMAL,
        SKILL_BOX_GET_SKILL,
        GUARD_SKILL_USE,
        GUARD_SKILL_HELP,
        VOTE_NORMAL,
        VOTE_PK,
        VOTE_POLICE,
        VORE_PLLICE_PK,
        VOTE_BCT,
        VORE_BCT_NOMAL,
        VORE_BCT_PK,
        VOTE_1,
        VOTE_2,
    }

    /// <summary>conf_TableBoardPhase.avatarRule: what the seats' avatars do when a phase starts.</summary>
    public enum EPhaseStartAvatarRule
    {
        NOOPR,
        SHOWSELF,
        SKILL,
        SPEACH,
        NOSHOW,
    }

    /// <summary>conf_TableBoardPhase.avatarRule2: what the seats' avatars do when a phase ends.</summary>
    public enum EPhaseEndAvatarRule
    {
        NONE,
        SHOWSELF,
        CLEAR,
    }

    public enum ESkillTriggerType
    {
        CAMP,
        IDENTITY,
    }

    /// <summary>Where WKJumpMod.Jump opens; the hall passes it as a number.</summary>
    public enum WKJumpType
    {
        None,
        Ranking,
        SaijiMain,
        SaishiMain,
        SaijiPrivilege,
        SaijiSeasonPass,
        SaijiPersonRanking,
        LuxuryRoom,
        BattleRecord,
        DuanweiRewardShow,
        Passport,
    }

    /// <summary>PBRoomInfo.roomCreateType: who made the room and whether it stays.</summary>
    public enum RoomCreateType
    {
        OfficialOfflineRoom,
        SelfCreateOfflineRoom,
        PermanentRoom,
        DeluxeSelfCreateRoom,
    }
}
