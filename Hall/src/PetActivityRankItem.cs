/*
 * Binds rank list rows to data in two steps. Make looks up a row's UIItem once and stores its
 * components in a dictionary by key, returning null when the row has no UIItem. SetItem fills
 * those components from one record and does nothing for a null dictionary. PetActivityMyRankItem
 * fills avatar, name, rank and vitality from MyRankData. PetActivityRankItem does the same from
 * RankList and also sets a box button and a red dot.
 */
using System.Collections.Generic;
using Selrevio;
using UnityEngine;
using GameCode.Scripts.Manager;

/// <summary>
/// 我的排行
/// </summary>
public class PetActivityMyRankItem
{
    public static Dictionary<string, object> Make(Transform tr)
    {
        var aItem = new Dictionary<string, object>();
        var item = tr.GetComponent<UIItem>();
        if (item == null)
        {
            return null;
        }
        var gos = item.relatedGameObject;
        // These keys must match the lookups in SetItem; the components are read from
        // relatedGameObject indices 0 to 3.
        aItem["RoleHead"] = gos[0].GetComponent<UIImage>();
        aItem["RoomName"] = gos[1].GetComponent<UIText>();
        aItem["RankNum"] = gos[2].GetComponent<UIText>();
        aItem["ActivityValue"] = gos[3].GetComponent<UIText>();

        return aItem;
    }
    public static void SetItem(Dictionary<string, object> aItem, MyRankData data, int index)
    {
        if (aItem == null)
            return;
        HttpLoad.inst.LoadGif(data.avatar, Tp<UIImage>.Get(aItem["RoleHead"]));
        Tp<UIText>.Get(aItem["RoomName"]).SetText(data.nickname);
        Tp<UIText>.Get(aItem["RankNum"]).SetText(data.rank.ToString());
        Tp<UIText>.Get(aItem["ActivityValue"]).SetText("活力值:"+data.vitality);
    }
}

/// <summary>
/// 普通排行
/// </summary>
public class PetActivityRankItem
{
    public static Dictionary<string, object> Make(Transform tr)
    {
        var aItem = new Dictionary<string, object>();
        var item = tr.GetComponent<UIItem>();
        if (item == null)
        {
            return null;
        }
        var gos = item.relatedGameObject;
        aItem["RoleHead"] = gos[0].GetComponent<UIImage>();
        aItem["RoomName"] = gos[1].GetComponent<UIText>();
        aItem["RankNum"] = gos[2].GetComponent<UIText>();
        aItem["ActivityValue"] = gos[3].GetComponent<UIText>();
        // Index 4 is stored twice, once as its image and once as its button.
        aItem["BoxReceiveBtnImage"] = gos[4].GetComponent<UIImage>();
        aItem["BoxReceiveBtn"] = gos[4].GetComponent<UIButton>();
        aItem["RedDot"] = gos[5];

        return aItem;
    }
    public static void SetItem(Dictionary<string, object> aItem, RankList data, int index)
    {
        if (aItem == null)
            return;
        HttpLoad.inst.LoadGif(data.pic, Tp<UIImage>.Get(aItem["RoleHead"]));
        Tp<UIText>.Get(aItem["RoomName"]).SetText(data.name);
        Tp<UIText>.Get(aItem["RankNum"]).SetText(data.rank.ToString());
        Tp<UIText>.Get(aItem["ActivityValue"]).SetText("活力值:"+data.vitality);
        // The button always carries the row's cid. An unopened box shows the closed sprite and
        // shows the red dot only when received is false. An opened box switches to the open sprite
        // and leaves the red dot as it was.
        if (!data.isOpen) //盒子未开启
        {
            Tp<UIImage>.Get(aItem["BoxReceiveBtnImage"]).SetSprite("pet_activity_reward_box_close");
            if (data.received)
            {
                Tp<UIButton>.Get(aItem["BoxReceiveBtn"]).value = data.cid;
                Tp<GameObject>.Get(aItem["RedDot"]).SetActive(false);
            }
            else
            {
                Tp<UIButton>.Get(aItem["BoxReceiveBtn"]).value = data.cid;
                Tp<GameObject>.Get(aItem["RedDot"]).SetActive(true);
            }
        }
        else //盒子已开启
        {
            Tp<UIButton>.Get(aItem["BoxReceiveBtn"]).value = data.cid;
            Tp<UIImage>.Get(aItem["BoxReceiveBtnImage"]).SetSprite("pet_activity_reward_box_open");
        }
    }
}
