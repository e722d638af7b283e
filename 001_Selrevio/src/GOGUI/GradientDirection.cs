namespace GOGUI
{
    /// <summary>
    /// The way a Gradient runs across its graphic.
    /// </summary>
    public enum GradientDirection
    {
        Vertical,
        Horizontal,
    }
}
