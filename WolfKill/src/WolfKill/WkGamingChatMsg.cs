/*
 * Models in-game chat messages. The base constructor sets MessageType to TextMsg, and each
 * subclass constructor runs after it and sets its own type, so an image message ends as ImageMsg.
 * The image subclass adds a remote URL, width and height.
 */
using UnityEngine;

namespace WolfKill
{
    public class WkGamingChatMsgBase
    {
        public virtual WkGamingChatMsgType MessageType { set; get; }
        public string SenderID { get; set; }
        public WkGamingChatMsgBase()
        {
            this.MessageType = WkGamingChatMsgType.TextMsg;
        }
    }

    public class WkGamingChatMsgText : WkGamingChatMsgBase
    {
        public WkGamingChatMsgText()
        {
            this.MessageType = WkGamingChatMsgType.TextMsg;
        }
        public string TextContent { get; set; }
    }

    public class WkGamingChatMsgImage : WkGamingChatMsgBase
    {
        public WkGamingChatMsgImage()
        {
            this.MessageType = WkGamingChatMsgType.ImageMsg;
        }

        public string RemoteUrl {get; set;}
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
