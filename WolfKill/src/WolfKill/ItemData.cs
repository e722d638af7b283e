namespace WolfKill
{
    /// <summary>
    /// What one shop or reward Item shows (icon, title, count, description, new/selected/flag
    /// marks) and what a click reports: its ID, with ExtraData handed on as given.
    /// </summary>
    public class ItemData
    {
        public int ID;
        public string IconPath;
        public string Title;
        public string GoodTypeName;
        public string Num;
        public string Desc;
        public bool bNewFlag;
        public bool bSelected;
        public bool bFlag;
        public bool bShowTips;
        public object ExtraData;
    }
}

namespace WolfKill
{
    /// <summary>
    /// A month card's reward choice as its item reports it on click: the good it replaces, the
    /// good chosen, and that good's data.
    /// </summary>
    public class MonthCardRewardChoseParam
    {
        public int OriID;
        public int SelectID;
        public SelectGood Data;
    }
}
