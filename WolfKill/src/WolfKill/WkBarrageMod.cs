using Google.Protobuf;
using IxsaRa;

namespace WolfKill
{
    /// <summary>
    /// Barrages (the scrolling lines over the game): sends the player's text to the room, and hands
    /// each barrage the server relays (SCNtfNewBarrage) to the barrage dialog.
    /// </summary>
    public class WkBarrageMod : ModuleBase<WkBarrageMod>
    {
        public override void Init()
        {
            base.Init();
            MsgHandler.RegisterListener(MsgId.ScntfNewBarrage, OnNewBarrage);
        }

        public override void Dispose()
        {
            MsgHandler.UnRegisterListener(MsgId.ScntfNewBarrage, OnNewBarrage);
            base.Dispose();
        }

        private void OnNewBarrage(object obj)
        {
            if (obj is SCNtfNewBarrage barrage)
            {
                Events.Barrage.OnGetNewBarrage.SafeInvoke(barrage);
            }
        }

        public void SendNewBarrageInfo(string text)
        {
            var request = new CSSendBarrage2RoomReq
            {
                PlayerUID = Selrevio.Const.Store.userData.uid,
                RoomId = Singleton<RoomMod>.Inst.RoomID,
                Barrage = new Barrage
                {
                    Mode = BARRAGE_MODE.BmText,
                    TextBarrage = new TextBarrage { Msg = text },
                },
            };
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CssendBarrage2RoomReq, request.ToByteArray());
        }
    }
}
