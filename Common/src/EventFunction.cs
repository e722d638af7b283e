/// <summary>
/// 事件回调
/// </summary>
public delegate void EventFunction(object list);
