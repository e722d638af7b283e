/*
 * Shows a season pass screen with two tabs: a track of level rewards and a list of season tasks.
 * Open stores the season id, the starting tab and the home data. OnShow fills the level, exp bar,
 * timer and purchase button from that data, then selects a tab. Each tab is a wrap-content list
 * whose cell callbacks cache a dictionary of UI references per cell and fill it through the two
 * static helper classes below. Claims, purchases and task lists are requested through the
 * JinBiaoSaiTXZMod singleton. Results come back through named events, which are registered in
 * OnShow and removed in OnHide.
 */
using Cinemachine;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// A dialog with a single shared instance. The reward-cell helper reads the effect template
    /// back from that instance, so cells can only get effects while this instance has loaded its
    /// prefab.
    /// </summary>
    public class DlgWkJinBiaoSaiTXZ_Main : DlgBase
    {
        /// <summary>
        /// The one instance used to open the dialog. AddItemEffect clones itemEffectObj from it.
        /// </summary>
        public static readonly DlgWkJinBiaoSaiTXZ_Main _ins = new DlgWkJinBiaoSaiTXZ_Main();

        /// <summary>
        /// Prefab name passed to LoadPrefab in Open.
        /// </summary>
        private const string UIName = "DlgWkJinBiaoSaiTXZ_Main";

        private UIText textTime;

        private UIText textLv;
        private UISlider expSlider;
        private UIText textExp;
        private WkSaiShiMenu_2 topMenu;
        private GameObject groupReward;
        private UIText textTitleFree;
        private GameObject imgLockStar;
        private UIText textTitleStar;
        private UIWrapContent contentReward;
        private UIButton btnOneKey;
        private UIText textReward;
        private UIButton btnBuyVip;
        private UIText textVipPrice;
        private GameObject groupTask;
        private UIWrapContent contentTask;
        /// <summary>
        /// Hidden template object. AddItemEffect clones it under each reward that is waiting to be
        /// claimed.
        /// </summary>
        private GameObject itemEffect;
        public GameObject itemEffectObj => itemEffect;

        /// <summary>
        /// The user's passport level. maxLv is the number of level reward entries, which is also
        /// the row count of the reward list.
        /// </summary>
        private int curLv;
        private int maxLv;
        private List<SeasonPassLvReward> spLvRewardList = new List<SeasonPassLvReward>();
        private List<SeasonPassLvConf> spLvConfList = new List<SeasonPassLvConf>();
        /// <summary>
        /// Set while a purchase request is pending. It blocks repeat clicks until
        /// DelayResetBuyPassportStatus clears it.
        /// </summary>
        private bool isBuyPassport;

        private List<JinBiaoSaiTXZ_TaskData> seasonTaskList = new List<JinBiaoSaiTXZ_TaskData>();
        /// <summary>
        /// Maps a task's list index to the cell Transform that last bound it. OnItemUpdate_Task
        /// fills it and RefreshSeasonTaskList clears it. RefreshRewardStatus uses it to update one
        /// cell in place.
        /// </summary>
        private Dictionary<int, Transform> taskItemTransDic = new Dictionary<int, Transform>();
        /// <summary>
        /// True once a task list has been received during this showing. Switching back to the task
        /// tab then rebinds the cached list instead of requesting it again. OnShow resets it.
        /// </summary>
        private bool seasonTaskDataIsNew;

        public enum eTopToggleType
        {
            kToggleReward = 0,
            kToggleTask = 1
        }
        /// <summary>
        /// Holds an eTopToggleType value as an int. It is set from Open, then by the tab handlers,
        /// and RefreshView reads it to decide what to redraw.
        /// </summary>
        private int curTopToggleType;

        private int curSeasonId;
        private SeasonPassHomeDataResponse spData;
        /// <summary>
        /// Expects param as an object array of {season id, tab index, home data}. The tab entry
        /// must be a boxed int or null, and null selects the reward tab. If the third entry is not
        /// a SeasonPassHomeDataResponse, spData becomes null and OnShow closes the dialog.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                object[] data = (object[])param;
                if (data.Length > 1)
                {
                    curSeasonId = Convert.ToInt32(data[0]);
                    curTopToggleType = data[1] != null ? (int)data[1] : 0;
                    spData = data[2] as SeasonPassHomeDataResponse;
                }
            }
            LoadPrefab(UIName, closeF, trs, "");
        }



        /// <summary>
        /// Runs after the prefab loads. Handlers are bound before the UI objects are looked up.
        /// </summary>
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        /// <summary>
        /// Binds control ids to handlers. Ids 201 and 202 are the tab toggles, which
        /// SetDefaultSelect also calls directly. Ids 200 and 300 are the per-cell update callbacks
        /// of the reward and task lists.
        /// </summary>
        private void InitUIEvent()
        {
            SetEvent(10, -1, OnClickBtnClose);
            SetEvent(10, 100, OnClickBtnTips);
            SetEvent(10, 1001, OnClickBtnOneKey);
            SetEvent(10, 1002, OnClickBtnBuyStar);
            SetEvent(10, 2001, OnClickBtnGet);
            SetEvent(22, 201, OnClickToggleReward);
            SetEvent(22, 202, OnClickToggleTask);
            SetEvent(10, 3001, OnClickRewardItem_L);
            SetEvent(10, 3002, OnClickRewardItem_R);
            SetEvent(10, 4000, OnClickTaskRewardItem);
            SetEvent(53, 200, OnItemUpdate_Reward);
            SetEvent(53, 300, OnItemUpdate_Task);
        }

        /// <summary>
        /// The indices follow the prefab's relatedGameObject order and must stay in step with it.
        /// Both tab groups start hidden until a tab is selected.
        /// </summary>
        private void InitUIObjs()
        {
            var UIList = (m_Dlg as UIMod).relatedGameObject;
            textTime = UIList[0].GetComponent<UIText>();
            textLv = UIList[1].GetComponent<UIText>();
            expSlider = UIList[2].GetComponent<UISlider>();
            textExp = UIList[3].GetComponent<UIText>();
            topMenu = UIList[4].GetComponent<WkSaiShiMenu_2>();
            groupReward = UIList[5];
            textTitleFree = UIList[6].GetComponent<UIText>();
            imgLockStar = UIList[7];
            textTitleStar = UIList[8].GetComponent<UIText>();
            contentReward = UIList[9].GetComponent<UIWrapContent>();
            btnOneKey = UIList[10].GetComponent<UIButton>();
            textReward = UIList[11].GetComponent<UIText>();
            btnBuyVip = UIList[12].GetComponent<UIButton>();
            textVipPrice = UIList[13].GetComponent<UIText>();
            groupTask = UIList[14];
            contentTask = UIList[15].GetComponent<UIWrapContent>();
            itemEffect = UIList[16];

            groupReward.SetActive(false);
            groupTask.SetActive(false);

            itemEffect.SetActive(false);
        }

        /// <summary>
        /// ResetViewData has to run before the setters below, because they all read spData, the
        /// copied lists and curLv.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();

            InitEventListener();

            // Without home data there is nothing to draw, so the dialog closes right away.
            if (spData == null)
            {
                Debugger.LogError("=========spData没有数据===========");

                Close();

                return;
            }

            DaDianSystem.DaDian(new PageEvent<string>("battle_pass"), "battle_pass", "battle_pass", "");

            // Resets the per-showing flags so a new showing can buy again and fetches the task
            // list again.
            isBuyPassport = false;
            seasonTaskDataIsNew = false;

            ResetViewData(spData);
            SetRemainTime();
            SetExpProgress();
            SetPassportInfo();
            SetDefaultSelect();
            SetTopToggleRed();
        }

        /// <summary>
        /// Each registration here has a matching removal with the same handler in DelEventListener.
        /// Changing one side without the other leaves a stale handler on a hidden dialog.
        /// </summary>
        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SeasonPass_RefreshView", RefreshView);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SeasonPass_RefreshSeasonTaskList", RefreshSeasonTask);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SeasonPass_RefreshRedPoint_JBSTXZ", RefreshSeasonRed);

            Events.DailyTask.OnDailyTask_GetReward += RefreshRewardStatus;
        }

        /// <summary>
        /// Unregisters every listener added in OnShow.
        /// </summary>
        public override void OnHide(int Code)
        {
            base.OnHide(Code);

            DelEventListener();
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SeasonPass_RefreshView", RefreshView);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SeasonPass_RefreshSeasonTaskList", RefreshSeasonTask);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SeasonPass_RefreshRedPoint_JBSTXZ", RefreshSeasonRed);

            Events.DailyTask.OnDailyTask_GetReward -= RefreshRewardStatus;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Drops the home data and empties the cached lists and the task-cell map. spLvRewardList
        /// and spLvConfList reference the lists held by the last response, so those lists are
        /// emptied as well.
        /// </summary>
        public override void Clear()
        {
            spData = null;

            spLvRewardList.Clear();
            spLvConfList.Clear();
            seasonTaskList.Clear();
            taskItemTransDic.Clear();

            base.Clear();
        }

        /// <summary>
        /// Takes new home data from the SeasonPass_RefreshView event. On the reward tab it redraws
        /// the purchase button and reloads every reward row. On the task tab it only redraws the
        /// level text and exp bar.
        /// </summary>
        public void RefreshView(object obj)
        {
            if (obj == null) return;

            SeasonPassHomeDataResponse _spData = obj as SeasonPassHomeDataResponse;
            ResetViewData(_spData);

            if (curTopToggleType == 0)
            {
                SetPassportInfo();
                contentReward.SetDataNum(maxLv);
            }
            else
            {
                SetExpProgress();
            }
        }

        /// <summary>
        /// Keeps references to the response's lists rather than copies. maxLv follows the reward
        /// count, so 50 entries give 50 rows, for levels 1 to 50.
        /// </summary>
        public void ResetViewData(SeasonPassHomeDataResponse data)
        {
            spData = data;
            spLvRewardList = spData.passportRewards;
            spLvConfList = spData.passportConfigVos;
            curLv = spData.userPassportLevel;
            maxLv = spLvRewardList.Count;
        }

        private void SetRemainTime()
        {
            textTime.SetText(string.Format("剩余时间:" + spData.countDown));
        }

        /// <summary>
        /// The slider value works out to curScore / maxScore. For example, 30 of 120 gives 30 * 0.1
        /// / 120 * 10 = 0.25.
        /// </summary>
        private void SetExpProgress()
        {
            textLv.SetText(curLv.ToString());
            int curScore = spData.userGameInfo.userCurLevelScore;
            int maxScore = spData.userGameInfo.curLevelMaxScore;
            expSlider.value = curScore * 0.1f / maxScore * 10f;
            textExp.SetText(string.Format("{0}/{1}", curScore, maxScore));
        }

        /// <summary>
        /// Only the first config entry decides the purchase state. When isOpen is true the passport
        /// is not yet bought, so the lock over the premium track shows and the button shows the
        /// price. Otherwise the button is grayed and shows the purchased text.
        /// </summary>
        private void SetPassportInfo()
        {
            bool isOpen = (spLvConfList[0].buyStatus < 1);//<1 没开通 >0 则开通
            imgLockStar.SetActive(isOpen);

            btnBuyVip.IsGray = !isOpen;
            if (isOpen)
            {
                textVipPrice.SetText(string.Format("{0}元购买", spLvConfList[0].price));
            }
            else
            {
                textVipPrice.SetText("已购买");
            }
        }

        /// <summary>
        /// Calls the tab handlers directly with their own control ids and a null value, so they do
        /// the same work as a real click.
        /// </summary>
        private void SetDefaultSelect()
        {
            if (curTopToggleType == 0)
            {
                OnClickToggleReward(201, null);
            }
            else
            {
                OnClickToggleTask(202, null);
            }
        }

        /// <summary>
        /// Both red dots are computed by the module for the current season. RefreshSeasonRed reruns
        /// this when the module raises its red-point event.
        /// </summary>
        private void SetTopToggleRed()
        {
            topMenu.imgRed1.SetActive(IxsaRa.Singleton<JinBiaoSaiTXZMod>.Inst.GetRewardTabRedState(curSeasonId));
            topMenu.imgRed2.SetActive(IxsaRa.Singleton<JinBiaoSaiTXZMod>.Inst.GetTaskTabSeasonRedState(curSeasonId));
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        /// <summary>
        /// Title and body come from string table ids.
        /// </summary>
        private void OnClickBtnTips(int i, object b)
        {
            var helpParam = new DlgWkSimpleHelpParam();
            helpParam.titleText = WkStrHelper.GetSafeStr(10191100);
            helpParam.infoText = WkStrHelper.GetSafeStr(10191101);
            DlgWkSimpleHelp._ins.Open(null, null, helpParam);
        }

        /// <summary>
        /// Asks the module to claim all available level rewards for this season in one request.
        /// </summary>
        private void OnClickBtnOneKey(int i, object b)
        {
            IxsaRa.Singleton<JinBiaoSaiTXZMod>.Inst.GetRewardsOneKey(curSeasonId);
        }

        /// <summary>
        /// Returns early if the first config entry already shows a purchase or a request is
        /// pending. The pending flag clears after 1500 ms whatever the outcome, so a later click
        /// can send the request again while buyStatus is still below 1.
        /// </summary>
        private void OnClickBtnBuyStar(int i, object b)
        {
            SeasonPassLvConf confData = spLvConfList[0];
            if (confData.buyStatus > 0) return;
            if (isBuyPassport) return;

            isBuyPassport = true;
            IxsaRa.Singleton<JinBiaoSaiTXZMod>.Inst.BuyPassport(curSeasonId, confData.goodsId, confData.passportLevel);

            // Called without await. The click returns at once and the flag reset runs on its own.
            DelayResetBuyPassportStatus();
        }

        /// <summary>
        /// Waits 1500 ms, then allows another purchase click.
        /// </summary>
        private async Task DelayResetBuyPassportStatus()
        {
            await Delay(1500);
            isBuyPassport = false;
        }

        /// <summary>
        /// The button value is the task's list index, which SetTaskItem assigns. The index, task id
        /// and claimable count are passed to the module together.
        /// </summary>
        private void OnClickBtnGet(int controlID, object b)
        {
            int taskIndex = Convert.ToInt32(b);
            JinBiaoSaiTXZ_TaskData task = seasonTaskList[taskIndex];
            int taskId = task.taskId;
            IxsaRa.Singleton<JinBiaoSaiTXZMod>.Inst.RequestGetSeasonTaskReward(curSeasonId, taskIndex, taskId, task.canRecCount);
        }

        /// <summary>
        /// Setting the row count to maxLv makes the wrap content call OnItemUpdate_Reward for each
        /// visible cell.
        /// </summary>
        private void OnClickToggleReward(int a, object b)
        {
            curTopToggleType = (int)eTopToggleType.kToggleReward;

            groupReward.SetActive(true);
            groupTask.SetActive(false);

            contentReward.SetDataNum(maxLv);
        }

        /// <summary>
        /// Rebinds cached tasks if a list has arrived during this showing. Otherwise it requests
        /// the list, and the reply reaches RefreshSeasonTask through the
        /// SeasonPass_RefreshSeasonTaskList event.
        /// </summary>
        private void OnClickToggleTask(int a, object b)
        {
            curTopToggleType = (int)eTopToggleType.kToggleTask;

            groupReward.SetActive(false);
            groupTask.SetActive(true);

            if (seasonTaskDataIsNew)
            {
                RefreshSeasonTaskList();
                return;
            }
            IxsaRa.Singleton<JinBiaoSaiTXZMod>.Inst.GetSeasonPassTaskList(curSeasonId);
        }

        /// <summary>
        /// The left and right reward buttons share one decoder, because the slot number is already
        /// inside the button value.
        /// </summary>
        private void OnClickRewardItem_L(int i, object b)
        {
            int itemIdx = Convert.ToInt32(b);
            ShowRewardItemTips(itemIdx);
        }

        private void OnClickRewardItem_R(int i, object b)
        {
            int itemIdx = Convert.ToInt32(b);
            ShowRewardItemTips(itemIdx);
        }

        /// <summary>
        /// Decodes values built in SetItemData as slot * 10000 + cell, where the slot is 1-based.
        /// For example, 20007 gives cell 7 and slot 2, which reads rewards[1] of level 8. This
        /// relies on cell indices staying below 10000.
        /// </summary>
        private void ShowRewardItemTips(int idx)
        {
            int cellIdx = idx % 10000;
            int itemIdx = idx / 10000 - 1;
            SeasonPassReward reward = spLvRewardList[cellIdx].rewards[itemIdx];
            ShowRewardInfo(reward);
        }

        /// <summary>
        /// Copies the reward's display fields into the generic item tips dialog.
        /// </summary>
        private void ShowRewardInfo(SeasonPassReward reward)
        {
            ItemTipsInfo eItemTip = new ItemTipsInfo()
            {
                itemId = reward.id,
                itemType = reward.type,
                iconPath = reward.icon,
                itemName = reward.title,
                goodsType = reward.goodTypeName,
                itemNumber = reward.num.ToString(),
                itemDescription = reward.goodDesc
            };
            DlgWKItemTips.Ins.Open(null, null, eItemTip);
        }

        private void OnClickTaskRewardItem(int i, object b)
        {
            int itemIdx = Convert.ToInt32(b);
            ShowTaskRewardItemTips(itemIdx);
        }

        /// <summary>
        /// The task encoding is reversed from the reward one: task index * 10000 + reward index,
        /// with a 0-based reward index. For example, 30002 reads goodsSet[2] of task 3.
        /// </summary>
        private void ShowTaskRewardItemTips(int idx)
        {
            int cellIdx = idx / 10000;
            int itemIdx = idx % 10000;
            WKCommonRewardData reward = seasonTaskList[cellIdx].goodsSet[itemIdx];
            ShowTaskRewardInfo(reward);
        }

        /// <summary>
        /// Same mapping as ShowRewardInfo, applied to a task reward.
        /// </summary>
        private void ShowTaskRewardInfo(WKCommonRewardData reward)
        {
            ItemTipsInfo eItemTip = new ItemTipsInfo()
            {
                itemId = reward.id,
                itemType = reward.type,
                iconPath = reward.icon,
                itemName = reward.title,
                goodsType = reward.goodTypeName,
                itemNumber = reward.num.ToString(),
                itemDescription = reward.goodDesc
            };
            DlgWKItemTips.Ins.Open(null, null, eItemTip);
        }

        /// <summary>
        /// The payload is {row index, cell Transform, instance index}. The cell is hidden first and
        /// shown only if a reward entry exists for the row, so rows past the data stay hidden. The
        /// per-cell dictionary is cached under RewardCellList and found by Transform, so a recycled
        /// cell reuses its lookups.
        /// </summary>
        private void OnItemUpdate_Reward(int partID, object param)
        {
            object[] data = param as object[];
            int idx = (int)data[0];
            Transform trsTask = (Transform)data[1];
            int itemInstanceIndex = (int)data[2];

            trsTask.gameObject.SetActive(false);
            Transform trs = trsTask.transform;

            if (!m_Cmp.ContainsKey("RewardCellList"))
            {
                m_Cmp["RewardCellList"] = MakeWrapContent.CreateList();
            }
            var aItem = MakeWrapContent.FindItemTrs(m_Cmp["RewardCellList"], trs);
            if (aItem == null)
            {
                aItem = RewardCellItem_JBS_New.MakeRewardItem(trs);
                MakeWrapContent.AddNewItem(m_Cmp["RewardCellList"], aItem);
            }
            if (!(spLvRewardList == null || idx >= spLvRewardList.Count))
            {
                var taskInfo = spLvRewardList[idx];
                if (taskInfo == null) return;

                trsTask.gameObject.SetActive(true);
                RewardCellItem_JBS_New.SetRewardItem(curLv, maxLv, aItem, idx, taskInfo);
            }
        }

        /// <summary>
        /// Same cell flow as OnItemUpdate_Reward, with its own cache under TaskCellList. Each bound
        /// row is also recorded in taskItemTransDic so RefreshRewardStatus can find the cell later.
        /// </summary>
        private void OnItemUpdate_Task(int partID, object param)
        {
            object[] data = param as object[];
            int idx = (int)data[0];
            Transform trsTask = (Transform)data[1];
            int itemInstanceIndex = (int)data[2];

            trsTask.gameObject.SetActive(false);
            Transform trs = trsTask.transform;

            if (!m_Cmp.ContainsKey("TaskCellList"))
            {
                m_Cmp["TaskCellList"] = MakeWrapContent.CreateList();
            }
            var aItem = MakeWrapContent.FindItemTrs(m_Cmp["TaskCellList"], trs);
            if (aItem == null)
            {
                aItem = TaskCellItem_JBS_New.MakeTaskItem(trs);
                MakeWrapContent.AddNewItem(m_Cmp["TaskCellList"], aItem);
            }
            if (!(seasonTaskList == null || idx >= seasonTaskList.Count))
            {
                var taskInfo = seasonTaskList[idx];
                if (taskInfo == null)
                {
                    return;
                }
                trsTask.gameObject.SetActive(true);
                TaskCellItem_JBS_New.SetTaskItem(aItem, idx, taskInfo);
                taskItemTransDic[idx] = trsTask;
            }
        }

        /// <summary>
        /// Replaces the task list with the event payload. An empty list returns before the rebind,
        /// so the cell map and the new-data flag are left unchanged.
        /// </summary>
        private void RefreshSeasonTask(object obj)
        {
            if (obj == null)
            {
                return;
            }

            seasonTaskList = obj as List<JinBiaoSaiTXZ_TaskData>;

            if (seasonTaskList.Count < 1) return;

            RefreshSeasonTaskList();
        }

        /// <summary>
        /// The map is cleared before SetDataNum because reloading the rows rebinds every visible
        /// cell, and old index-to-cell pairs would point at the wrong tasks.
        /// </summary>
        private void RefreshSeasonTaskList()
        {
            taskItemTransDic.Clear();
            contentTask.SetDataNum(seasonTaskList.Count);
            seasonTaskDataIsNew = true;
        }

        /// <summary>
        /// Called by the daily task reward event with a list index. It only acts when that index
        /// has a recorded cell. It marks the task done locally and switches its buttons without
        /// reloading the list.
        /// </summary>
        private void RefreshRewardStatus(int itemIdx)
        {
            if (!taskItemTransDic.ContainsKey(itemIdx))
            {
                return;
            }
            Transform itemTrans = taskItemTransDic[itemIdx];

            var aItem = MakeWrapContent.FindItemTrs(m_Cmp["TaskCellList"], itemTrans);
            if (aItem == null) return;

            JinBiaoSaiTXZ_TaskData taskInfo = seasonTaskList[itemIdx];
            taskInfo.taskStatus = (int)eTaskTodoStatus.kStatusDone;
            TaskCellItem_JBS_New.SetBtnStatus(aItem, taskInfo);
        }

        /// <summary>
        /// Recomputes both tab red dots whenever the module signals a change.
        /// </summary>
        private void RefreshSeasonRed(object obj)
        {
            SetTopToggleRed();
        }
    }

    /// <summary>
    /// Static helpers that build and fill one level row of the reward track. A row is stored as a
    /// dictionary of UI references keyed by name.
    /// </summary>
    public class RewardCellItem_JBS_New
    {
        /// <summary>
        /// list[0] and list[1] are the two reward slots, stored with suffixes _1 and _2. Each
        /// slot's own list holds icon, count, lock, claimed panel, svga icon and effect root.
        /// list[2] to list[10] are the connector lines and level badges.
        /// </summary>
        public static Dictionary<string, object> MakeRewardItem(Transform tr)
        {
            var aItem = new Dictionary<string, object>();
            aItem["trs"] = tr;

            var list = tr.GetComponent<UIItem>().relatedGameObject;
            for (int i = 1; i < 3; i++)
            {
                var varItem = list[i - 1];
                aItem[string.Format("item_{0}", i)] = varItem;

                var itemList = varItem.GetComponent<UIItem>().relatedGameObject;
                aItem[string.Format("btn_{0}", i)] = varItem.transform.GetComponent<UIButton>();
                aItem[string.Format("icon_{0}", i)] = itemList[0];
                aItem[string.Format("num_{0}", i)] = itemList[1].GetComponent<UIText>();
                aItem[string.Format("imgLock_{0}", i)] = itemList[2];
                aItem[string.Format("panelGot_{0}", i)] = itemList[3];
                aItem[string.Format("iconSvgaObj_{0}", i)] = itemList[4];
                aItem[string.Format("effectRoot_{0}", i)] = itemList[5];
            }
            aItem["imgProgressT"] = list[2];
            aItem["imgProgressGrayT"] = list[3];
            aItem["imgProgressB"] = list[4];
            aItem["imgProgressGrayB"] = list[5];
            aItem["imgLevelGray"] = list[6];
            aItem["textLvGray"] = list[7].GetComponent<UIText>();
            aItem["imgLevelNormal"] = list[8];
            aItem["textLvNormal"] = list[9].GetComponent<UIText>();
            aItem["imgLock"] = list[10];

            return aItem;
        }

        /// <summary>
        /// The row level is cellIdx + 1. The top line is hidden on level 1 and the bottom line on
        /// the last level. The top line is gray when curLv &lt; lv and the bottom when curLv &lt;=
        /// lv. With curLv 5, row 5 has a normal top and gray bottom, and row 6 has both gray, so
        /// the line turns gray after the reached level.
        /// </summary>
        public static void SetRewardItem(int curLv, int maxLv, Dictionary<string, object> aItem, int cellIdx, SeasonPassLvReward rewardInfo)
        {
            int lv = cellIdx + 1;

            bool isShowLineT = lv > 1;
            bool isLockLv = curLv < lv;

            {
                UnityEngine.GameObject go = (UnityEngine.GameObject)(aItem["imgProgressT"]);
                go.SetActive(isShowLineT);
            }
            if (isShowLineT)
            {
                UnityEngine.GameObject go = (UnityEngine.GameObject)(aItem["imgProgressGrayT"]);
                go.SetActive(isLockLv);
            }

            bool isShowLineB = lv < maxLv;
            {
                UnityEngine.GameObject go = (UnityEngine.GameObject)(aItem["imgProgressB"]);
                go.SetActive(isShowLineB);
            }
            if (isShowLineB)
            {
                bool isGray = curLv <= lv;
                UnityEngine.GameObject go = (UnityEngine.GameObject)(aItem["imgProgressGrayB"]);
                go.SetActive(isGray);
            }

            {
                UnityEngine.GameObject go = (UnityEngine.GameObject)(aItem["imgLevelGray"]);
                go.SetActive(isLockLv);
            }
            ((UnityEngine.UI.Text)aItem["textLvGray"]).text = lv.ToString();

            {
                UnityEngine.GameObject go = (UnityEngine.GameObject)(aItem["imgLevelNormal"]);
                go.SetActive(!isLockLv);
            }
            ((UnityEngine.UI.Text)aItem["textLvNormal"]).text = lv.ToString();

            {
                UnityEngine.GameObject go = (UnityEngine.GameObject)(aItem["imgLock"]);
                go.SetActive(isLockLv);
            }

            // Shows a slot only if the level has a reward for it. Rewards beyond the first two are
            // not displayed.
            for (int i = 1; i < 3; i++)
            {
                var itemVar = aItem[string.Format("item_{0}", i)] as GameObject;
                if (rewardInfo.rewards.Count > i - 1)
                {
                    itemVar.SetActive(true);
                    SetItemData(aItem, cellIdx, i, rewardInfo.rewards[i - 1], isLockLv);
                }
                else
                {
                    itemVar.SetActive(false);
                }
            }
        }

        /// <summary>
        /// An empty icon path hides the slot. Both the claimed panel and the effect need the row
        /// level reached and the reward's own locked flag below 1. Then canTake above 0 shows the
        /// panel and otherwise the effect, so at most one of them shows.
        /// </summary>
        public static void SetItemData(Dictionary<string, object> aItem, int cellIdx, int itemIdx, SeasonPassReward reward, bool isLock)
        {
            GameObject itemObj = aItem[string.Format("item_{0}", itemIdx)] as GameObject;

            if (string.IsNullOrEmpty(reward.icon))
            {
                itemObj.SetActive(false);
                return;
            }
            itemObj.SetActive(true);

            {
                GameObject icon1 = aItem[string.Format("icon_{0}", itemIdx)] as GameObject;
                GameObject icon2 = aItem[string.Format("iconSvgaObj_{0}", itemIdx)] as GameObject;

                UIText iconRightNum = (aItem[string.Format("num_{0}", itemIdx)] as UIText);

                GameObject iconLock = aItem[string.Format("imgLock_{0}", itemIdx)] as GameObject;
                GameObject panelGot = aItem[string.Format("panelGot_{0}", itemIdx)] as GameObject;

                {
                    var btn = (aItem[string.Format("btn_{0}", itemIdx)] as UIButton);
                    // For example, slot 2 in cell 7 stores 20007, which ShowRewardItemTips
                    // decodes.
                    int btnValue = (itemIdx) * 10000 + cellIdx;
                    btn.value = btnValue;
                }

                CommonUIUtils.SetIcon(icon2, icon1, reward.icon);

                iconRightNum.text = reward.num.ToString();

                iconLock.SetActive(reward.locked > 0);

                //领取特效
                bool isShowGotPanel = isLock == false && reward.locked < 1 && reward.canTake > 0;
                panelGot.SetActive(isShowGotPanel);

                //待领取特效
                bool isShowEffect = isLock == false && reward.locked < 1 && reward.canTake < 1;
                GameObject go = aItem[string.Format("effectRoot_{0}", itemIdx)] as GameObject;
                AddItemEffect(go.transform, isShowEffect);
            }
        }

        /// <summary>
        /// Removes old children first, so a recycled cell never stacks effects. The clone is
        /// centered and scaled to 1.1.
        /// </summary>
        private static void AddItemEffect(Transform parentTrans, bool showEffect)
        {
            Utils.ClearChild(parentTrans);
            if (!showEffect) return;

            var newObj = GameObject.Instantiate(DlgWkJinBiaoSaiTXZ_Main._ins.itemEffectObj, parentTrans);
            newObj.SetActive(true);
            newObj.transform.localScale = Vector3.one * 1.1f;
            newObj.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Static helpers that build and fill one task row, stored the same way as reward rows.
    /// </summary>
    public class TaskCellItem_JBS_New
    {
        /// <summary>
        /// list[1] is stored twice, as its GameObject and as its UIText. list[7] is the reward item
        /// template that SetTaskItem clones.
        /// </summary>
        public static Dictionary<string, object> MakeTaskItem(Transform tr)
        {
            var aItem = new Dictionary<string, object>()
            {
                ["trs"] = tr
            };

            var list = tr.GetComponent<UIItem>().relatedGameObject;

            aItem["textDesc"] = list[0].GetComponent<UIText>();
            aItem["textProgressObj"] = list[1];
            aItem["textProgress"] = list[1].GetComponent<UIText>();
            aItem["groupReward"] = list[2];
            aItem["btnGetObj"] = list[3];
            aItem["btnTaskObj"] = list[4];
            aItem["btnGotObj"] = list[5];
            aItem["imgCycle"] = list[6];

            aItem["btnGet"] = list[3].GetComponent<UIButton>();
            aItem["rewardItem"] = list[7].GetComponent<WkCommonRewardItem>();

            return aItem;
        }
        /// <summary>
        /// Rebuilds the reward icons on every bind. It destroys the group's children, then clones
        /// the template for at most three rewards. Each clone's button value is itemIdx * 10000 +
        /// i, which ShowTaskRewardItemTips decodes.
        /// </summary>
        public static void SetTaskItem(Dictionary<string, object> aItem, int itemIdx, JinBiaoSaiTXZ_TaskData taskInfo)
        {
            ((UnityEngine.UI.Text)aItem["textDesc"]).text = taskInfo.taskDesc;

            {
                int curProgress = taskInfo.curProgress;
                int maxProgress = taskInfo.totalProgress;
                ((UnityEngine.UI.Text)aItem["textProgress"]).text = string.Format("（{0}/{1}）", curProgress, maxProgress);
            }

            SetBtnStatus(aItem, taskInfo);

            var btn = aItem["btnGet"] as UIButton;
            // OnClickBtnGet reads this list index back.
            btn.value = itemIdx;

            (aItem["imgCycle"] as GameObject).SetActive((taskInfo.cycleType > 0));

            Transform rootTrans = (aItem["groupReward"] as GameObject).transform;
            CommonUIUtils.DestroyChild(rootTrans);

            var temp = aItem["rewardItem"] as WkCommonRewardItem;
            // A task with no goods list keeps an empty reward group.
            if (taskInfo.goodsSet == null) return;

            int total = Mathf.Min(taskInfo.goodsSet.Count, 3);
            for (int i = 0; i < total; i++)
            {
                var item = GameObject.Instantiate(temp, rootTrans);

                var reward = taskInfo.goodsSet[i];
                item.SetItemBtnValue(itemIdx * 10000 + i);
                item.SetData(reward.icon, reward.num);
            }
        }

        /// <summary>
        /// Each of the three known statuses shows one matching button. Any other status value hides
        /// all three.
        /// </summary>
        public static void SetBtnStatus(Dictionary<string, object> aItem, JinBiaoSaiTXZ_TaskData taskInfo)
        {
            (aItem["btnGetObj"] as GameObject).SetActive(taskInfo.taskStatus == (int)eTaskTodoStatus.kStatusCanDo);
            (aItem["btnTaskObj"] as GameObject).SetActive(taskInfo.taskStatus == (int)eTaskTodoStatus.kStatusDoing);
            (aItem["btnGotObj"] as GameObject).SetActive(taskInfo.taskStatus == (int)eTaskTodoStatus.kStatusDone);
        }
    }
}
