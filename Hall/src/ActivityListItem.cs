/*
 * Builds and fills the lookup for one activity-banner row. Make caches the button, banner image
 * and two texts from the row's UIItem slots 0 to 3 under string keys. SetItem reads them back
 * through Tp casts to load the banner picture and label the row.
 */
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using Selrevio;
using Selrevio.Proto;
using UnityEngine;

public class ActivityListItem
{
    public static Dictionary<string, object> Make(Transform tr)
    {
        return new Dictionary<string, object>()
        {
            { "trs", tr},
            { "Btn", tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIButton>()},
            { "Banner", tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIImage>()},
            { "Name", tr.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIText>()},
            { "Time", tr.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIText>()},
        };
    }

    public static void SetItem(Dictionary<string, object> aItem, int index, BannerResponse data)
    {
        HttpLoad.inst.LoadImage(data.pic, Tp<UIImage>.Get(aItem["Banner"]));
        Tp<UIButton>.Get(aItem["Btn"]).value = index;
        Tp<UIButton>.Get(aItem["Btn"]).url = data.value;
        // 1009 is the control id DlgActivity listens on for button clicks, and value carries the
        // row index back to it.
        Tp<UIButton>.Get(aItem["Btn"]).controlID = 1009;
        Tp<UIText>.Get(aItem["Name"]).SetText(data.title);
        Tp<UIText>.Get(aItem["Time"]).SetText(data.describe);
    }
}
