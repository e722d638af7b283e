/*
 * Binds one row of the deluxe-room power leaderboard. Make resolves the row's UIItem child objects
 * once into a string-keyed dictionary. SetItem fills that dictionary from a DeluxeRankRoomPower
 * entry each time the row shows data. SetItem reads only the keys Make stores, so both must agree
 * on key names and on the slot order of relatedGameObject. Reward boxes come from the rank ranges
 * held in DeluxeRoomMod's RoomPowerData.
 */
using GameCode.Scripts.Manager;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public class DeluxeRoomPowerItem
{
    public static Dictionary<string, object> Make(Transform tr)
    {
        UIItem uiItem = tr.GetComponent<UIItem>();
        // Returns null when the transform has no UIItem, and SetItem then does nothing for that
        // row.
        if (uiItem == null) return null;

        // Slots are positional: slot 6 is not read, and slots 0 and 4 each feed two entries, an
        // image and a button.
        GameObject[] list = uiItem.relatedGameObject;

        var item = new Dictionary<string, object>
        {
            { "trs", tr },
            {"RoleHead", list[0].GetComponent<UIImage>()},
            {"RoleHeadBtn", list[0].GetComponent<UIButton>()},
            { "RankNum", list[1].GetComponent<UIText>() },
            { "RankBg", list[2].GetComponent<UIImage>() },
            { "Power", list[3].GetComponent<UIText>() },
            {"BoxReceiveBtnImage", list[4].GetComponent<UIImage>()},
            {"BoxReceiveBtn", list[4].GetComponent<UIButton>()},
            {"RedDot", list[5]},
            {"TextEmpty", list[7].GetComponent<UIText>()},
            {"CarouselText", list[8].GetComponent<UIWkCarouselText>()},
            {"CarouselNameArea", list[9]}
        };

        return item;
    }

    public static void SetItem(Dictionary<string, object> aItem, int index, DeluxeRankRoomPower data)
    {
        if (aItem == null) return;

        // A rank string that does not parse becomes 0, which is treated as unranked below.
        if (!int.TryParse(data.rank, out int rankIdx)) rankIdx = 0;

        // Ranks 1 to 3 show a medal sprite from rankImgList, where rank 2 uses index 1. Any other
        // rank shows text instead.
        bool isRankTop = rankIdx > 0 && rankIdx < 4;

        var rankBg = Tp<UIImage>.Get(aItem["RankBg"]);
        var rankNum = Tp<UIText>.Get(aItem["RankNum"]);

        rankBg.gameObject.SafeActive(isRankTop);
        rankNum.gameObject.SafeActive(!isRankTop);
        if (isRankTop)
        {
            rankBg.SetSprite(DeluxeRoomRankItemController.rankImgList[rankIdx - 1]);
        }
        else
        {
            // Ranks above 3 show the rank string as given. Rank 0 or below shows the shared
            // leaderboard text.
            rankNum.SetText(rankIdx  > 0? data.rank : WkStrHelper.GetSafeStr((int)eTxtStrID.CommLeaderboard));
        }


        // Picks the first reward tier whose inclusive startRank to endRank range holds the rank,
        // so rank 5 matches a 4 to 10 tier. An unranked 0 matches only a tier that starts at 0 or
        // below.
        RewardsList curReward = IxsaRa.Singleton<DeluxeRoomMod>.Inst.RoomPowerData.rewardsList.FirstOrDefault(item => rankIdx >= item.startRank && rankIdx <= item.endRank);

        if (curReward != null)
        {
            Tp<UIText>.Get(aItem["TextEmpty"]).gameObject.SetActive(false);
            Tp<UIImage>.Get(aItem["BoxReceiveBtnImage"]).gameObject.SetActive(true);
            HttpLoad.inst.LoadGif(curReward.closedMinBoxIcon, Tp<UIImage>.Get(aItem["BoxReceiveBtnImage"]));
        }
        else
        {
            Tp<UIText>.Get(aItem["TextEmpty"]).gameObject.SetActive(true);
            Tp<UIImage>.Get(aItem["BoxReceiveBtnImage"]).gameObject.SetActive(false);
        }
        // Control IDs let the dialog's handlers tell the box button (500, value = rank) from the
        // head button (100, value = roomId).
        Tp<UIButton>.Get(aItem["BoxReceiveBtn"]).controlID = 500;
        Tp<UIButton>.Get(aItem["BoxReceiveBtn"]).value = rankIdx;
        Tp<GameObject>.Get(aItem["RedDot"]).SetActive(false);

        HttpLoad.inst.LoadGif(data.ownerAvatar, Tp<UIImage>.Get(aItem["RoleHead"]));
        Tp<UIWkCarouselText>.Get(aItem["CarouselText"]).SetTextStr(data.roomName, 0);
        Tp<UIText>.Get(aItem["Power"]).SetText(data.power.ToString());
        Tp<UIButton>.Get(aItem["RoleHeadBtn"]).controlID = 100;
        Tp<UIButton>.Get(aItem["RoleHeadBtn"]).value = data.roomId;
    }
}
