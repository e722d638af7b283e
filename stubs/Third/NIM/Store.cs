// Stand-in of the NIM server's storage: each account's message log and recent sessions, kept in
// memory on this machine.
using System.Collections.Generic;
using System.Linq;

namespace NIM
{
    internal static class Store
    {
        internal static readonly Dictionary<string, List<NIMIMMessage>> Logs = new Dictionary<string, List<NIMIMMessage>>();
        internal static readonly Dictionary<string, Dictionary<string, Session.SessionInfo>> Sessions =
            new Dictionary<string, Dictionary<string, Session.SessionInfo>>();

        internal static string Key(string owner, string peer) => owner + "\n" + peer;

        /// <summary>Keeps the message in owner's log with peer, and raises the session with peer in
        /// owner's recent list; an incoming message adds one unread.</summary>
        internal static void Add(string owner, string peer, NIMIMMessage message, bool incoming)
        {
            if (!Logs.TryGetValue(Key(owner, peer), out var log)) Logs[Key(owner, peer)] = log = new List<NIMIMMessage>();
            log.Add(message);
            var info = SessionOf(owner, peer, true);
            info.MsgId = message.ClientMsgID;
            info.MsgType = message.MessageType;
            info.Timetag = message.TimeStamp;
            info.SessionType = message.SessionType;
            info.Attach = message.Attach;
            info.Content = (message as NIMTextMessage)?.TextContent;
            if (incoming) info.UnreadCount++;
            if (owner == ClientAPI.Account) Session.SessionAPI.RaiseChanged(info);
        }

        internal static Session.SessionInfo SessionOf(string owner, string peer, bool create)
        {
            if (owner == null) return null;
            if (!Sessions.TryGetValue(owner, out var list))
            {
                if (!create) return null;
                Sessions[owner] = list = new Dictionary<string, Session.SessionInfo>();
            }
            if (!list.TryGetValue(peer, out var info) && create) list[peer] = info = new Session.SessionInfo { Id = peer };
            return info;
        }

        internal static NIMIMMessage Find(string clientMsgId)
        {
            return Logs.Values.SelectMany(l => l).FirstOrDefault(m => m.ClientMsgID == clientMsgId);
        }
    }
}
