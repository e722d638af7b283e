/*
 * Lists gift packs from "GetShopGoodsList_RefreshLiBao" and buys one for the player given to Open,
 * who may be the current user or another player. Buying for yourself calls ShopBuyLibao directly.
 * Buying for someone else first shows a confirmation dialog with their name and UID, then buys and
 * sends a DaDian report on confirm. "ShopBuyLibaoSucc" shows the bought pack's goods in the common
 * reward dialog and requests the shop goods list again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxsaRa;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// 商城->旧－>礼包
    /// </summary>
    public class DlgWKShop_LiBao : DlgBase
    {
        public static readonly DlgWKShop_LiBao _ins = new DlgWKShop_LiBao();

        private const string UIName = "DlgWKShop_LiBao";
        private WKUIList uiLiBaoList;

        List<WKShopBaseData> goodsList = new List<WKShopBaseData>();

        /// <summary>
        /// Set only when Open receives an object[] with at least two elements; otherwise the value
        /// from an earlier Open remains, and Clear does not reset it.
        /// </summary>
        private int curPlayerUid;
        private string curPlayerName;

        public override void Open(System.Action closeF, Transform trs, object obj)
        {
            if (obj != null)
            {
                var objs = obj as object[];
                if (objs != null && objs.Length > 1)
                {
                    // Direct casts: element 0 must be a boxed int and element 1 a string,
                    // otherwise an InvalidCastException is thrown.
                    curPlayerUid = (int)objs[0];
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

            uiLiBaoList = objs[0].GetComponent<WKUIList>();
        }

        public override void OnShow()
        {
            base.OnShow();

            InitEventListener();
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("GetShopGoodsList_RefreshLiBao", RefreshView);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ShopBuyLibaoSucc", BuyLibaoSucc);
        }

        public override void OnHide(int Code)
        {
            DelEventListener();
            base.OnHide(Code);
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("GetShopGoodsList_RefreshLiBao", RefreshView);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ShopBuyLibaoSucc", BuyLibaoSucc);
        }

        public override void OnDestroy()
        {
            uiLiBaoList.DestroyAllCells();
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        #region 刷新商城物品
        private void RefreshOneCell(int idx, GameObject cellObj)
        {
            cellObj.GetComponent<WKShopLiBaoCell>().SetData(idx, goodsList[idx]);
        }

        private void RefreshView(object obj)
        {
            if (null == obj)
            {
                return;
            }
            // The payload replaces goodsList, which RefreshOneCell and both purchase handlers
            // index.
            goodsList = obj as List<WKShopBaseData>;
            uiLiBaoList.CreateStatic(RefreshOneCell, goodsList.Count);
        }
        #endregion

        #region 业务代码
        private void BuyLibaoSucc(object obj)
        {
            if (null == obj) return;

            // obj is converted to a string and then parsed, so a boxed int and its text form both
            // work; the result indexes goodsList as it is at that moment.
            int idx = Convert.ToInt32(obj.ToString());

            // The reward dialog shows the goods of the pack at that index, under a title looked up
            // by string id.
            WKCommonRewardParam param = new WKCommonRewardParam()
            {
                useNativeSize = false,
                title = WkStrHelper.GetSafeStr(10190268),
                rewardList = goodsList[idx].goods
            };
            DlgWkCommonReward._ins.Open(null, null, param);
            // After the reward dialog opens, WKShopMod is asked for the shop goods list again with
            // arguments (0, 0).
            Singleton<WKShopMod>.Inst.GetShopGoodList(0, 0);
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        private void OnClickBtnBuy(int conId, object obj)
        {
            // Without a positive uid from Open there is no recipient, so the click only logs an
            // error.
            if (curPlayerUid <= 0)
            {
                Debugger.LogError("===========参数错误，curPlayerUid值错误============");
                return;
            }
            // obj is the clicked cell's index into goodsList; both purchase paths send that index
            // along with the pack's packageID and the recipient uid.
            int idx = Convert.ToInt32(obj);
            int packageId = goodsList[idx].packageID;

            // A purchase for the current user's own uid skips the confirmation dialog.
            if (curPlayerUid == Store.userData.uid)
            {
                //自己
                Singleton<WKShopMod>.Inst.ShopBuyLibao(idx, packageId, curPlayerUid);
                return;
            }
            //赠送礼包
            
            CommonUIUtils.ShowDialogCommon(string.Format("确认赠送:{0}\nUID:{1}",curPlayerName,curPlayerUid), 10180002, 10180001, () =>
             {
                 // Runs only after the user confirms. idx and packageId are captured locals, while
                 // curPlayerUid and curPlayerName are read from the fields when the confirmation
                 // runs.
                 Singleton<WKShopMod>.Inst.ShopBuyLibao(idx, packageId, curPlayerUid);

                 string uidStr = string.Format("{0}", curPlayerUid);
                 // Sends a DaDian report keyed "wolf_game" with the recipient uid as text, after
                 // the purchase request.
                 DaDianSystem.DaDian(new KeyValueEntry<string, string>("wolf_game", uidStr), "wolf_game", "wolf_game", "");
             });
        }

        #endregion
    }
}
