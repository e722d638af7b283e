using System.Collections.Generic;
using Google.Protobuf;
using IxsaRa;

namespace WolfKill
{
    /// <summary>
    /// The private chat between seats during a game: sends the player's lines (CSPrivateChat) and
    /// keeps each conversation by the other seat, as the server's SCPrivateChat and the snapshot
    /// give them, with the unread counts.
    /// </summary>
    public class GamingChatMod : ModuleBase<GamingChatMod>
    {
        /// <summary>The conversation with each seat, by that seat's id.</summary>
        public readonly Dictionary<int, ChatInfo> ChatInfos = new Dictionary<int, ChatInfo>();

        public int AllRedPoint { get; private set; }

        public override void Init()
        {
            base.Init();
            MsgHandler.RegisterListener(MsgId.ScprivateChat, OnPrivateChat);
        }

        public override void Dispose()
        {
            MsgHandler.UnRegisterListener(MsgId.ScprivateChat, OnPrivateChat);
            ChatInfos.Clear();
            AllRedPoint = 0;
            base.Dispose();
        }

        private void OnPrivateChat(object obj)
        {
            HandleSCSnapshotPrivateChat(obj as SCPrivateChat);
        }

        /// <summary>Takes the conversations the server holds (a snapshot or an update) in place of the kept ones.</summary>
        public void HandleSCSnapshotPrivateChat(SCPrivateChat privateChat)
        {
            if (privateChat == null) return;
            foreach (ChatInfo info in privateChat.ChatInfos)
            {
                ChatInfos[info.ChatSeatId] = info;
            }
            AllRedPoint = privateChat.AllRedPoint;
        }

        /// <summary>Sends a line to the seat chatSeatId and keeps it in that conversation.</summary>
        public void SendSimpleTextMsg(int chatSeatId, int selfSeatId, string text)
        {
            var line = new ChatText { SpeakSeatId = selfSeatId, Text = text };
            var request = new CSPrivateChat { ChatInfo = new ChatInfo { ChatSeatId = chatSeatId } };
            request.ChatInfo.ChatText.Add(line);
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsprivateChat, request.ToByteArray());

            if (!ChatInfos.TryGetValue(chatSeatId, out ChatInfo kept))
            {
                kept = new ChatInfo { ChatSeatId = chatSeatId };
                ChatInfos[chatSeatId] = kept;
            }
            kept.ChatText.Add(line.Clone());
        }
    }
}
