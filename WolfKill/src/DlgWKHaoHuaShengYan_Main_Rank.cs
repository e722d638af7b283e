/*
 * Static helper classes build and fill rows for wrap-content lists, and a MonoBehaviour switches
 * the rank, shortlist and member-selection panels of one screen. Each MakeRewardItem caches a
 * row's components in a string-keyed dictionary once, and the matching SetData methods read those
 * keys back through Tp<T>.Get, so the keys written and read must stay in step. The panel component
 * only sets row counts on its UIWrapContent lists through SetDataNum and never calls the helpers
 * itself. The shortlist packs two records per row for teams and three per row for members, which
 * is why its row counts are ceiling divisions by two and three.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public class SaiShiRankCell
{
    /// <summary>
    /// Caches the row transform under "trs" and its WKSaiShiRankNormalCell under "rankCell", the
    /// key SetData and SetDataDefault read back.
    /// </summary>
    public static Dictionary<string, object> MakeRewardItem(Transform tr)
    {
        return new Dictionary<string, object>() {
            { "trs", tr },
            { "rankCell", tr.GetComponent<WKSaiShiRankNormalCell>() }
        };
    }

    public static void SetData(Dictionary<string, object> aItem, HaoHuaShengYanMainRankInfo rankInfo, int idx)
    {
        Tp<WKSaiShiRankNormalCell>.Get(aItem["rankCell"]).SetData_HHSY(rankInfo, idx);
    }

    public static void SetDataDefault(Dictionary<string, object> aItem, int i)
    {
        // Fills the cell with placeholder content for position i; false goes into the same
        // parameter that JinBiaoSaiRankCellNew fills with its isTR flag.
        Tp<WKSaiShiRankNormalCell>.Get(aItem["rankCell"]).SetDataDefault(i,false);
    }

}


/// <summary>
/// Row of the team shortlist, showing up to two team names side by side.
/// </summary>
public class SaiShiNameCell_Team
{
    public static Dictionary<string, object> MakeRewardItem(Transform tr)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>() { { "trs", tr } };
        // relatedGameObject must hold at least six entries in this order: left name text, right
        // name text, left group, left select image, right group, right select image; fewer throws
        // IndexOutOfRangeException.
        GameObject[] goArray = tr.GetComponent<UIItem>().relatedGameObject;
        dic["textNameL"] = goArray[0].GetComponent<UIText>();
        dic["textNameR"] = goArray[1].GetComponent<UIText>();
        dic["groupLeft"] = goArray[2];
        dic["imgSelectL"] = goArray[3];
        dic["groupRight"] = goArray[4];
        dic["imgSelectR"] = goArray[5];
        return dic;
    }

    /// <summary>
    /// infoList holds the records for this one row and at most two are read; a list of one hides
    /// the right half, an empty list hides both.
    /// </summary>
    public static void SetData(Dictionary<string, object> aItem, List<HaoHuaShengYanMainRankInfo> infoList)
    {
        bool openLeft = infoList.Count > 0;
        bool openRight = infoList.Count > 1;

        Tp<GameObject>.Get(aItem["groupLeft"]).SetActive(openLeft);
        Tp<GameObject>.Get(aItem["groupRight"]).SetActive(openRight);

        // With no records the left texts and images are not updated, because their group is
        // already hidden.
        if (!openLeft)
        {
            return;
        }

        Tp<GameObject>.Get(aItem["groupLeft"]).SetActive(true);
        SetTextName(Tp<UIText>.Get(aItem["textNameL"]), infoList[0].name);
        // The select image is shown only when the record's signUp flag is set.
        Tp<GameObject>.Get(aItem["imgSelectL"]).SetActive(infoList[0].signUp);

        if (!openRight)
        {
            return;
        }
        Tp<GameObject>.Get(aItem["groupRight"]).SetActive(true);
        SetTextName(Tp<UIText>.Get(aItem["textNameR"]), infoList[1].name);
        Tp<GameObject>.Get(aItem["imgSelectR"]).SetActive(infoList[1].signUp);
    }

    /// <summary>
    /// Null or empty names show "--" so a blank slot still displays something.
    /// </summary>
    static void SetTextName(UIText uText, string nameStr)
    {
        if (string.IsNullOrEmpty(nameStr))
        {
            uText.SetText("--");
            return;
        }
        uText.SetText(nameStr);
    }

}



/// <summary>
/// Row of the member shortlist, showing up to three names: left, middle and right.
/// </summary>
public class SaiShiNameCell_Member
{
    /// <summary>
    /// Looked up once, when the class is first used, and kept for the rest of the run.
    /// </summary>
    static readonly string kStrEmpty = WkStrHelper.GetSafeStr(10191026);

    public static Dictionary<string, object> MakeRewardItem(Transform tr)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>() { { "trs", tr } };
        // relatedGameObject needs at least three entries: left, middle and right name text.
        GameObject[] goArray = tr.GetComponent<UIItem>().relatedGameObject;
        dic["textNameL"] = goArray[0].GetComponent<UIText>();
        dic["textNameM"] = goArray[1].GetComponent<UIText>();
        dic["textNameR"] = goArray[2].GetComponent<UIText>();
        return dic;
    }

    /// <summary>
    /// Slots past infoList.Count get an empty name and are hidden by SetTextName; for example, two
    /// records show left and middle and hide right.
    /// </summary>
    public static void SetData(Dictionary<string, object> aItem, List<HaoHuaShengYanMainRankInfo> infoList)
    {
        bool openLeft = infoList.Count > 0;
        bool openMiddle = infoList.Count > 1;
        bool openRight = infoList.Count > 2;

        string nameL, nameM, nameR;
        string nameDefault = string.Empty;
        nameL = openLeft ? infoList[0].name : nameDefault;
        nameM = openMiddle ? infoList[1].name : nameDefault;
        nameR = openRight ? infoList[2].name : nameDefault;

        SetTextName(Tp<UIText>.Get(aItem["textNameL"]), openLeft, nameL);
        SetTextName(Tp<UIText>.Get(aItem["textNameM"]), openMiddle, nameM);
        SetTextName(Tp<UIText>.Get(aItem["textNameR"]), openRight, nameR);
    }

    /// <summary>
    /// Shows all three slots with the kStrEmpty text; if that text is null or empty the slots show
    /// "--" instead.
    /// </summary>
    public static void SetDefaultData(Dictionary<string, object> aItem)
    {
        SetTextName(Tp<UIText>.Get(aItem["textNameL"]), true, kStrEmpty);
        SetTextName(Tp<UIText>.Get(aItem["textNameM"]), true, kStrEmpty);
        SetTextName(Tp<UIText>.Get(aItem["textNameR"]), true, kStrEmpty);
    }

    static void SetTextName(UIText uText, bool open, string nameStr)
    {
        // A hidden slot keeps its previous text, because the text is only set when the slot is
        // open.
        uText.gameObject.SetActive(open);
        if (open)
        {
            if (string.IsNullOrEmpty(nameStr))
            {
                uText.SetText("--");
                return;
            }
            uText.SetText(nameStr);
        }
    }

}

/// <summary>
/// Thin wrapper that caches a HaoHuaShengYanChuZhanCell and forwards data and state changes to it.
/// </summary>
public class SaiShiChuZhanCell
{
    public static Dictionary<string, object> MakeRewardItem(Transform tr)
    {
        return new Dictionary<string, object>() {
            { "trs", tr },
            { "chuZhanCell", tr.GetComponent<HaoHuaShengYanChuZhanCell>() }
        };
    }

    public static void SetData(int idx, Dictionary<string, object> aItem, HaoHuaShengYanMemberInfo rankInfo)
    {
        // Converts the zero-based list index to the one-based number the cell prints, so the first
        // row shows 1 and, being odd, gets the imgDi background.
        Tp<HaoHuaShengYanChuZhanCell>.Get(aItem["chuZhanCell"]).SetData(idx + 1, rankInfo);
    }

    public static void SetCellNormal(Dictionary<string, object> aItem)
    {
        Tp<HaoHuaShengYanChuZhanCell>.Get(aItem["chuZhanCell"]).SetCellNormal();
    }

    /// <summary>
    /// Swaps the toggle group for the gray group.
    /// </summary>
    public static void SetCellGray(Dictionary<string, object> aItem)
    {
        Tp<HaoHuaShengYanChuZhanCell>.Get(aItem["chuZhanCell"]).SetCellGray();
    }

}



/// <summary>
/// Drives one screen holding a rank list, a sign-up shortlist and a member-selection list, and
/// exposes its menus and panels through read-only properties.
/// </summary>
public class DlgWkHaoHuaShengYan_Main_Rank : MonoBehaviour
{
    [SerializeField]
    private GameObject rankObj;
    [SerializeField]
    private WkSaiShiMenu_3 midMenu;

    [SerializeField]
    private GameObject jiFenMenuObj;
    [SerializeField]
    private WkSaiShiMenu_2 jiFenMenu;

    [SerializeField]
    private GameObject haiXuanMenuObj;
    [SerializeField]
    private WkSaiShiMenu_2 haiXuanMenu;

    [SerializeField]
    private GameObject panelRankList;

    /// <summary>
    /// Filled by InitInfo with the three top cells in rank order; SetData_RankList indexes it 0 to
    /// 2, so InitInfo must run first.
    /// </summary>
    private List<WKSaishiiRankTopCell> topCellList = new List<WKSaishiiRankTopCell>();
    [SerializeField]
    private WKSaishiiRankTopCell topCell1;
    [SerializeField]
    private WKSaishiiRankTopCell topCell2;
    [SerializeField]
    private WKSaishiiRankTopCell topCell3;

    [SerializeField]
    private UIText textPaiming;
    [SerializeField]
    private UIText textName;
    [SerializeField]
    private UIText textNum;
    [SerializeField]
    private UIWrapContent contentRank;

    [SerializeField]
    private WKSaiShiRankNormalCell selfRankCell;

    [SerializeField]
    private GameObject btnMembers;


    [SerializeField]
    private GameObject panelListBaoMing;
    [SerializeField]
    private UIText textBaoMingTime;
    [SerializeField]
    private UIText textBaoMingTitle;
    [SerializeField]
    private UIText textBaoMingTips;

    [SerializeField]
    private WkSaiShiMenu_2 baoMingMenu;

    [SerializeField]
    UIScrollView scrollView_BaoMing;
    [SerializeField]
    private UIWrapContent contentShortList_Team;
    [SerializeField]
    private UIWrapContent contentShortList_Member;
    [SerializeField]
    private GameObject panelEmptyBM;

    [SerializeField]
    private GameObject panelListChuZhan;
    [SerializeField]
    private UIText textSelectTitle;
    [SerializeField]
    private UIButton btnCloseSelect;
    [SerializeField]
    private UIWrapContent contentChuZhan;
    [SerializeField]
    private UIText textSelectTips;
    [SerializeField]
    private UIButton btnCommit;
    [SerializeField]
    private UIText textBtnCommit;

    public WkSaiShiMenu_3 MidMenu => midMenu;
    public WkSaiShiMenu_2 JiFenMenu => jiFenMenu;
    public WkSaiShiMenu_2 HaiXuanMenu => haiXuanMenu;
    public WkSaiShiMenu_2 BaoMingMenu => baoMingMenu;
    public GameObject PanelListBaoMing => panelListBaoMing;
    public GameObject PanelListChuZhan => panelListChuZhan;
    public UIText TextBaoMingTime => textBaoMingTime;

    /// <summary>
    /// Clearing before adding keeps repeated calls from growing topCellList past three entries.
    /// </summary>
    public void InitInfo()
    {
        topCellList.Clear();
        topCellList.Add(topCell1);
        topCellList.Add(topCell2);
        topCellList.Add(topCell3);

        jiFenMenu.SetTeamJiFenMenu();
        baoMingMenu.SetBaoMingMenu();

        textPaiming.SetText(WkStrHelper.GetSafeStr(10191021));
        textName.SetText(WkStrHelper.GetSafeStr(10191093));

        textBaoMingTitle.SetText("海选赛入围名单");
        textSelectTitle.SetText(WkStrHelper.GetSafeStr(10191077));
        textSelectTips.SetText(WkStrHelper.GetSafeStr(10191078));
        textBtnCommit.SetText(WkStrHelper.GetSafeStr(10191079));
    }

    public void SetMenuData(List<SaiShi_MatchScheduleList> matchSteps)
    {
        midMenu.SetMenuData_Score(matchSteps, 999);
    }

    public void SetMenuDataStates(int curStep)
    {
        midMenu.SetData_HaoHuaSY_MenuStates(curStep);
    }

    /// <summary>
    /// Tab 0 shows the haiXuan menu, 1 shows the sign-up shortlist in place of the rank panel, and
    /// 2 shows the jiFen menu; any other value hides both sub-menus and shows the rank panel. The
    /// selection panel is hidden in every case.
    /// </summary>
    public void ResetRankViewInfo(int idx)
    {
        bool isHaiXuanIdx = idx == 0;
        bool isBaoMingIdx = idx == 1;
        bool isJiFenIdx = idx == 2;

        haiXuanMenuObj.SetActive(isHaiXuanIdx);
        jiFenMenuObj.SetActive(isJiFenIdx);

        panelListChuZhan.SetActive(false);
        panelRankList.SetActive(!isBaoMingIdx);
        panelListBaoMing.SetActive(isBaoMingIdx);

        textNum.SetText(WkStrHelper.GetSafeStr(10191067));
    }


    /// <summary>
    /// Zero or negative remaining seconds switch to a fixed message; otherwise the formatted time
    /// is inserted into a format string.
    /// </summary>
    public void RefreshSignUpTime(int remainSce)
    {
        if (remainSce <= 0)
        {
            textBaoMingTime.SetText(WkStrHelper.GetSafeStr(10191088));
            return;
        }
        textBaoMingTime.SetText(string.Format(WkStrHelper.GetSafeStr(10191075), CommonUIUtils.GetFormatTime(remainSce)));
    }

    public void SetData_RankList(List<HaoHuaShengYanMainRankInfo> rankList)
    {
        contentRank.SetDataNum(0, 0);
        int count = rankList.Count;
        // The first three records go to the top cells, and top cells past the record count get
        // placeholders; for example, two records fill cells 0 and 1 and cell 2 is defaulted.
        for (int i = 0; i < 3; i++)
        {
            if (i < count)
            {
                topCellList[i].SetData_HHSY(i, rankList[i]);
                continue;
            }
            topCellList[i].SetDataDefault(i);
        }

        // At least five normal rows are shown even when few records remain: 4 records give max(5,
        // 1) = 5 rows, 10 records give max(5, 7) = 7.
        int normalCellCount = System.Math.Max(5, count - 3);
        contentRank.SetDataNum(normalCellCount, 0);
    }

    /// <summary>
    /// Tab 0 shows teams; any other tab shows members.
    /// </summary>
    public void SetData_BaomingList(int tabIdx, List<HaoHuaShengYanMainRankInfo> rankList)
    {
        if (tabIdx == 0)
        {
            SetData_BaomingList_Team(rankList);
            return;
        }
        SetData_BaomingList_Member(rankList);
    }

    public void SetData_BaomingList_Team(List<HaoHuaShengYanMainRankInfo> rankList)
    {
        // The scroll view is pointed at the team content's RectTransform so it scrolls the team
        // list; the member method sets its own controlID and content the same way.
        scrollView_BaoMing.controlID = 1003;
        scrollView_BaoMing.content = contentShortList_Team.GetComponent<RectTransform>();
        int count = rankList.Count;
        // Two teams per row, rounded up: 5 teams give 2 + 1 = 3 rows.
        int cellCount = count / 2 + (count % 2 > 0 ? 1 : 0);

        // Zeroing the member list means only the team list shows rows.
        contentShortList_Member.SetDataNum(0, 0);
        contentShortList_Team.SetDataNum(cellCount, 0);

        // The empty notice stays hidden for teams, even when rankList is empty.
        panelEmptyBM.SetActive(false);
    }

    public void SetData_BaomingList_Member(List<HaoHuaShengYanMainRankInfo> rankList)
    {
        scrollView_BaoMing.controlID = 1004;
        scrollView_BaoMing.content = contentShortList_Member.GetComponent<RectTransform>();
        int count = rankList.Count;
        // Three members per row, rounded up: 7 members give 2 + 1 = 3 rows, and 0 members give 0
        // rows and show panelEmptyBM.
        int cellCount = count / 3 + (count % 3 > 0 ? 1 : 0);

        contentShortList_Team.SetDataNum(0, 0);

        panelEmptyBM.SetActive(cellCount < 1);
        contentShortList_Member.SetDataNum(cellCount, 0);
    }

    /// <summary>
    /// A null record resets the cell to defaults and leaves btnMembers as it was.
    /// </summary>
    public void SetSelfRankInfo(HaoHuaShengYanMainRankInfo rankInfo, bool showBtnM = false)
    {
        if (rankInfo == null)
        {
            selfRankCell.SetDataDefault(0);
            return;
        }
        btnMembers.SetActive(showBtnM);
        selfRankCell.SetSelfData_HHSY(rankInfo);
    }

    /// <summary>
    /// Shows the selection panel by itself; the haiXuan menu object is not changed here.
    /// </summary>
    public void ShowChuZhanList()
    {
        panelListChuZhan.SetActive(true);
        jiFenMenuObj.SetActive(false);
        panelRankList.SetActive(false);
        panelListBaoMing.SetActive(false);
    }

    public void SetData_ChuZhanList(List<HaoHuaShengYanMemberInfo> memberList)
    {
        int count = memberList.Count;
        // One selection row per member; an empty list leaves no rows.
        contentChuZhan.SetDataNum(count, 0);
    }

}
