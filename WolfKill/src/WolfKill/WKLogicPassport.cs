/*
 * Drives a passport activity dialog. Open stores the activity id and data. OnInit binds the
 * controls and then SetActivityData builds the whole view. While the dialog is shown, newer data
 * arrives through the RefreshLogicPassportData event. SetActivityData works out the theme colour
 * first, because the coloured reward area and the buy-track reward summary both read it. The top
 * panel shows either a price with a locked reward preview or an unlocked state, and the buy
 * button's value tells the click handler which case applies. Reward rows are built on demand by
 * the loop list through PassportItemController, and clicks pass buying, claiming and make-up
 * signing on to WKPassportMod or to other dialogs.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GameCode.Scripts.Manager;
using LitJson;
using IxsaRa;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WolfKill.Config;

namespace WolfKill
{
    public class WKLogicPassport : DlgBase
    {
        /// <summary>
        /// Shared instance that other dialogs use to open this one, for example through
        /// WKPassportBuyPop._ins. Field state therefore carries over between openings unless
        /// OnDestroy or SetActivityData resets it.
        /// </summary>
        public static readonly WKLogicPassport _ins = new WKLogicPassport();

        const string UIName = "WKLogicPassport";

        /// <summary>
        /// Six images taken from the item root. InitRewardPart gives the first three sprites and
        /// tints the other three.
        /// </summary>
        List<UIImage> reward_imageList = new List<UIImage>();
        /// <summary>
        /// Three texts taken from the item root, tinted by InitRewardPart.
        /// </summary>
        List<UIText> reward_txtList = new List<UIText>();
        /// <summary>
        /// Pool of reward item instances reused by RefreshBuyReward. It only grows there and is
        /// emptied only in OnDestroy.
        /// </summary>
        List<WkCommonRewardItem> rewardItemList = new List<WkCommonRewardItem>();
        /// <summary>
        /// Buy-track reward totals keyed by "type,id", rebuilt by RefreshBuyReward.
        /// </summary>
        Dictionary<string, BuyReward> rewardDic = new Dictionary<string, BuyReward>();

        UIImage picture;
        UIText txtValue;
        UIText txtTitle;
        UIText txtTime;
        UIText txtBuy;

        UIButton btnBuy;
        CanvasGroup topCanvas;

        GameObject rewardLock;
        WKUILoopList wrapContent;
        Transform rewardParent;
        Transform rewardItemTrans;
        GameObject rewardPart;

        int actId;
        WKLogicPassportData activityData;

        Coroutine coroutine;

        /// <summary>
        /// Picks which entry of passportConfigVos the top panel shows. Nothing in this class
        /// changes it from 0.
        /// </summary>
        int configIndex = 0;
        /// <summary>
        /// Key into WKPassportMod's passportTypeDic and passportColorDic. It is set from the
        /// activity's configured theme colour in SetActivityData.
        /// </summary>
        int themeColor;

        /// <summary>
        /// obj must be an object array with the activity id at index 0, boxed exactly as int
        /// because unboxing fails for other numeric types, and the data at index 1. Both values are
        /// only stored here and are used once the prefab has loaded.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object obj)
        {
            var objs = obj as object[];
            actId = (int)objs[0];
            activityData = objs[1] as WKLogicPassportData;
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            // Handlers are bound before the objects because InitUIObjs ends by building the view.
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        void InitUIEvent()
        {
            SetEvent(53, 1100, OnRewardItemUpdate);
            SetEvent(10, 1100, OnClickBuyPassport);
            SetEvent(10, 2100, OnClickGetReward);
            SetEvent(10, 3100, OnClickHelp);
            SetEvent(10, 4100, OnClickSignLogic);
        }

        void InitUIObjs()
        {
            // The indices below must follow the slot order of relatedGameObject on the prefab.
            GameObject[] gameObjects = (m_Dlg as UIMod).relatedGameObject;
            picture = gameObjects[0].GetComponent<UIImage>();
            txtValue = gameObjects[1].GetComponent<UIText>();
            txtTitle = gameObjects[2].GetComponent<UIText>();
            txtTime = gameObjects[3].GetComponent<UIText>();
            txtBuy = gameObjects[4].GetComponent<UIText>();
            btnBuy = gameObjects[5].GetComponent<UIButton>();
            // The top area starts invisible. RefreshTopPart sets alpha back to 1 in the title
            // image's load callback.
            topCanvas = gameObjects[6].GetComponent<CanvasGroup>(); topCanvas.alpha = 0f;

            UIItem itemRoot = gameObjects[7].GetComponent<UIItem>();
            rewardLock = itemRoot.relatedGameObject[0];
            wrapContent = itemRoot.relatedGameObject[1].GetComponent<WKUILoopList>();

            // Item root slots 2 to 7 give six images and slots 8 to 10 give three texts.
            // InitRewardPart relies on these counts when it picks colour entries.
            for (int i = 2; i < 8; i++)
            {
                reward_imageList.Add(itemRoot.relatedGameObject[i].GetComponent<UIImage>());
            }
            for (int i = 8; i < 11; i++)
            {
                reward_txtList.Add(itemRoot.relatedGameObject[i].GetComponent<UIText>());
            }

            rewardParent = gameObjects[8].transform;
            // The template stays hidden, so clones made from it in RefreshBuyReward also start
            // inactive.
            rewardItemTrans = gameObjects[9].transform; rewardItemTrans.gameObject.SetActive(false);
            rewardPart = gameObjects[10];

            // This runs here and not in Open because it needs every reference bound above. It uses
            // the id and data that Open stored.
            SetActivityData(actId, activityData);
        }

        public override void OnShow()
        {
            base.OnShow();
            // The listener is added on show and removed in OnHide, so only a visible dialog reacts
            // to data pushes.
            InitEventListener();
        }

        void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshLogicPassportData", RefreshLogicPassportData);
        }

        public override void OnHide(int Code)
        {
            DelEventListener();
            base.OnHide(Code);
        }

        void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshLogicPassportData", RefreshLogicPassportData);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            actId = 0;
            reward_imageList.Clear();
            reward_txtList.Clear();
            if (coroutine != null)
            {
                // The countdown runs on UIManager.instance, so it has to be stopped there.
                // Otherwise it would keep writing to txtTime after the dialog is destroyed.
                UIManager.instance.StopCoroutine(coroutine);
                coroutine = null;
            }
            rewardItemList.Clear();
            rewardDic.Clear();
        }

        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Public so callers can push a new activity into an open dialog. themeColor must be set
        /// before InitRewardPart and RefreshTopPart, because RefreshBuyReward builds sprite names
        /// from it.
        /// </summary>
        public void SetActivityData(int actId, WKLogicPassportData activityData)
        {
            rewardDic.Clear();
            this.actId = actId;
            this.activityData = activityData;
            themeColor = Singleton<WKPassportMod>.Inst.GetPassportColorType(ConfTableActivityDailyMain.Get(actId).themeColor);
            InitTimer();
            InitRewardPart();
            RefreshTopPart();
            // Tells the loop list how many reward rows there are. Each row is then filled through
            // OnRewardItemUpdate. The event refresh path passes false as the third argument
            // instead of true.
            wrapContent.SetDataNum(activityData.passportRewards.Count, 0, true, true);
        }

        /// <summary>
        /// Payload of the RefreshLogicPassportData event. A null payload is ignored. Only the top
        /// panel and the list are redrawn; the theme, the colours and the countdown stay as they
        /// were.
        /// </summary>
        void RefreshLogicPassportData(object obj)
        {
            if (obj == null)
                return;
            activityData = obj as WKLogicPassportData;
            RefreshTopPart();
            wrapContent.SetDataNum(activityData.passportRewards.Count, 0, false, true);
        }

        void RefreshTopPart()
        {
            long buyConfigId = 0;
            PassportConfigVo vo = activityData.passportConfigVos[configIndex];
            // The top area stays transparent until this load callback runs.
            HttpLoad.inst.LoadGif(vo.passportTitleImg, picture, () => { topCanvas.alpha = 1; });
            txtTitle.text = vo.passportTitle;
            txtValue.text = vo.discount + "%";
            // buyStatus 0 shows the price, the lock and the reward preview, and leaves the button
            // value at 0 so a click opens the buy pop. Any other status shows the unlocked text
            // and sets the value to -1, which OnClickBuyPassport ignores.
            if (vo.buyStatus == 0)
            {
                txtBuy.text = vo.price + "元";
                rewardLock.SetActive(true);
                btnBuy.value = buyConfigId;
                rewardPart.SetActive(true);
                RefreshBuyReward();
            }
            else
            {
                txtBuy.text = "<color=#C5AE7C>已解锁</color>";
                rewardLock.SetActive(false);
                btnBuy.value = -1;
                rewardPart.SetActive(false);
            }
        }

        void InitTimer()
        {
            // Stops any earlier countdown, so calling SetActivityData again does not leave two
            // coroutines writing the same text.
            if (coroutine != null)
            {
                UIManager.instance.StopCoroutine(coroutine);
                coroutine = null;
            }
            var countDown = activityData.countDownTime;
            coroutine = UIManager.instance.StartCoroutine(CountDown(countDown));
        }

        /// <summary>
        /// Each pass shows the remaining value, waits 60 seconds, then subtracts one. For example,
        /// a countdown of 3 shows 3, 2 and 1 a minute apart and then the ended text. A value of 0
        /// or less goes straight to the ended text.
        /// </summary>
        IEnumerator CountDown(long countdown)
        {
            WaitForSeconds second = new WaitForSeconds(60f);
            while (countdown > 0)
            {
                txtTime.text = WkCommonMod.GetTimeCountDownMin(countdown);
                yield return second;
                countdown--;
            }
            txtTime.text = "已结束";
        }

        void RefreshBuyReward()
        {
            // Cleared first because the counts below are added up.
            rewardDic.Clear();
            List<BuyReward> rightBuyRewards;
            for (int i = 0; i < activityData.passportRewards.Count; i++)
            {
                // Only reward levels the player has already reached count toward the summary.
                if (activityData.userPassportLevel >= activityData.passportRewards[i].level)
                {
                    for (int j = 0; j < activityData.passportRewards[i].rewards[(int)PassportType.Buy].goods.Count; j++)
                    {
                        WKCommonRewardData data = activityData.passportRewards[i].rewards[(int)PassportType.Buy].goods[j];
                        // Goods with the same type and id are merged. For example, level 1 giving
                        // num 10 and level 2 giving num 20 of the same goods, at player level 2,
                        // produce one entry with count 30.
                        if (!rewardDic.ContainsKey($"{data.type},{data.id}"))
                        {
                            BuyReward buyReward = new BuyReward();
                            buyReward.data = data;
                            buyReward.count = data.num;
                            rewardDic.Add($"{data.type},{data.id}", buyReward);
                        }
                        else
                        {
                            rewardDic[$"{data.type},{data.id}"].count += data.num;
                        }
                    }
                }
            }
            rightBuyRewards = new List<BuyReward>();
            foreach (var t in rewardDic.Values)
            {
                rightBuyRewards.Add(t);
            }
            for (int i = 0; i < rightBuyRewards.Count; i++)
            {
                WkCommonRewardItem rewardItem;
                // The pool grows by cloning the hidden template only when it has fewer items than
                // there are entries.
                if (rewardItemList.Count < i + 1)
                {
                    rewardItem = GameObject.Instantiate(rewardItemTrans, rewardParent).GetComponent<WkCommonRewardItem>();
                    rewardItemList.Add(rewardItem);
                }
                else
                {
                    rewardItem = rewardItemList[i];
                }
                // Clones come from the inactive template, so each one must be switched on here.
                rewardItem.SetActive(true);
                rewardItem.SetData(rightBuyRewards[i].data);
                // The item background sprite name is built from the theme's entry in
                // passportTypeDic.
                rewardItem.SetLocalImageDi("txz_" + Singleton<WKPassportMod>.Inst.passportTypeDic[themeColor] + "_itembg_1");
                rewardItem.SetNum(rightBuyRewards[i].count);
            }
            // Pool items beyond the current entry count are hidden, not destroyed, so a later
            // refresh can reuse them.
            if (rewardItemList.Count > rightBuyRewards.Count)
            {
                for (int i = rightBuyRewards.Count; i < rewardItemList.Count; i++)
                {
                    rewardItemList[i].SetActive(false);
                }
            }
        }

        void InitRewardPart()
        {
            for (int i = 0; i < reward_imageList.Count; i++)
            {
                // Images 0 to 2 get sprites titlebg_1 to titlebg_3. Images 3 to 5 take colour
                // entries 0 to 2, and the texts take entries 3 to 5, so the theme's colour list
                // needs at least six entries. For example, image 4 uses entry 1.
                if (i <= 2)
                {
                    reward_imageList[i].SetSprite($"txz_{Singleton<WKPassportMod>.Inst.passportTypeDic[themeColor]}_titlebg_{i+1}");
                }
                else
                {
                    Color color = new Color();
                    // If the colour string does not parse, that image keeps its current colour.
                    if (ColorUtility.TryParseHtmlString(Singleton<WKPassportMod>.Inst.passportColorDic[themeColor][i - 3], out color))
                    {
                        reward_imageList[i].color = color;
                    }
                }
            }
            for (int i = 0; i < reward_txtList.Count; i++)
            {
                Color color = new Color();
                if (ColorUtility.TryParseHtmlString(Singleton<WKPassportMod>.Inst.passportColorDic[themeColor][i + 3], out color))
                {
                    reward_txtList[i].color = color;
                }
            }
        }

        void OnRewardItemUpdate(int a, object b)
        {
            // Row building is handed to PassportItemController. It gets the list name, the row
            // factory and setter, the rewards, the player's level and the theme.
            PassportItemController.UpTypesItem(
                a,
                b,
                m_Cmp,
                "rewardList",
                LogicPassportItem.Make,
                LogicPassportItem.SetItem,
                activityData.passportRewards,
                activityData.userPassportLevel,
                themeColor);
        }

        void OnClickBuyPassport(int conId, object obj)
        {
            // -1 is the value RefreshTopPart puts on the button once the passport is bought.
            if (Convert.ToInt32(obj) == -1)
            {
                return;
            }
            // Opens the buy pop with the LogicPassport type, this activity id and the current
            // data.
            WKPassportBuyPop._ins.Open(null, null, new object[] { ActivityType.LogicPassport, actId, activityData });
        }

        void OnClickGetReward(int conId, object obj)
        {
            Singleton<WKPassportMod>.Inst.GetPassportReward(ActivityType.LogicPassport, actId);
        }

        void OnClickHelp(int conId, object obj)
        {
            var data = ConfTableActivityDailyMain.Get(actId);
            var parmar = new DlgWkSimpleHelpParam()
            {
                titleText = WkStrHelper.GetSafeStr(10191100),
                infoText = WkStrHelper.GetSafeStr(data.desc),
            };
            DlgWkSimpleHelp._ins.Open(null, null, parmar);
        }

        void OnClickSignLogic(int conId, object obj)
        {
            // The cost type and amount come from signPriceInfo. The confirm button shows the
            // amount and the currency icon.
            string moneyName = WkCommonMod.GetMoneyNameByType((eCostType)activityData.signPriceInfo.costMoneyType);
            string desc = string.Format("是否花费{0}{1}完成补签？", activityData.signPriceInfo.costMoneyNum, moneyName);
            var param = new DialogCommonParam()
            {
                text = desc,
                leftBtnText = WkStrHelper.GetSafeStr(10180002),
                rightBtnText = activityData.signPriceInfo.costMoneyNum.ToString(),
                leftBtnAction = () =>
                {
                },
                rightBtnAction = () =>
                {
                    // The clicked control's value is taken as the day index and converted only
                    // when the player confirms.
                    int dayIndex = Convert.ToInt16(obj);
                    Singleton<WKPassportMod>.Inst.SignLogicPassport(actId, dayIndex);
                },
                btnSpriteName = WkCommonMod.GetMoneyIconNameByType((eCostType)activityData.signPriceInfo.costMoneyType)
            };
            DialogCommon._ins.Open(null, null, param);
        }

        /// <summary>
        /// One merged buy-track reward with its running total.
        /// </summary>
        class BuyReward
        {
            public WKCommonRewardData data;
            public int count;
        }
    }
}
