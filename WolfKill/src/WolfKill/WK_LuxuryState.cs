/*
 * State reported as LUXURYGAME; it switches the WebSocket manager's mode to Game on entry and back
 * to Room on exit.
 */
using IxsaRa;

namespace WolfKill
{
    public class WK_LuxuryState : IGameState
    {
        public EWKStates State { get { return EWKStates.LUXURYGAME; } }

        public void Enter()
        {
            Singleton<WebSocketManager>.Inst.mState = WebGameSate.Game;
        }

        public void Exit()
        {
            Singleton<WebSocketManager>.Inst.mState = WebGameSate.Room;
        }
    }
}
