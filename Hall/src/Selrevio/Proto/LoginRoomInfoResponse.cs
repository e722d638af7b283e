using Newtonsoft.Json;

namespace Selrevio.Proto
{
    /// <summary>
    /// Check error against the codes below before using data; data stays null whenever the reply
    /// has no data key.
    /// </summary>
    public class LoginRoomInfoResponse
    {
        /// <summary>
        /// 0：请求成功
        /// 1：token 不存在
        /// 2：已在房间中
        /// 3：蒙板验证不通过
        /// 4：账号停用
        /// 5：黑名单
        /// 10：无效的频道 ID
        /// 11：房间已被禁用
        /// 18：处理异常
        /// 1002：版本号过低
        /// 2000：用户异常
        /// </summary>
        [JsonProperty("error")]
        public int error { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        [JsonProperty("error_msg")]
        public string error_msg { get; set; }
        /// <summary>
        /// 参数
        /// </summary>
        [JsonProperty("data")]
        public LoginRoomInfoData data { get; set; }
    }
}
