namespace WolfKill
{
    /// <summary>
    /// The game's states, one IGameState each; GameState enters them by this value.
    /// </summary>
    public enum EWKStates
    {
        NONE,
        INIT,
        READY,
        ROOM,
        GAME,
        SAISHI,
        LUXURYGAME,
    }

    /// <summary>
    /// A state of the game's state machine (GameState): which one it is, and what entering and
    /// leaving it do.
    /// </summary>
    public interface IGameState
    {
        EWKStates State { get; }

        void Enter();

        void Exit();
    }
}
