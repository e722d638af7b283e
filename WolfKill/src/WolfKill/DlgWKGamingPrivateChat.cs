using System;
using UnityEngine;

namespace WolfKill
{
    /// <summary>
    /// The in-game private chat, opened from the gaming page's chat button: its page shows the
    /// conversations GamingChatMod keeps with the other seats; the close button (-1) shuts it.
    /// </summary>
    public class DlgWKGamingPrivateChat : DlgBase
    {
        public static DlgWKGamingPrivateChat _ins = new DlgWKGamingPrivateChat();

        public override void Open(Action closeF, Transform trs, object param)
        {
            LoadPrefab("DlgWKGamingPrivateChat", closeF, trs);
        }

        public override void OnInit(GameObject Go)
        {
            SetEvent(10, -1, (controlId, value) => Close());
        }
    }
}
