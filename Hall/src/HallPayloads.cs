// The payloads the hall sends as JSON (to the room socket, analytics, its own events): each is a
// plain object of named values, built in the order the callers pass them.

/// <summary>The socket's chat message: the message itself, as JSON.</summary>
public class SocketMessage<T>
{
    public T msg;

    public SocketMessage(T msg)
    {
        this.msg = msg;
    }
}

/// <summary>A seat or queue order to the room socket: 0 to take, -1 to leave.</summary>
public class QueueOrder<T1, T2, T3, T4, T5, T6>
{
    public T1 ws;
    public T2 cookie;
    public T3 typeid;
    public T4 id;
    public T5 cid;
    public T6 channel;

    public QueueOrder(T1 ws, T2 cookie, T3 typeid, T4 id, T5 cid, T6 channel)
    {
        this.ws = ws;
        this.cookie = cookie;
        this.typeid = typeid;
        this.id = id;
        this.cid = cid;
        this.channel = channel;
    }
}

/// <summary>A chat message carrying a user: who, the message type, its version, to whom.</summary>
public class UserChatMessage<T1, T2, T3, T4>
{
    public T1 userinfo;
    public T2 type;
    public T3 version;
    public T4 touid;

    public UserChatMessage(T1 userinfo, T2 type, T3 version, T4 touid)
    {
        this.userinfo = userinfo;
        this.type = type;
        this.version = version;
        this.touid = touid;
    }
}

/// <summary>A seat kind set by the room's host: 1 auction, 0 guest.</summary>
public class WheatKindOrder<T1, T2, T3, T4, T5, T6>
{
    public T1 ws;
    public T2 auction;
    public T3 typeid;
    public T4 wheatid;
    public T5 cid;
    public T6 channel;

    public WheatKindOrder(T1 ws, T2 auction, T3 typeid, T4 wheatid, T5 cid, T6 channel)
    {
        this.ws = ws;
        this.auction = auction;
        this.typeid = typeid;
        this.wheatid = wheatid;
        this.cid = cid;
        this.channel = channel;
    }
}

/// <summary>A room stage's start.</summary>
public class StageStart<T1, T2, T3, T4, T5, T6>
{
    public T1 cid;
    public T2 gameID;
    public T3 toJson;
    public T4 osType;
    public T5 roomType;
    public T6 uid;

    public StageStart(T1 cid, T2 gameID, T3 toJson, T4 osType, T5 roomType, T6 uid)
    {
        this.cid = cid;
        this.gameID = gameID;
        this.toJson = toJson;
        this.osType = osType;
        this.roomType = roomType;
        this.uid = uid;
    }
}

/// <summary>An analytics event: where the avatar was entered from and the part.</summary>
public class AvatarEntranceEvent<T1, T2>
{
    public T1 entrance_type;
    public T2 part_id;

    public AvatarEntranceEvent(T1 entrance_type, T2 part_id)
    {
        this.entrance_type = entrance_type;
        this.part_id = part_id;
    }
}

/// <summary>An analytics event: an action and what it was done to.</summary>
public class ActionEvent<T1, T2>
{
    public T1 action;
    public T2 id;

    public ActionEvent(T1 action, T2 id)
    {
        this.action = action;
        this.id = id;
    }
}

/// <summary>An analytics event: a purchase, what, in which currency, for how much.</summary>
public class PurchaseEvent<T1, T2, T3, T4>
{
    public T1 action;
    public T2 id;
    public T3 currency_type;
    public T4 cost;

    public PurchaseEvent(T1 action, T2 id, T3 currency_type, T4 cost)
    {
        this.action = action;
        this.id = id;
        this.currency_type = currency_type;
        this.cost = cost;
    }
}

/// <summary>A web page's answer: its code.</summary>
public class WebPageCode<T>
{
    public T code;

    public WebPageCode(T code)
    {
        this.code = code;
    }
}

/// <summary>An analytics event: an action on a page.</summary>
public class PageActionEvent<T1, T2>
{
    public T1 action;
    public T2 pageType;

    public PageActionEvent(T1 action, T2 pageType)
    {
        this.action = action;
        this.pageType = pageType;
    }
}

/// <summary>An analytics event: an action, its kind and the page's title.</summary>
public class TitledActionEvent<T1, T2, T3>
{
    public T1 action;
    public T2 type;
    public T3 title;

    public TitledActionEvent(T1 action, T2 type, T3 title)
    {
        this.action = action;
        this.type = type;
        this.title = title;
    }
}

