/*
 * Declares three Newtonsoft.Json mapping classes for messages: NetResponse with status, error,
 * channel and payload fields, MsgSendRecv with an error number, type and message, and MsgSocket
 * with a string type and untyped data. Properties typed object receive whatever JSON token arrives
 * and must be converted by the reader.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrevio
{
    public class NetResponse
    {
        /// <summary>
        /// 是否是公共错误码
        /// 如果不是公共错误码，则发送消息error_code都没有，通知均可以弹窗
        /// 如果是公共错误码，则error_code有值
        /// </summary>
        public bool IsCommon { get; set; }

        /// <summary>
        /// 消息协议
        /// </summary>
        [JsonProperty("typeid")]
        public int TypeId { get; set; }

        [JsonProperty("error_msg")]
        public string error_msg { get; set; }

        [JsonProperty("error")]
        public int error { get; set; }

        /// <summary>
        /// 是否成功
        /// </summary>
        [JsonProperty("state")]
        public int state { get; set; }

        [JsonProperty("type")]
        public int type { get; set; }

        /// <summary>
        /// 攻坚频道id
        /// </summary>
        [JsonProperty("cid")]
        public int cid { get; set; }

        /// <summary>
        /// 发送消息者的uid,#Recv
        /// </summary>
        [JsonProperty("uid")]
        public string uid { get; set; }

        /// <summary>
        /// 麦序uid
        /// </summary>
        [JsonProperty("wheatUid")]
        public object wheatUid { get; set; }

        /// <summary>
        /// 礼物位置类型1麦2麦3专属座驾位置(用作组队结果通知)
        /// </summary>
        [JsonProperty("invite")]
        public int invite { get; set; }

        /// <summary>
        /// 攻坚频道是否可见 1表示可见
        /// </summary>
        [JsonProperty("canJoin")]
        public int canJoin { get; set; }

        /// <summary>
        /// Stays null when the key is absent, while an empty JSON array yields an empty list.
        /// </summary>
        [JsonProperty("chatTypeArr")]
        public List<int> chatTypeArr { get; set; }

        /// <summary>
        /// 频道状态, 1表示正常,-1表示维护中
        /// </summary>
        [JsonProperty("position")]
        public int position { get; set; }

        /// <summary>
        /// 数据
        /// </summary>
        [JsonProperty("data")]
        public object data { get; set; }

        [JsonProperty("fid")]
        public int fid { get; set; }
    }

    public class MsgSendRecv
    {
        /// <summary>
        /// 结果出错编号
        /// </summary>
        [JsonProperty("error")]
        public int error { get; set; }

        /// <summary>
        /// 附加错误码
        /// </summary>
        [JsonProperty("type")]
        public int type { get; set; }


        /// <summary>
        /// 消息内容
        /// </summary>
        [JsonProperty("message")]
        public string message { get; set; }
    }

    public class MsgSocket
    {
        /// <summary>
        /// 消息类型
        /// </summary>
        [JsonProperty("type")]
        public string type { get; set; }


        /// <summary>
        /// 数据
        /// </summary>
        [JsonProperty("data")]
        public object data { get; set; }
    }
}
