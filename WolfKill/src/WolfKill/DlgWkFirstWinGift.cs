/*
 * Dialog offering a first-win gift pack. Open stores the FirstWinGiftData passed as param and
 * loads the prefab. OnInit binds the prefab's related objects by index and registers the buy and
 * close handlers. OnShow loads three remote images and rebuilds the item grid from a template.
 * Closing continues the settlement flow through OnSettlementContinue. Buying hands
 * DrawerAndGiftPackMod a callback that closes, continues the settlement, marks the gift bought and
 * opens the reward dialog with the same items.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;
using static WolfKill.Events.TableBoard;

namespace WolfKill
{
    public class DlgWkFirstWinGift : DlgBase
    {
        /// <summary>
        /// Single shared instance. Whatever giftData the last Open stored is what OnShow and the
        /// purchase use.
        /// </summary>
        public static DlgWkFirstWinGift _ins = new DlgWkFirstWinGift();

        private Transform gridRoot;
        private GameObject firstWinItem;

        private UIImage bg_Texture;
        private UIImage BuyBtn;
        private FirstWinGiftData giftData;

        private UIImage closeBtn;

        public override void Open(Action closeF, Transform trs, object param)
        {
            // The cast throws if param is of another type.
            giftData = (FirstWinGiftData) param;
            LoadPrefab("DlgWkFirstWinGift", closeF, trs);
        }

        public override void OnInit(GameObject Go)
        {
            var relatedGameObject = m_Dlg.relatedGameObject;

            // These indices must match the prefab's order: 0 grid parent, 1 item template, 2
            // background, 3 buy image, 4 close image.
            gridRoot = relatedGameObject[0].transform;
            firstWinItem = relatedGameObject[1];
            bg_Texture = relatedGameObject[2].GetComponent<UIImage>();
            BuyBtn = relatedGameObject[3].GetComponent<UIImage>();
            closeBtn = relatedGameObject[4].GetComponent<UIImage>();

            SetEvent(10, 500, OnClick_BuyBtn);
            SetEvent(10, 1000, OnClick_CloseBtn);
        }

        public override void OnShow()
        {
            base.OnShow();
            HttpLoad.inst.LoadImage(giftData.bg_Texture_url, bg_Texture);
            HttpLoad.inst.LoadImage(giftData.buy_Texture_url, BuyBtn);
            HttpLoad.inst.LoadImage(giftData.closeBtn_Texture_url, closeBtn);
            // Clears items from an earlier show so repeated shows do not stack duplicates.
            CommonUIUtils.DestroyChild(gridRoot);
            for (var i = 0; i < giftData.itemList.Count; i++)
            {
                var itemObj = GameObject.Instantiate(firstWinItem, gridRoot);
                var itemObj_fst = itemObj.GetComponent<FirstWinItem>();
                // Each clone is activated explicitly, whatever state the template is in.
                itemObj_fst.gameObject.SetActive(true);
                itemObj_fst.SetData(giftData.itemList[i].icon_Url, giftData.itemList[i].num,
                    giftData.itemList[i].color, giftData.itemBgColor);
            }
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        private void OnClick_CloseBtn(int a, object b)
        {
            Close();
            // The settlement flow continues whether the player closes or buys.
            OnSettlementContinue.SafeInvoke();
        }


        private void OnClick_BuyBtn(int a, object b)
        {
            // Everything after the purchase call runs inside the callback given to BuyFirstGift.
            IxsaRa.Singleton<DrawerAndGiftPackMod>.Inst.BuyFirstGift(() =>
            {
                Close();
                OnSettlementContinue.SafeInvoke();

                OnPayFirstWinGifted();
            });
        }

        private void OnPayFirstWinGifted()
        {
            Debugger.Log("☆☆☆☆☆☆ 显示奖励");
            // Converts each gift item's icon URL, count and color into a reward entry. The grid
            // background color is not carried over.
            var commReward = new List<CommonReward_OneItem>();
            for (var i = 0; i < giftData.itemList.Count; i++)
            {
                var commRewardItem = new CommonReward_OneItem();
                commRewardItem.icon_url = giftData.itemList[i].icon_Url;
                commRewardItem.num = giftData.itemList[i].num;
                commRewardItem.color = giftData.itemList[i].color;
                commReward.Add(commRewardItem);
            }

            // Gift state is updated and the drawer refreshed before the reward dialog opens.
            IxsaRa.Singleton<DrawerAndGiftPackMod>.Inst.BuyFirstGiftSuccess();
            IxsaRa.Singleton<DrawerAndGiftPackMod>.Inst.SetGameEndGiftInfo();
            OpenOrUpdateDrawer.SafeInvoke();

            Close();
            DlgWkReward._ins.Open(null, null, commReward);
        }
    }
}
