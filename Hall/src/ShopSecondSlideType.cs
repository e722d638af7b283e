/// <summary>
/// This has the same four members and values (0 to 3) as SlideType, but it is a separate type, so
/// passing a value between them needs an explicit cast.
/// </summary>
public enum ShopSecondSlideType
{
    NoState , // 无状态
    SlideState,//上下滑动状态
    LeftSlideState,//左滑
    RightSlideStat,//右滑
}
