using Newtonsoft.Json;

// The game's own copy of the IM message and its attachment (WKNIMConcreteMessage and the
// attachments beside it derive from these), read from the message log's JSON as the NIM
// stand-in writes it (stubs/Third/NIM/Messages.cs).

/// <summary>One IM message: who sent it to whom, when, of which kind, and its log state.</summary>
public class WKNIMIMMessage
{
    [JsonProperty("to_type")]
    public virtual WKNIMSessionType SessionType { get; set; }

    [JsonProperty("from_nick")]
    public virtual string SenderName { get; set; }

    [JsonProperty("from_id")]
    public virtual string SenderID { get; set; }

    [JsonProperty("talk_id")]
    public virtual string ReceiverID { get; set; }

    [JsonProperty("time")]
    public virtual long TimeStamp { get; set; }

    [JsonProperty("msg_type")]
    public virtual WKNIMMessageType MessageType { get; set; }

    [JsonProperty("client_msg_id")]
    public virtual string ClientMsgID { get; set; }

    [JsonProperty("local_res_path")]
    public virtual string LocalFilePath { get; set; }

    [JsonProperty("log_status")]
    public virtual WKNIMMsgLogStatus MsgLogStatus { get; set; }

    [JsonProperty("log_sub_status")]
    public virtual WKNIMMsgLogSubStatus MsgLogSubStatus { get; set; }

    [JsonProperty("need_counting")]
    public virtual bool NeedCounting { get; set; }

    [JsonProperty("routable")]
    public virtual bool Routable { get; set; }
}

/// <summary>A file sent with a message: its checksum, size, address, name and extension.</summary>
public class WKNIMMessageAttachment
{
    [JsonProperty("md5")]
    public string MD5 { get; set; }

    [JsonProperty("size")]
    public long Size { get; set; }

    [JsonProperty("url")]
    public string RemoteUrl { get; set; }

    [JsonProperty("name")]
    public string DisplayName { get; set; }

    [JsonProperty("ext")]
    public string FileExtension { get; set; }
}
