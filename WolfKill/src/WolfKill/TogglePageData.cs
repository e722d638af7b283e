/*
 * Plain value describing one toggle: its type, a caller-chosen id and its label, read by
 * TogglePageItem.SetData.
 */
namespace WolfKill
{
    /// <summary>
    /// TogglePage展示数据
    /// </summary>
    public struct TogglePageData
    {
        public int itemType;
        public int id;//自定义id标记
        public string des;

        /// <summary>
        /// This overload leaves id at 0.
        /// </summary>
        public TogglePageData(int itemType, string des)
        {
            this.itemType = itemType;
            this.id = 0;
            this.des = des;
        }

        public TogglePageData(int itemType, int id, string des)
        {
            this.itemType = itemType;
            this.id = id;
            this.des = des;
        }
    }
}
