namespace SelveVia
{
    /// <summary>
    /// How an avatar part joins the main skeleton: skinned onto its bones, or parented to a bind
    /// point.
    /// </summary>
    public enum EPartAttachType
    {
        SKINING,
        BINDING,
    }
}
