/// <summary>
/// Values are implicit 0 to 4. Each InputUp state is one above its slide state: Top_SlideDown 1
/// becomes 2, and Bottom_SlideUp 3 becomes 4.
/// </summary>
public enum RefreshState
{
    //   none state
    None,
    //   the scroll state of slide down on the top
    Top_SlideDown,
    //   the scroll state of slide down on the top and the input state is up
    Top_SlideDown_InputUp,
    //   the scroll state of slide up on the bottom
    Bottom_SlideUp,
    //   the scroll state of slide up on the bottom and the input state is up
    Bottom_SlideUp_InputUp
}
