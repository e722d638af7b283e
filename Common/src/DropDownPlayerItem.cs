/*
 * Builds and fills one dropdown entry from a prefab row. Make looks up the icon, name text and
 * button in relatedGameObject slots 0 to 2 of the row's UIItem and stores them under string keys.
 * Both SetItem overloads read those keys to load the image, show the truncated title and tag the
 * button. Make has to run on the row first, because SetItem reads only the dictionary Make
 * returned.
 */
using System;
using System.Collections.Generic;
using Common.Config;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;
using Selrevio.Proto;

public class DropDownPlayerItem
{
    public static Dictionary<string, System.Object> Make( Transform tr )
    {
        // Keys depend on the slot order in the prefab, so reordering relatedGameObject makes every
        // SetItem write to the wrong widget.
        return new Dictionary<string, System.Object>() { { "trs", tr },
            { "Icon", tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>() },
            { "Name", tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<Text>() },
            { "btn", tr.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIButton>()}
            };
    }

    public static void SetItem( Dictionary<string, System.Object> aItem,DropdpwnData data)
    {
        HttpLoad.inst.LoadGif(data.imageUrl, Tp<UIImage>.Get(aItem["Icon"]));
        // The title passes through Utils.StringTruncat with a limit of 5, so long titles are
        // shortened before display.
        Tp<Text>.Get( aItem[ "Name" ] ).text = Utils.StringTruncat( data.title , 5 );
        // The button's value carries data.value, so the ActBetFixDropdownBtn click handler can
        // tell which entry was pressed.
        Tp<UIButton>.Get( aItem[ "btn" ] ).value = data.value;
        Tp<UIButton>.Get( aItem[ "btn" ] ).controlID = (int)LogicGlobal.EventID.ActBetFixDropdownBtn;
    }

    /// <summary>
    /// 玩法页选择切换战队后default奖品没有背景图时，需要用到默认的
    /// </summary>
    /// <param name="aItem"></param>
    /// <param name="data"></param>
    /// <param name="defaultIcon"></param>
    public static void SetItem(Dictionary<string, System.Object> aItem, DropdpwnData data,Sprite defaultIcon)
    {
        // A null or empty imageUrl shows defaultIcon and starts no load.
        if (string.IsNullOrEmpty(data.imageUrl))
        {
            Tp<UIImage>.Get(aItem["Icon"]).sprite = defaultIcon;
        }
        else
        {
            HttpLoad.inst.LoadGif(data.imageUrl, Tp<UIImage>.Get(aItem["Icon"]));
        }
        
        Tp<Text>.Get( aItem[ "Name" ] ).text = Utils.StringTruncat( data.title , 5 );
        Tp<UIButton>.Get( aItem[ "btn" ] ).value = data.value;
        Tp<UIButton>.Get( aItem[ "btn" ] ).controlID = (int)LogicGlobal.EventID.ActBetFixDropdownBtn;
    }
}
