// Stand-in of the NIM SDK's recent-session API, over this machine's store.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NIM.Session
{
    public enum NIMSessionType { kNIMSessionTypeP2P = 0, kNIMSessionTypeTeam = 1 }

    public class SessionInfo
    {
        public string Id { get; set; }
        public NIMSessionType SessionType { get; set; }
        public int UnreadCount { get; set; }
        public string MsgId { get; set; }
        public NIMMessageType MsgType { get; set; }
        public long Timetag { get; set; }
        public string Content { get; set; }
        public string Attach { get; set; }
        public NIM.Messagelog.NIMMsgLogStatus Status { get; }
    }

    public class SesssionInfoList
    {
        public int UnreadCount { get; set; }
        public List<SessionInfo> SessionList { get; set; } = new List<SessionInfo>();
    }

    public class SessionChangedEventArgs : EventArgs
    {
        public SessionInfo Info { get; set; }
    }

    public delegate void SessionChangeHandler(int rescode, SessionInfo result, int totalUnreadCounts);

    public static class SessionAPI
    {
        public static event EventHandler<SessionChangedEventArgs> RecentSessionChangedHandler;

        private static IEnumerable<SessionInfo> Mine()
        {
            var me = ClientAPI.Account;
            return me != null && Store.Sessions.TryGetValue(me, out var list) ? list.Values : Enumerable.Empty<SessionInfo>();
        }

        internal static void RaiseChanged(SessionInfo info)
        {
            RecentSessionChangedHandler?.Invoke(null, new SessionChangedEventArgs { Info = info });
        }

        public static int GetAllUnreadMsgCount()
        {
            return Mine().Sum(s => s.UnreadCount);
        }

        public static void QueryAllRecentSession(Action<int, SesssionInfoList> handler)
        {
            var result = new SesssionInfoList { SessionList = Mine().OrderByDescending(s => s.Timetag).ToList() };
            result.UnreadCount = result.SessionList.Sum(s => s.UnreadCount);
            handler?.Invoke(result.UnreadCount, result);
        }

        public static void SetUnreadCountZero(NIMSessionType type, string id, SessionChangeHandler handler)
        {
            var info = Store.SessionOf(ClientAPI.Account, id, false);
            if (info != null) info.UnreadCount = 0;
            handler?.Invoke(info != null ? 200 : (int)ResponseCode.kNIMResNotExist, info ?? new SessionInfo { Id = id }, GetAllUnreadMsgCount());
        }

        public static void DeleteRecentSession(NIMSessionType type, string id, SessionChangeHandler handler)
        {
            var me = ClientAPI.Account;
            bool removed = me != null && Store.Sessions.TryGetValue(me, out var list) && list.Remove(id);
            handler?.Invoke(removed ? 200 : (int)ResponseCode.kNIMResNotExist, new SessionInfo { Id = id }, GetAllUnreadMsgCount());
        }
    }
}
