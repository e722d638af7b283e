/// <summary>
/// Vertical slide direction, with None at 0 as the default value.
/// </summary>
public enum VerticalState
{
    None = 0,
    SlideUp = 1,
    SlideDown = 2,
}
