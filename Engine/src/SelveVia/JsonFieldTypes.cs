namespace SelveVia
{
    /// <summary>
    /// Which JSON a property of an act is loaded from, read through JsonFieldAttribute.
    /// </summary>
    public enum JsonFieldTypes
    {
        Null,
        UnEditable,
        HasChildren,
        BindPoint,
        PrefabAsset,
        Animation,
    }
}
