/*
 * Keeps every in-game player's buffs in step with the server. Each SCRoleBuffInfo first clears all
 * players' buffs and then adds the buff lists it carries, so a message replaces the whole buff
 * state rather than adding to it. Registration is skipped for luxury games, and the module clears
 * itself when the game state leaves GAME.
 */
using System.Linq;
using IxsaRa;

namespace WolfKill
{
    public class BuffData
    {
        public int BuffID;
        public int SendUID;
    }
    
    public class BuffMod : ModuleBase<BuffMod>
    {
        public override void Init()
        {
            base.Start();
            if (WolfKillGame.Instance.IsLuxury) return;
            MsgHandler.RegisterListener(MsgId.ScroleBuffInfo, OnScroleBuffInfo);
        }

        public override void Dispose()
        {
            if (WolfKillGame.Instance.IsLuxury) return;
            MsgHandler.UnRegisterListener(MsgId.ScroleBuffInfo, OnScroleBuffInfo);
            base.Dispose();
        }

        public void DoOnScroleBuffInfo(SCRoleBuffInfo response)
        {
            OnScroleBuffInfo(response);
        }

        private void OnScroleBuffInfo(object obj)
        {
            var msg = obj as SCRoleBuffInfo;
            if (msg != null)
            {
                var players = TablePlayerMod.Inst.GetPlayersInGamIng();
                if (players != null)
                {
                    foreach (var kv_per in players)
                    {
                        // Clearing first means players absent from the message end up with no
                        // buffs.
                        kv_per.Value.ClearAllBuff();
                    }
                }

                for (int i = 0; i < msg.Buffs.Count; i++)
                {
                    // PlayerUID is used as the key for GetPlayer; entries with no matching player
                    // are skipped.
                    var seatId = msg.Buffs[i].PlayerUID;
                    var per = TablePlayerMod.Inst.GetPlayer(seatId);
                    if (per != null)
                    {
                        per.AddBuff(msg.Buffs[i].BuffInfo.ToList());
                    }
                }
            }
        }

        public override void OnStateChange()
        {
            base.OnStateChange();
            // Any state other than GAME clears the module.
            if (GameState.CurrentState.State != EWKStates.GAME)
            {
                Clear();
            }
        }
    }
}
