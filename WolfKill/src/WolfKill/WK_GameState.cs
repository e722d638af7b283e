/*
 * Handles entering and leaving the state registered as GAME. Enter marks the socket manager as in
 * game. Unless IsLuxury is set, it then closes the tutorial, room and feedback dialogs, opens the
 * gaming dialog and registers table-player game events. Exit, also skipped when IsLuxury is set,
 * closes the gaming dialogs and unregisters those events. It also clears game-over and fight data
 * and dispatches OnMemClear.
 */
using IxsaRa;

namespace WolfKill
{
    public class WK_GameState : IGameState
    {
        public void Enter()
        {
            // Set before the IsLuxury check, so it applies in both cases.
            Singleton<WebSocketManager>.Inst.mState = WebGameSate.Game;
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }
            // Tutorial dialogs are closed only if open; the dialogs below are closed
            // unconditionally.
            if (DlgWkTutorialRoom._ins.m_OnOpen)
                DlgWkTutorialRoom._ins.Close();
            if (DlgWkTutorialMain._ins.m_OnOpen)
                DlgWkTutorialMain._ins.Close();
            if (DlgWkTutorialRoomGaming._ins.m_OnOpen)
                DlgWkTutorialRoomGaming._ins.Close();

            DlgWkSkillFeedback._ins.Close();

            DlgWkRoom._ins.Close();
            Events.Room.OnTopInfo_watchBattleChanged.SafeInvoke(false);
            DlgWkGaming._ins.Open(null, null, null);
            Singleton<TablePlayerMod>.Inst.RegistGameEvent();
        }

        public void Exit()
        {
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }
            DlgWkGaming._ins.Close();
            DlgWkChooseRole._ins.Close();
            DlgWkChooseShowRole._ins.Close();
            DlgWkMessage._ins.Close();
            Events.Room.OnTopInfo_watchBattleChanged.SafeInvoke(false);
            DlgDeluxeOfferRewardReceive._ins.Clear();
            DlgWkSkillFeedback._ins.Close();
            DlgWkGamingSettlementResultTip._ins.Close();
            DlgWkGamingSettlement._ins.Close();
            Singleton<TablePlayerMod>.Inst.UnRegistGameEvent();
            DlgWkPay._ins.Close();
            Singleton<TablePlayerMod>.Inst.ClearGameOverLikeData();
            DlgWkShowSkillBox._ins.Close();
            WolfKillGame.Instance.ClearFightMod();
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear", 1);
        }

        public EWKStates State { get; } = EWKStates.GAME;
    }
}
