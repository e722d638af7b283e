namespace SelveVia
{
    /// <summary>
    /// Marks the entity components that move or turn an actor (SkEntityMoveComponent,
    /// SkEntityRotateTo).
    /// </summary>
    public interface ISKMoveComponent
    {
    }
}
