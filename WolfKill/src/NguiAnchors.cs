/// <summary>
/// Where UIWkCarouselText.SetTextStr places a text that fits its mask (its defaultAnchors):
/// 0 left, 1 centre, 2 right.
/// </summary>
public enum NguiAnchors
{
    Left,
    Center,
    Right,
}
