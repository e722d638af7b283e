namespace WolfKill
{
    /// <summary>
    /// One cell of a goods or player list (Item, WkCommonSearchPlayerItem): what it shows, whether it
    /// is picked, flagged or new, and what its click hands on (ExtraData).
    /// </summary>
    public class ItemData
    {
        public int ID;
        public string IconPath;
        public string Title;
        public string GoodTypeName;
        public string Num;
        public string Desc;
        public bool bSelected;
        public bool bNewFlag;
        public bool bFlag;
        public bool bShowTips;
        public object ExtraData;
    }
}
