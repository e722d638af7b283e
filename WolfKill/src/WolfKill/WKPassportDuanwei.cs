/*
 * Drives the passport dialog for the DuanweiReward activity. It is built like the logic passport
 * dialog but has no activity id, countdown or theme colours. Open stores the WKPassportData;
 * OnInit binds the controls, and SetPassportData builds the top purchase panel and the loop list.
 * While the dialog is shown, the RefreshPassportDuanweiData event replaces the data and redraws
 * both. The top panel shows either the price with a lock and a summary of buy-track rewards
 * already reached, or an unlocked state, and the buy button's value tells the click handler which.
 * Clicks open the buy pop, claim rewards or show help.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GameCode.Scripts.Manager;
using LitJson;
using IxsaRa;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class WKPassportDuanwei : DlgBase
    {
        public static readonly WKPassportDuanwei _ins = new WKPassportDuanwei();

        const string UIName = "WKPassportDuanwei";

        /// <summary>
        /// Pool of reward item instances. It grows only in RefreshBuyReward and is emptied in
        /// OnDestroy.
        /// </summary>
        List<WkCommonRewardItem> rewardItemList = new List<WkCommonRewardItem>();
        /// <summary>
        /// Buy-track reward totals keyed by "type,id".
        /// </summary>
        Dictionary<string, BuyReward> rewardDic = new Dictionary<string, BuyReward>();

        UIImage picture;
        UIText txtValue;
        UIText txtTitle;
        UIText txtSubTitle;
        UIText txtBuy;

        UIButton btnBuy;
        GameObject lockBuy;
        WKUILoopList wrapContent;

        CanvasGroup topCanvas;
        Transform rewardParent;
        Transform rewardItemTrans;
        GameObject rewardPart;

        WKPassportData passportData;

        public override void Open(Action closeF, Transform trs, object param)
        {
            // Unlike the other dialogs, param is the data object itself, not an array.
            passportData = param as WKPassportData;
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
            SetEvent(53, 1000, OnPassportDuanweiItemUpdate);
            SetEvent(10, 1000, OnClickBuyPassport);
            SetEvent(10, 2000, OnClickGetReward);
            SetEvent(10, 3000, OnClickHelp);
        }

        void InitUIObjs()
        {
            GameObject[] gameObjects = (m_Dlg as UIMod).relatedGameObject;
            picture = gameObjects[0].GetComponent<UIImage>();
            txtValue = gameObjects[1].GetComponent<UIText>();
            txtTitle = gameObjects[2].GetComponent<UIText>();
            txtSubTitle = gameObjects[3].GetComponent<UIText>();
            txtBuy = gameObjects[4].GetComponent<UIText>();
            btnBuy = gameObjects[5].GetComponent<UIButton>();
            lockBuy = gameObjects[6];
            wrapContent = gameObjects[7].GetComponent<WKUILoopList>();

            // Kept invisible until the title image's load callback in RefreshTopPart sets alpha to
            // 1.
            topCanvas = gameObjects[8].GetComponent<CanvasGroup>(); topCanvas.alpha = 0f;
            rewardParent = gameObjects[9].transform;
            // The template is hidden, so clones start inactive and RefreshBuyReward must switch
            // them on.
            rewardItemTrans = gameObjects[10].transform; rewardItemTrans.gameObject.SetActive(false);
            rewardPart = gameObjects[11];

            // Builds the view now that every reference is bound.
            SetPassportData(passportData);
        }

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
        }

        void InitEventListener()
        {
            // Added on show and removed in OnHide, so only a visible dialog handles data pushes.
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshPassportDuanweiData", RefreshPassportDuanweiData);
        }

        public override void OnHide(int Code)
        {
            DelEventListener();
            base.OnHide(Code);
        }

        void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshPassportDuanweiData", RefreshPassportDuanweiData);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            rewardItemList.Clear();
            rewardDic.Clear();
        }

        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Public so callers can push new data. RefreshTopPart also rebuilds the reward summary
        /// when the passport is not yet bought.
        /// </summary>
        public void SetPassportData(WKPassportData passportData)
        {
            rewardDic.Clear();
            this.passportData = passportData;
            RefreshTopPart();
            // Sets the loop list's row count. Rows are filled through OnPassportDuanweiItemUpdate.
            wrapContent.SetDataNum(passportData.passportRewards.Count, 0, true, true);
        }

        /// <summary>
        /// A null payload is ignored. The refresh passes false as the third argument, where
        /// SetPassportData passes true.
        /// </summary>
        void RefreshPassportDuanweiData(object obj)
        {
            if (obj == null)
                return;
            passportData = obj as WKPassportData;
            RefreshTopPart();
            wrapContent.SetDataNum(passportData.passportRewards.Count, 0, false, true);
        }

        void OnPassportDuanweiItemUpdate(int a, object b)
        {
            // Same controller pattern as the logic dialog, but through UpDuanweiItem and without a
            // theme value.
            PassportItemController.UpDuanweiItem(
                a,
                b,
                m_Cmp,
                "passportList",
                PassportDuanweiItem.Make,
                PassportDuanweiItem.SetItem,
                passportData.passportRewards,
                passportData.userPassportLevel);
        }

        void RefreshTopPart()
        {
            // Config entry 0 drives the panel, and the same index becomes the buy button's value
            // when not bought.
            int buyIndex = 0;
            PassportConfigVo vo = passportData.passportConfigVos[buyIndex];
            HttpLoad.inst.LoadGif(vo.passportTitleImg, picture, () => { topCanvas.alpha = 1; });
            txtTitle.text = vo.passportTitle;
            txtSubTitle.text = vo.passportSubTitle;
            // Hides the subtitle's parent when the subtitle is null or empty.
            txtSubTitle.transform.parent.gameObject.SetActive(!string.IsNullOrEmpty(vo.passportSubTitle));
            txtValue.text = vo.discount + "%";
            // buyStatus 0 shows the price, the lock and the reward preview. Any other status shows
            // the unlocked text and sets the button value to -1.
            if (vo.buyStatus == 0)
            {
                txtBuy.text = vo.price + "元";
                lockBuy.SetActive(true);
                btnBuy.value = buyIndex;
                rewardPart.SetActive(true);
                RefreshBuyReward();
            }
            else
            {
                txtBuy.text = "<color=#C5AE7C>已解锁</color>";
                lockBuy.SetActive(false);
                btnBuy.value = -1;
                rewardPart.SetActive(false);
            }
        }

        /// <summary>
        /// Adds up the buy-track goods of every level the player has reached, merged by type and
        /// id. For example, num 5 at level 1 and num 5 at level 3, at player level 3, give one item
        /// showing 10.
        /// </summary>
        void RefreshBuyReward()
        {
            rewardDic.Clear();
            List<BuyReward> rightBuyRewards;
            for (int i = 0; i < passportData.passportRewards.Count; i++)
            {
                if ( passportData.userPassportLevel >= passportData.passportRewards[i].level)
                {
                    for (int j = 0; j < passportData.passportRewards[i].rewards[(int)PassportType.Buy].goods.Count; j++)
                    {
                        WKCommonRewardData data = passportData.passportRewards[i].rewards[(int)PassportType.Buy].goods[j];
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
                // Clones the template only when the pool is shorter than the entry list.
                if (rewardItemList.Count < i + 1)
                {
                    rewardItem = GameObject.Instantiate(rewardItemTrans, rewardParent).GetComponent<WkCommonRewardItem>();
                    rewardItemList.Add(rewardItem);
                }
                else
                {
                    rewardItem = rewardItemList[i];
                }
                // Switched on because clones of the hidden template start inactive.
                rewardItem.SetActive(true);
                rewardItem.SetData(rightBuyRewards[i].data);
                rewardItem.SetNum(rightBuyRewards[i].count);
            }
            // Hides pooled items past the current entry count.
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
            // -1 marks a passport that is already bought; RefreshTopPart sets it.
            if (Convert.ToInt32(obj) == -1)
            {
                return;
            }
            // Passes 0 as the activity id. The buy pop sends DuanweiReward purchases through
            // BuyPassportDuanwei, which does not take that id.
            WKPassportBuyPop._ins.Open(null, null, new object[] { ActivityType.DuanweiReward, 0, passportData });
        }

        void OnClickGetReward(int conId, object obj)
        {
            // No arguments are needed: the claim goes through WKPassportMod's DuanweiReward path.
            Singleton<WKPassportMod>.Inst.GetPassportDuanweiReward();
        }

        void OnClickHelp(int conId, object obj)
        {
            // Both help strings come from fixed string ids, while the logic dialog reads its text
            // from the activity config.
            var parmar = new DlgWkSimpleHelpParam()
            {
                titleText = WkStrHelper.GetSafeStr(10191100),
                infoText = WkStrHelper.GetSafeStr(10220002),
            };
            DlgWkSimpleHelp._ins.Open(null, null, parmar);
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
