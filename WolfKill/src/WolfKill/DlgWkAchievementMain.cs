/*
 * Runs the achievement screen. Opening loads the prefab, and initialisation binds eleven child
 * objects and four button handlers. Every show registers for two events that deliver the data. An
 * "Achievement_RefreshMainView" payload replaces the cached AchievementData and rebuilds the list
 * with one cell per achievement group, each filled by RefreshOneAchievementItem. A claim click
 * goes to AchievementMod, and the "Achievement_GetReward" reply opens the common reward dialog and
 * then replaces and redraws only the affected group's cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;


namespace WolfKill
{
    public class DlgWkAchievementMain : DlgBase
    {
        public static readonly DlgWkAchievementMain _ins = new DlgWkAchievementMain();

        private const string UIName = "DlgWkAchievementMain";

        private UIText txtTitle;
        private GameObject btnTips;
        private UIImage imgHead;
        private UIText txtName;
        private UIImage imgRank;
        private UIText txtDW;
        private UIText txtNum1;
        private UIText txtNum2;
        private UIText txtNum3;
        private WKUIList cjList;
        private ScrollRect ScrollRect;

        private AchievementData homeData = null;
        private List<AchievementGroup> groupList = null;
        private AchievementUserInfo userInfo = null;

        /// <summary>
        /// Title for the reward popup, resolved once when the class is first initialised rather
        /// than on every claim.
        /// </summary>
        private static readonly string kTitleReward = WkStrHelper.GetSafeStr(10190268);
        
        /// <summary>
        /// Guards against repeated claim requests. It is set by a claim click and cleared after
        /// three seconds, on a reply without usable data, or on the next OnShow.
        /// </summary>
        private bool getReward = false;
        
        public override void Open(Action closeF, Transform trs, object param)
        {
            base.LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIObjs();
            InitUIEvent();
        }

        /// <summary>
        /// Indices 0 to 10 follow the order of the prefab's relatedGameObject array, so reordering
        /// that array shifts every field here.
        /// </summary>
        private void InitUIObjs()
        {
            var relatedGameObject = m_Dlg.relatedGameObject;
            txtTitle = relatedGameObject[0].GetComponent<UIText>();
            btnTips = relatedGameObject[1];
            imgHead = relatedGameObject[2].GetComponent<UIImage>();
            txtName = relatedGameObject[3].GetComponent<UIText>();
            imgRank = relatedGameObject[4].GetComponent<UIImage>();
            txtDW = relatedGameObject[5].GetComponent<UIText>();
            txtNum1 = relatedGameObject[6].GetComponent<UIText>();
            txtNum2 = relatedGameObject[7].GetComponent<UIText>();
            txtNum3 = relatedGameObject[8].GetComponent<UIText>();
            cjList = relatedGameObject[9].GetComponent<WKUIList>();
            ScrollRect = relatedGameObject[10].GetComponent<ScrollRect>();
        }
        
        /// <summary>
        /// Control ids: -1 closes and 1 opens the help tip. 1000 carries an encoded reward-item
        /// value and 2000 carries an achievement id; both equal the constants declared in
        /// WKAchievementItem.
        /// </summary>
        private void InitUIEvent()
        {
            SetEvent((int)EMType.eTypeUIButton, -1, OnClickBtnClose);
            SetEvent((int) EMType.eTypeUIButton, 1, OnClickBtnTips);
            
            SetEvent((int) EMType.eTypeUIButton, 1000, OnClickBtnRewardItem);
            SetEvent((int) EMType.eTypeUIButton, 2000, OnClickBtnGetReward);
        }

        public override void OnShow()
        {
            base.OnShow();
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SHOWWOLF_SPLASH", 0);
            // Clears the claim guard so a fresh visit can claim at once.
            getReward = false;

            // Listeners are added here and removed in OnHide, which keeps registration balanced
            // across repeated show/hide cycles.
            InitEventListener();

            DaDianSystem.DaDian(new PageEvent<string>("welf_achievement"), "welf_achievement", "welf_achievement");            
            WkCommonMod.Inst.GetPictureTips(128);
        }
        
        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("Achievement_RefreshMainView", RefreshMainFunc);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("Achievement_GetReward", GetRewardFunc);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }
        
        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("Achievement_RefreshMainView", RefreshMainFunc);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("Achievement_GetReward", GetRewardFunc);
        }

        public override void OnDestroy()
        {
            // List cells are destroyed before the base class tears the dialog down.
            cjList.DestroyAllCells();
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        private void RefreshMainFunc(object obj)
        {
            if (obj == null)
            {
                return;
            }
            // groupList and userInfo both come from this payload. CreateStatic then builds one
            // cell per group and calls RefreshOneAchievementItem for each.
            homeData = obj as AchievementData;
            this.groupList = homeData.achievementGroups;
            userInfo = homeData.userInfo;
            int cnt = homeData.achievementGroups.Count;
            cjList.CreateStatic(RefreshOneAchievementItem, cnt);
        }

        private void RefreshOneAchievementItem(int idx, GameObject cellGameObject)
        {
            if (cellGameObject == null)
            {
                return;
            }
            WKAchievementCell cell = cellGameObject.GetComponent<WKAchievementCell>();
            if (cell == null)
            {
                return;
            }
            // Cells can be requested before data arrives or after the list shrinks, so
            // out-of-range indices are logged and skipped.
            if (groupList == null || idx < 0 || idx >= groupList.Count)
            {
                Debug.LogError("Invalid achievement group index: " + idx);
                return;
            }
            cell.SetDataOne(this.groupList[idx], ScrollRect);
        }
        
        private void GetRewardFunc(object obj)
        {
            if (obj == null)
            {
                getReward = false;
                return;
            }
            // Expected payload is { achievement id (int), AchievementRewardData }. On this success
            // path the guard stays set until the three-second timer clears it.
            var datum = obj as object[];
            if (datum.Length < 2)
            {
                getReward = false;
                return;
            }
            int cjId = (int)datum[0];
            AchievementRewardData rewardData = datum[1] as AchievementRewardData;
            WKCommonRewardParam param = new WKCommonRewardParam
            {
                title = kTitleReward,
                rewardList = rewardData.rewards
            };
            DlgWkCommonReward._ins.Open(null, null, param);
            // The reply carries the updated group, which replaces the whole entry at the index
            // holding this achievement; only that cell is redrawn.
            int cellIdx = GetCellIdxByCjId(cjId);
            homeData.achievementGroups[cellIdx] = rewardData.groups;
            groupList = homeData.achievementGroups;
            cjList.RefreshCell(cellIdx);
        }
        /// <summary>
        /// Linear search over every group's tableAchievements for a matching sn. It returns 0 when
        /// nothing matches, so an unknown id resolves to the first group.
        /// </summary>
        private int GetCellIdxByCjId(int cjId)
        {
            for(int i=0;i< groupList.Count; i++)
            {
                foreach (var oneCj in groupList[i].tableAchievements)
                {
                    if (oneCj.sn == cjId)
                    {
                        return i;
                    }
                }
            }
            return 0;
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
            // When fromIdx is 1, closing the screen also stops the game.
            if (AchievementMod.Inst.fromIdx == 1)
            {
                WolfKillGame.Instance.StopGame();
            }
        }

        private void OnClickBtnTips(int conId, object obj)
        {
            var param = new DlgWkSimpleHelpParam
            {
                titleText = WkStrHelper.GetSafeStr(10191100),
                infoText = WkStrHelper.GetSafeStr(10210003)
            };
            DlgWkSimpleHelp._ins.Open(null, null, param);
        }

        private void OnClickBtnRewardItem(int conId, object obj)
        {
            int idx = Convert.ToInt32(obj);
            ShowRewardItemTips(idx);
        }
        
        private void ShowRewardItemTips(int idx)
        {
            if (groupList == null || groupList.Count == 0) return;
            // Decodes the button value. For example, 50200001 gives cjId 5, level (50200001 -
            // 50000000) / 100000 = 2 and itemIdx 50200001 % 10000 = 1. The digit for 10000 is
            // ignored.
            int cjId = idx / 10000000;
            // The +1 makes the index 1-based for the range check below; the search's fallback 0
            // becomes 1, which passes whenever the list is non-empty.
            int groupIdx = GetCellIdxByCjId(cjId) + 1;
            int level = (idx - cjId * 10000000) / 100000;
            int itemIdx = idx % 10000;
            if (groupIdx < 1 || groupIdx > groupList.Count)
            {
                Debug.LogError("Invalid group index: " + groupIdx);
                return;
            }
            var group = groupList[groupIdx - 1];
            if (group == null || group.tableAchievements == null ||
                group.tableAchievements.Count == 0)
            {
                Debug.LogError("Invalid group data for index: " + groupIdx);
                return;
            }
            if (level < 1 || level > group.tableAchievements.Count)
            {
                Debug.LogError("Invalid group level: " + level);
                return;
            }
            // Level is 1-based within the group's tableAchievements.
            var conf = group.tableAchievements[level - 1];
            if (conf == null || conf.goodsSets == null || conf.goodsSets.Count <= itemIdx)
            {
                Debug.LogError("Invalid item index: " + itemIdx);
                return;
            }
            DlgWKItemTips.Open(conf.goodsSets[itemIdx]);
        }
        
        private void OnClickBtnGetReward(int conId, object obj)
        {
            if (getReward)
            {
                return;
            }
            getReward = true;
            // The reset coroutine runs on UIManager.instance and clears the guard three seconds
            // later regardless of the reply.
            UIManager.instance.StartCoroutine(DelayResetGetRewardValue());
            int cjId = Convert.ToInt32(obj);
            AchievementMod.Inst.GetAchievementReward(cjId);
        }

        private IEnumerator DelayResetGetRewardValue()
        {
            yield return new WaitForSeconds(3);
            getReward = false;
        }
    }
}
