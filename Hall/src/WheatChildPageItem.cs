/*
 * Fills one shop grid cell from a ShopIndexByTypeV2 entry. Make caches the cell's components by
 * key from fixed related-object positions 0 to 10. SetItem then picks an animated or static
 * picture by type, and switches between an activity text, a use button and a price according to
 * the item's state.
 */
using System;
using System.Collections.Generic;
using TMPro;
using DG.Tweening;
using GameCode.Scripts.Manager;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class WheatChildPageItem
{
    public static Dictionary<string, object> Make(Transform tr)
    {
        return new Dictionary<string, object>
        {
            { "trs", tr },
            { "ShopImg", tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>() }, //头饰图片
            { "Label", tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIImage>() }, //给自己佩戴的标签图片
            { "LabelTitle", tr.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIText>() }, //使用中/到期的标签文字
            { "ItemTitle", tr.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIText>() }, //物品名称
            { "CurrencyImage", tr.GetComponent<UIItem>().relatedGameObject[4].GetComponent<UIImage>() }, //货币图片
            { "CurrencyAmount", tr.GetComponent<UIItem>().relatedGameObject[5].GetComponent<UIText>() }, //货币数量
            { "Svga", tr.GetComponent<UIItem>().relatedGameObject[6].GetComponent<SvgaComponent>() }, //Svga
            { "Currency", tr.GetComponent<UIItem>().relatedGameObject[7] }, //Currency
            { "Activity", tr.GetComponent<UIItem>().relatedGameObject[8].GetComponent<UIText>() },
            { "Button", tr.GetComponent<UIItem>().relatedGameObject[9].GetComponent<UIButton>() }, //Button
            { "UseButton", tr.GetComponent<UIItem>().relatedGameObject[10].GetComponent<UIButton>() }, //UseButton
        };
    }


    /// <summary>
    /// The index is stored on the cell's Button so its click handler can tell which item was
    /// pressed.
    /// </summary>
    public static void SetItem(Dictionary<string, object> aItem, ShopIndexByTypeV2 item, int index)
    {
        aItem["Button"].Get<UIButton>().value = index;
        // For "wheat" and "voices" the static image is hidden and the SVGA animation from icon
        // plays instead. Other types load icon_static.
        if (item.type == "wheat" || item.type == "voices")
        {
            aItem["ShopImg"].Get<UIImage>().gameObject.SetActive(false);
            aItem["Svga"].Get<SvgaComponent>().PlaySvga(item.icon);
        }
        else
        {
            HttpLoad.inst.LoadImage(item.icon_static, aItem["ShopImg"].Get<UIImage>());
        }

        HttpLoad.inst.LoadImage(item.levelIcon, aItem["Label"].Get<UIImage>());
        // These two types get a blank label title. Other types keep whatever the label already
        // shows.
        if (item.type == "wheat" || item.type == "voices")
        {
            aItem["LabelTitle"].Get<UIText>().SetText(" ");
        }

        aItem["ItemTitle"].Get<UIText>().SetText(item.title);
        // State 1 shows only the activity text from item.button.
        if (item.state == 1)
        {
            aItem["Currency"].Get<GameObject>().SetActive(false);
            aItem["UseButton"].Get<UIButton>().gameObject.SetActive(false);
            aItem["Activity"].Get<UIText>().gameObject.SetActive(true);
            aItem["Activity"].Get<UIText>().SetText(item.button);
        }
        else if (item.state == 0)
        {
            aItem["Currency"].Get<GameObject>().SetActive(false);
            aItem["UseButton"].Get<UIButton>().gameObject.SetActive(true);
            aItem["Activity"].Get<UIText>().gameObject.SetActive(false);
            aItem["UseButton"].Get<UIButton>().value = item.userPorpId;
        }
        else//可以购买
        {
            aItem["UseButton"].Get<UIButton>().gameObject.SetActive(false);
            // Any other state is for sale. The first moneyList entry gives the price icon and
            // amount, and an empty or missing list falls back to the activity text.
            if (item.moneyList != null && item.moneyList.Count > 0)
            {
                aItem["Currency"].Get<GameObject>().SetActive(true);
                aItem["Activity"].Get<UIText>().gameObject.SetActive(false);
                HttpLoad.inst.LoadImage(item.moneyList[0].icon, aItem["CurrencyImage"].Get<UIImage>());
                aItem["CurrencyAmount"].Get<UIText>().SetText(item.moneyList[0].money.ToString());
            }
            else
            {
                aItem["Currency"].Get<GameObject>().SetActive(false);
                aItem["Activity"].Get<UIText>().gameObject.SetActive(true);
                aItem["Activity"].Get<UIText>().SetText(item.button);
            }
        }
    }
}
