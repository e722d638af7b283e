/*
 * Binds one row of the room-activity ranking list. Make maps the row's UIItem widgets into a
 * name-keyed dictionary. SetItem fills that dictionary from a RankList entry: avatar, scrolling
 * room name, rank with a medal background for the top three, score, and a reward box whose icon
 * comes from the matching rank tier in DeluxeRoomMod's owner-home data.
 */
using System.Collections.Generic;
using System.Linq;
using GameCode.Scripts.Manager;
using IxsaRa;
using UnityEngine;
using WolfKill;

public class RoomActivityRankItem
{
    public static Dictionary<string, object> Make(Transform tr)
    {
        var realItem = new Dictionary<string, object>();
        UIItem uiit = tr.GetComponent<UIItem>();
        if (uiit == null) return null;
        var root = uiit.relatedGameObject;
        var i = 0;
        realItem["RoleHead"] = root[i++].GetComponent<UIImage>();
        realItem["RoomName"] = root[i++].GetComponent<UIText>();
        realItem["RankNum"] = root[i++].GetComponent<UIText>();
        realItem["RankBg"] = root[i++].GetComponent<UIImage>();
        realItem["ActivityValue"] = root[i++].GetComponent<UIText>();
        // The box image and the box button are read from the same object, so i is not advanced
        // until the button has been taken.
        realItem["BoxReceiveBtnImage"] = root[i].GetComponent<UIImage>();
        realItem["BoxReceiveBtn"] = root[i++].GetComponent<UIButton>();
        realItem["RedDot"] = root[i++];
        realItem["RankItemBtn"] = root[i++].GetComponent<UIButton>();
        realItem["CarouselText"] = root[i++].GetComponent<UIWkCarouselText>();
        realItem["CarouselNameArea"] = root[i++];
        return realItem;
    }

    public static void SetItem(Dictionary<string, object> aItem, RankList data, int index, bool isShowRedDot)
    {
        if(aItem == null) return;

        HttpLoad.inst.LoadGif(data.roomAvatar, Tp<UIImage>.Get(aItem["RoleHead"]));
        
        Tp<UIWkCarouselText>.Get(aItem["CarouselText"]).SetTextStr(data.roomName);
        Tp<UIText>.Get(aItem["RankNum"]).SetText(data.rank);
        var rankBg = Tp<UIImage>.Get(aItem["RankBg"]);
        // Rank is compared as a string: only "1", "2" and "3" get a medal sprite, and every other
        // value hides the background.
        switch (data.rank)
        {
            case "1":
                rankBg.gameObject.SetActive(true);
                rankBg.SetSprite("room_activity_first_rank");
                break;
            case "2":
                rankBg.gameObject.SetActive(true);
                rankBg.SetSprite("room_activity_second_rank");
                break;
            case "3":
                rankBg.gameObject.SetActive(true);
                rankBg.SetSprite("room_activity_third_rank");
                break;
            default:
                rankBg.gameObject.SetActive(false);
                break;
        }
        
        Tp<UIText>.Get(aItem["ActivityValue"]).SetText(data.score.ToString());

        // A rank that does not parse as an integer hides the reward box. Otherwise the first tier
        // whose inclusive startRank–endRank range holds the rank supplies the icon; e.g. rank 5
        // matches a 4–10 tier.
        if (int.TryParse(data.rank, out var rank))
        {
            Tp<UIImage>.Get(aItem["BoxReceiveBtnImage"]).gameObject.SetActive(true);
            var rewardsList = IxsaRa.Singleton<DeluxeRoomMod>.Inst.PermanentOwnerHomeData.rewardsList.
                FirstOrDefault(item =>
                    rank >= item.startRank && rank <= item.endRank);
            // With no matching tier, the box stays visible and keeps the icon it showed before.
            if (rewardsList != null)
            {
                HttpLoad.inst.LoadGif(rewardsList.closedMinBoxIcon, Tp<UIImage>.Get(aItem["BoxReceiveBtnImage"]));
            }
            
            Tp<UIButton>.Get(aItem["BoxReceiveBtn"]).value = data.roomId;
            Tp<GameObject>.Get(aItem["RedDot"]).SetActive(isShowRedDot);
        }
        else
        {
            Tp<UIImage>.Get(aItem["BoxReceiveBtnImage"]).gameObject.SetActive(false);
        }
        
        // Both buttons carry the room id as their value, and the box button gets it only when the
        // rank is numeric.
        Tp<UIButton>.Get(aItem["RankItemBtn"]).value = data.roomId;
    }
}
