/*
 * Runs the season pass dialog. Open receives the tab to show and the home data, OnInit binds the
 * widgets once, and OnShow fills them from that data. Two top tabs switch between a level reward
 * loop list and a task loop list, and the task list is split into daily and season tasks fetched
 * on demand. Requests go out through SeasonPassMod. Results come back as LE_Event_Mgr events,
 * which OnShow subscribes and OnHide unsubscribes. The buy buttons hold a state value (0 buy, 1
 * level up, 2 capped) set by the panel methods, and the click handlers branch on the same values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkSeasonPass : DlgBase
    {
        /// <summary>
        /// The dialog runs as one shared static instance. Its fields persist across close and
        /// reopen, so data such as spData outlives a hide unless it is overwritten.
        /// </summary>
        public static DlgWkSeasonPass _ins = new DlgWkSeasonPass();

        /// <summary>
        /// Returns the effect object bound in InitUIObjs, which stays null until OnInit has run.
        /// </summary>
        public GameObject itemEffectObj
        {
            get { return itemEffect; }
        }

        UIText textTime, textLv;
        UISlider expSlider;
        UIText textExp;
        GameObject imgRedReward, imgRedTask;

        GameObject groupReward;
        GameObject imgLockStar, imgLockVip;
        WKUILoopList loopListReward;
        UIText textStarPrice, textVipPrice;

        GameObject groupTask;
        GameObject imgRedDaily, imgRedSeason;
        WKUILoopList loopListTask;
        UIButton btnBuyStar, btnBuyVip;
        UIToggle toggleDailyTask, toggleSeasonTask;
        GameObject groupBoughtStar,groupBoughtVip;

        GameObject itemEffect;
        UIButton btnBox;
        UIText txtExt, txtExtNum;
        UISlider expSliderExt;
        GameObject imgBoxClose, imgBoxOpen;
        UIText txtBoxNum, txtTips;
        UIText txtDescStar, txtDescVip;

        /// <summary>
        /// Fixed texts: the level-up button label, the toast shown when the level cap is reached,
        /// and the fixed descriptions of the star and VIP passes.
        /// </summary>
        readonly string kStrUpLevel = "快速提升";
        readonly string kStrMaxLevel= "等级已达上限，无法购买";
        readonly string kStrStarDesc= "购买即享10%段位经验值加成";
        readonly string kStrVipDesc = "购买即享15%段位经验值加成";

        /// <summary>
        /// curLv is the user's pass level from the home data. maxLv is the number of reward entries
        /// and sets the size of the reward loop list.
        /// </summary>
        int curLv, maxLv;
        /// <summary>
        /// Each flag turns true once a task list has been received and shown, so that switching
        /// back to that sub tab reuses the list instead of requesting it again. OnShow and OnHide
        /// reset both flags.
        /// </summary>
        bool dailyTaskDataIsNew = false, seasonTaskDataIsNew = false;

        /// <summary>
        /// Set while a passport purchase request is pending. Both buy handlers return early while
        /// it is true, and DelayResetBuyPassportStatus clears it after 1500 ms.
        /// </summary>
        bool isBuyPassport = false;

        List<SeasonPassLvReward> spLvRewardList = new List<SeasonPassLvReward>();
        List<SeasonPassLvConf> spLvConfList = new List<SeasonPassLvConf>();
        List<DailyTask_UserTask> dailyTaskList = new List<DailyTask_UserTask>();
        List<DailyTask_UserTask> seasonTaskList = new List<DailyTask_UserTask>();

        /// <summary>
        /// The tab is stored in curTopToggleType as a plain int: 0 is the reward tab and 1 is the
        /// task tab.
        /// </summary>
        public enum eTopToggleType
        {
            kToggleReward,
            kToggleTask,
        }

        int curTopToggleType = 0;
        /// <summary>
        /// The first OnJumpCurItem call after OnShow passes true to JumpToIndex and later calls
        /// pass false.
        /// </summary>
        bool jumpToCurIdx = false;

        eTaskToggleType curTaskToggleType;
        enum eTaskToggleType
        {
            kDailyTask,
            kSeasonTask,
        }

        SeasonPassHomeDataResponse spData;
        SeasonPassBoxReward boxRewardData;

        /// <summary>
        /// param must be an object[] with at least two entries: [0] is the boxed int tab index
        /// (null means the reward tab) and [1] is the home data. A null or shorter array leaves the
        /// previous values in place, and OnShow closes the dialog if spData is still null.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                object[] array = (object[])param;
                if (array.Length > 1)
                {
                    curTopToggleType = array[0] != null ? (int)array[0] : 0;
                    spData = array[1] as SeasonPassHomeDataResponse;
                }
            }

            LoadPrefab("DlgWkSeasonPass", closeF, trs);
        }

        public override void OnInit(GameObject Go)
        {
            // Marks in PlayerPrefs that the pass has been opened on this client by storing 1 under
            // the key, then binds click handlers and widget references.
            base.OnInit(Go);

            //标记客户端是否已经打开过
            if (PlayerPrefs.GetInt("PlayerPrefsPassportOpened", 0) == 0)
            {
                PlayerPrefs.SetInt("PlayerPrefsPassportOpened", 1);
            }
            InitUIEvent();
            InitUIObjs();
        }

        public override void OnShow()
        {
            base.OnShow();

            // Without home data nothing can be drawn, so the dialog logs an error and closes
            // before any listener is added.
            if (spData == null)
            {
                Debugger.LogError("=========spData没有数据===========");
                Close();
                return;
            }

            InitEventListener();
            txtExt.SetText("额外奖励：");

            // Sends an analytics event for opening the pass page.
            DaDianSystem.DaDian(new { page = "match_battle_pass" }, "match_battle_pass", "match_battle_pass", "");     //=== 打点 ===

            // Asks the module for red-point state. SetTopToggleRed below reads whatever state the
            // module holds at that moment.
            IxsaRa.Singleton<SeasonPassMod>.Inst.GetRedState();

            jumpToCurIdx = false;

            isBuyPassport = false;
            dailyTaskDataIsNew = false;
            seasonTaskDataIsNew = false;

            // The callbacks must be in place before SetDefaultSelect calls SetDataNum, because the
            // loop lists fill their cells through them.
            loopListReward.ItemUpdateCallback = UpdateOneRewardItem;
            loopListTask.ItemUpdateCallback = UpdateOneTaskItem;

            // This must run before the Set* calls that follow, since they read curLv, maxLv,
            // spLvConfList and boxRewardData.
            ResetViewData(spData);

            SetRemainTime();
            SetExpProgress();
            SetDefaultSelect();
            SetTopToggleRed();

            //主界面不显示音乐组件
            LE_Event_Mgr.Get().DispatchEvent("HideTopInfo", null);

        }

        /// <summary>
        /// Every listener added here is removed in OnHide with the same delegate, so the two lists
        /// must be changed together.
        /// </summary>
        void InitEventListener()
        {
            LE_Event_Mgr.Get().AddEvent("SeasonPass_RefreshView", RefreshView);
            LE_Event_Mgr.Get().AddEvent("SeasonPass_RefreshDailyTaskList", RefreshDailyTask);
            LE_Event_Mgr.Get().AddEvent("SeasonPass_RefreshSeasonTaskList", RefreshSeasonTask);
            LE_Event_Mgr.Get().AddEvent("SeasonPass_RefreshRedPoint", RefreshSeasonRed);
            LE_Event_Mgr.Get().AddEvent("SeasonPass_GetRecommendPlayers", GetRecommendPlayers);

            Events.DailyTask.OnDailyTask_GetReward += RefreshRewardStatus;
        }

        /// <summary>
        /// Copies the response into the working fields. maxLv is the count of the reward list, so
        /// 30 reward entries give a list of 30 rows.
        /// </summary>
        public void ResetViewData(SeasonPassHomeDataResponse data)
        {
            spData = data;
            spLvRewardList = spData.passportRewards;
            spLvConfList = spData.passportConfigVos;
            curLv = spData.userPassportLevel;
            maxLv = spLvRewardList.Count;
            boxRewardData = spData.boxReward;
        }

        /// <summary>
        /// Server pushes with null are ignored. On the reward tab the passport panels, extra box
        /// and reward list are rebuilt. On the task tab only the level and experience bar change,
        /// because the task lists are refreshed by their own events.
        /// </summary>
        public void RefreshView(object obj)
        {
            if (obj == null)
            {
                return;
            }
            SeasonPassHomeDataResponse res = (obj as SeasonPassHomeDataResponse);
            ResetViewData(res);
            if (curTopToggleType == 0)
            {
                SetPassportInfo();
                SetExtraBoxReward();
                loopListReward.SetDataNum(maxLv);
                SetExpProgress();
            }
            else
            {
                SetExpProgress();
            }
        }

        /// <summary>
        /// Resets the flags, replaces the reward lists with new empty ones, clears the task lists,
        /// and unsubscribes everything InitEventListener added. The top info bar hidden in OnShow
        /// is shown again here.
        /// </summary>
        public override void OnHide(int Code)
        {
            dailyTaskDataIsNew = false;
            seasonTaskDataIsNew = false;
            spLvRewardList = new List<SeasonPassLvReward>();
            spLvConfList = new List<SeasonPassLvConf>();
            dailyTaskList.Clear();
            seasonTaskList.Clear();

            LE_Event_Mgr.Get().DelEvent("SeasonPass_RefreshView", RefreshView);
            LE_Event_Mgr.Get().DelEvent("SeasonPass_RefreshDailyTaskList", RefreshDailyTask);
            LE_Event_Mgr.Get().DelEvent("SeasonPass_RefreshSeasonTaskList", RefreshSeasonTask);
            LE_Event_Mgr.Get().DelEvent("SeasonPass_RefreshRedPoint", RefreshSeasonRed);
            LE_Event_Mgr.Get().DelEvent("SeasonPass_GetRecommendPlayers", GetRecommendPlayers);
            Events.DailyTask.OnDailyTask_GetReward -= RefreshRewardStatus;

            //打开界面时隐藏，关闭界面显示
            LE_Event_Mgr.Get().DispatchEvent("ShowTopInfo", null);
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Reads widgets by position from the prefab's relatedGameObject array. The order must
        /// match the prefab exactly, and inserting an entry shifts every field after it.
        /// </summary>
        void InitUIObjs()
        {
            GameObject[] objs = m_Dlg.relatedGameObject;
            int idx = 0;

            textTime = objs[idx++].GetComponent<UIText>();
            textLv = objs[idx++].GetComponent<UIText>();
            expSlider = objs[idx++].GetComponent<UISlider>();
            textExp = objs[idx++].GetComponent<UIText>();
            imgRedReward = objs[idx++];
            imgRedTask = objs[idx++];
            groupReward = objs[idx++];
            imgLockStar = objs[idx++];
            imgLockVip = objs[idx++];
            loopListReward = objs[idx++].GetComponent<WKUILoopList>();
            textStarPrice = objs[idx++].GetComponent<UIText>();
            textVipPrice = objs[idx++].GetComponent<UIText>();
            groupTask = objs[idx++];
            imgRedDaily = objs[idx++];
            imgRedSeason = objs[idx++];
            loopListTask = objs[idx++].GetComponent<WKUILoopList>();
            btnBuyStar = objs[idx++].GetComponent<UIButton>();
            btnBuyVip = objs[idx++].GetComponent<UIButton>();
            toggleDailyTask = objs[idx++].GetComponent<UIToggle>();
            toggleSeasonTask  = objs[idx++].GetComponent<UIToggle>();
            groupBoughtStar = objs[idx++];
            groupBoughtVip = objs[idx++];
            itemEffect = objs[idx++];
            btnBox = objs[idx++].GetComponent<UIButton>();
            txtExt = objs[idx++].GetComponent<UIText>();
            txtExtNum = objs[idx++].GetComponent<UIText>();
            expSliderExt = objs[idx++].GetComponent<UISlider>();
            imgBoxClose = objs[idx++];
            imgBoxOpen = objs[idx++];
            txtBoxNum = objs[idx++].GetComponent<UIText>();
            txtTips = objs[idx++].GetComponent<UIText>();
            txtDescStar = objs[idx++].GetComponent<UIText>();
            txtDescVip = objs[idx++].GetComponent<UIText>();

        }

        /// <summary>
        /// Binds handlers by control id, which must match the ids set in the prefab. Id 200 is used
        /// twice, as a button (gift) and as a loop list (jump), under different child types. 3001
        /// to 3003 are the left, centre and right reward slots of a level cell.
        /// </summary>
        void InitUIEvent()
        {
            SetEvent((int)e_Child.UIButton, -1, OnClickBtnClose);
            SetEvent((int)e_Child.UIButton, 100, OnClickBtnTips);
            SetEvent((int)e_Child.UIButton, 200, OnClickBtnGift);
            SetEvent((int)e_Child.UIButton, 1000, OnClickBtnBox);
            SetEvent((int)e_Child.UIButton, 1001, OnClickBtnOneKey);
            SetEvent((int)e_Child.UIButton, 1002, OnClickBtnBuyStar);
            SetEvent((int)e_Child.UIButton, 1003, OnClickBtnBuyVip);

            SetEvent((int)e_Child.UIToggle, 201, OnClickToggleReward);
            SetEvent((int)e_Child.UIToggle, 202, OnClickToggleTask);
            SetEvent((int)e_Child.UIToggle, 301, OnClickToggleDailyTask);
            SetEvent((int)e_Child.UIToggle, 302, OnClickToggleSeasonTask);

            SetEvent((int)e_Child.UIButton, 2001, OnClickBtnGet);
            SetEvent((int)e_Child.UIButton, 3001, OnClickRewardItem_L);
            SetEvent((int)e_Child.UIButton, 3002, OnClickRewardItem_C);
            SetEvent((int)e_Child.UIButton, 3003, OnClickRewardItem_R);
            SetEvent((int)e_Child.UIButton, 4000, OnClickTaskRewardItem);

            SetEvent((int)e_Child.UILoopList, 200, OnJumpCurItem);
        }

        /// <summary>
        /// The reward tab path relies on OnClickToggleReward to show the group and size the list.
        /// The task tab path opens the daily sub tab.
        /// </summary>
        void SetDefaultSelect()
        {
            if (curTopToggleType == 0)
            {
                OnClickToggleReward(201, null);
                SetExtraBoxReward();
                SetPassportInfo();
            }
            else
            {
                OnClickToggleTask(202, null);
            }
        }

        void SetRemainTime()
        {
            textTime.SetText(string.Format("剩余时间:" + spData.countDown));
        }

        /// <summary>
        /// Skips drawing when there is no box data. The bar value equals curScore / maxScore, so 30
        /// of 120 gives 30 * 0.1 = 3, 3 / 120 = 0.025, and 0.025 * 10 = 0.25. btnBox gets value 1
        /// only while canRecRewardCount is above 0. The open box image replaces the closed one once
        /// hasRewardCount reaches maxRewardLevel.
        /// </summary>
        void SetExtraBoxReward()
        {
            if (boxRewardData == null)
            {
                return;
            }
            txtTips.SetText(boxRewardData.boxRewardDesc);
            int curScore = boxRewardData.userCurLevelScore;
            int maxScore = boxRewardData.curLevelMaxScore;
            txtExtNum.SetText(string.Format("{0}/{1}", curScore, maxScore));
            expSliderExt.value = curScore * 0.1f / maxScore * 10f;

            txtBoxNum.SetText(string.Format("{0}/{1}", boxRewardData.hasRewardCount, boxRewardData.maxRewardLevel));

            bool reachMax = boxRewardData.hasRewardCount >= boxRewardData.maxRewardLevel;
            bool canGet = boxRewardData.canRecRewardCount > 0;
            btnBox.value = canGet ? 1 : 0;

            imgBoxClose.SetActive(!reachMax);
            imgBoxOpen.SetActive(reachMax);
        }

        /// <summary>
        /// Entry 0 is the star pass and entry 1 is the VIP pass. With fewer than two entries both
        /// panels are left as they were.
        /// </summary>
        void SetPassportInfo()
        {
            if (spLvConfList == null || spLvConfList.Count < 2)
            {
                return;
            }

            SetPanelStarInfo();
            SetPanelVipInfo();
        }

        void SetPanelStarInfo()
        {
            // A buyStatus below 1 means the pass is not bought. In that case the lock shows and
            // the button stays on 0 with the price. A bought pass shows 1 (level up), or 2 once
            // the box reward level has reached its maximum; missing box data counts as not at the
            // maximum.
            bool lockStar = spLvConfList[0].buyStatus < 1;
            imgLockStar.SetActive(lockStar);
            txtDescStar.SetText(kStrStarDesc);

            if (lockStar)
            {
                btnBuyStar.value = 0;
                textStarPrice.SetText(string.Format(spLvConfList[0].price + "元"));
            }
            else
            {
                bool maxLv = boxRewardData != null ? boxRewardData.currRewardLevel >= boxRewardData.maxRewardLevel : false;
                btnBuyStar.value = maxLv ? 2 : 1;
                textStarPrice.SetText(kStrUpLevel);
            }
        }

        void SetPanelVipInfo()
        {
            // An unbought VIP pass shows value 0 with its price and stops here. Once VIP is
            // bought, the bought marker appears only if the star pass is also bought, and the
            // button becomes 2. Otherwise it becomes 1 with the level-up label.
            bool bStar = spLvConfList[0].buyStatus < 1;
            bool bVip = spLvConfList[1].buyStatus < 1;
            imgLockVip.SetActive(bVip);
            txtDescVip.SetText(kStrVipDesc);

            if (bVip)
            {
                btnBuyVip.value = 0;
                textVipPrice.SetText(string.Format(spLvConfList[1].price + "元"));
                return;
            } 
            groupBoughtVip.SetActive(!bStar);
            if (bStar)
            {
                btnBuyVip.value = 1;
                textVipPrice.SetText(kStrUpLevel);
            }
            else
            {
                btnBuyVip.value = 2;
            }

        }

        /// <summary>
        /// Uses the same ratio as the box bar. For example, a score of 450 of 600 gives 450 * 0.1 =
        /// 45, 45 / 600 = 0.075, and 0.075 * 10 = 0.75 on the slider.
        /// </summary>
        void SetExpProgress()
        {
            //等级 经验
            textLv.SetText(curLv.ToString());
            int curScore = spData.userGameInfo.userCurLevelScore;
            int maxScore = spData.userGameInfo.curLevelMaxScore;
            expSlider.value = curScore * 0.1f / maxScore * 10f;
            textExp.SetText(string.Format(string.Format("{0}/{1}", curScore, maxScore)));
        }

        /// <summary>
        /// Each red dot mirrors one state query on SeasonPassMod. RefreshSeasonRed calls this again
        /// whenever the red-point event fires.
        /// </summary>
        void SetTopToggleRed()
        {
            imgRedReward.SetActive(IxsaRa.Singleton<SeasonPassMod>.Inst.GetRewardTabRedState());
            imgRedTask.SetActive(IxsaRa.Singleton<SeasonPassMod>.Inst.GetTaskTabRedState());
            imgRedDaily.SetActive(IxsaRa.Singleton<SeasonPassMod>.Inst.GetTaskTabDailyRedState());
            imgRedSeason.SetActive(IxsaRa.Singleton<SeasonPassMod>.Inst.GetTaskTabSeasonRedState());
        }

        private void OnClickBtnClose(int i, object b)
        {
            Close();
        }

        void OnClickBtnTips(int i, object b)
        {
            // Both help texts are looked up by numeric string id.
            DlgWkSimpleHelpParam param = new DlgWkSimpleHelpParam
            {
                titleText = WkStrHelper.GetSafeStr(10191100),
                infoText = WkStrHelper.GetSafeStr(20000010)
            };
            DlgWkSimpleHelp._ins.Open(null, null, param);
        }

        void OnClickBtnGift(int i, object b)
        {
            IxsaRa.Singleton<SeasonPassMod>.Inst.GetRecommendPlayers();
        }

        /// <summary>
        /// Requests box rewards only for a positive value, matching the 1 that SetExtraBoxReward
        /// puts on btnBox when rewards can be claimed.
        /// </summary>
        void OnClickBtnBox(int i, object b)
        {
            if (Convert.ToInt32(b) > 0)
            {
                IxsaRa.Singleton<SeasonPassMod>.Inst.GetBoxRewards();
            }
        }
        void OnClickBtnOneKey(int i, object b)
        {
            IxsaRa.Singleton<SeasonPassMod>.Inst.GetRewardsOneKey();
        }

        void OnClickBtnBuyStar(int i, object b)
        {
            // Purchase is blocked while isBuyPassport is set. Op 0 starts a purchase and arms the
            // 1500 ms guard, op 1 opens the level-up dialog, and any other value shows the
            // max-level toast. These match the values SetPanelStarInfo assigns.
            SeasonPassLvConf passconf = spLvConfList[0];
            if (passconf == null)
            {
                return;
            }
            if (isBuyPassport)
            {
                return;
            }

            var op = System.Convert.ToInt32(b);

            if (op == 0)
            {
                isBuyPassport = true;
                IxsaRa.Singleton<SeasonPassMod>.Inst.BuyPassport(passconf.goodsId, passconf.passportLevel, 0);
                DelayResetBuyPassportStatus();
            }
            else if (op == 1)
            {
                DealUpLevel();
            }
            else
            {
                CommonUIUtils.ShowToast(kStrMaxLevel);
            }
            
        }

        void DealUpLevel()
        {
            // Passes the fast level-up data from the home response to the level-up dialog.
            DlgWkSeasonPassUP._ins.Open(null, null, spData.fastUpLevel);
        }

        void OnClickBtnBuyVip(int i, object b)
        {
            // Same flow as the star button, except that op 2 and any other value do nothing.
            SeasonPassLvConf passconf = spLvConfList[1];
            if (passconf == null)
            {
                return;
            }
            if (isBuyPassport)
            {
                return;
            }
            var op = Convert.ToInt32(b);

            if (op == 0)
            {
                isBuyPassport = true;
                IxsaRa.Singleton<SeasonPassMod>.Inst.BuyPassport(passconf.goodsId, passconf.passportLevel, 0);
                DelayResetBuyPassportStatus();
            }
            else if (op == 1)
            {
                DealUpLevel();
            }
        }

        /// <summary>
        /// Runs as fire-and-forget. OnShow also clears the flag, so reopening the dialog within the
        /// delay unlocks buying at once.
        /// </summary>
        async void DelayResetBuyPassportStatus()
        {
            await DlgBase.Delay(1500);
            isBuyPassport = false;
        }

        /// <summary>
        /// Switching to rewards redraws the box and passport panels, then resizes the reward list
        /// to maxLv rows.
        /// </summary>
        private void OnClickToggleReward(int a, object b)
        {
            curTopToggleType = 0;
            groupReward.SetActive(true);
            groupTask.SetActive(false);
            SetExtraBoxReward();
            SetPassportInfo();

            loopListReward.SetDataNum(maxLv);
        }

        /// <summary>
        /// Level numbers start at 1 and list indices at 0, so level 5 jumps to index 4.
        /// </summary>
        void OnJumpCurItem(int a, object b)
        {
            if (jumpToCurIdx)
            {
                loopListReward.JumpToIndex(curLv - 1, false);
            }
            else
            {
                jumpToCurIdx = true;
                loopListReward.JumpToIndex(curLv - 1, true);
            }
        }

        /// <summary>
        /// Opening the task tab always lands on the daily sub tab.
        /// </summary>
        private void OnClickToggleTask(int a, object b)
        {
            curTopToggleType = 1;
            groupReward.SetActive(false);
            groupTask.SetActive(true);
            OnClickToggleDailyTask(301, 0);
        }

        /// <summary>
        /// Reuses the stored list when dailyTaskDataIsNew is set and requests it otherwise.
        /// RefreshDailyTask, subscribed to SeasonPass_RefreshDailyTaskList, is what stores a list
        /// and sets the flag.
        /// </summary>
        private void OnClickToggleDailyTask(int a, object b)
        {
            curTaskToggleType = eTaskToggleType.kDailyTask;
            toggleDailyTask.isOn = true;

            if (dailyTaskDataIsNew)
            {
               RefreshDailyTaskList();
            }
            else
            {
                IxsaRa.Singleton<SeasonPassMod>.Inst.GetDailyTaskList();
            }

        }

        private void OnClickToggleSeasonTask(int a, object b)
        {
            // Same caching rule as the daily sub tab, using seasonTaskDataIsNew, with
            // RefreshSeasonTask storing the list.
            curTaskToggleType = eTaskToggleType.kSeasonTask;
            toggleSeasonTask.isOn = true;

            if (seasonTaskDataIsNew)
            {
                RefreshSeasonTaskList();
            }
            else
            {
                IxsaRa.Singleton<SeasonPassMod>.Inst.GetSeasonPassTaskList();
            }
        }

        void OnClickBtnGet(int controlID, object b)
        {
            // b is an index into the list of the current sub tab. It is sent to the request
            // alongside that task's id.
            int i = Convert.ToInt32(b);

            if (curTaskToggleType == eTaskToggleType.kDailyTask)
            {
                int taskId = dailyTaskList[i].taskId;
                IxsaRa.Singleton<SeasonPassMod>.Inst.RequestGetDailyTaskReward(i, taskId);
            }
            else
            {
                int taskId = seasonTaskList[i].taskId;
                IxsaRa.Singleton<SeasonPassMod>.Inst.RequestGetSeasonTaskReward(i, taskId);
            }
        }

        //点击等级上展示奖励
        void ShowRewardItemTips(int idx)
        {
            // The slot and the level index are packed into one int as slot * 10000 + level index,
            // with slot counted from 1. For example, 20005 gives lv 5 and pos 1, the second reward
            // of entry 5.
            int lv = idx % 10000;
            int pos = idx / 10000 - 1;
            SeasonPassReward item = spLvRewardList[lv].rewards[pos];

            ItemTipsInfo _item = new ItemTipsInfo();
            _item.itemId = item.id;
            _item.itemType = item.type;
            _item.iconPath = item.icon;
            _item.itemName = item.title;
            _item.propType = item.propType;
            _item.goodsType = item.goodTypeName;
            _item.itemNumber = item.num.ToString();
            _item.itemDescription = item.goodDesc;

            DlgWKItemTips.Ins.Open(null, null, _item);
        }

        void OnClickRewardItem_L(int i, object b)
        {
            // The left, centre and right slot handlers are identical, because the slot is already
            // encoded in the value they receive.
            int idx = Convert.ToInt32(b);
            ShowRewardItemTips(idx);
        }

        void OnClickRewardItem_C(int i, object b)
        {
            int idx = Convert.ToInt32(b);
            ShowRewardItemTips(idx);
        }

        void OnClickRewardItem_R(int i, object b)
        {
            int idx = Convert.ToInt32(b);
            ShowRewardItemTips(idx);
        }

        void OnClickTaskRewardItem(int i, object b)
        {
            int idx = Convert.ToInt32(b);
            ShowTaskItemTips(idx);
        }

        void ShowTaskItemTips(int idx)
        {
            // The task and goods indices are packed as task * 10000 + goods. For example, 30002
            // gives task 3 and goods entry 2 in the list of the current sub tab.
            int taskI = idx / 10000;
            int taskJ = idx % 10000;
            WKCommonRewardData item = null;
            if (curTaskToggleType == eTaskToggleType.kDailyTask)
            {
                item = dailyTaskList[taskI].goodsSet[taskJ];
            }
            else
            {
                item = seasonTaskList[taskI].goodsSet[taskJ];
            }

            DlgWKItemTips.Open(item);
        }

        void UpdateOneRewardItem(int itemIdx, Transform itemCell)
        {
            // The loop list reuses cells, so each cell is hidden first and shown again only for an
            // in-range index with a non-null entry.
            itemCell.gameObject.SetActive(false);

            if (spLvRewardList != null && itemIdx < spLvRewardList.Count)
            {
                SeasonPassLvReward data = spLvRewardList[itemIdx];
                if (data != null)
                {
                    itemCell.gameObject.SetActive(true);
                    itemCell.GetComponent<SeasonRewardCellItem>().SetRewardItem(curLv, maxLv, itemIdx, data);
                }
            }
        }

        void UpdateOneTaskItem(int itemIdx, Transform itemCell)
        {
            // Reads from the daily or the season list according to the current sub tab. A cell
            // with no matching entry stays hidden.
            itemCell.gameObject.SetActive(false);
            DailyTask_UserTask data = null;

            if (curTaskToggleType == eTaskToggleType.kDailyTask)
            {
                if (dailyTaskList != null && itemIdx < dailyTaskList.Count)
                {
                    data = dailyTaskList[itemIdx];
                }
            }
            else
            {
                if (seasonTaskList != null && itemIdx < seasonTaskList.Count)
                {
                    data = seasonTaskList[itemIdx];
                }
            }

            if (data != null)
            {
                itemCell.gameObject.SetActive(true);
                itemCell.GetComponent<SeasonTaskCellItem>().SetTaskItem(itemIdx, data);
            }

        }

        void RefreshDailyTask(object obj)
        {
            if (obj == null)
            {
                return;
            }

            // An empty list is stored but neither resizes the loop list nor sets the flag, so the
            // old cell count stays and the next toggle requests the list again.
            dailyTaskList = (obj as List<DailyTask_UserTask>);
            if (dailyTaskList.Count < 1)
            {
                return;
            }
            RefreshDailyTaskList();
        }

        void RefreshDailyTaskList()
        {
            // Resizes the task loop list, which redraws its cells through UpdateOneTaskItem, and
            // marks the daily list as loaded.
            loopListTask.SetDataNum(dailyTaskList.Count);
            dailyTaskDataIsNew = true;
        }

        void RefreshSeasonTask(object obj)
        {
            if (obj == null)
            {
                return;
            }
            // Same rule as the daily handler: an empty season list is stored but neither shown nor
            // flagged.
            seasonTaskList = (obj as List<DailyTask_UserTask>);

            if (seasonTaskList.Count < 1)
            {
                return;
            }
            RefreshSeasonTaskList();
        }

        void RefreshSeasonTaskList()
        {
            loopListTask.SetDataNum(seasonTaskList.Count);
            seasonTaskDataIsNew = true;
        }

        void RefreshRewardStatus(int itemIdx)
        {
            // itemIdx indexes the list of the current sub tab. The task is set to status 2 locally
            // and only that cell's button is redrawn, without fetching the list again.
            DailyTask_UserTask taskBean;

            if (curTaskToggleType == eTaskToggleType.kDailyTask)
            {
                taskBean = dailyTaskList[itemIdx];
            }
            else
            {
                taskBean = seasonTaskList[itemIdx];
            }

            taskBean.taskStatus = 2;
            loopListTask.GetCellByIndex(itemIdx).GetComponent<SeasonTaskCellItem>().SetBtnStatus(taskBean);
        }

        void RefreshSeasonRed(object obj)
        {
            SetTopToggleRed();
        }

        /// <summary>
        /// Handles the recommended-player result by opening the gift dialog with the received
        /// player list.
        /// </summary>
        void GetRecommendPlayers(object obj)
        {
            if (obj == null)
            {
                return;
            }

            List <ItemData> itemDatas = ((List<ItemData>)obj);

            DlgWkSeasonPassGift._ins.Open(null, null, itemDatas);

        }
    }
}
