namespace WolfKill
{
    /// <summary>
    /// dropdown下拉菜单项数据
    /// </summary>
    public class DropdownItemData
    {
        /// <summary>
        /// 返回Value
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// 文本
        /// </summary>
        public string txtLimit { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChoose { get; set; }
    }
}
