/*
 * Binds one recommended or searched room to a list row. Make gathers the row's widgets into a
 * name-keyed dictionary, using fixed UIItem relatedGameObject indices 0 to 6; DlgSearch caches
 * that dictionary per row. SetItem writes a SearchRoomInfo into those widgets and stores the room
 * id as the button's value, which is read when the row is clicked.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class SearchRecommendItem
{
  public static Dictionary<string, object> Make(Transform tr)
    {
        return new Dictionary<string, object>
        {
            { "trs", tr },
            { "ItemButton", tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIButton>() },
            { "Head", tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIImage>()  },
            { "RoomName", tr.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIText>() },
            { "TagBg", tr.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIImage>() },
            { "LableText", tr.GetComponent<UIItem>().relatedGameObject[4].GetComponent<UIText>() },
            { "PlayerNum", tr.GetComponent<UIItem>().relatedGameObject[5].GetComponent<UIText>() },
            { "HostName", tr.GetComponent<UIItem>().relatedGameObject[6].GetComponent<UIText>() },
        };
    }

    public static void SetItem(Dictionary<string, object> aItem, SearchRoomInfo item, int index)
    {
        Tp<UIText>.Get(aItem["RoomName"]).SetText(item.title_ext);
        Tp<UIImage>.Get(aItem["TagBg"]).color = ColorHelper.HexToColor(item.tags_color);
        Tp<UIText>.Get(aItem["LableText"]).SetText(item.tags);
        Tp<UIText>.Get(aItem["PlayerNum"]).SetText(item.num + "人在线");
        var host = "【主持】" + item.host;
        // The host label, including its prefix, is cut to 16 places as measured by
        // StringUtil.CalculatePlaces, followed by "...".
        if (StringUtil.CalculatePlaces(host) > 16)
        {
            Tp<UIText>.Get(aItem["HostName"]).SetText(StringUtil.InterceptPlaces(host, 16) + "...");
        }
        else
        {
            Tp<UIText>.Get(aItem["HostName"]).SetText(host);
        }
        // An http cover address is rewritten to https and written back into item, so the shared
        // room info keeps the rewritten address for later redraws.
        if (item.img_cover.StartsWith("http://"))
        {
            item.img_cover = item.img_cover.Replace("http://", "https://");
        }
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(item.img_cover, Tp<UIImage>.Get(aItem["Head"]), null, false); 
        Tp<UIButton>.Get(aItem["ItemButton"]).value = item.cid;
    }
}