/// <summary>An analytics event: an action on a ranking, its ad position and weight.</summary>
public class RankSwitchEvent<T1, T2, T3>
{
    public T1 action;
    public T2 ads_pos_actcode;
    public T3 important;

    public RankSwitchEvent(T1 action = default, T2 ads_pos_actcode = default, T3 important = default)
    {
        this.action = action;
        this.ads_pos_actcode = ads_pos_actcode;
        this.important = important;
    }
}

/// <summary>An analytics event: a search, its text and where.</summary>
public class SearchEvent<T1, T2, T3>
{
    public T1 action;
    public T2 searchContext;
    public T3 position;

    public SearchEvent(T1 action, T2 searchContext, T3 position)
    {
        this.action = action;
        this.searchContext = searchContext;
        this.position = position;
    }
}

/// <summary>A request for a song's lyrics.</summary>
public class SongLyricRequest<T1, T2, T3>
{
    public T1 uid;
    public T2 cid;
    public T3 platform;

    public SongLyricRequest(T1 uid, T2 cid, T3 platform)
    {
        this.uid = uid;
        this.cid = cid;
        this.platform = platform;
    }
}

/// <summary>A chat message from a user: its version, to whom, the room, from whom, its type, the user.</summary>
public class RoomUserMessage<T1, T2, T3, T4, T5, T6>
{
    public T1 version;
    public T2 touid;
    public T3 cid;
    public T4 uid;
    public T5 type;
    public T6 userinfo;

    public RoomUserMessage(T1 version, T2 touid, T3 cid, T4 uid, T5 type, T6 userinfo)
    {
        this.version = version;
        this.touid = touid;
        this.cid = cid;
        this.uid = uid;
        this.type = type;
        this.userinfo = userinfo;
    }
}

/// <summary>An analytics event: an action on a square post and its media.</summary>
public class SquareMediaEvent<T1, T2, T3, T4>
{
    public T1 action;
    public T2 type;
    public T3 media_user_id;
    public T4 media_id;

    public SquareMediaEvent(T1 action, T2 type, T3 media_user_id, T4 media_id)
    {
        this.action = action;
        this.type = type;
        this.media_user_id = media_user_id;
        this.media_id = media_id;
    }
}

/// <summary>A game's close message: its url, its name and its code.</summary>
public class GameCloseMessage<T1, T2, T3>
{
    public T1 url;
    public T2 name;
    public T3 code;

    public GameCloseMessage(T1 url, T2 name, T3 code)
    {
        this.url = url;
        this.name = name;
        this.code = code;
    }
}

/// <summary>An analytics event: the login kind.</summary>
public class LoginTypeEvent<T>
{
    public T login_type;

    public LoginTypeEvent(T login_type)
    {
        this.login_type = login_type;
    }
}

/// <summary>The game bar's show or hide: which bars and whether shown.</summary>
public class GameBarShowMessage<T1, T2>
{
    public T1 names;
    public T2 show;

    public GameBarShowMessage(T1 names, T2 show)
    {
        this.names = names;
        this.show = show;
    }
}

/// <summary>A room's queue list request.</summary>
public class QueueListRequest<T1, T2>
{
    public T1 typeid;
    public T2 cid;

    public QueueListRequest(T1 typeid, T2 cid)
    {
        this.typeid = typeid;
        this.cid = cid;
    }
}

/// <summary>An analytics event by its name, as DaDianEvent.</summary>
public class da_param<T> : DaDianEvent<T>
{
    public da_param(T eventName) : base(eventName)
    {
    }
}

namespace Selrevio
{
    /// <summary>The lyric request (SongLyricRequest: uid, cid, platform) as the song room names it.</summary>
    public class BP_int_int_string : SongLyricRequest<int, int, string>
    {
        public BP_int_int_string(int uid, int cid, string platform) : base(uid, cid, platform)
        {
        }
    }

    /// <summary>A song's play or stop to the room socket, as the music player sends it: the song,
    /// who, the room, the platform, 1 play or 0 stop.</summary>
    public class BP_long_int_int_string_int
    {
        public long id;
        public int uid;
        public int cid;
        public string os;
        public int type;

        public BP_long_int_int_string_int(long id, int uid, int cid, string os, int type)
        {
            this.id = id;
            this.uid = uid;
            this.cid = cid;
            this.os = os;
            this.type = type;
        }
    }
}
