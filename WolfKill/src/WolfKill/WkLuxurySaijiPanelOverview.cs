/*
 * Shows the season overview panel with a section of time-limited rule entries. OnShow subscribes
 * to RefreshLuxurySaijiRuleList and asks SaiJiMod for the list. The handler keeps only entries
 * whose window contains the current time, reuses or clones item views, hides any surplus, resizes
 * the rule section and rebuilds the layout. A rule click looks up ruleList by the index stored in
 * that item's button, so ruleList and ruleItemList must stay aligned. The item views survive hide
 * and show and are destroyed only in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class WkLuxurySaijiPanelOverview : DlgBase
    {
        public static readonly WkLuxurySaijiPanelOverview _ins = new WkLuxurySaijiPanelOverview();

        private const string UIName = "WkLuxurySaijiPanelOverview";
        
        #region Rule

        private RectTransform rulePartRect;
        private GameObject rulePartGo;
        private Transform ruleListTrans;
        private Transform ruleTrans;
        /// <summary>
        /// Holds only currently active entries. Index i here matches ruleItemList[i] and the value
        /// that view's button carries.
        /// </summary>
        private List<SaijiOverviewRuleData> ruleList= new List<SaijiOverviewRuleData>();
        /// <summary>
        /// A pool of views that RefershRuleList grows but never shrinks. Views beyond the current
        /// rule count are hidden, not destroyed.
        /// </summary>
        private List<LuxurySaiji_OverviewRuleItem> ruleItemList = new List<LuxurySaiji_OverviewRuleItem>();

        private UIText txtPrivilegeTitle;
        private UIText txtPrivilegeDesc;
        #endregion Rule
        #region Layout
        private RectTransform rectTransform;
        #endregion Layout

        public override void Open(Action closeF, Transform trs, object param)
        {
            LoadPrefab(UIName, closeF, trs);
        }
        
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);

            InitUIEvent();
            InitUIObjs();
        }

        void InitUIObjs()
        {
            var objs = m_Dlg.relatedGameObject;
            this.rulePartRect = objs[0].GetComponent<RectTransform>();
            this.rulePartGo = objs[0];
            UIItem ruleItem = objs[0].GetComponent<UIItem>();
            this.ruleListTrans = ruleItem.relatedGameObject[0].transform;
            this.ruleTrans =     ruleItem.relatedGameObject[1].transform;

            ruleItem = objs[1].GetComponent<UIItem>();
            this.txtPrivilegeTitle = ruleItem.relatedGameObject[0].GetComponent<UIText>();
            this.txtPrivilegeDesc = ruleItem.relatedGameObject[1].GetComponent<UIText>();
            // These localized texts are set once at init and are not refreshed on later shows.
            txtPrivilegeTitle.text = WkStrHelper.GetSafeStr(10192001);
            txtPrivilegeDesc.text = WkStrHelper.GetSafeStr(10192002);

            this.rectTransform = objs[2].GetComponent<RectTransform>();
        }

        void InitUIEvent()
        {
            SetEvent(10, 101, OnJumpBtnClick);
            SetEvent(10, 102, OnRuleBtnClick);
        }

        #region Lifecycle

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            IxsaRa.Singleton<SaiJiMod>.Inst.GetLuxurySaijiRuleList();
        }

        void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshLuxurySaijiRuleList", RefershRuleList);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);

            DelEventListener();
        }

        void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshLuxurySaijiRuleList", RefershRuleList);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            this.ruleList.Clear();
            // Every pooled view is destroyed back to front before the pool is emptied.
            for (int i = this.ruleItemList.Count - 1; i >= 0; i--)
            {
                this.ruleItemList[i].Destroy();
            }
            this.ruleItemList.Clear();

        }

        public override void Clear()
        {
            base.Clear();
        }
        #endregion Lifecycle

        #region Events

        // 跳转链接
        private void OnJumpBtnClick(int a, object b)
        {
            // A value of 0 opens a fixed web view. Any other value is cast to WKJumpType and
            // handed to LuxuryRoomJump.
            var type = Convert.ToInt16(b);
            if (type == 0)
            {
                RALBETOR.OpenWebView("https://y.gamestudio.example/activity/896C83e44cm?full_screen=1&platform=1#/");
                return;
            }
           
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.LuxuryRoomJump((WKJumpType)type, null);
        }

        private void OnRuleBtnClick(int a, object b)
        {
            var index = Convert.ToInt16(b);
            var nowTime = WKDateTimeConvert.ToTimetag(DateTime.Now);
            // The end time is checked again at click time, because the entry may have expired
            // since the list was filtered. Expired entries show a fixed toast instead of jumping.
            if (this.ruleList[index].endTime < nowTime)
            {
                CommonUIUtils.ShowToast("活动已过期");
                return;
            }
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.LuxuryRoomJumpToByUrl(this.ruleList[index].jumpUrl);
        }

        private void RefershRuleList(object b = null)
        {
            List<SaijiOverviewRuleData> info = b as List<SaijiOverviewRuleData>;
            this.ruleList.Clear();
            
            var nowTime = WKDateTimeConvert.ToTimetag(DateTime.Now);
            for (int i = 0; i < info.Count; i++)
            {
                // The start is inclusive and the end exclusive. With now at 100, an entry from 100
                // to 101 is kept, while one ending at 100 is dropped.
                if (info[i].startTime <= nowTime && info[i].endTime > nowTime)
                {
                    this.ruleList.Add(info[i]);
                }
            }

            if (this.ruleList.Count <= 0)
            {
                this.rulePartGo.SetActive(false);
            }
            else
            {
                this.rulePartGo.SetActive(true);
                LuxurySaiji_OverviewRuleItem ruleItem;
                for (int i = 0; i < ruleList.Count; i++)
                {
                    // A view is cloned only when the pool is shorter than i + 1. For example, with
                    // 2 pooled views and 3 rules, one clone is made at i = 2.
                    if(ruleItemList.Count < i + 1)
                    {
                        ruleItem = new LuxurySaiji_OverviewRuleItem(GameObject.Instantiate(ruleTrans, ruleListTrans).transform);
                        ruleItemList.Add(ruleItem);
                    }
                    else
                    {
                        ruleItem = ruleItemList[i];
                    }
                    ruleItem.SetActive(true);
                    ruleItem.SetData(ruleList[i], i);
                }
                for (int i = ruleList.Count; i < ruleItemList.Count; i++)
                {
                    ruleItemList[i].SetActive(false);
                }
                // Worked example: 3 rules give 3*275 + 2*25 + 205 = 1080. This value goes into the
                // y component of sizeDelta, and the x component stays at 1080.
                int ruleWidth = (ruleList.Count * 275 + (ruleList.Count - 1) * 25) + 205; //单个高度+道具间隔+顶部高度
                rulePartRect.sizeDelta = new Vector2(1080, ruleWidth);
            }
            
            // The whole panel is rebuilt even when the rule section has been hidden.
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
        }

        #endregion Events
    }
}
