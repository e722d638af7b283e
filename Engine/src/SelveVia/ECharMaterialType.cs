namespace SelveVia
{
    /// <summary>
    /// Character material kinds detected from a material's name.
    /// </summary>
    public enum ECharMaterialType
    {
        None,
        Eye,
        EyeL,
        EyeR,
        Face,
        EyeBrow,
        EyeLash,
        Hair,
        Body,
    }
}
