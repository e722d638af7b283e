
/*
 * Placeholder state reported as NONE, whose Enter and Exit do nothing.
 */
namespace WolfKill
{
    /// <summary>
    /// 状态-啥都不是
    /// </summary>
    public class WK_NoneState : IGameState
    {
        public EWKStates State { get { return EWKStates.NONE; } }

        public void Enter()
        {
        }

        public void Exit()
        {
        }
    }
}
