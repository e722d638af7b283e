// Part of the hall server's stand-in: the calls that load a signed-in user and its home page (the
// index info, profiles, balance, youth and card state, system messages, the home lists), each in
// the form the client's callback reads, from the user, the query and the socket server's rooms.
using System;
using System.Collections.Specialized;
using System.Linq;

public sealed partial class HallServer
{
    /// <summary>The answer to a home call of a signed-in user, or null for any other call.</summary>
    object Home(string path, NameValueCollection query, HallUser user)
    {
        switch (path)
        {
            case "/User/indexInfo":
                return new { error = 0, uid = user.Uid, nickname = user.Name, diamond = user.Diamond, diamond_str = user.Diamond.ToString() };
            case "/Chatroom/getUserInfo":
                var profiles = (query["uids"] ?? "").Split(',').Select(uid => Users.ByUid(Int(uid, 0))).Where(u => u != null);
                return new { error = 0, data = profiles.Select(u => new { uid = u.Uid, nickname = u.Name, avatar = "" }).ToList() };
            case "/Teacher/getMoney":
                return new { error = 0, diamond = user.Diamond, diamond_str = user.Diamond.ToString() };
            case "/User/getYouth":
                // Youth mode is off; the server holds no real-name record for any user.
                return new { error = 0, data = new { open = 0, pwd = 0, card_auth = 0, force_tips = 0 } };
            case "/Card/check":
                return new { error = 1, error_msg = "未实名认证" };
            case "/systemMessage/getList":
                // No system message is published on this machine: the page asked for, empty.
                return new { error = 0, data = new { page = Int(query["page"], 1).ToString(), list = new object[0], last_page = true } };
            case "/chatroomtw/getAppNavMiddle":
            case "/chatroomtw/getAppNav":
                // The server is configured with no navigation entries.
                return new { error = 0, data = new object[0] };
            case "/chatroomtw/getIndexV1":
                return new { error = 0, data = new { peopleSearch = Sockets.Rooms(), activityList = new object[0] } };
        }
        return null;
    }
}
