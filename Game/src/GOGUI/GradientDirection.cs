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

namespace GOGUI
{
    /// <summary>
    /// How a Gradient spreads its colours: one line across the whole graphic, or per segment.
    /// </summary>
    public enum GradientMode
    {
        SingleLine,
        Segment,
    }
}
