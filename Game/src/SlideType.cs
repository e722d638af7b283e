/// <summary>
/// Values are implicit 0 to 5, so an unset field reads as NoState.
/// </summary>
public enum SlideType
{
    NoState , // 无状态
    SlideState,//上下滑动状态
    LeftSlideState,//左滑
    RightSlideStat,//右滑
    KaiHeiPageLeftState,
    VerticalSlide,
}
