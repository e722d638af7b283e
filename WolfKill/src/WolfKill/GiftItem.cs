/*
 * Binds a gift slot's UI to an emoji entry. Make gathers the slot's transform, background, button,
 * icon, price text and cost image into a string-keyed dictionary. SetItem reads those entries back
 * to load images, tag the button and show either a price or an owned count.
 */
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;

namespace WolfKill
{
    public class GiftItem
    {
        
        /// <summary>
        /// The slot's relatedGameObject must hold the icon, price text and cost image at indices 0,
        /// 1 and 2.
        /// </summary>
        public static Dictionary<string, object> Make(Transform tr)
        {
            Dictionary<string, object> aItem = new Dictionary<string, object>();
            aItem["trs"] = tr;
            aItem["Bg"]=tr.GetComponent<UIImage>();
            aItem["btn"]=tr.GetComponent<UIButton>();
            UIItem uiItem = tr.GetComponent<UIItem>();
            aItem["Icon"]=uiItem.relatedGameObject[0].GetComponent<UIImage>();
            aItem["Price"]=uiItem.relatedGameObject[1].GetComponent<UIText>();
            aItem["ImgCost"]= uiItem.relatedGameObject[2].GetComponent<UIImage>();
            return aItem;
        }

        public static void SetItem(Dictionary<string, object> aItem, PlayerEmojiResponse emoji, Dictionary<string, string> dict)
        {
            // The background is replaced only when dict carries a non-blank gift_pic; otherwise
            // the slot keeps its current image.
            if (dict != null && dict.TryGetValue("gift_pic", out string imgBg) && !string.IsNullOrWhiteSpace(imgBg))
            {
                GameCode.Scripts.Manager.HttpLoad.inst.LoadImage(imgBg, Tp<UIImage>.Get(aItem["Bg"]));
            }
            
            
            HttpLoad.inst.LoadImage(emoji.emojiUrl, Tp<UIImage>.Get(aItem["Icon"]));
            Tp<UIButton>.Get(aItem["btn"]).value = emoji.emojiId;
            // The button carries the emoji id as its value and control id 2000 for the click
            // handler.
            Tp<UIButton>.Get(aItem["btn"]).controlID = 2000;
            // Unowned emojis show their cost, with a coin sprite for costType 2 and a diamond for
            // any other type; owned ones hide the cost icon and show the count, e.g. havCount 3
            // shows "3".
            if (emoji.havCount < 1)
            {
                var dwkImgCost = Tp<UIImage>.Get(aItem["ImgCost"]);
                dwkImgCost.gameObject.SetActive(true);
                Tp<UIText>.Get(aItem["Price"]).text = emoji.costs.ToString();
                if (emoji.costType == 2)
                {
                    dwkImgCost.SetSprite("icon_coin");
                }
                else
                {
                    dwkImgCost.SetSprite("Price_Diamond_wk");
                }
            }
            else
            {
                var dwkImgCost = Tp<UIImage>.Get(aItem["ImgCost"]);
                dwkImgCost.gameObject.SetActive(false);
                Tp<UIText>.Get(aItem["Price"]).text = emoji.havCount.ToString();
            }
        }
    }
}
