/*
 * Runs the shop shell and its buy confirmation. DlgWKShop shows either the user's own shop or a
 * gift view for another player. Open takes the target uid, name and tab from an object array.
 * RefreshViewInfo then decides isSelf, builds the tab-to-panel array and tab-to-action map, fills
 * the menu and selects the current tab. Selecting a tab activates one child panel and opens the
 * matching sub-dialog inside it. DlgWKShopBuyItem shows a WKShopItem's first goods entry and
 * price, then asks WKShopMod to buy it by sn before closing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using IxsaRa;
using TMPro;
using UnityEngine.SceneManagement;
using GameCode.Scripts.Manager;

namespace WolfKill
{
    public class DlgWKShop : DlgBase
    {
        private const string UIName = "DlgWKShop";

        public static readonly DlgWKShop _ins = new DlgWKShop();

        private UIText txtTitle;
        private UIText txtCoin;
        private UIText txtDiamond;
        
        private WKMenuList menuList;
        private Transform libaoTrans;
        private Transform monthCardTrans;
        private Transform itemTrans;
        private Transform giftTrans;
        private Transform passportTrans;

        /// <summary>
        /// True when the target uid equals the logged-in user's uid. It decides the title, the menu
        /// config, the panel list and the close behaviour.
        /// </summary>
        private bool isSelf;
        /// <summary>
        /// The selected tab. It indexes both _panels and _panelActions, and it is sent with
        /// goods-list requests.
        /// </summary>
        private int curTabIdx;
        private int curPlayerUid;
        private string curPlayerName;

        /// <summary>
        /// Panel i is active only while i equals the selected tab. The array holds four panels for
        /// the user's own shop and three for gifting.
        /// </summary>
        private Transform[] _panels;
        private Dictionary<int, Action> _panelActions;
        /// <summary>
        /// Set when Open receives a tab of 2. It makes the close button close the dialog instead of
        /// switching back to the user's own shop.
        /// </summary>
        private bool isFromPassport = false;

        #region 初始化界面
        public override void Open(Action closeF, Transform trs, object obj)
        {
            // The defaults are the logged-in user and tab 0. An array with at least two entries
            // overrides uid and name, and a third entry sets the tab. For example, {uid, name, 2}
            // opens on tab 2 and sets isFromPassport.
            curPlayerUid = Selrevio.Const.Store.userData.uid;
            curPlayerName = Selrevio.Const.Store.userData.nickName;
            curTabIdx = 0;
            if (obj != null)
            {
                var param = obj as object[];
                if (param!=null && param.Length > 1)
                {
                    curPlayerUid = (int)param[0];
                    curPlayerName = (string)param[1];
                    if (param.Length > 2)
                    {
                        curTabIdx = (int)param[2];
                        isFromPassport = curTabIdx == 2;
                    }
                }
            }
            else
            {
                curTabIdx = 0;
            }
            LoadPrefab(UIName, closeF, trs);
            // When m_OnOpen is true, the view is refreshed here immediately with the new target
            // and tab.
            if (m_OnOpen)
            {
                RefreshViewInfo();
            }
        }


        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIObjs();
            InitUIEvent();
        }

        private void InitUIObjs()
        {
            // Read by fixed position: libao, month card, item, gift and passport panels.
            var childRoots = m_Dlg.relatedChildPanelRoots;
            libaoTrans = childRoots[0].transform;
            monthCardTrans = childRoots[1].transform;
            itemTrans = childRoots[2].transform;
            giftTrans = childRoots[3].transform;
            passportTrans = childRoots[4].transform;

            var objs = m_Dlg.relatedGameObject;
            txtTitle = objs[0].GetComponent<UIText>();
            txtCoin = objs[1].GetComponent<UIText>();
            txtDiamond = objs[2].GetComponent<UIText>();
            menuList = objs[3].GetComponent<WKMenuList>();
        }

        private void InitUIEvent()
        {
            SetEvent((int)eUIGroup.eUIGroup10, -1, OnClickBtnClose);
            SetEvent((int)eUIGroup.eUIGroup10, 100, OnClickBtnCoin);
            SetEvent((int)eUIGroup.eUIGroup10, 200, OnClickBtnDiamond);
            SetEvent((int)eUIGroup.eUIGroup22, 1000, OnClickTopToggle);
        }

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();

            WKShopMod.Inst.GetShopMonthCardRed();
            DaDianSystem.DaDian(new { page = "wolfkill_shop" }, "wolfkill_shop", "wolfkill_shop");

            // The regular frame setting is raised to 60 while the shop is shown, and OnHide sets
            // it back to 30.
            FrameListener.inst.SetRegularFrame(true, 60);
            RefreshViewInfo();

            // On the first show of a new day, today's midnight timestamp is stored under
            // "shop_icon".
            if (WKDateTimeConvert.GetIsNewDay("shop_icon"))
            {
                int midnightTimestamp = WKDateTimeConvert.GetMidNightTimestamp();
                PlayerPDHelper.SetIntTime("shop_icon", midnightTimestamp);
            }
        }

        private void InitEventListener()
        {
            LE_Event_Mgr.Get().AddEvent("UI_RefreshTopInfoCoin", RefreshTopInfoCoin);
            LE_Event_Mgr.Get().AddEvent("RefreshShopMonthCardRed", RefreshMonthCardRed);
        }

        public override void OnHide(int Code)
        {
            FrameListener.inst.SetRegularFrame(true, 30);
            base.OnHide(Code);
            DelEventListener();
        }

        private void DelEventListener()
        {
            LE_Event_Mgr.Get().DelEvent("UI_RefreshTopInfoCoin", RefreshTopInfoCoin);
            LE_Event_Mgr.Get().DelEvent("RefreshShopMonthCardRed", RefreshMonthCardRed);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            curTabIdx = 0;
            base.Clear();
        }

        private void RefreshViewInfo()
        {
            // isSelf must be computed first, because both init methods branch on it. Both must
            // finish before the final OnClickTopToggle, which indexes their results.
            isSelf = curPlayerUid == Selrevio.Const.Store.userData.uid;
            InitPanelActions();
            InitPanelTrans();
            WkCurrencyMod.Inst.GetWallInfo();

            if (isSelf)
            {
                txtTitle.SetText("商城");
                menuList.CreateMenuItems(ConfigClient.kMenuConf_Normal);
                SetMenuRedInfo(ConfigClient.kMenuConf_Normal.menuItems);
            }
            else
            {
                txtTitle.SetText("赠送");
                menuList.CreateMenuItems(ConfigClient.kMenuConf_Gift);
                SetMenuRedInfo(ConfigClient.kMenuConf_Gift.menuItems);
            }
            OnClickTopToggle(1000, curTabIdx);
        }

        private void InitPanelActions()
        {
            // For another player, tab 2 maps to the passport gift rather than the item panel. Tab
            // 3 exists only in the user's own shop.
            if (isSelf)
            {
                _panelActions = new Dictionary<int, Action>
                {
                    { 0, ShowShopLiBao },
                    { 1, ShowShopMonthCard },
                    { 2, ShowShopItem },
                    { 3, ShowShopGift }
                };
            }
            else
            {
                _panelActions = new Dictionary<int, Action>
                {
                    { 0, ShowShopLiBao },
                    { 1, ShowShopMonthCard },
                    { 2, ShowPassportGift }
                };
            }
        }

        private void InitPanelTrans()
        {
            // All five panels are hidden first, so no panel from the previous mode stays visible
            // after switching between the user's own shop and gifting.
            libaoTrans.gameObject.SetActive(false);
            monthCardTrans.gameObject.SetActive(false);
            itemTrans.gameObject.SetActive(false);
            giftTrans.gameObject.SetActive(false);
            passportTrans.gameObject.SetActive(false);

            if (isSelf)
            {
                _panels = new Transform[] { libaoTrans, monthCardTrans, itemTrans, giftTrans };
            }
            else
            {
                _panels = new Transform[] { libaoTrans, monthCardTrans, passportTrans };
            }
        }
        #endregion

        #region 商城面板
        private void ShowShopLiBao()
        {
            // Each sub-dialog opens inside its own panel transform, and the goods list is then
            // requested for the current tab.
            object[] param = { curPlayerUid, curPlayerName };
            DlgWKShop_LiBao._ins.Open(null, libaoTrans, param);
            GetShopDataBuyTab();
        }

        private void ShowShopMonthCard()
        {
            object[] param = { curPlayerUid, curPlayerName };
            DlgWKShop_MonthCard._ins.Open(null, monthCardTrans, param);
            GetShopDataBuyTab();
        }

        private void ShowShopItem()
        {
            DlgWKShop_Item._ins.Open(null, itemTrans, null);
            GetShopDataBuyTab();
        }

        private void GetShopDataBuyTab()
        {
            // The request uses curTabIdx, which OnClickTopToggle has already updated, together
            // with the target uid, so gift-mode requests are made for the other player.
            WKShopMod.Inst.GetShopGoodList(curTabIdx, curPlayerUid);
        }

        private void ShowShopGift()
        {
            DlgWKShop_Gift._ins.Open(null, giftTrans, null);
            WKShopMod.Inst.GetRecommendPlayers(false);
        }

        private void ShowPassportGift()
        {
            object[] param = { curPlayerUid, curPlayerName };
            WKPassportGift._ins.Open(null, passportTrans, param);
        }
        #endregion

        private void SetMenuRedInfo(List<WKMenuConfigData.MenuItemData> menuItems)
        {
            // Each configured toggleIdx gets its red dot state from the shop module.
            foreach (var item in menuItems)
            {
                var index = item.toggleIdx;
                var isBool = WKShopMod.Inst.GetShopMenuRedOne(index);
                menuList.GetMenuItemByIndex(index).SetRedVisible(isBool);
            }
        }

        private void RefreshTopInfoCoin(object obj)
        {
            SetMoneyInfo();
        }

        private void SetMoneyInfo()
        {
            var wkMod = WkCurrencyMod.Inst;
            var coin = wkMod.CoinCountStr;
            // The preformatted strings are preferred, and the raw counts are used only when those
            // strings are empty.
            if (string.IsNullOrEmpty(coin))
            {
                coin = wkMod.CoinCount.ToString();
            }
            txtCoin.SetText(coin);

            var diamond = wkMod.DiamondCountStr;
            if (string.IsNullOrEmpty(diamond))
            {
                diamond = wkMod.DiamondCount.ToString();
            }
            txtDiamond.SetText(diamond);
        }

        private void RefreshMonthCardRed(object obj)
        {
            // A null payload is ignored, and any other payload is cast to bool. The month card is
            // always menu index 1.
            if (obj == null)
            {
                return;
            }
            var monthCardRed = (bool)obj;
            menuList.GetMenuItemByIndex(1).SetRedVisible(monthCardRed);
        }


        #region 按钮事件
        private void OnClickBtnClose(int conId, object obj)
        {
            // When gifting to another player, close returns to the user's own shop instead. For
            // example, gifting on tab 2 and pressing close sets the user's own uid, so tab 2 then
            // opens ShowShopItem.
            if (isSelf || isFromPassport)
            {
                Close();
            }
            else
            {
                curPlayerUid = Selrevio.Const.Store.userData.uid;
                RefreshViewInfo();
            }
        }

        private void OnClickBtnCoin(int arg1, object arg2)
        {
            DlgWKCoinCharge._ins.Open(null, null, null);
        }

        private void OnClickBtnDiamond(int arg1, object arg2)
        {
            DlgWKIosRecharge._ins.Open(null, null, 1);
        }

        private void OnClickTopToggle(int conId, object obj)
        {
            // obj is converted to an int tab index. The first time each tab is opened, the flag
            // "shop_menu_tab_{n}" is stored and that tab's red dot is cleared once.
            var tabIndex = Convert.ToInt32(obj);
            curTabIdx = tabIndex;
            menuList.SelectToggle(tabIndex);
            string menuKey = $"shop_menu_tab_{tabIndex}";
            if (!PlayerPDHelper.GetBool(menuKey))
            {
                PlayerPDHelper.SetBool(menuKey, true);
                menuList.GetMenuItemByIndex(tabIndex).SetRedVisible(false);
            }
            // A tab index outside the array leaves every panel hidden. Selecting tab 1, for
            // instance, activates only the month card panel.
            for (var i = 0; i < _panels.Length; i++)
            {
                var curPanelFlag = i == tabIndex;
                _panels[i].gameObject.SetActive(curPanelFlag);
            }

            // A tab with no entry in the map only switches panels and opens no sub-dialog.
            if (_panelActions.TryGetValue(tabIndex, out var action) && action != null)
            {
                action.Invoke();
            }
        }
        #endregion
    }

    /// <summary>
    /// A confirmation dialog for buying one shop item. It shows the first goods entry's name and
    /// icon with the item's price and currency icon, buys by sn and then closes with an animation.
    /// </summary>
    public class DlgWKShopBuyItem : DlgBase
    {
        private const string UIName = "DlgWKShopBuyItem";

        public static readonly DlgWKShopBuyItem _ins = new DlgWKShopBuyItem();

        private Animation rootAnim;
        private UIText txtTitle;
        private GameObject icon_svga;
        private GameObject icon_gif;
        private UIText txtName;
        private UIText txtCancel;
        private GameObject btnBuyObj;
        private UIText txtPrice;
        private UIImage imgCost;

        private GameObject maskHead;
        private UIImage imgHead;

        /// <summary>
        /// Replaced only when Open receives a non-null WKShopItem.
        /// </summary>
        private WKShopItem itemInfo;


        #region 初始化界面
        public override void Open(Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                itemInfo = param as WKShopItem;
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
            SetEvent((int)eUIGroup.eUIGroup10, -1, OnClickBtnClose);
            SetEvent((int)eUIGroup.eUIGroup10, 100, OnClickBtnBuy);
        }

        private void InitUIObjs()
        {
            // Read by fixed position, up to the head mask at 9 and the head image at 10.
            GameObject[] objs = m_Dlg.relatedGameObject;

            rootAnim = objs[0].GetComponent<Animation>();
            txtTitle = objs[1].GetComponent<UIText>();
            icon_svga = objs[2];
            icon_gif = objs[3];
            txtName = objs[4].GetComponent<UIText>();
            txtCancel = objs[5].GetComponent<UIText>();
            btnBuyObj = objs[6];
            txtPrice = objs[7].GetComponent<UIText>();
            imgCost = objs[8].GetComponent<UIImage>();

            maskHead=objs[9];
            imgHead= objs[10].GetComponent<UIImage>();
        }

        public override void OnShow()
        {
            base.OnShow();
            SetViewInfo();
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        private void SetViewInfo()
        {
            // Only goods[0] is shown, so the name and icon describe the first entry even when an
            // item contains several goods.
            var goodsInfo = itemInfo.goods[0];
            txtName.SetText(goodsInfo.title);
            txtPrice.SetText(itemInfo.itemPrice.ToString());
            imgCost.SetSprite(WkCommonMod.GetMoneyIconName(itemInfo.itemPriceType));
            // The layout of the buy button is rebuilt after the price text and cost icon change,
            // so it fits the new content.
            CommonUIUtils.ForceRebuildLayout(btnBuyObj);

            CommonUIUtils.SetIcon(icon_svga, icon_gif, goodsInfo.icon);
            SetImgHead(goodsInfo.propType);
        }

        private void SetImgHead(string propType)
        {
            // Only the "wheat" prop type shows the head mask, filled with the logged-in user's
            // image.
            var isHead = propType == "wheat";
            maskHead.SetActive(isHead);
            if (isHead)
            {
                HttpLoad.inst.LoadImage(Selrevio.Const.Store.userData.userImg, imgHead);
            }
        }
        #endregion

        #region 按钮事件
        private void OnClickBtnClose(int conId, object obj)
        {
            CommonUIUtils.CloseWithAnim(rootAnim, Close);
        }

        private void OnClickBtnBuy(int conId, object obj)
        {
            // The purchase request is sent and the dialog closes right away, without waiting for a
            // result.
            WKShopMod.Inst.BuyShopItem(itemInfo.sn);
            OnClickBtnClose(0, 0);
        }
        #endregion
    }
}
