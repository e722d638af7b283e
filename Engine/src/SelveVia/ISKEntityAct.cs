namespace SelveVia
{
    /// <summary>
    /// A playing act as Entity.PlayAct and LoadAct hand it out (SkEntityAct implements it).
    /// </summary>
    public interface ISKEntityAct
    {
    }
}
