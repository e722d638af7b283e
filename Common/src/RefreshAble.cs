/// <summary>
/// 刷新状态
/// </summary>
public enum TouchRefreshState
{
	/// <summary>
	/// 初始化状态
	/// </summary>
	None,
	/// <summary>
	/// 顶部等待刷新
	/// </summary>
	Top_WaitRefresh,
	/// <summary>
	/// 顶部正在刷新
	/// </summary>
	Top_Refresh,
	/// <summary>
	/// 底部等待刷新
	/// </summary>
	Bottom_WaitRefresh,
	/// <summary>
	/// 底部正在刷新
	/// </summary>
	Bottom_Refresh,
	/// <summary>
	/// 左部等待刷新
	/// </summary>
	Left_WaitRefresh,
	/// <summary>
	/// 左部正在刷新
	/// </summary>
	Left_Refresh,
	/// <summary>
	/// 右部等待刷新
	/// </summary>
	Right_WaitRefresh,
	/// <summary>
	/// 右部正在刷新
	/// </summary>
	Right_Refresh,

	// The names the hall's pages give the vertical states: pulling at the top or the bottom,
	// released there, and none.
	Positive = Top_WaitRefresh,
	Reversed = Top_Refresh,
	Entering = Bottom_WaitRefresh,
	Ending = Bottom_Refresh,
	PULL_UP_TOP = Top_WaitRefresh,
	PULL_DOWN_TOP_RELEASE = Top_Refresh,
	PULL_DOWN_BOTTOM = Bottom_WaitRefresh,
	PULL_UP_BOTTOM_RELEASE = Bottom_Refresh,
	NONE = None,
}
/// <summary>
/// 刷新委托
/// </summary>
/// <param name="state">当前刷新状态</param>
/// <param name="dis">拖拽距离</param>
public delegate void RefreshDelegate(TouchRefreshState state, float dis);
