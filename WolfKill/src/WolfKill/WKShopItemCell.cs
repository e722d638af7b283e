/*
 * Fills one item shop row from a WKShopItem: a type tag, the icon, title and quantity of its first
 * goods entry, the price with its currency icon, and the row's index stored on the buy button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// 商城物品详情子项
    /// </summary>
    public class WKShopItemCell: MonoBehaviour
    {
        [SerializeField]
        private UIImage imgTag;
        [SerializeField]
        private GameObject iconSvga;
        [SerializeField]
        private GameObject iconGif;
        [SerializeField]
        private UIText txtTitle;
        [SerializeField]
        private UIButton btnBuy;

        [SerializeField]
        private GameObject panelCost;
        [SerializeField]
        private UIImage imgCost;
        [SerializeField]
        private UIText txtPrice;


        public void SetData(int idx, WKShopItem data)
        {
            SetImgTag(data.itemType);
            // Only goods[0] is shown, so the list needs at least one entry; for example, title
            // "Rose" with num 3 shows "Rose x3".
            var item = data.goods[0];
            CommonUIUtils.SetIcon(iconSvga, iconGif, item.icon);
            txtTitle.SetText($"{item.title} x{item.num}");
            // The stored index is how the buy handler finds this row's item in the list the row
            // was built from.
            btnBuy.value = idx;

            imgCost.SetSprite(WkCommonMod.GetMoneyIconName(data.itemPriceType));
            txtPrice.SetText(data.itemPrice.ToString());
            //layout 刷新优化
            CommonUIUtils.ForceRebuildLayout(panelCost);
        }

        private void SetImgTag(int itemType)
        {
            // Values 1–3 select the item, emoji and outfit tags; 0 and any other value use a
            // transparent sprite, so no tag is visible.
            switch (itemType)
            {
                case 1:
                    imgTag.SetSprite("shop_tag_item");
                    break;
                case 2:
                    imgTag.SetSprite("shop_tag_emoji");
                    break;
                case 3:
                    imgTag.SetSprite("shop_tag_cloth");
                    break;
                default://0
                    imgTag.SetSprite("transparent_picture_wk");
                    break;
            }
        }
    }
}
