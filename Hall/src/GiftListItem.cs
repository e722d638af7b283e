/*
 * Builds and fills one gift-list cell. Make stores eleven entries from relatedGameObject slots 0
 * to 8, and slot 8 is kept both as a GameObject and as its UIButton. SetItem shows the gift's
 * image, title and tag and packs the id with a has-tag flag into the button value. The index and
 * the gift's Type then choose whether the cell shows a priced icon or a quantity. SetCurrent shows
 * the highlight and, only while the cell is selected, the worth and question markers.
 */
using System;
using System.Collections.Generic;
using Common.Config;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;
using Selrevio;
using Selrevio.Proto;

public class GiftListItem
{
    public static Dictionary<string, System.Object> Make( Transform tr )
    {
        // Current, Worth and Question are stored as GameObjects, not components, and SetCurrent
        // relies on this when it casts them with "as GameObject".
        return new Dictionary<string, System.Object>() { { "trs", tr },
            { "btn", tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIButton>() },
            { "Current", tr.GetComponent<UIItem>().relatedGameObject[1] },
            {  "Icon", tr.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIImage>()},
            {  "Name", tr.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIText>() },
            {  "Price", tr.GetComponent<UIItem>().relatedGameObject[4].GetComponent<UIText>() },
            {  "PriceIcon", tr.GetComponent<UIItem>().relatedGameObject[5].GetComponent<UIImage>() },
            {  "Worth", tr.GetComponent<UIItem>().relatedGameObject[6] },
            {  "T_Worth", tr.GetComponent<UIItem>().relatedGameObject[7].GetComponent<UIText>() },
            {  "Question", tr.GetComponent<UIItem>().relatedGameObject[8] },
            {  "QuestionButton", tr.GetComponent<UIItem>().relatedGameObject[8].GetComponent<UIButton>() },
        };

    }

    public static void SetItem( Dictionary<string, System.Object> aItem, GiftItemResponse gift,int index )
    {
        HttpLoad.inst.LoadImage(gift.Pic, Tp<UIImage>.Get(aItem["Icon"]));
        Tp<UIText>.Get(aItem["Name"]).text = gift.Title;
        Tp<UIText>.Get(aItem["T_Worth"]).SetText(gift.Tag);
        // isT is 1 when the gift has a non-empty tag and 0 otherwise.
        var isT = string.IsNullOrEmpty (gift.Tag) ? 0 : 1;
        // The id and the flag are joined as decimal digits, so id 37 with a tag gives 371 and
        // without one gives 370. Ids from 214748365 upward produce numbers above the Int32 range,
        // and Convert.ToInt32 throws.
        Tp<UIButton>.Get( aItem[ "btn" ] ).value = Convert.ToInt32 (gift.id.ToString () + isT.ToString ());
        // The question button carries the plain id, without the tag digit.
        Tp<UIButton>.Get( aItem[ "QuestionButton" ] ).value = gift.id;
        Tp<UIButton>.Get (aItem ["btn"]).controlID = 1000;
        UIImage priceIcon = Tp<UIImage>.Get( aItem[ "PriceIcon" ] );
        
        // Index 0 always shows a diamond price, and Price is divided by 10 for display, so 150
        // shows as "15".
        if (index == 0)
        {
            priceIcon.gameObject.SetActive( true );
            priceIcon.SetSprite( "Price_Diamond" );  
            Tp<UIText>.Get( aItem[ "Price" ] ).text = ( gift.Price / 10 ).ToString();
            return;
        }
        
        // At index 1, Type 7 gifts show a magic-priced icon. All other types hide the icon and
        // show the quantity instead, for example "x3".
        if (index == 1)
        {
            if (gift.Type == 7)
            {
                priceIcon.gameObject.SetActive( true );
                priceIcon.SetSprite( "Price_Magic" );  
                Tp<UIText>.Get( aItem[ "Price" ] ).text = ( gift.Price / 10 ).ToString();
                return;
            }
            
            priceIcon.gameObject.SetActive( false );
            Tp<UIText>.Get( aItem[ "Price" ] ).text ="x"+ gift.Num;
            return;
        }
        
        // Any other index shows a diamond price for Type 7 and for ids 155 and 156, and a quantity
        // for everything else.
        if (gift.Type == 7 || gift.id == 155 || gift.id == 156)
        {
            priceIcon.gameObject.SetActive( true );
            priceIcon.SetSprite( "Price_Diamond" );  
            Tp<UIText>.Get( aItem[ "Price" ] ).text =( gift.Price / 10 ).ToString();
        }
        else
        {
            priceIcon.gameObject.SetActive( false );
            Tp<UIText>.Get( aItem[ "Price" ] ).text ="x"+ gift.Num;
        }
        
    }

    /// <summary>
    /// The &amp; on bools joins each flag with isShow, so worth and question appear only on the
    /// selected cell; the default false arguments hide them.
    /// </summary>
    public static void SetCurrent( Dictionary<string, System.Object> aItem,bool isShow,bool isWorth = false,bool isQuestion = false)
    {
        (aItem["Current"] as GameObject).SetActive(isShow);
        (aItem[ "Worth" ] as GameObject).SetActive(isShow & isWorth);
        (aItem[ "Question" ] as GameObject).SetActive(isShow & isQuestion);
    }
}
