/*
 * Shows the item shop as a four-tab menu (all, game items, magic emoji, outfits) over a filtered
 * list of WKShopItem. The full list arrives through "GetShopGoodsList_RefreshItem" into goodsList.
 * Each tab change hides the list and waits until the end of the frame in a coroutine run on
 * UIManager. It then rebuilds itemList from goodsList by item type and refreshes the list. Buy
 * buttons open DlgWKShopBuyItem with the clicked entry, and "ShopBuyItemSucc_Refresh" swaps the
 * purchased item into both lists and redraws its cell. goodsList is the source; itemList is the
 * current tab's view, which cells index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// 商城->旧－>道具商店
    /// </summary>
    public class DlgWKShop_Item : DlgBase
    {
        public static readonly DlgWKShop_Item _ins = new DlgWKShop_Item();

        private const string UIName = "DlgWKShop_Item";
        private WKMenuList menuList;
        private WKUIList uiItemList;

        /// <summary>
        /// Tab index, normally 0–3. It is kept across data refreshes so new data is filtered for
        /// the tab already open, and it is reset to 0 on each show.
        /// </summary>
        private int curTabIdx = 0;

        private WKMenuConfigData menuConf;

        /// <summary>
        /// Full, unfiltered list from the last refresh.
        /// </summary>
        List<WKShopItem> goodsList;
        /// <summary>
        /// Subset for the current tab, rebuilt by SetGoodsList; cell indexes and buy-button indexes
        /// point into this list.
        /// </summary>
        List<WKShopItem> itemList;

        public DlgWKShop_Item()
        {
            // All four entries share toggleId 1000 and differ only by toggleIdx, whose values 0–3
            // line up with the cases in RefreshItemList.
            menuConf = new WKMenuConfigData()
            {
               menuItems = new List<WKMenuConfigData.MenuItemData> {
                    new WKMenuConfigData.MenuItemData
                    {
                        toggleId = 1000,
                        toggleIdx = 0,
                        toggleName = "全部",
                    },
                    new WKMenuConfigData.MenuItemData
                    {
                        toggleId = 1000,
                        toggleIdx = 1,
                        toggleName = "游戏道具",
                    },
                    new WKMenuConfigData.MenuItemData
                    {
                        toggleId = 1000,
                        toggleIdx = 2,
                        toggleName = "魔法表情",
                    },
                    new WKMenuConfigData.MenuItemData
                    {
                        toggleId = 1000,
                        toggleIdx = 3,
                        toggleName = "个性装扮",
                    },
                }
            };

            goodsList = new List<WKShopItem>();
            itemList = new List<WKShopItem>();
        }

        public override void Open(System.Action closeF, Transform trs, object param)
        {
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
            SetEvent((int)CtlType.Toggle, (int)BtnId.ToggleTop, OnClickTopToggle);
        }

        private void InitUIObjs()
        {
            GameObject[] objs = ((UIMod)m_Dlg).relatedGameObject;

            menuList = objs[0].GetComponent<WKMenuList>();
            uiItemList = objs[1].GetComponent<WKUIList>();
        }

        public override void OnShow()
        {
            base.OnShow();

            InitEventListener();

            // The tab goes back to "all" on each show; the list contents are not rebuilt until
            // goods data arrives through RefreshView.
            curTabIdx = 0;
            menuList.CreateMenuItems(menuConf);
            // Registers RefreshOneCell as the callback that RefreshList uses to fill each cell by
            // index.
            uiItemList.SetUpdateItemFunction(RefreshOneCell);
            
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("GetShopGoodsList_RefreshItem", RefreshView);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ShopBuyItemSucc_Refresh", RefreshBuyItemSucc);
        }

        public override void OnHide(int Code)
        {
            DelEventListener();
            base.OnHide(Code);
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("GetShopGoodsList_RefreshItem", RefreshView);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ShopBuyItemSucc_Refresh", RefreshBuyItemSucc);
        }

        public override void OnDestroy()
        {
            uiItemList.DestroyAllCells();
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        #region 刷新商城物品
        private void RefreshOneCell(int idx, GameObject cellObj)
        {
            cellObj.GetComponent<WKShopItemCell>().SetData(idx, itemList[idx]);
        }

        private void RefreshView(object obj)
        {
            if (null == obj)
            {
                return;
            }
            goodsList = obj as List<WKShopItem>;

            // Re-runs the current tab's filter on the new data instead of resetting the tab.
            OnClickTopToggle((int)BtnId.ToggleTop, curTabIdx);
        }

        private void RefreshBuyItemSucc(object obj)
        {
            if (null == obj) return;

            var itemData = obj as WKShopItem;
            // The index is looked up in itemList before the replacement; the swap keeps the same
            // sn, so the index stays valid. For example, if itemList holds sn 5 then sn 9 and sn 9
            // was bought, idx is 1.
            int idx = GetItemIdxBySn(itemData.sn);
            RefreshItemList(itemData);

            var cell = uiItemList.GetCellByIndex(idx);
            // When no cell object is returned for that index, only the data lists are updated, and
            // the new data appears the next time the list refreshes.
            if (null == cell) return;

            cell.GetComponent<WKShopItemCell>().SetData(idx, itemList[idx]);
        }

        private void RefreshItemList(WKShopItem itemData)
        {
            // The same item is replaced separately in itemList and goodsList, so the current view
            // and the source for later tab switches both hold the new data; each loop stops at the
            // first matching sn.
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].sn == itemData.sn)
                {
                    itemList[i] = itemData;
                    break;
                }
            }
            for (int i = 0; i < goodsList.Count; i++)
            {
                if (goodsList[i].sn == itemData.sn)
                {
                    goodsList[i] = itemData;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the position of the first entry with a matching sn, or 0 when none matches, in
        /// which case cell 0 is the one redrawn.
        /// </summary>
        private int GetItemIdxBySn(int sn)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].sn == sn)
                {
                    return i;
                }
            }
            return 0;
        }
        #endregion

        #region 业务代码
        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        private void OnClickBtnBuy(int conId, object obj)
        {
            // obj is read as an index into itemList; WKShopItemCell.SetData stores that same index
            // as its buy button's value.
            int idx = Convert.ToInt32(obj);
            var shopItem = itemList[idx];

            DlgWKShopBuyItem._ins.Open(null, null, shopItem);
        }

        private void OnClickTopToggle(int conId, object obj)
        {
            int idx = Convert.ToInt32(obj);
            curTabIdx = idx;
            menuList.SelectToggle(idx);
            // The list stays hidden for the one-frame delay and is shown again by SetGoodsList
            // after itemList is rebuilt.
            uiItemList.gameObject.SetActive(false);

            UIManager.instance.StartCoroutine(DelayRefreshItemList());
        }

        private IEnumerator DelayRefreshItemList()
        {
            yield return new WaitForEndOfFrame();

            RefreshItemList();
        }

        private void RefreshItemList()
        {
            // Tab 0 and any index outside 1–3 fall to the default case and show every item.
            switch (curTabIdx)
            {
                case 1:
                    SetGoodsList(eItemType.Item);
                    break;

                case 2:
                    SetGoodsList(eItemType.Emoji);
                    break;

                case 3:
                    SetGoodsList(eItemType.Cloth);
                    break;

                default:
                    SetGoodsList(eItemType.All);
                    break;
            }
        }

        /// <summary>
        /// These values are compared directly with WKShopItem.itemType in SetGoodsList, and
        /// WKShopItemCell.SetImgTag uses the same 1–3 numbering for its tag sprites.
        /// </summary>
        private enum eItemType
        {
            All = 0,
            Item = 1,
            Emoji = 2,
            Cloth = 3,
        }

        private void SetGoodsList(eItemType aimType)
        {
            itemList.Clear();
            if (eItemType.All == aimType)
            {
                // For "all", itemList gets the same item references as goodsList but remains a
                // separate list, so clearing it later leaves goodsList intact.
                itemList.AddRange(goodsList);
            }
            else
            {
                foreach (var one in goodsList)
                {
                    if (one.itemType == (int)aimType)
                    {
                        itemList.Add(one);
                    }
                }
            }

            uiItemList.gameObject.SetActive(true);
            // Refreshes with the new count; RefreshOneCell then reads itemList by index.
            uiItemList.RefreshList(itemList.Count);
        }
        #endregion
    }
}
