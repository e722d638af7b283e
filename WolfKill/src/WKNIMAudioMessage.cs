/*
 * Defines the concrete message types. Each constructor stamps its MessageType, and JsonProperty
 * attributes map the content to "msg_body" for text and "msg_attach" for attachments.
 * WKNIMConcreteMessage overrides each listed virtual property of WKNIMIMMessage only to forward to
 * base, so storage and behavior stay in the base class.
 */
using Newtonsoft.Json;
using NimUtility;

 public class WKNIMAudioMessage : WKNIMConcreteMessage
    {
        public WKNIMAudioMessage()
        {
            // Newtonsoft calls this constructor before filling properties, so a type field in the
            // JSON can still overwrite the stamped value.
            MessageType = WKNIMMessageType.kNIMMessageTypeAudio;
        }

        [JsonProperty("msg_attach")]
        public WKNIMAudioAttachment AudioAttachment { get; set; }
    }

    public class WKNIMConcreteMessage : WKNIMIMMessage
    {
        /// <summary>
        /// Each override below reads and writes straight through to base without adding logic.
        /// </summary>
        public override WKNIMSessionType SessionType { get { return base.SessionType; } set { base.SessionType = value; } }

        public override string SenderName { get { return base.SenderName; } set { base.SenderName = value; } }

        public override string SenderID { get { return base.SenderID; } set { base.SenderID = value; } }

        public override string ReceiverID { get { return base.ReceiverID; } set { base.ReceiverID = value; } }

        public override long TimeStamp { get { return base.TimeStamp; } set { base.TimeStamp = value; } }

        public override WKNIMMessageType MessageType { get { return base.MessageType; } set { base.MessageType = value; } }

        public override string ClientMsgID { get { return base.ClientMsgID; } set { base.ClientMsgID = value; } }

        public override string LocalFilePath { get { return base.LocalFilePath; } set { base.LocalFilePath = value; } }

        public override WKNIMMsgLogStatus MsgLogStatus { get { return base.MsgLogStatus; } set { base.MsgLogStatus = value; } }

        public override WKNIMMsgLogSubStatus MsgLogSubStatus { get { return base.MsgLogSubStatus; } set { base.MsgLogSubStatus = value; } }

        public override bool NeedCounting { get { return base.NeedCounting; } set { base.NeedCounting = value; } }

        public override bool Routable { get { return base.Routable; } set { base.Routable = value; } }
    }


    /// <summary>
    /// The generic content type T is serialized under "msg_attach". The Extention string goes to
    /// "msg_body".
    /// </summary>
    public class WKNIMCustomMessage<T> : WKNIMConcreteMessage
    {
        public WKNIMCustomMessage()
        {
            MessageType = WKNIMMessageType.kNIMMessageTypeCustom;
        }

        /// <summary>
        /// Virtual, so a subclass can override the content property.
        /// </summary>
        [JsonProperty("msg_attach")]
        public virtual T CustomContent { get; set; }

        [JsonProperty("msg_body")]
        public string Extention { get; set; }
    }


    public class WKNIMTextMessage : WKNIMConcreteMessage
    {
        public WKNIMTextMessage()
        {
            MessageType = WKNIMMessageType.kNIMMessageTypeText;
        }

        [JsonProperty("msg_body")]
        public string TextContent { get; set; }
    }

    public class WKNIMImageMessage : WKNIMConcreteMessage
    {
        public WKNIMImageMessage()
        {
            MessageType = WKNIMMessageType.kNIMMessageTypeImage;
        }

        [JsonProperty("msg_attach")]
        public WKNIMImageAttachment ImageAttachment { get; set; }
    }

    public class WKNIMTipMessage : WKNIMConcreteMessage
    {
        public WKNIMTipMessage()
        {
            MessageType = WKNIMMessageType.kNIMMessageTypeTips;
        }

        /// <summary>
        /// Tip messages carry body text and keep the attachment as a raw string, not a typed
        /// object.
        /// </summary>
        [JsonProperty("msg_body")]
        public string TextContent { get; set; }
        
        [JsonProperty("msg_attach")]
        public string Attachment { get; set; }
    }
