	/// <summary>
	/// Per-cell data for a message list: type, size, time label, index and message.
	/// </summary>
	public class WKPrivateMsgCellData
	{
		public int cellType;
		public float cellSize;
		public string midTime = "";
		public int dataIndex;               // 该数据在dataList中的下标
		public WKNIMConcreteMessage nimMsg;           // 云信消息数据
	}
