/*
 * Shows the month-card shop for the recipient passed in on open, and turns button clicks into
 * claim, buy or renew requests to WKShopMod. RefreshView replaces goodsList with the server list
 * and rebuilds one cell per card. The success events that come back carry the row index, which the
 * handlers use to open the reward dialog, update that card's status or remaining limit, and redraw
 * only its cell. Gifts to another player go through a confirmation dialog first, while the
 * player's own purchases are sent at once. Handlers are attached in OnShow and detached in OnHide,
 * so replies that arrive while the dialog is hidden are not handled.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using IxsaRa;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.UI;
using WolfKill.Config;

namespace WolfKill
{
    /// <summary>
    /// 商城->旧－>月卡
    /// </summary>
    public class DlgWKShop_MonthCard : DlgBase
    {
        public static readonly DlgWKShop_MonthCard _ins = new DlgWKShop_MonthCard();

        private const string UIName = "DlgWKShop_MonthCard";
        private WKUIList uiMCList;

        /// <summary>
        /// Row indices throughout this dialog point into this list, from the cell data to the
        /// success payloads and ConfirmBuy. It is only ever replaced as a whole, by RefreshView.
        /// </summary>
        List<WKShopBaseData> goodsList = new List<WKShopBaseData>();

        /// <summary>
        /// Must be above 0 before any buy. When it equals the player's own uid, requests are sent
        /// without confirmation.
        /// </summary>
        private int curPlayerUid;
        private string curPlayerName;


        public override void Open(System.Action closeF, Transform trs, object obj)
        {
            if (obj != null)
            {
               var objs = obj as object[];
               // Same recipient contract as the pack dialog: object[] { uid (int), name (string)
               // }. Otherwise, values from the last opening remain.
               if (objs != null && objs.Length > 1)
                {
                    curPlayerUid = (int)objs[0];
                    // These are direct casts, so the elements must be a boxed int and a string;
                    // any other type throws.
                    curPlayerName = (string)objs[1];
                }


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
            SetEvent((int)CtlType.Button, (int)BtnId.Close, OnClickBtnClose);
            SetEvent((int)CtlType.Button, (int)BtnId.Sure, OnClickBtnBuy);
        }

        private void InitUIObjs()
        {
            GameObject[] objs = ((UIMod)m_Dlg).relatedGameObject;

            uiMCList = objs[0].GetComponent<WKUIList>();
        }

        public override void OnShow()
        {
            base.OnShow();

            InitEventListener();
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("GetShopGoodsList_RefreshYueKa", RefreshView);
            // Buy, renew and claim each have their own success event, and each one carries the row
            // index as its payload.
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ShopBuyMonthCardSucc", BuyMonthCardSucc);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ShopRenewMonthCardSucc", RenewMonthCardSucc);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ShopGetMonthCardRewardSucc", GetMonthCardRewardSucc);
        }

        public override void OnHide(int Code)
        {
            DelEventListener();
            base.OnHide(Code);
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("GetShopGoodsList_RefreshYueKa", RefreshView);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ShopBuyMonthCardSucc", BuyMonthCardSucc);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ShopRenewMonthCardSucc", RenewMonthCardSucc);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ShopGetMonthCardRewardSucc", GetMonthCardRewardSucc);
        }

        public override void OnDestroy()
        {
            uiMCList.DestroyAllCells();
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        #region 刷新面板
        private void RefreshOneCell(int idx, GameObject cellObj)
        {
            cellObj.GetComponent<WKShopMonthCardCell>().SetData(idx, goodsList[idx]);
        }

        private void RefreshView(object obj)
        {
            if (null == obj)
            {
                return;
            }
            goodsList = obj as List<WKShopBaseData>;
            // CreateStatic builds one cell per card and fills each through RefreshOneCell, so a
            // cell's index always equals its goodsList index.
            uiMCList.CreateStatic(RefreshOneCell, goodsList.Count);
        }
        #endregion


        #region 业务代码
        private void BuyMonthCardSucc(object obj)
        {
            if (null == obj) return;

            // The payload is the goodsList index of the card.
            int idx = Convert.ToInt32(obj.ToString());
            MonthCardBuySucc(idx, 1);
        }

        private void RenewMonthCardSucc(object obj)
        {
            if (null == obj) return;

            int idx = Convert.ToInt32(obj.ToString());
            var itemData = goodsList[idx];
            //在limit上加上配置表中的天数
            int limitBefore = itemData.packageSubTitle;
            // For example, a card with 5 days left and 30 days configured for its sn ends up at
            // 35. The item in goodsList is changed in place, so the redraw below reads the new
            // limit.
            int limitThen = limitBefore + ConfTableShopBase.Get(itemData.sn).packageSubTitle;
            goodsList[idx].packageSubTitle = limitThen;

            // A purchase sets status 1, while a renewal and a claimed reward both set status 2.
            // The cell text is redrawn from it.
            MonthCardBuySucc(idx, 2);
        }

        /// <summary>
        /// Shared by purchase and renewal. It opens the reward dialog with the card's goods, then
        /// stores the new status and redraws that card's limit text. A cell must already exist at
        /// idx.
        /// </summary>
        private void MonthCardBuySucc(int idx, int status)
        {
            WKCommonRewardParam param = new WKCommonRewardParam()
            {
                useNativeSize = false,
                title = WkStrHelper.GetSafeStr(10190268),
                rewardList = goodsList[idx].goods
            };
            DlgWkCommonReward._ins.Open(null, null, param);

            // The existing cell is updated in place instead of rebuilding the whole list.
            var cell = uiMCList.GetCellByIndex(idx).GetComponent<WKShopMonthCardCell>();
            // Status is stored before SetLimitStr, which reads it together with packageSubTitle to
            // build the text.
            goodsList[idx].status = status;
            cell.SetLimitStr(goodsList[idx]);

        }

        /// <summary>
        /// A claim only marks the card as status 2 and redraws its text. Unlike a purchase, it
        /// opens no reward dialog here.
        /// </summary>
        private void GetMonthCardRewardSucc(object obj)
        {
            if (null == obj) return;

            int idx = Convert.ToInt32(obj.ToString());
            var cell = uiMCList.GetCellByIndex(idx).GetComponent<WKShopMonthCardCell>();
            goodsList[idx].status = 2;
            cell.SetLimitStr(goodsList[idx]);
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }
        private void OnClickBtnBuy(int conId, object obj)
        {
            if (curPlayerUid <= 0)
            {
                Debugger.LogError("===========参数错误，curPlayerUid值错误============");
                return;
            }

            // The index encodes both action and row, as cardType * 10000 + row. ConfirmBuy splits
            // it apart again.
            int index = Convert.ToInt32(obj);
            if (curPlayerUid == Store.userData.uid)
            {
                //自己
                ConfirmBuy(index);
                return;
            }
            //赠送月卡
            CommonUIUtils.ShowDialogCommon(string.Format("确认赠送:{0}\nUID:{1}", curPlayerName, curPlayerUid), 10180002, 10180001, () =>
            {
                // Here tracking is sent before the request, the reverse of the pack dialog.
                string uidStr = string.Format("{0}", curPlayerUid);
                DaDianSystem.DaDian(new KeyValueEntry<string, string>("wolf_game", uidStr), "wolf_game", "wolf_game", "");

                // ConfirmBuy reads goodsList when the dialog is confirmed, not at the time of the
                // click.
                ConfirmBuy(index);
            });
        }

        private void ConfirmBuy(int index)
        {
            // For example, 10003 means cardType 1 (claim) on row 3, 20003 renews row 3, and 3 buys
            // row 3. Rows must stay below 10000.
            int cardType = index / 10000;
            int tag = index % 10000;
            // sn identifies the card for a claim, and packageId is used for a purchase or renewal.
            int sn = goodsList[tag].sn;
            int packageId = goodsList[tag].packageID;

            // cardType 1 claims the reward. Any other value buys, and the request is flagged as a
            // renewal only when cardType is 2.
            if (cardType == 1)
            {
                //领取
                Singleton<WKShopMod>.Inst.GetMonthCardReward(tag, sn);
            }
            else
            {
                //购买
                //cardType == 2 || cardType == 0  cardType == 2续费
                Singleton<WKShopMod>.Inst.ShopBuyMonthCard(tag, packageId, cardType == 2, curPlayerUid);
            }
        }
        #endregion
    }
}
