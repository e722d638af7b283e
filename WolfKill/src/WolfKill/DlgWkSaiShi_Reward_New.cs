/*
 * Shows a reward list for one of three match types, chosen by the type in the parameter object
 * passed to Open. OnShow resets the menu indices and SetViewInfo configures the menus and the item
 * count. The loop list then calls OnRewardItemUpdate for each visible row, which picks the source
 * list from the current top and mid tab. JBS has two top tabs (total and week), LWS has no tabs,
 * and HHSY has a top tab plus a mid tab (team or player) under tabs other than 0. The scroll
 * area's top inset is set per view.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// Holds a title, the reward type, and the lists for every type; only the lists that match
    /// rewardType are read.
    /// </summary>
    public class SaiShiCommonRewardParam
    {
        public string title;
        public DlgWkSaiShi_Reward_New.eSaishiRewardType rewardType;

        public List<JinBiaoSai_HomeRewardsList> jbsRewardList_Total;
        public List<JinBiaoSai_HomeRewardsList> jbsRewardList_Week;

        public List<LangWangSaiMain_MatchReward> lwsRewardList;

        public List<HaoHuaShengYanMainRankReward> hhsyRewardList_hxs;
        public List<HaoHuaShengYanMainRankReward> hhsyRewardList_zjs_team;
        public List<HaoHuaShengYanMainRankReward> hhsyRewardList_zjs_player;

    }
    public partial class DlgWkSaiShi_Reward_New : DlgBase
    {
        public static readonly DlgWkSaiShi_Reward_New _ins = new DlgWkSaiShi_Reward_New();
        private const string UIName = "DlgWkSaiShi_Reward_New";

        public enum eSaishiRewardType
        {
            JBS = 0,
            LWS,
            HHSY,
        }

        private Animation rootAnim;
        private UIText txtTitle;
        private WkSaiShiMenu_2 topMenu;
        private WkSaiShiMenu_2 midMenu;
        private WKUILoopList loopListReward;
        private Transform rewardTrans;

        /// <summary>
        /// A value of -1 means no tab is selected yet; OnShow resets both so the first tab click is
        /// not swallowed by the equality checks.
        /// </summary>
        private int curTopMenuIdx;
        private int curMidMenuIdx;

        private eSaishiRewardType curRewardType;
        private SaiShiCommonRewardParam rewardParam;

        public override void Open(Action closeF, Transform trs, object param)
        {
            if (param != null) rewardParam = param as SaiShiCommonRewardParam;
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        void InitUIEvent()
        {
            SetEvent((int)CLICK, -1, OnClickBtnClose);
            SetEvent((int)TOGGLE_SELECTED, 1000, OnClickToggleTop);
            SetEvent((int)TOGGLE_SELECTED, 2000, OnClickToggleMid);
        }

        void InitUIObjs()
        {
            var objs = m_Dlg.relatedGameObject;
            this.rootAnim = objs[0].GetComponent<Animation>();
            this.txtTitle = objs[1].GetComponent<UIText>();
            this.topMenu = objs[2].GetComponent<WkSaiShiMenu_2>();
            this.midMenu = objs[3].GetComponent<WkSaiShiMenu_2>();
            this.loopListReward = objs[4].GetComponent<WKUILoopList>();
            this.rewardTrans = objs[5].transform;

            // The loop list pulls row content through this callback, so the row data depends on
            // the current type and tab indices when a row refreshes.
            loopListReward.ItemUpdateCallback = OnRewardItemUpdate;

        }

        public override void OnShow()
        {
            base.OnShow();
            curTopMenuIdx = -1;
            curMidMenuIdx = -1;
            curRewardType = rewardParam.rewardType;
            SetViewInfo();
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        public override void Clear()
        {
            curTopMenuIdx = -1;
            curMidMenuIdx = -1;
            base.Clear();
        }

        void SetViewInfo()
        {
            txtTitle.SetText(rewardParam.title);
            topMenu.gameObject.SetActive(false);
            midMenu.gameObject.SetActive(false);

            switch (curRewardType)
            {
                case eSaishiRewardType.JBS:

                    topMenu.gameObject.SetActive(true);
                    topMenu.SetJinbiaosaiReward();
                    topMenu.SelectToggle(0);
                    // The handler is called directly after selecting the toggle, so the list gets
                    // its count immediately.
                    OnClickToggleTop(1000,0);
                    SetScrollRewardSize(300);
                    break;

                case eSaishiRewardType.LWS:

                    SetScrollRewardSize(175);
                    // LWS has no tabs, so the count is set here once and rows index lwsRewardList
                    // directly.
                    loopListReward.SetDataNum(rewardParam.lwsRewardList.Count);
                    break;

                case eSaishiRewardType.HHSY:

                    topMenu.gameObject.SetActive(true);
                    topMenu.InitRewardInfo_HHSY_JD();
                    topMenu.SelectToggle(0);
                    OnClickToggleTop(1000, 0);

                    // Initialized after the top tab handler ran; tab 0 has already hidden this
                    // menu.
                    midMenu.InitRewardInfo_HHSY_ZJS();
                    break;
            }
        }

        /// <summary>
        /// Sets the top edge to topY units below the parent's top through offsetMax.y. Example: 300
        /// gives offsetMax.y = -300 with x unchanged.
        /// </summary>
        void SetScrollRewardSize(float topY)
        {
            var rt = rewardTrans.GetComponent<RectTransform>();
            rt.offsetMax = new Vector2(rt.offsetMax.x, topY * -1);
        }

        /// <summary>
        /// idx is the row index into whichever list the current tabs select; the same list must
        /// have set the count through SetDataNum.
        /// </summary>
        void OnRewardItemUpdate(int idx, Transform item)
        {
            switch (curRewardType)
            {
                case eSaishiRewardType.JBS:
                    if (curTopMenuIdx == 0)
                        item.GetComponent<WKSaiShiCommonRewardCell>().SetData_JBS(curTopMenuIdx, idx,
                            rewardParam.jbsRewardList_Total[idx]);
                    else
                        item.GetComponent<WKSaiShiCommonRewardCell>().SetData_JBS(curTopMenuIdx, idx,
                            rewardParam.jbsRewardList_Week[idx]);

                    break;

                case eSaishiRewardType.LWS:
                    item.GetComponent<WKSaiShiCommonRewardCell>().SetData_LWS(idx, rewardParam.lwsRewardList[idx]);
                    break;

                case eSaishiRewardType.HHSY:

                    // Top tab 0 reads the hxs list; any other top tab reads the team list on mid
                    // tab 0 and the player list otherwise.
                    if (curTopMenuIdx == 0)
                        item.GetComponent<WKSaiShiCommonRewardCell>().SetData_HHSY(curTopMenuIdx, idx,
                            rewardParam.hhsyRewardList_hxs[idx]);
                    else if (curMidMenuIdx == 0)
                        item.GetComponent<WKSaiShiCommonRewardCell>().SetData_HHSY(curTopMenuIdx, idx,
                            rewardParam.hhsyRewardList_zjs_team[idx]);
                    else
                        item.GetComponent<WKSaiShiCommonRewardCell>().SetData_HHSY(curTopMenuIdx, idx,
                            rewardParam.hhsyRewardList_zjs_player[idx]);

                    break;
            }
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            CommonUIUtils.CloseWithAnim(rootAnim, Close);
        }

        private void OnClickToggleTop(int conId,object obj)
        {
            // JBS ignores a click on the current tab, but HHSY always reapplies its tab, resetting
            // the mid menu and the inset.
            var dataIdx = Convert.ToInt32(obj);

            switch (curRewardType)
            {
                case eSaishiRewardType.JBS:

                    if (dataIdx != curTopMenuIdx)
                    {
                        curTopMenuIdx = dataIdx;
                        if (curTopMenuIdx == 0)
                        {
                            loopListReward.SetDataNum(rewardParam.jbsRewardList_Total.Count);
                        }
                        else
                        {
                            loopListReward.SetDataNum(rewardParam.jbsRewardList_Week.Count);
                        }
                    }
                    break;
                case eSaishiRewardType.HHSY:

                    curTopMenuIdx = dataIdx;
                    midMenu.gameObject.SetActive(curTopMenuIdx > 0);
                    if (curTopMenuIdx == 0)
                    {
                        // Forgets the mid tab so that coming back to another top tab reapplies mid
                        // tab 0 instead of being skipped by its equality guard.
                        curMidMenuIdx = -1;
                        SetScrollRewardSize(300);
                        loopListReward.SetDataNum(rewardParam.hhsyRewardList_hxs.Count);
                    }
                    else
                    {
                        midMenu.SelectToggle(0);
                        OnClickToggleMid(2000, 0);
                        // 400 leaves room for the visible mid menu; tab 0 uses 300.
                        SetScrollRewardSize(400);
                    }


                    break;
            }
        }

        private void OnClickToggleMid(int conId,object obj)
        {
            var dataIdx = Convert.ToInt32(obj);

            if (dataIdx != curMidMenuIdx)
            {
                curMidMenuIdx = dataIdx;
                if (curMidMenuIdx == 0)
                {
                    loopListReward.SetDataNum(rewardParam.hhsyRewardList_zjs_team.Count);
                    // The layout rebuild is deferred to the end of the frame, after the new count
                    // has taken effect.
                    UIManager.instance.StartCoroutine(DelayRebuildLayout());
                }
                else
                {
                    loopListReward.SetDataNum(rewardParam.hhsyRewardList_zjs_player.Count);
                    UIManager.instance.StartCoroutine(DelayRebuildLayout());
                }
            }
        }
        private System.Collections.IEnumerator DelayRebuildLayout()
        {
            yield return new WaitForEndOfFrame();
            CommonUIUtils.ForceRebuildLayout(loopListReward.gameObject);
        }
    }
}
