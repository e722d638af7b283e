namespace SelveVia
{
    /// <summary>
    /// Decides which components SKActorEntity.AddActorComponent gives an actor.
    /// </summary>
    public enum EActorType
    {
        NONE,
        HERO,
        PLAYER,
        MONSTER,
        BULLET,
        TOWER,
        PARASITE,
        SHIELD,
    }
}
