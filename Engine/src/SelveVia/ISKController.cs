namespace SelveVia
{
    /// <summary>
    /// Marks the engine-side controllers that SelveVia puts on an entity's objects
    /// (InstMaterialsController).
    /// </summary>
    public interface ISKController
    {
    }
}
