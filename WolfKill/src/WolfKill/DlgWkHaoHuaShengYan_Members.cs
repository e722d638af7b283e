/*
 * Shows a member ranking dialog for the HaoHuaShengYan event, using the
 * HaoHuaShengYan_MembersInfoData handed to Open. Open stores that data before loading the prefab,
 * OnInit binds the widgets, and OnShow fills the column headers, the three top cells, the
 * scrolling list size and the player's own row. The scrolling list then calls OnItemUpdateRank for
 * each visible row. That handler reuses cached cell dictionaries kept in m_Cmp and maps row i to
 * ranks[i + 3], because the first three entries sit in the top cells.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace WolfKill
{
    public class DlgWkHaoHuaShengYan_Members : DlgBase
    {
        /// <summary>
        /// One static instance serves every opening, so fields such as membersInfo and rankList
        /// keep their values from one opening to the next.
        /// </summary>
        public static readonly DlgWkHaoHuaShengYan_Members _ins = new DlgWkHaoHuaShengYan_Members();
        private const string UIName = "DlgWkHaoHuaShengYan_Members";
        private Animation rootAnim;
        private UIText textTitle;

        private WKSaishiiRankTopCell topCell1;
        private WKSaishiiRankTopCell topCell2;
        private WKSaishiiRankTopCell topCell3;
        private List<WKSaishiiRankTopCell> topCellList = new List<WKSaishiiRankTopCell>();
        private UIText textPaiming;
        private UIText textName;
        private UIText textNum;
        private UIWrapContent contentRank;
        private WKSaiShiRankNormalCell selfRankCell;
        private List<HaoHuaShengYanMainRankInfo> rankList = new List<HaoHuaShengYanMainRankInfo>();
        private HaoHuaShengYan_MembersInfoData membersInfo;
        /// <summary>
        /// The param must be a HaoHuaShengYan_MembersInfoData or the cast throws. A null param
        /// keeps whatever membersInfo held from the previous opening, because nothing here resets
        /// it.
        /// </summary>
        public override void Open(System.Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                membersInfo = (HaoHuaShengYan_MembersInfoData)param;
            }
            LoadPrefab(UIName, closeF, trs);
        }
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }
        private void InitUIEvent()
        {
            SetEvent(10, -1, OnClickBtnClose);
            SetEvent(53, 1002, OnItemUpdateRank);
        }
        /// <summary>
        /// The relatedGameObject indices 0 to 9 must match the prefab's order. The list is cleared
        /// before the three cells are added, so a repeated OnInit still leaves exactly three
        /// entries.
        /// </summary>
        private void InitUIObjs()
        {
            GameObject[] objs = m_Dlg.relatedGameObject;
            textTitle = objs[0].GetComponent<UIText>();
            topCell1 = objs[1].GetComponent<WKSaishiiRankTopCell>();
            topCell2 = objs[2].GetComponent<WKSaishiiRankTopCell>();
            topCell3 = objs[3].GetComponent<WKSaishiiRankTopCell>();
            textPaiming = objs[4].GetComponent<UIText>();
            textName = objs[5].GetComponent<UIText>();
            textNum = objs[6].GetComponent<UIText>();
            contentRank = objs[7].GetComponent<UIWrapContent>();
            selfRankCell = objs[8].GetComponent<WKSaiShiRankNormalCell>();
            rootAnim = objs[9].GetComponent<Animation>();
            topCellList.Clear();
            topCellList.Add(topCell1);
            topCellList.Add(topCell2);
            topCellList.Add(topCell3);
        }

        /// <summary>
        /// Without member data, the dialog logs an error and returns before any header, top cell or
        /// row is filled.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            if (membersInfo == null)
            {
                Debugger.LogError("=============没有数据，无法显示============");
                return;
            }
            textPaiming.SetText(WkStrHelper.GetSafeStr(10191021));
            textName.SetText(WkStrHelper.GetSafeStr(10191024));
            textNum.SetText(WkStrHelper.GetSafeStr(10191067));
            SetMemberInfo();
        }
        public override void OnHide(int _nResult)
        {
            base.OnHide(_nResult);
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        public override void Clear()
        {
            base.Clear();
        }
        private void SetMemberInfo()
        {
            SetData_RankList();
            SetSelf_RankInfo();
        }
        /// <summary>
        /// rankList refers to the same list as membersInfo.ranks. With two entries, cells 0 and 1
        /// get data and cell 2 gets its default for index 2.
        /// </summary>
        private void SetData_RankList()
        {
            rankList = membersInfo.ranks;
            for (int i = 0; i < 3; i++)
            {
                if (i < rankList.Count)
                {
                    topCellList[i].SetData_HHSY(i, rankList[i]);
                }
                else
                {
                    topCellList[i].SetDataDefault(i);
                }
            }
            // The list always has at least five rows. With 10 entries it gets max(5, 7) = 7 rows;
            // with 4 entries it gets max(5, 1) = 5 rows, of which only row 0 has data.
            int rankNum = Math.Max(5, rankList.Count - 3);
            contentRank.SetDataNum(rankNum);
        }
        private void SetSelf_RankInfo()
        {
            selfRankCell.SetSelfData_HHSY(membersInfo.selfRank);
        }
        /// <summary>
        /// The parameter is an object array holding the row index, the row transform and a begin
        /// index. The row is hidden while its cell dictionary is looked up, or created once and
        /// cached under "RankCellList".
        /// </summary>
        private void OnItemUpdateRank(int nId, object oParam)
        {
            object[] objs = oParam as object[];
            int nItem_Idx = (int)objs[0];
            Transform trsItem = (Transform)objs[1];
            int nBeginIdx = (int)objs[2];

            trsItem.gameObject.SetActive(false);

            Transform trs = trsItem.transform;
            if (!m_Cmp.ContainsKey("RankCellList"))
            {
                m_Cmp["RankCellList"] = MakeWrapContent.CreateList();
            }

            Dictionary<string, object> dictItem = MakeWrapContent.FindItemTrs(m_Cmp["RankCellList"], trs);
            if (dictItem == null)
            {
                dictItem = SaiShiRankCell.MakeRewardItem(trs);
                MakeWrapContent.AddNewItem(m_Cmp["RankCellList"], dictItem);
            }

            trsItem.gameObject.SetActive(true);
            // Row i shows ranks[i + 3] with rank number i + 3. For example, with 4 entries row 0
            // shows ranks[3], and rows 1 to 4 fall to SetDataDefault with numbers 4 to 7.
            int nCutRankNum = rankList.Count - 3;
            if (rankList == null || nItem_Idx >= nCutRankNum)
            {
                SaiShiRankCell.SetDataDefault(dictItem, nItem_Idx + 3);
            }
            else if (nItem_Idx < nCutRankNum)
            {
                HaoHuaShengYanMainRankInfo rankInfo = rankList[nItem_Idx + 3];
                if (rankInfo != null)
                {
                    SaiShiRankCell.SetData(dictItem, rankInfo, nItem_Idx + 3);
                }
            }
        }
        /// <summary>
        /// Unlike the tips dialog, this one closes through CommonUIUtils.CloseWithAnim, passing
        /// rootAnim and Close.
        /// </summary>
        private void OnClickBtnClose(int _nEvtID, object _oParam)
        {
            CommonUIUtils.CloseWithAnim(rootAnim, Close);
        }
    }
}
