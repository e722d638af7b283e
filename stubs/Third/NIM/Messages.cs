// Stand-in of the NIM SDK's message types and talk API: a sent message is stored in this
// machine's message log and delivered at once to the logged-in account when it is the receiver.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NIM
{
    public enum NIMMessageType
    {
        kNIMMessageTypeText = 0,
        kNIMMessageTypeImage = 1,
        kNIMMessageTypeAudio = 2,
        kNIMMessageTypeVideo = 3,
        kNIMMessageTypeLocation = 4,
        kNIMMessageTypeNotification = 5,
        kNIMMessageTypeFile = 6,
        kNIMMessageTypeTips = 10,
        kNIMMessageTypeRobot = 11,
        kNIMMessageTypeCustom = 100,
        kNIMMessageTypeUnknown = 1000,
    }

    public class NIMIMMessage
    {
        [JsonProperty("msg_type")] public NIMMessageType MessageType { get; set; }
        [JsonProperty("to_type")] public Session.NIMSessionType SessionType { get; set; }
        [JsonProperty("talk_id")] public string ReceiverID { get; set; }
        [JsonProperty("from_id")] public string SenderID { get; set; }
        [JsonProperty("time")] public long TimeStamp { get; set; }
        [JsonProperty("client_msg_id")] public string ClientMsgID { get; set; }
        [JsonProperty("local_res_path")] public string LocalFilePath { get; set; }
        [JsonProperty("msg_attach")] public string Attach { get; }
        [JsonProperty("log_status")] public Messagelog.NIMMsgLogStatus MsgLogStatus { get; set; }
        [JsonProperty("log_sub_status")] public Messagelog.NIMMsgLogSubStatus MsgLogSubStatus { get; set; }
        [JsonProperty("cloud_history")] public bool ServerSaveHistory { get; set; }
        [JsonProperty("roam_msg")] public bool Roaming { get; set; }
        [JsonProperty("server_ext")] public string Extention { get; }
        [JsonProperty("offline_msg")] public bool SavedOffline { get; set; }
    }

    public class NIMTextMessage : NIMIMMessage
    {
        public NIMTextMessage() { MessageType = NIMMessageType.kNIMMessageTypeText; }
        [JsonProperty("msg_body")] public string TextContent { get; set; }
    }

    public class NIMTipMessage : NIMIMMessage
    {
        public NIMTipMessage() { MessageType = NIMMessageType.kNIMMessageTypeTips; }
        [JsonProperty("msg_body")] public string TextContent { get; }
    }

    public class NIMMessageAttachment
    {
        [JsonProperty("md5")] public string MD5 { get; set; }
        [JsonProperty("size")] public long Size { get; set; }
        [JsonProperty("url")] public string RemoteUrl { get; set; }
        [JsonProperty("name")] public string DisplayName { get; set; }
        [JsonProperty("ext")] public string FileExtension { get; set; }
    }

    public class NIMImageAttachment : NIMMessageAttachment
    {
        [JsonProperty("w")] public int Width { get; set; }
        [JsonProperty("h")] public int Height { get; set; }
    }

    public class NIMAudioAttachment : NIMMessageAttachment
    {
        [JsonProperty("dur")] public int Duration { get; set; }
    }

    public class NIMImageMessage : NIMIMMessage
    {
        public NIMImageMessage() { MessageType = NIMMessageType.kNIMMessageTypeImage; }
        [JsonProperty("attach")] public NIMImageAttachment ImageAttachment { get; set; }
    }

    public class NIMAudioMessage : NIMIMMessage
    {
        public NIMAudioMessage() { MessageType = NIMMessageType.kNIMMessageTypeAudio; }
        [JsonProperty("attach")] public NIMAudioAttachment AudioAttachment { get; set; }
    }

    public class NIMCustomMessage<T> : NIMIMMessage
    {
        public NIMCustomMessage() { MessageType = NIMMessageType.kNIMMessageTypeCustom; }
        [JsonProperty("msg_attach_obj")] public T CustomContent { get; }
    }

    public class MessageArcInfo
    {
        public string MsgId { get; set; }
        public ResponseCode Response { get; set; }
    }

    public class MessageArcEventArgs : EventArgs
    {
        public MessageArcInfo ArcInfo { get; set; }
    }

    public class NIMReceivedMessage
    {
        public NIMIMMessage MessageContent { get; set; }
    }

    public class NIMReceiveMessageEventArgs : EventArgs
    {
        public NIMReceivedMessage Message { get; set; }
    }

    public static class TalkAPI
    {
        public static event EventHandler<MessageArcEventArgs> OnSendMessageCompleted;
        public static event EventHandler<NIMReceiveMessageEventArgs> OnReceiveMessageHandler;

        /// <summary>Stores the message (sender = the logged-in account), answers the send, updates the
        /// recent sessions and hands the message to the receiver when that is the logged-in account.
        /// Not logged in, the send is refused.</summary>
        public static void SendMessage(NIMIMMessage message)
        {
            string me = ClientAPI.Account;
            var arc = new MessageArcInfo { MsgId = message.ClientMsgID };
            if (me == null)
            {
                arc.Response = ResponseCode.kNIMResForbidden;
                OnSendMessageCompleted?.Invoke(null, new MessageArcEventArgs { ArcInfo = arc });
                return;
            }
            message.SenderID = me;
            if (message.TimeStamp == 0) message.TimeStamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            arc.Response = ResponseCode.kNIMResSuccess;
            Store.Add(me, message.ReceiverID, message, false);
            if (message.ReceiverID != me) Store.Add(message.ReceiverID, me, message, true);
            // OnSendMessageCompleted is raised inside SendMessage, on the caller's thread, with no
            // server round trip; the SDK raises it asynchronously, once the server has answered
            // the send.
            OnSendMessageCompleted?.Invoke(null, new MessageArcEventArgs { ArcInfo = arc });
            if (message.ReceiverID == me)
            {
                OnReceiveMessageHandler?.Invoke(null, new NIMReceiveMessageEventArgs
                {
                    Message = new NIMReceivedMessage { MessageContent = message },
                });
            }
        }
    }
}
