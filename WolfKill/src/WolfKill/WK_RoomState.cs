/*
 * State reported as ROOM. Entering always calls EnterRoom and sets the WebSocket mode to Room,
 * then stops there in luxury play. Otherwise it clears the table players and game-over like data,
 * and shows the room dialog only when RoomMod reports no game in progress. Exit likewise skips
 * luxury play.
 */
using IxsaRa;

namespace WolfKill
{
    public class WK_RoomState : IGameState
    {
        public EWKStates State
        {
            get { return EWKStates.ROOM; }
        }

        public void Enter()
        {
            Singleton<RoomMod>.Inst.EnterRoom();
            Singleton<WebSocketManager>.Inst.mState = WebGameSate.Room;
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }

            Singleton<TablePlayerMod>.Inst.ClearAllTablePlayers();
            Singleton<TablePlayerMod>.Inst.ClearGameOverLikeData();
            if (!Singleton<RoomMod>.Inst.isInGame)
            {
                Debugger.Log("not in game 显示房间界面");
                DlgWkRoom._ins.Open();
                
                // The credit-score check runs only on the path that shows the room dialog.
                Singleton<CreditScoreMode>.Inst.ExcuteInsufficientCreditScroe();
            }
            else
            {
                Debugger.LogError("in game 不显示房间界面 直接进入游戏！");
            }
        }

        public void Exit()
        {
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }
            Singleton<RoomMod>.Inst.LeaveRoom();
            DlgWkRoom._ins.Close();
        }
    }
}
