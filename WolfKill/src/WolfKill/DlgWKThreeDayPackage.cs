/*
 * Shows a three-day special package dialog. The home data passed to Open drives up to three
 * package tabs, each with up to three days of rewards, a buy or claim button and an optional
 * countdown. OnShow resets state, starts the countdown, picks a default tab and subscribes to
 * purchase, refresh and reward events; OnHide unsubscribes and Clear removes the timer. Selecting
 * a tab sets curTabIdx and runs SetViewInfo, which first caches the selected package, its style
 * and the current day's sub-package, and every later setter reads those cached fields. Buy and
 * claim clicks go to LibaoMod, and the results return through the event handlers, which refresh
 * the view or open the reward dialog.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill {
    /// <summary>
    /// 三天特惠礼包 
    /// </summary>
    public class DlgWKThreeDayPackage : DlgBase
    {
        #region 变量
        public static readonly DlgWKThreeDayPackage _ins = new DlgWKThreeDayPackage();

        private const string UIName = "DlgWKThreeDayPackage";

        // gameObject
        private UIImage imageLibao;
        private UIImage imageClose;
        private GameObject rewardGroup1;
        private GameObject rewardGroup2;
        private GameObject rewardGroup3;
        private GameObject toggleLibaoObj1;
        private GameObject toggleLibaoObj2;
        private GameObject toggleLibaoObj3;
        private UIToggle toggleLibao1;
        private UIToggle toggleLibao2;
        private UIToggle toggleLibao3;
        private UIImage imgToggleLibao1;
        private UIImage imgToggleLibao2;
        private UIImage imgToggleLibao3;
        private UIImage imgToggleSelect1;
        private UIImage imgToggleSelect2;
        private UIImage imgToggleSelect3;
        private GameObject imgRedLibao1;
        private GameObject imgRedLibao2;
        private GameObject imgRedLibao3;
        /// <summary>
        /// -1 means no tab is selected yet, so the first OnClickToggleLibao after OnShow always
        /// passes its same-index check.
        /// </summary>
        private int curTabIdx = -1; // 当前礼包索引

        private GameObject bottomBtns;
        private GameObject btnBuyObj;
        private GameObject btnGetObj;
        private UIImage imgBtnBuy;
        private UIImage imgBtnGet;
        private GameObject groupTime;
        private UIText labelTime;
        private UIText textTime;
        private GameObject btnTimeTips;
        private Transform rewardItem;
        private GameObject libaoTips;
        private UIText labelTipsTitle;
        private UIText textTipsDesc;

        // data
        private ThreeDayPackageHomeData homeData; // 首页数据进度

        private ThreeDayPackageHomePackage curLibaoInfo; // 当前选中的礼包信息
        private ThreeDayPackageHomePackageStyle curLibaoStyleInfo; // 当前礼包样式信息
        private List<ThreeDayPackageHomeSubPackage> subPackagesInfo; // 当前礼包的奖励信息
        /// <summary>
        /// GetCurDay chooses this from subPackagesInfo. Its packageId is sent on buy and on claim,
        /// and its signStatus decides how the claim button looks.
        /// </summary>
        private ThreeDayPackageHomeSubPackage curDaySubPackageInfo; // 当前礼包的奖励信息
        /// <summary>
        /// Computed once in SetCountDownInfo and lowered by one on each UpdateTimer call.
        /// </summary>
        private long leftTime; // 剩余时间 单位秒

        /// <summary>
        /// The five lists below run in parallel and are indexed by package position 0 to 2, the
        /// same positions read from homeData.packages.
        /// </summary>
        private List<UIToggle> toggleList = new List<UIToggle>();
        private List<GameObject> toggleObjList = new List<GameObject>();
        private List<GameObject> toggleImgRedList = new List<GameObject>();
        private List<UIImage> toggleImgList = new List<UIImage>();
        private List<UIImage> toggleImgSelectList = new List<UIImage>();

        /// <summary>
        /// Reward group transforms are indexed by day 0 to 2, in the same order as subPackagesInfo.
        /// </summary>
        private List<Transform> rewardGroupTransList = new List<Transform>();
        /// <summary>
        /// True while libaoTips is visible. The countdown button flips it, and the tips close
        /// button clears it.
        /// </summary>
        private bool isShowTips;
        /// <summary>
        /// Blocks repeated buy requests until DelayResetBuyLibaoStatus clears it.
        /// </summary>
        private bool isBuyLibao; // 购买中...

        /// <summary>
        /// Created in SetCountDownInfo when time remains, and removed only in Clear.
        /// </summary>
        private GmTimer timerCountDown;

        #endregion

        public override void Open(Action closeF, Transform trs, object param = null)
        {
            // A param of any other type leaves homeData null, and OnShow reads homeData directly,
            // so callers pass a ThreeDayPackageHomeData.
            homeData = param as ThreeDayPackageHomeData;
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        /// <summary>
        /// 初始化UI对象
        /// </summary>
        private void InitUIObjs()
        {
            // Indices 0 to 24 follow the order of the prefab's related object list, so reordering
            // that list shifts every field here. Objects 5 to 7 each carry both a tab image and
            // its toggle.
            var objs = m_Dlg.relatedGameObject;
            imageLibao = objs[00].GetComponent<UIImage>();
            imageClose = objs[01].GetComponent<UIImage>();
            rewardGroup1 = objs[02];
            rewardGroup2 = objs[03];
            rewardGroup3 = objs[04];
            toggleLibaoObj1 = objs[05];
            toggleLibaoObj2 = objs[06];
            toggleLibaoObj3 = objs[07];
            imgToggleLibao1 = objs[05].GetComponent<UIImage>();
            imgToggleLibao2 = objs[06].GetComponent<UIImage>();
            imgToggleLibao3 = objs[07].GetComponent<UIImage>();
            toggleLibao1 = objs[05].GetComponent<UIToggle>();
            toggleLibao2 = objs[06].GetComponent<UIToggle>();
            toggleLibao3 = objs[07].GetComponent<UIToggle>();
            imgRedLibao1 = objs[08];
            imgRedLibao2 = objs[09];
            imgRedLibao3 = objs[10];
            bottomBtns = objs[11];
            btnBuyObj = objs[12];
            btnGetObj = objs[13];
            imgBtnBuy = objs[12].GetComponent<UIImage>();
            imgBtnGet = objs[13].GetComponent<UIImage>();
            groupTime = objs[14];
            labelTime = objs[15].GetComponent<UIText>();
            textTime = objs[16].GetComponent<UIText>();
            btnTimeTips = objs[17];
            rewardItem = objs[18].transform;
            imgToggleSelect1 = objs[19].GetComponent<UIImage>();
            imgToggleSelect2 = objs[20].GetComponent<UIImage>();
            imgToggleSelect3 = objs[21].GetComponent<UIImage>();
            libaoTips = objs[22];
            labelTipsTitle = objs[23].GetComponent<UIText>();
            textTipsDesc = objs[24].GetComponent<UIText>();

            // The list builders run last because they copy the references assigned above.
            InitRewardObj();
            InitLibaoToggleList();
        }

        /// <summary>
        /// 初始化所有奖品item
        /// </summary>
        private void InitRewardObj()
        {
            // Every group starts hidden, and SetViewRewardInfo later shows one group per existing
            // day.
            rewardGroup1.SetActive(false);
            rewardGroup2.SetActive(false);
            rewardGroup3.SetActive(false);
            rewardGroupTransList.Clear();
            rewardGroupTransList.Add(rewardGroup1.transform);
            rewardGroupTransList.Add(rewardGroup2.transform);
            rewardGroupTransList.Add(rewardGroup3.transform);
        }

        /// <summary>
        /// 所有礼包列表 toggle
        /// </summary>
        private void InitLibaoToggleList()
        {
            // toggle
            toggleObjList.Clear();
            toggleObjList.Add(toggleLibaoObj1);
            toggleObjList.Add(toggleLibaoObj2);
            toggleObjList.Add(toggleLibaoObj3);

            // toggle list
            toggleList.Clear();
            toggleList.Add(toggleLibao1);
            toggleList.Add(toggleLibao2);
            toggleList.Add(toggleLibao3);

            // red list
            toggleImgRedList.Clear();
            toggleImgRedList.Add(imgRedLibao1);
            toggleImgRedList.Add(imgRedLibao2);
            toggleImgRedList.Add(imgRedLibao3);

            // img toggle list 
            toggleImgList.Clear();
            toggleImgList.Add(imgToggleLibao1);
            toggleImgList.Add(imgToggleLibao2);
            toggleImgList.Add(imgToggleLibao3);

            // img toogle select list
            toggleImgSelectList.Clear();
            toggleImgSelectList.Add(imgToggleSelect1);
            toggleImgSelectList.Add(imgToggleSelect2);
            toggleImgSelectList.Add(imgToggleSelect3);
        }

        /// <summary>
        /// 初始化点击事件
        /// </summary>
        private void InitUIEvent()
        {
            // OnClickToggleLibao reads the event value as a tab index. OnClickRewardItem reads it
            // as an encoded day and item index.
            SetEvent((int)EnumEventType.EVENT_CLICK, -1, OnClickBtnClose);
            SetEvent((int)EnumEventType.EVENT_CLICK, -2, OnClickTipsClose);
            SetEvent((int)EnumEventType.EVENT_VALUECHANGE, 100, OnClickToggleLibao);
            SetEvent((int)EnumEventType.EVENT_CLICK, 1000, OnClickBtnBuy);
            SetEvent((int)EnumEventType.EVENT_CLICK, 2000, OnClickBtnGet);
            SetEvent((int)EnumEventType.EVENT_CLICK, 3000, OnClickBtnTimeTips);
            SetEvent((int)EnumEventType.EVENT_CLICK, 5000, OnClickRewardItem);
        }

        public override void OnShow()
        {
            base.OnShow();
            // Reset to -1 so that SetDefaultTab rebuilds the view even when the same tab was open
            // before the dialog was hidden.
            curTabIdx = -1;
            isShowTips = false;
            isBuyLibao = false;
            // Runs before SetDefaultTab and hides groupTime. SetViewTimeInfo, inside the tab
            // setup, then decides whether groupTime is shown.
            SetCountDownInfo();
            SetDefaultTab();
            // Spaces are removed from the description before it fills the tips text.
            var tipsDesc = homeData.packageDesc.Replace(" ", "");
            textTipsDesc.SetText(tipsDesc);
            // Listeners are added on every show and removed in OnHide, which keeps each show and
            // hide pair balanced.
            InitEventListener();
        }

        /// <summary>
        /// 设置默认tab切换
        /// </summary>
        private void SetDefaultTab()
        {
            // Picks the first of at most three packages whose reddotStatus is positive, and falls
            // back to tab 0. For example, statuses 0, 2, 1 give tab 1. At least one package is
            // expected, because tab 0 is indexed in any case.
            var defTabIdx = 0;
            var libaoCnt = homeData.packages.Count;
            for (var i = 0; i < 3; i++)
            {
                if (i >= libaoCnt)
                {
                    break;
                }

                if (homeData.packages[i].reddotStatus <= 0)
                {
                    continue;
                }

                defTabIdx = i;
                break;
            }

            // The view is built here directly. If setting isOn below raises the value-change event
            // with the same index, OnClickToggleLibao returns early on its curTabIdx check.
            OnClickToggleLibao(100, defTabIdx);
            toggleList[defTabIdx].isOn = true;
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_AVATAR_ONOPEN", OnAvatarOpen);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ThreeDayPackage_BuyLibaoSucc", BuyLibaoSuccFunc);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ThreeDayPackage_RefreshView", BuySuccRefreshView);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ThreeDayPackage_GetReward", GetRewardSucc);
        }

        private void SetCountDownInfo()
        {
            // Hidden here, and SetViewTimeInfo later shows it only when the style asks for a
            // countdown.
            groupTime.SetActive(false);
            labelTime.SetText("剩余时间：");
            var curTime = Utils.GetTime();
            // Dividing by 1000 gives whole seconds, so 90061000 becomes 90061. With no time left,
            // no timer is created and textTime keeps its previous text.
            leftTime = (homeData.endTime - curTime) / 1000;
            if (leftTime > 0)
            {
                textTime.SetText(GetRemainTimeStr());
                // UpdateTimer lowers leftTime by one per call, so this one-second interval keeps
                // the display counting in seconds.
                timerCountDown = TimerManager.Instance.CreateTimer(TimerType.UseUpdate, true, 1f, UpdateTimer);
            }
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            // Only the event listeners are removed here. The countdown timer is removed in Clear.
            DelEventListener();
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_AVATAR_ONOPEN", OnAvatarOpen);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ThreeDayPackage_BuyLibaoSucc", BuyLibaoSuccFunc);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ThreeDayPackage_RefreshView", BuySuccRefreshView);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ThreeDayPackage_GetReward", GetRewardSucc);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
            // The field is nulled after removal, so a later Clear skips this step.
            if (timerCountDown != null)
            {
                TimerManager.Instance.RemoveTimer(timerCountDown);
                timerCountDown = null;
            }
        }

        #region 界面方法

        /// <summary>
        /// 设置界面信息
        /// </summary>
        private void SetViewInfo()
        {
            // Must run first, because each later setter reads the fields it caches.
            SetOneLibaoData();
            SetRightToggleInfo();
            SetViewImageInfo();
            SetViewRewardInfo();
            SetBottomBtnInfo();
            SetViewTimeInfo();
        }

        /// <summary>
        /// 根据当前选中礼包设置
        /// </summary>
        private void SetOneLibaoData()
        {
            // curTabIdx must be a valid index into homeData.packages at this point.
            var libaoInfo = homeData.packages[curTabIdx];
            curLibaoInfo = libaoInfo;
            curLibaoStyleInfo = libaoInfo.packageStyle;
            subPackagesInfo = libaoInfo.subPackages;
            // GetCurDay reads curLibaoInfo, so curLibaoInfo has to be assigned first, as it is two
            // lines above.
            var day = GetCurDay();
            curDaySubPackageInfo = subPackagesInfo[day];
        }

        /// <summary>
        /// 设置礼包切换toggle列表信息
        /// </summary>
        private void SetRightToggleInfo()
        {
            // Tabs beyond the package count are hidden, and packages after the third get no tab.
            var libaoCnt = homeData.packages.Count;
            for (var i = 0; i < 3; i++)
            {
                var isVisible = i < libaoCnt;
                toggleObjList[i].SetActive(isVisible);
                if (isVisible)
                {
                    SetToggleImgInfo(i);
                }
            }
        }

        /// <summary>
        /// 设置礼包切换toggle图片信息
        /// </summary>
        private void SetToggleImgInfo(int i)
        {
            var libaoInfo = homeData.packages[i];
            var isVisible = libaoInfo.reddotStatus > 0; // 设置可领取礼品点点
            toggleImgRedList[i].SetActive(isVisible);

            var libaoStyleInfo = libaoInfo.packageStyle;
            // Each tab loads two price images, one for the normal state and one for the selected
            // state.
            HttpLoad.inst.LoadImage(libaoStyleInfo.priceImg, toggleImgList[i]);
            HttpLoad.inst.LoadImage(libaoStyleInfo.priceSelectedImg, toggleImgSelectList[i]);
        }

        /// <summary>
        /// 设置界面图片资源
        /// </summary>
        private void SetViewImageInfo()
        {
            HttpLoad.inst.LoadImage(curLibaoStyleInfo.bgImg, imageLibao);
            HttpLoad.inst.LoadImage(curLibaoStyleInfo.closeBtnImg, imageClose);
            HttpLoad.inst.LoadImage(curLibaoStyleInfo.buyBtnImg, imgBtnBuy);
        }

        /// <summary>
        /// 设置奖励礼品
        /// </summary>
        private void SetViewRewardInfo()
        {
            // Shows one group for each sub-package, up to three, and rebuilds each group from
            // scratch. Groups with no matching day stay hidden.
            var daysCnt = subPackagesInfo.Count;
            for (var i = 0; i < 3; i++)
            {
                if (i < daysCnt)
                {
                    rewardGroupTransList[i].gameObject.SetActive(true);
                    SetViewOneRewardInfo(i, subPackagesInfo[i].goodsSetVos, rewardGroupTransList[i],
                        subPackagesInfo[i].signStatus);
                    continue;
                }

                rewardGroupTransList[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 设置一天的礼品
        /// </summary>
        /// <param name="rewards">礼包信息</param>
        /// <param name="rewardGroupTrans">父物体</param>
        /// <param name="signStatus">是否已购买</param>
        private void SetViewOneRewardInfo(int dayIdx, List<ThreeDayPackageHomeGoodsSet> rewards,
            Transform rewardGroupTrans, int signStatus)
        {
            // Old items are removed first, so a refresh after a purchase does not duplicate the
            // rewards.
            Utils.ClearChild(rewardGroupTrans);
            for (var i = 0; i < rewards.Count; i++)
            {
                var item = UnityEngine.Object.Instantiate(rewardItem, rewardGroupTrans).GetComponent<ThreeDayRewardItem>();
                // Encodes day and item as day*10000+item, which OnClickRewardItem decodes. For
                // example, day 2 item 3 gives 20003. This holds while a day has fewer than 10000
                // items.
                item.itemBtn.value = dayIdx * 10000 + i;
                // Every item of the day shares the day's signStatus for its sign mark.
                var isSignVisible = signStatus > 0;
                item.SetData(rewards[i], isSignVisible);
            }

            CommonUIUtils.ForceRebuildLayoutImmediate(rewardGroupTrans);
        }

        /// <summary>
        /// 设置底部按钮状态
        /// </summary>
        private void SetBottomBtnInfo()
        {
            // A signStatus above zero means the package is bought, so the claim button replaces
            // the buy button.
            if (curLibaoInfo.signStatus > 0)
            {
                btnBuyObj.SetActive(false);
                btnGetObj.SetActive(true);

                // 当前的天可领取
                if (curDaySubPackageInfo.signStatus < 1)
                {
                    HttpLoad.inst.LoadImage(curLibaoStyleInfo.recBtnImg, imgBtnGet);
                    imgBtnGet.isGray = false;
                }
                else
                {
                    // The current day is already claimed, so the claimed image is loaded and the
                    // button is grayed.
                    HttpLoad.inst.LoadImage(curLibaoStyleInfo.recedBtnImg, imgBtnGet);
                    imgBtnGet.isGray = true;
                }

                return;
            }

            btnBuyObj.SetActive(true);
            btnGetObj.SetActive(false);
        }

        /// <summary>
        /// 设置倒计时信息
        /// </summary>
        private void SetViewTimeInfo()
        {
            // OnClickBtnTimeTips uses the same countDownShow test, so tips open only when the
            // countdown is visible.
            var isShow = curLibaoStyleInfo.countDownShow > 0;
            groupTime.SetActive(isShow);
        }

        /// <summary>
        /// 更改倒计时
        /// </summary>
        private void UpdateTimer()
        {
            // Clamps at zero and closes the dialog with a toast once the time is used up. For
            // example, leftTime 1 shows 00天00时00分00秒, and the next tick closes the dialog.
            leftTime--;
            if (leftTime < 0)
            {
                leftTime = 0;
                CommonUIUtils.ShowToast("活动已结束");
                Close();
                return;
            }

            textTime.SetText(GetRemainTimeStr());
        }

        /// <summary>
        /// 获取剩余的时间
        /// </summary>
        private string GetRemainTimeStr()
        {
            // Splits the seconds into days, hours, minutes and seconds, each padded to two digits.
            // For example, 90061 gives 01天01时01分01秒.
            var seconds = (int)leftTime;
            var days = seconds / (24 * 3600);
            var hours = (seconds / 3600) % 24;
            var minutes = (seconds / 60) % 60;
            var second = seconds % 60;
            return $"{days:00}天{hours:00}时{minutes:00}分{second:00}秒";
        }

        #endregion

        #region 通知

        private void OnAvatarOpen(object obj)
        {
            // Closes the mid page dialog as well as this one when the avatar UI opens.
            DlgWkMidPage._ins.Close();
            Close();
        }

        private void BuyLibaoSuccFunc(object obj)
        {
            // obj carries the index of the bought package. The rewards listed are that package's
            // own goodsSetVos, not those of a day's sub-package.
            var libaoIdx = Convert.ToInt32(obj);
            var rewards = homeData.packages[libaoIdx].goodsSetVos;
            var items = new List<CommonReward_OneItem>();
            for (var i = 0; i < rewards.Count; i++)
            {
                CommonReward_OneItem item = new CommonReward_OneItem();
                var reward = rewards[i];
                item.icon_url = reward.icon;
                item.num = reward.num;
                item.color = String.Empty;
                items.Add(item);
            }

            DlgWkReward._ins.Open(null, null, items);
        }

        private void BuySuccRefreshView(object obj)
        {
            // obj is an object array whose second element holds the fresh home data.
            object[] param = (object[])obj;
            homeData = param[1] as ThreeDayPackageHomeData;
            // Repeats SetViewInfo without reloading images, and stays on the current tab because
            // curTabIdx is unchanged.
            SetOneLibaoData();
            SetRightToggleInfo();
            SetViewRewardInfo();
            SetBottomBtnInfo();
            SetViewTimeInfo();
        }

        #endregion

        #region 点击事件

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        private void OnClickTipsClose(int conId, object obj)
        {
            // Acts only when the tips panel is open.
            if (!isShowTips)
            {
                return;
            }

            isShowTips = false;
            libaoTips.SetActive(false);
        }

        private void OnClickToggleLibao(int conId, object obj)
        {
            // Clicking the tab that is already selected does nothing.
            var tabIdx = Convert.ToInt32(obj);
            if (curTabIdx == tabIdx)
            {
                return;
            }

            curTabIdx = tabIdx;
            SetViewInfo();
        }

        private void OnClickBtnBuy(int conId, object obj)
        {
            // A bought package cannot be bought again, and a request already in flight blocks
            // repeat clicks.
            if (!CanBuyLibao())
            {
                return;
            }

            if (isBuyLibao)
            {
                return;
            }

            // The flag is set before the request and cleared after a fixed delay, not when the
            // server replies.
            isBuyLibao = true;

            var packageId = GetPackageId();
            LibaoMod.Inst.BuyLibao(curTabIdx, homeData.signPackActId, packageId);
            DelayResetBuyLibaoStatus();
        }

        private async void DelayResetBuyLibaoStatus()
        {
            // isBuyLibao clears once Delay(1500) completes.
            await Delay(1500);
            isBuyLibao = false;
        }

        private void OnClickBtnGet(int conId, object obj)
        {
            var packageId = GetPackageId();
            // Claiming uses the current day's packageId. The argument order differs from BuyLibao,
            // with the tab index passed last.
            LibaoMod.Inst.GetLibaoReward(homeData.signPackActId, packageId, curTabIdx);
        }

        /// <summary>
        /// 获取当前选中的是第几个礼包
        /// </summary>
        private int GetCurDay()
        {
            // Returns the index of the first sub-package whose selectStatus is 1, or 0 if there is
            // none. For example, statuses 2, 1, 0 give day 1.
            var index = 0;
            var items = curLibaoInfo.subPackages;
            for (var i = 0; i < items.Count; i++)
            {
                if (items[i].selectStatus != 1)
                {
                    continue;
                }

                index = i;
                break;
            }

            return index;
        }

        /// <summary>
        /// 是否可购买礼包
        /// </summary>
        private bool CanBuyLibao()
        {
            // A package counts as bought once its signStatus reaches 1.
            return curLibaoInfo.signStatus < 1;
        }

        /// <summary>
        /// 找到当前礼包id
        /// </summary>
        private int GetPackageId()
        {
            return curDaySubPackageInfo.packageId;
        }

        private void GetRewardSucc(object obj)
        {
            // obj must be a list of reward goods, and each one becomes an entry with an empty
            // color for the reward dialog.
            var rewards = obj as List<ThreeDayPackageRewardGoodsSet>;
            var items = new List<CommonReward_OneItem>();
            for (var i = 0; i < rewards.Count; i++)
            {
                CommonReward_OneItem item = new CommonReward_OneItem();
                var reward = rewards[i];
                item.icon_url = reward.icon;
                item.num = reward.num;
                item.color = String.Empty;
                items.Add(item);
            }

            DlgWkReward._ins.Open(null, null, items);
        }

        /// <summary>
        /// 点击倒计时
        /// </summary>
        private void OnClickBtnTimeTips(int conId, object obj)
        {
            // The tips toggle only when this package shows a countdown.
            if (curLibaoStyleInfo.countDownShow <= 0)
            {
                return;
            }

            isShowTips = !isShowTips;
            libaoTips.SetActive(isShowTips);
        }

        /// <summary>
        /// 点击奖励item
        /// </summary>
        private void OnClickRewardItem(int conId, object obj)
        {
            // Decodes the value set in SetViewOneRewardInfo, so 20003 gives day 2, item 3, read
            // from the current package's sub-packages.
            var idx = Convert.ToInt32(obj);
            var dayIdx = idx / 10000;
            var itemIdx = idx % 10000;
            var rewardInfo = subPackagesInfo[dayIdx].goodsSetVos[itemIdx];
            // Copies the reward's fields into the tips data that DlgWKItemTips displays.
            var clickItemTips = new ItemTipsInfo()
            {
                itemId = rewardInfo.id,
                itemType = rewardInfo.type,
                iconPath = rewardInfo.icon,
                itemName = rewardInfo.title,
                propType = rewardInfo.propType,
                goodsType = rewardInfo.goodTypeName,
                itemNumber = rewardInfo.num.ToString(),
                itemDescription = rewardInfo.goodDesc
            };
            DlgWKItemTips.Ins.Open(null, null, clickItemTips);
        }

        #endregion
    }
}
