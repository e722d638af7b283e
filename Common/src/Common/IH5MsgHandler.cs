using SimpleJSON;

namespace Common
{
    public interface IH5MsgHandler
    {
        /// <summary>
        /// Init hands over the ICallJS. The two CallJs overloads mirror ICallJS, one taking raw
        /// text and one a JSONNode.
        /// </summary>
        void Init(ICallJS callJs);

        void OnReceive(JSONNode jsonNode);
        void CallJs(string data);
        void CallJs(JSONNode jsonNode);
    }

    public interface ICallJS
    {
        void CallJs(string data);
        void CallJs(JSONNode jsonNode);

    }
}
/// <summary>
/// 与SDK方面协定的
/// </summary>
public enum SDKCommonType
{
    /// <summary>
    /// 初始化IM
    /// </summary>
    INITIM = 20,
    /// <summary>
    /// 保存图片到相册
    /// </summary>
    SAVEIMAGETOALBUM = 48, 
    /// <summary>
    /// SDK values are sparse and fixed by agreement, so they must not be renumbered.
    /// </summary>
    PRIVATE_CHAT = 58,

    InitRecord = 61,
    /// <summary>
    /// 开始录音
    /// </summary>
    StartRecord = 62,

    StopRecord = 63,

    /// <summary>
    /// 退出APP
    /// </summary>
    APPEXIT = 101,
    /// <summary>
    /// 追踪事件
    /// </summary>
    TRACK = 102,

    /// <summary>
    /// 打开聊天界面
    /// </summary>
    OPENCHAT = 106,
    /// <summary>
    /// 打开支付界面
    /// </summary>
    OPENPAY = 107,

}
