namespace SelveVia
{
    /// <summary>
    /// Whoever asks the navigation for a path or a ray: it says which kinds of ground it can cross,
    /// as a bitmask of motion abilities (DetourFlags, SKActorEntity).
    /// </summary>
    public interface IDetourSender
    {
        int GetMotionAbilityFlags();
    }
}
