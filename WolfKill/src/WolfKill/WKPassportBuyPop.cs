/*
 * Shows the purchase offer for a passport and sends the buy request. Open stores the activity
 * type, the activity id and the passport data. When the prefab initialises, InitView fills the
 * discount and price from the first config entry and builds two buy-track reward summaries. The
 * top summary counts rewards up to the level of the last reward entry; the bottom one counts up to
 * the player's current level. The buy button calls BuyPassportDuanwei for DuanweiReward and
 * BuyPassport for any other type, and a short lock blocks repeated clicks.
 */
using IxsaRa;
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class WKPassportBuyPop : DlgBase
    {
        public static readonly WKPassportBuyPop _ins = new WKPassportBuyPop();

        const string UIName = "WKPassportBuyPop";

        Transform topContent;
        Transform bottomContent;
        Transform rewardItemTrans;
        UIText valueText;
        UIText buyText;

        ActivityType actType;
        int actId;

        WKPassportData passportData;

        /// <summary>
        /// Each summary has its own item pool and its own totals dictionary keyed by "type,id", so
        /// the two never share instances.
        /// </summary>
        List<WkCommonRewardItem> topRewardItemList = new List<WkCommonRewardItem>();
        Dictionary<string, BuyReward> topRewardDic = new Dictionary<string, BuyReward>();
        List<WkCommonRewardItem> bottomRewardItemList = new List<WkCommonRewardItem>();
        Dictionary<string, BuyReward> bottomRewardDic = new Dictionary<string, BuyReward>();

        /// <summary>
        /// Set while a purchase request has just been sent. DelayResetBuyPassportStatus clears it.
        /// </summary>
        bool isBuyPassport = false;

        /// <summary>
        /// obj must be an object array: the boxed ActivityType, the boxed int activity id, then the
        /// passport data.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object obj)
        {
            object[] objs = obj as object[];
            actType = (ActivityType)objs[0];
            actId = (int)objs[1];
            passportData = objs[2] as WKPassportData;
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
            SetEvent(10, -1, OnClickBtnClose);
            SetEvent(10, 5000, OnClickBuyPassport);
        }

        void InitUIObjs()
        {
            GameObject[] gameObjects = (m_Dlg as UIMod).relatedGameObject;
            topContent = gameObjects[0].transform;
            bottomContent = gameObjects[1].transform;
            rewardItemTrans = gameObjects[2].transform;
            valueText = gameObjects[3].GetComponent<UIText>();
            buyText = gameObjects[4].GetComponent<UIText>();
            // The view is built at init time, from the data stored by Open.
            InitView();
        }

        public override void OnShow()
        {
            base.OnShow();
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Resets the click lock and empties the pools and totals, so the next build starts
            // from nothing.
            isBuyPassport = false;
            topRewardItemList.Clear();
            topRewardDic.Clear();
            bottomRewardItemList.Clear();
            bottomRewardDic.Clear();
        }

        public override void Clear()
        {
            base.Clear();
        }

        void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        void InitView()
        {
            // The offer always uses config entry 0; OnClickBuyPassport uses the same index.
            int buyIndex = 0;
            PassportConfigVo vo = passportData.passportConfigVos[buyIndex];

            valueText.text = vo.discount + "%";
            buyText.text = vo.price + "元";

            // Uses the level of the last reward entry as the limit. When the levels are in
            // ascending order this takes in every level, showing everything the pass can give.
            RefreshReward(topRewardDic, topRewardItemList, topContent, passportData.passportRewards[passportData.passportRewards.Count - 1].level);
            RefreshReward(bottomRewardDic, bottomRewardItemList, bottomContent, passportData.userPassportLevel);
        }

        /// <summary>
        /// Adds onto whatever rewardDic already holds; it does not clear it first. Pooled items are
        /// reused, extras are hidden, and new ones are cloned from rewardItemTrans under parent.
        /// </summary>
        void RefreshReward(Dictionary<string, BuyReward> rewardDic, List<WkCommonRewardItem> rewardItemList, Transform parent, int level)
        {
            List<BuyReward> rightBuyRewards;
            for (int i = 0; i < passportData.passportRewards.Count; i++)
            {
                if ( level >= passportData.passportRewards[i].level)
                {
                    for (int j = 0; j < passportData.passportRewards[i].rewards[(int)PassportType.Buy].goods.Count; j++)
                    {
                        WKCommonRewardData data = passportData.passportRewards[i].rewards[(int)PassportType.Buy].goods[j];
                        // Same goods, same key: the counts are added up instead of making a second
                        // item.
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
                // The pool grows only when there are more entries than items.
                if (rewardItemList.Count < i + 1)
                {
                    rewardItem = GameObject.Instantiate(rewardItemTrans, parent).GetComponent<WkCommonRewardItem>();
                    rewardItemList.Add(rewardItem);
                }
                else
                {
                    rewardItem = rewardItemList[i];
                }
                rewardItem.SetActive(true);
                rewardItem.SetData(rightBuyRewards[i].data);
                rewardItem.SetNum(rightBuyRewards[i].count);
            }
            // Surplus items are hidden so they can be reused later.
            if (rewardItemList.Count > rightBuyRewards.Count)
            {
                for (int i = rightBuyRewards.Count; i < rewardItemList.Count; i++)
                {
                    rewardItemList[i].SetActive(false);
                }
            }
        }

        void OnClickBuyPassport(int conId, object obj)
        {
            // Clicks are ignored until the lock clears.
            if (isBuyPassport)
            {
                return;
            }
            isBuyPassport = true;
            int buyIndex = 0;
            PassportConfigVo vo = passportData.passportConfigVos[buyIndex];
            // DuanweiReward buys with the goods id, the passport level and the index. Any other
            // type sends the goods id, the activity type, the activity id and the index.
            if(actType == ActivityType.DuanweiReward)
            {
                Singleton<WKPassportMod>.Inst.BuyPassportDuanwei(vo.goodsId, vo.passportLevel, buyIndex);
            }
            else
            {
                Singleton<WKPassportMod>.Inst.BuyPassport(vo.goodsId, actType, actId, buyIndex);
            }
            // The reset is scheduled whatever the result of the purchase.
            DelayResetBuyPassportStatus();
        }

        /// <summary>
        /// Clears the lock once Delay(1500) completes. Clicks in between are ignored by
        /// OnClickBuyPassport.
        /// </summary>
        async void DelayResetBuyPassportStatus()
        {
            await Delay(1500);
            isBuyPassport = false;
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
