/// <summary>
/// The first four members match SlideType by value. KaiHeiPageLeftState (4) and VerticalSlide (5)
/// have no counterpart there.
/// </summary>
public enum ShopSlideType
{
    NoState ,// 无状态
    SlideState,//上下滑动状态
    LeftSlideState,//左滑
    RightSlideStat,//右滑
    KaiHeiPageLeftState,//开黑
    VerticalSlide
}
