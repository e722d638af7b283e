/*
 * State reported as INIT; entering loads the game scene through SceneMod, and exiting does
 * nothing.
 */
using IxsaRa;

namespace WolfKill
{
    public class WK_InitState : IGameState
    {
        public EWKStates State { get { return EWKStates.INIT; } }

        public void Enter()
        {
            Singleton<SceneMod>.Inst.LoadGameScene();
        }

        public void Exit()
        {
        }
    }
}
