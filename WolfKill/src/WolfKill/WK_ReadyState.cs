/*
 * State reported as READY. Entering opens the mid-page dialog, sets the WebSocket mode to Ready,
 * and fires CloseDlgWolfLoad unless AppConst.IsImport is set. Exiting closes only the mid-page
 * dialog.
 */
using IxsaRa;

namespace WolfKill
{
    public class WK_ReadyState : IGameState
    {
        public EWKStates State { get { return EWKStates.READY; } }

        public void Enter()
        {
            DlgWkMidPage._ins.Open();

            Singleton<WebSocketManager>.Inst.mState = WebGameSate.Ready;

            if (!AppConst.IsImport)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CloseDlgWolfLoad");
            }
        }

        public void Exit()
        {
            DlgWkMidPage._ins.Close();
        }
    }
}
