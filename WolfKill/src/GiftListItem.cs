using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;

/// <summary>
/// A slot of the game's gift dialog: an emoji (tab 0) or a gift, magic card or backpack entry.
/// The button value is the id followed by a flag digit (1 for a prop emoji or a tagged gift),
/// which DlgWKGift reads back with GetFirstDigit and GetNextDigit.
/// </summary>
public class GiftListItem
{
    public static Dictionary<string, object> Make(Transform tr)
    {
        GameObject[] objs = tr.GetComponent<UIItem>().relatedGameObject;
        return new Dictionary<string, object>() { { "trs", tr },
            { "btn", objs[0].GetComponent<UIButton>() },
            { "Current", objs[1] },
            { "Icon", objs[2].GetComponent<UIImage>() },
            { "Name", objs[3].GetComponent<UIText>() },
            { "Price", objs[4].GetComponent<UIText>() },
            { "PriceIcon", objs[5].GetComponent<UIImage>() },
            { "Worth", objs[6] },
            { "T_Worth", objs[7].GetComponent<UIText>() },
            { "Question", objs[8] },
            { "QuestionButton", objs[8].GetComponent<UIButton>() },
        };
    }

    public static void SetEmojiItem(Dictionary<string, object> aItem, PlayerEmojiResponse emoji, int index)
    {
        HttpLoad.inst.LoadImage(emoji.emojiUrl, Tp<UIImage>.Get(aItem["Icon"]));
        Tp<UIText>.Get(aItem["Name"]).text = emoji.title;
        Tp<UIText>.Get(aItem["T_Worth"]).SetText("");
        SetButton(aItem, emoji.emojiId, emoji.giftType == 7 ? 1 : 0);
        UIImage priceIcon = Tp<UIImage>.Get(aItem["PriceIcon"]);
        // An owned emoji shows its count; otherwise its price in coins (costType 2) or diamonds.
        if (emoji.havCount > 0)
        {
            priceIcon.gameObject.SetActive(false);
            Tp<UIText>.Get(aItem["Price"]).text = "x" + emoji.havCount;
            return;
        }
        priceIcon.gameObject.SetActive(true);
        priceIcon.SetSprite(emoji.costType == 2 ? "icon_coin" : "Price_Diamond_wk");
        Tp<UIText>.Get(aItem["Price"]).text = emoji.costs.ToString();
    }

    /// <summary>index 0 is the gift tab (diamond price), 1 the magic cards, 2 the backpack (a count).</summary>
    public static void SetGiftItem(Dictionary<string, object> aItem, WKGiftItemResponse gift, int index)
    {
        HttpLoad.inst.LoadImage(gift.Pic, Tp<UIImage>.Get(aItem["Icon"]));
        Tp<UIText>.Get(aItem["Name"]).text = gift.Title;
        Tp<UIText>.Get(aItem["T_Worth"]).SetText(gift.Tag);
        SetButton(aItem, gift.id, string.IsNullOrEmpty(gift.Tag) ? 0 : 1);
        UIImage priceIcon = Tp<UIImage>.Get(aItem["PriceIcon"]);
        if (index == 0 || (index == 1 && gift.Type == 7))
        {
            priceIcon.gameObject.SetActive(true);
            priceIcon.SetSprite(index == 0 ? "Price_Diamond_wk" : "Price_Magic");
            Tp<UIText>.Get(aItem["Price"]).text = (gift.Price / 10).ToString();
            return;
        }
        priceIcon.gameObject.SetActive(false);
        Tp<UIText>.Get(aItem["Price"]).text = "x" + gift.Num;
    }

    static void SetButton(Dictionary<string, object> aItem, int id, int flag)
    {
        Tp<UIButton>.Get(aItem["btn"]).value = id * 10 + flag;
        Tp<UIButton>.Get(aItem["btn"]).controlID = 1000;
        Tp<UIButton>.Get(aItem["QuestionButton"]).value = id;
    }

    /// <summary>The worth and question markers show only on the selected slot.</summary>
    public static void SetCurrent(Dictionary<string, object> aItem, bool isShow, bool isWorth = false, bool isQuestion = false)
    {
        (aItem["Current"] as GameObject).SetActive(isShow);
        (aItem["Worth"] as GameObject).SetActive(isShow & isWorth);
        (aItem["Question"] as GameObject).SetActive(isShow & isQuestion);
    }
}
