/*
 * Builds and fills one dress-up item cell. Make stores seven widgets from relatedGameObject slots
 * 0 to 6 under string keys. SetItem writes a DressInfo into those widgets: the id goes on the
 * button, and the icon, title, quality badge with its localized name and the count are shown.
 * SetCurrent shows or hides the selection background on its own, so selection can change without
 * refilling the cell.
 */
using System;
using System.Collections.Generic;
using Common.Config;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;
using Selrevio.Proto;
using Newtonsoft.Json;

public class DressChildPageItem
{
    public static Dictionary<string, System.Object> Make( Transform tr )
    {
        return new Dictionary<string, System.Object>() { { "trs", tr },
            { "DressIcon", tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>() },
            {  "Label", tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIImage>()},
            {  "LabelTitle", tr.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIText>()},
            {  "ItemTitle", tr.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIText>() },
            {  "ItemCount", tr.GetComponent<UIItem>().relatedGameObject[4].GetComponent<UIText>() },
            {  "Button", tr.GetComponent<UIItem>().relatedGameObject[5].GetComponent<UIButton>() },
            {  "SelectBg", tr.GetComponent<UIItem>().relatedGameObject[6].GetComponent<UIImage>() }
        };

    }

    public static void SetItem( Dictionary<string, System.Object> aItem,DressInfo item,int index )
    {
        UIButton btn = Tp<UIButton>.Get( aItem[ "Button" ] );
        // The button carries the dress id, so a click can be mapped back to this item.
        btn.value = item.id;

        UIImage icon = Tp<UIImage>.Get( aItem[ "DressIcon" ] );
        icon.SetSprite( item.pic );

        // An unknown level falls back to the level 1 quality entry, so the badge still gets an
        // icon and a name.
        ConfQualityType confQualityType = ConfQualityType.Get(item.level);
        if (confQualityType == null)
        {
            confQualityType = ConfQualityType.Get(1);
        }
        UIText itemTitle = Tp<UIText>.Get(aItem["ItemTitle"]);
        itemTitle.SetText(item.title);

        UIImage label = Tp<UIImage>.Get(aItem["Label"]);
        label.SetSprite(confQualityType.quality_icon);
        UIText labelTitle = Tp<UIText>.Get(aItem["LabelTitle"]);
        // quality_name is a ConfLocalize key, and the label shows the localized str it resolves
        // to.
        ConfLocalize local = ConfLocalize.Get(confQualityType.quality_name);
        labelTitle.SetText(local.str);
        
        UIText Count = Tp<UIText>.Get( aItem[ "ItemCount" ] );
        // Shows the count with a multiplication sign, so a num of 3 displays as "×3".
        Count.SetText( $"×{item.num}" );
    }

    public static void SetCurrent( Dictionary<string, System.Object> aItem,bool isShow)
    {
        // Only the SelectBg object is toggled; all other widgets keep what SetItem wrote.
        UIImage label = Tp<UIImage>.Get(aItem["SelectBg"]);
        label.gameObject.SetActive(isShow);
    }
}
