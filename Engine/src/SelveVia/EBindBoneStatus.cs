namespace SelveVia
{
    /// <summary>
    /// Steps of binding a group of avatar parts to the main skeleton.
    /// </summary>
    public enum EBindBoneStatus
    {
        BIND_BEFORE,
        BIND_IMMIDIATLY,
        BIND_AFTER,
    }
}
