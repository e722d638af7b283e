namespace SelveVia
{
    /// <summary>
    /// Virtual camera slots held by VirtualCameraController.
    /// </summary>
    public enum EVcCameraType
    {
        MAIN,
        SKILL,
    }
}
