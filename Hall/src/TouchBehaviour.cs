/// <summary>
/// Values are implicit 0 to 6. OnClick is 0 and the default, the scale steps are 1 to 3, and the
/// drag steps are 4 to 6.
/// </summary>
public enum TouchBehaviour
{
    /// <summary>
    /// 单击
    /// </summary>
    OnClick,

    /// <summary>
    /// 开始滑动
    /// </summary>
    OnBeginScale,

    /// <summary>
    /// 中间滑动，存在移动
    /// </summary>
    OnScale,

    /// <summary>
    /// 结束滑动
    /// </summary>
    OnEndScale,
    /// <summary>
    /// 开始拖动
    /// </summary>
    OnBeginDrag,
    /// <summary>
    /// 中间拖动，存在移动
    /// </summary>
    OnDrag,
    /// <summary>
    /// 结束拖动
    /// </summary>
    OnDragEnd,
}
