// Stand-in of the NIM SDK's message-log API, over this machine's store.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NIM.Messagelog
{
    public enum NIMMsgLogStatus
    {
        kNIMMsgLogStatusNone = 0, kNIMMsgLogStatusUnread = 1, kNIMMsgLogStatusRead = 2, kNIMMsgLogStatusDeleted = 3,
        kNIMMsgLogStatusSending = 4, kNIMMsgLogStatusSendFailed = 5, kNIMMsgLogStatusSent = 6, kNIMMsgLogStatusReceipt = 7,
        kNIMMsgLogStatusDraft = 8, kNIMMsgLogStatusSendCancel = 9, kNIMMsgLogStatusRefused = 10,
    }

    public enum NIMMsgLogSubStatus
    {
        kNIMMsgLogSubStatusNone = 0, kNIMMsgLogSubStatusNotPlaying = 20, kNIMMsgLogSubStatusPlayed = 21,
        kNIMMsgLogSubStatusAudioRead = 22, kNIMMsgLogSubStatusAudioPlayed = 23,
    }

    public class MsglogQueryResult
    {
        public int Count => MsglogCollection.Count;
        public List<NIMIMMessage> MsglogCollection { get; set; } = new List<NIMIMMessage>();
    }

    public delegate void QueryMsglogResultDelegate(ResponseCode code, string accountId, Session.NIMSessionType sType, MsglogQueryResult result);

    public static class MessagelogAPI
    {
        /// <summary>Newest first, older than the anchor (0: from the newest), at most limit.</summary>
        public static void QueryMsglogLocally(string accountId, Session.NIMSessionType sType, int limit, long msgAnchorTimetag,
            QueryMsglogResultDelegate handler)
        {
            var result = new MsglogQueryResult();
            if (ClientAPI.Account != null && Store.Logs.TryGetValue(Store.Key(ClientAPI.Account, accountId), out var log))
            {
                result.MsglogCollection = log.Where(m => msgAnchorTimetag == 0 || m.TimeStamp < msgAnchorTimetag)
                    .OrderByDescending(m => m.TimeStamp).Take(limit).ToList();
            }
            // The handler runs before QueryMsglogLocally returns, on the caller's thread, and so
            // do the handlers of the other methods here; the SDK answers these calls
            // asynchronously, after the call has returned.
            handler?.Invoke(ResponseCode.kNIMResSuccess, accountId, sType, result);
        }

        public static void QuerylogById(string msgId, Action<ResponseCode, string, NIMIMMessage> handler)
        {
            var msg = Store.Find(msgId);
            handler?.Invoke(msg != null ? ResponseCode.kNIMResSuccess : ResponseCode.kNIMResNotExist, msgId, msg);
        }

        public static void SetMsglogStatus(string msgId, NIMMsgLogStatus status, Action<ResponseCode, string> handler)
        {
            var msg = Store.Find(msgId);
            if (msg != null) msg.MsgLogStatus = status;
            handler?.Invoke(msg != null ? ResponseCode.kNIMResSuccess : ResponseCode.kNIMResNotExist, msgId);
        }

        public static void SetMsglogSubStatus(string msgId, NIMMsgLogSubStatus status, Action<ResponseCode, string> handler)
        {
            var msg = Store.Find(msgId);
            if (msg != null) msg.MsgLogSubStatus = status;
            handler?.Invoke(msg != null ? ResponseCode.kNIMResSuccess : ResponseCode.kNIMResNotExist, msgId);
        }
    }
}
