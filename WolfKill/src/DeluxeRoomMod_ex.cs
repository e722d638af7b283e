/*
 * Builds and fills the rows of several deluxe-room ranking lists. Each item class has two methods.
 * Make turns a row's UIItem.relatedGameObject array into a string-keyed dictionary of its
 * components. The Set method writes one data record into that dictionary.
 * DeluxeRoomRankItemController ties them to a UIWrapContent: RefreshRankList sets the row count,
 * toggles the empty marker and fills the user's own row, and ProcessItemUpdate handles each
 * recycled row by caching its dictionary per Transform and passing it the record at that row's
 * index. Every Set method parses the rank string, shows ranks 1 to 3 as a medal sprite and shows
 * anything else as text.
 */
using WolfKill;
using IxsaRa;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using DG.Tweening;

using Spine.Unity;

using WolfKill.Config;
using DG.Tweening.Core;




public class DeluxeRoomStarRiseItem
{
    /// <summary>
    /// Returns null when the row has no UIItem. The relatedGameObject slots must follow the row
    /// prefab's order; slot 6 is never read.
    /// </summary>
    public static Dictionary<string, object> Make(Transform tr)
    {
        UIItem uiItem = tr.GetComponent<UIItem>();
        if (uiItem == null)
            return null;

        GameObject[] objgo = uiItem.relatedGameObject;

        return new Dictionary<string, object>
        {
            { "trs", tr },
            { "RoleHead", objgo[0].GetComponent<UIImage>()},
            { "RoleHeadBtn", objgo[0].GetComponent<UIButton>()},

            { "RankNum", objgo[1].GetComponent<UIText>()},
            { "RankBg", objgo[2].GetComponent<UIImage>()},
            { "ActivityValue", objgo[3].GetComponent<UIText>()}, 

            { "BoxReceiveBtnImage", objgo[4].GetComponent<UIImage>() },
            { "BoxReceiveBtn", objgo[4].GetComponent<UIButton>() },
            { "RedDot", objgo[5]},
            { "TextEmpty",objgo[7].GetComponent<UIText>() },

            { "CarouselText", objgo[8].GetComponent<UIWkCarouselText>()},
            { "CarouselNameArea", objgo[9]},
        };
    }

    public static void SetRiseItem(Dictionary<string, object> aItem, int index, RankList data)
    {
        if (aItem == null)
            return;
        int rankIdx = 0;
        // A rank that is empty or not numeric falls back to 0, which counts as "not ranked".
        if (!Int32.TryParse(data.rank, out rankIdx))
        {
            rankIdx = 0;
        }
    
        // Ranks 1 to 3 get a medal. For example, "2" gives rankIdx 2 and the sprite
        // rankImgList[1]; "15", "0" or "-3" are not top 3.
        var isTop3 = rankIdx > 0 && rankIdx < 4;

        // 排名显示
        var imgRankBg = Tp<UIImage>.Get(aItem["RankBg"]);
        var textRank = Tp<UIText>.Get(aItem["RankNum"]);

        Utils.SafeActive(imgRankBg.gameObject, isTop3);
        Utils.SafeActive(textRank.gameObject, !isTop3);

        if (isTop3)
        {
            imgRankBg.SetSprite(DeluxeRoomRankItemController.rankImgList[rankIdx - 1]);
        }
        else
        {
            // Positive ranks show the server's own string. Zero or negative ranks show a localized
            // string fetched by id.
            textRank.SetText(rankIdx > 0 ? data.rank : WolfKill.WkStrHelper.GetSafeStr(10190401));
        }

        // 补领奖励宝箱
        var canGetReward = false;
        // Takes the first reward tier whose inclusive [startRank, endRank] holds the rank. For
        // example, rank 5 matches a 4–10 tier. If no tier matches, the row shows the empty text
        // instead of a box.
        var reward = IxsaRa.Singleton<DeluxeRoomMod>.Inst.starRiseRankData.rewardsList.FirstOrDefault(item => rankIdx >= item.startRank && rankIdx <= item.endRank);
        if (reward != null)
        {
            Tp<UIText>.Get(aItem["TextEmpty"]).gameObject.SetActive(false);
            Tp<UIImage>.Get(aItem["BoxReceiveBtnImage"]).gameObject.SetActive(true);
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(reward.closedMinBoxIcon, Tp<UIImage>.Get(aItem["BoxReceiveBtnImage"]));
        }
        else
        {
            Tp<UIText>.Get(aItem["TextEmpty"]).gameObject.SetActive(true);
            Tp<UIImage>.Get(aItem["BoxReceiveBtnImage"]).gameObject.SetActive(false);
        }

        // The controlID tells this button apart from the other row buttons (100, 200, 400). The
        // value carries the rank, so a click can find the matching tier.
        Tp<UIButton>.Get(aItem["BoxReceiveBtn"]).controlID = 300;
        Tp<UIButton>.Get(aItem["BoxReceiveBtn"]).value = rankIdx;
        Tp<GameObject>.Get(aItem["RedDot"]).SetActive(canGetReward);

        //area 头像 Avatar
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(data.roomAvatar, Tp<UIImage>.Get(aItem["RoleHead"]));

        //area 活动名称 CarouselText
        Tp<UIWkCarouselText>.Get(aItem["CarouselText"]).SetTextStr(data.roomName);

        //area 活动值 ActivityValue
        Tp<UIText>.Get(aItem["ActivityValue"]).SetText(data.score.ToString());

        //area 跳转id  RoomID 
        Tp<UIButton>.Get(aItem["RoleHeadBtn"]).controlID = 100;
        // Head clicks use controlID 100 and carry the room id, as in DeluxeStarRankItem.
        Tp<UIButton>.Get(aItem["RoleHeadBtn"]).value = data.roomId;
    }
}



public class DeluxeStarRankItem
{
    public static Dictionary<string, object> Make(Transform tr)
    {
        UIItem uiItem = tr.GetComponent<UIItem>();
        if (uiItem == null)
            return null;

        GameObject[] objgo = uiItem.relatedGameObject;

        return new Dictionary<string, object>
        {
            { "trs", tr },
            { "textRankObj", objgo[0] },
            { "textRank", objgo[0].GetComponent<UIText>()},
            { "ImgRankObj", objgo[1]},
            { "ImgRank",objgo[1].GetComponent<UIImage>()},
            { "ImgHead", objgo[2].GetComponent<UIImage>()},
            { "btnHead", objgo[2].GetComponent<UIButton>()},
            { "textNum", objgo[3].GetComponent<UIText>()},
            { "starLevel", objgo[4].GetComponent<DeluxeRoom_StarLevel>()},
            { "CarouselText", objgo[5].GetComponent<UIWkCarouselText>()},
            { "CarouselNameArea", objgo[6]},
        };
    }

    /// <summary>
    /// Same rank display rules as SetRiseItem. This method has no null check on the dictionary, so
    /// ProcessItemUpdate must hand it a dictionary built by Make.
    /// </summary>
    public static void SetStarItem(Dictionary<string, object> aItem, int index, StarItemRank data)
    {
        int rankIdx = 0;
        if (!Int32.TryParse(data.rank, out rankIdx))
        {
            rankIdx = 0;
        }

        var isTop3 = rankIdx > 0 && rankIdx < 4;
        Utils.SafeActive(Tp<GameObject>.Get(aItem["ImgRankObj"]), isTop3);
        Utils.SafeActive(Tp<GameObject>.Get(aItem["textRankObj"]), !isTop3);
        if (isTop3)
        {
            Tp<UIImage>.Get(aItem["ImgRank"]).SetSprite(DeluxeRoomRankItemController.rankImgList[rankIdx - 1]);
        }
        else
        {
            // Ranks of zero or below, including unparsable ones, show a fixed literal instead of a
            // number.
            Tp<UIText>.Get(aItem["textRank"]).SetText(rankIdx > 0 ? data.rank : "未上榜");
        }

        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(data.ownerAvatar,
           Tp<UIImage>.Get(aItem["ImgHead"]));
        // Carries the room id with controlID 100, matching the head button in SetRiseItem.
        Tp<UIButton>.Get(aItem["btnHead"]).value = data.roomId;
        Tp<UIButton>.Get(aItem["btnHead"]).controlID = 100;

        Tp<UIWkCarouselText>.Get(aItem["CarouselText"]).SetTextStr(data.ownerUserName);

        Tp<UIText>.Get(aItem["textNum"]).SetText(data.score.ToString());

        // The room level is passed as both arguments of SetStarInfo.
        Tp<DeluxeRoom_StarLevel>.Get(aItem["starLevel"]).SetStarInfo(data.roomLevel, data.roomLevel);
    }
}




public class DeluxeRoomContributeItem
{
    public static Dictionary<string, object> Make(Transform tr)
    {
        UIItem uiItem = tr.GetComponent<UIItem>();
        if (uiItem == null)
            return null;

        GameObject[] objgo = uiItem.relatedGameObject;

        return new Dictionary<string, object>
        {
            { "trs", tr },
            { "textRankObj", objgo[0] },
            { "textRank",objgo[0].GetComponent<UIText>()},
            { "ImgRankObj", objgo[1]},
            { "ImgRank",objgo[1].GetComponent<UIImage>()},
            { "ImgHead", objgo[2].GetComponent<UIImage>()},
            { "btnHead", objgo[2].GetComponent<UIButton>()},
            { "textCoinNum",objgo[3].GetComponent<UIText>()}, 
            { "CarouselText", objgo[4].GetComponent<UIWkCarouselText>()},
            { "CarouselNameArea", objgo[5]},
        };
    }

    /// <summary>
    /// Fills a contributor row. The head button carries the row index rather than an id, so the
    /// self row, set with index -1, carries -1.
    /// </summary>
    public static void SetItem(Dictionary<string, object> aItem, int index,RoomItemRank data)
    {
        int rankIdx = 0;
        if (!Int32.TryParse(data.rank, out rankIdx))
        {
            rankIdx = 0;
        }

        var isTop3 = rankIdx > 0 && rankIdx < 4;
        Utils.SafeActive(Tp<GameObject>.Get(aItem["ImgRankObj"]), isTop3);
        Utils.SafeActive(Tp<GameObject>.Get(aItem["textRankObj"]), !isTop3);
        if (isTop3)
        {
            Tp<UIImage>.Get(aItem["ImgRank"]).SetSprite(DeluxeRoomRankItemController.rankImgList[rankIdx - 1]);
        }
        else
        {
            Tp<UIText>.Get(aItem["textRank"]).SetText( rankIdx > 0?data.rank:"未上榜");
        }

        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(data.avatar, 
            Tp<UIImage>.Get(aItem["ImgHead"]));
        Tp<UIButton>.Get(aItem["btnHead"]).value = index;
        // ControlID 200 marks contributor head clicks; value is the list index, not a user id.
        Tp<UIButton>.Get(aItem["btnHead"]).controlID = 200;

        Tp<UIWkCarouselText>.Get(aItem["CarouselText"]).SetTextStr(data.userName);

        Tp<UIText>.Get(aItem["textCoinNum"]).SetText(data.giveScore.ToString());
    }

}

public class DeluxeRoomMemberPowerItem
{
    public static Dictionary<string, object> Make(Transform tr)
    {
        UIItem uiItem = tr.GetComponent<UIItem>();
        if (uiItem == null)
            return null;

        GameObject[] objgo = uiItem.relatedGameObject;

        return new Dictionary<string, object>
        {
            { "trs", tr },
            { "textRankObj", objgo[0] },
            { "textRank",objgo[0].GetComponent<UIText>()},
            { "ImgRankObj", objgo[1]},
            { "ImgRank",objgo[1].GetComponent<UIImage>()},
            { "ImgHead", objgo[2].GetComponent<UIImage>()},
            { "btnHead", objgo[2].GetComponent<UIButton>()},
            { "CarouselText", objgo[3].GetComponent<UIWkCarouselText>()},
            { "CarouselNameArea", objgo[4]},


            { "LevelName", objgo[5].GetComponent<UIText>() },
            { "Star", objgo[6] },
            { "StarCount", objgo[7].GetComponent<UIText>() },
            { "LevelRect", objgo[8].GetComponent<RectTransform>() },
        };
    }

    /// <summary>
    /// Fills a member row with rank, avatar, name and a tier label chosen from one of two config
    /// tables.
    /// </summary>
    public static void SetItem(Dictionary<string, object> aItem, int index, DeluxeRankMemberPower data)
    {
        int rankIdx = 0;
        if (!Int32.TryParse(data.rank, out rankIdx))
        {
            rankIdx = 0;
        }

        var isTop3 = rankIdx > 0 && rankIdx < 4;
        Utils.SafeActive(Tp<GameObject>.Get(aItem["ImgRankObj"]), isTop3);
        Utils.SafeActive(Tp<GameObject>.Get(aItem["textRankObj"]), !isTop3);
        if (isTop3)
        {
            Tp<UIImage>.Get(aItem["ImgRank"]).SetSprite(DeluxeRoomRankItemController.rankImgList[rankIdx - 1]);
        }
        else
        {
            Tp<UIText>.Get(aItem["textRank"]).SetText( rankIdx > 0 ? data.rank:"未上榜");
        }

        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(data.avatar, 
            Tp<UIImage>.Get(aItem["ImgHead"]));
        Tp<UIButton>.Get(aItem["btnHead"]).value = index;
        // ControlID 400 marks member head clicks; value is the list index, or -1 for the self row.
        Tp<UIButton>.Get(aItem["btnHead"]).controlID = 400;

        Tp<UIWkCarouselText>.Get(aItem["CarouselText"]).SetTextStr(data.name);

        // A season level of 0 or more uses the star table at row seasonLevel+1 and shows a star
        // count. For example, seasonLevel 3 reads row 4 and shows "x3". Otherwise the base table
        // at row level+1 is used and the star is hidden.
        if (data.seasonLevel >= 0)
        {
            var lv = ConfTableRankStar.Get(data.seasonLevel + 1);
            Tp<UIText>.Get(aItem["LevelName"]).SetText(lv.rating);
            Tp<GameObject>.Get(aItem["Star"]).SetActive(true);
            Tp<UIText>.Get(aItem["StarCount"]).text = "x" + data.seasonLevel.ToString();
        }
        else
        {
            var lv = ConfTableRankBase.Get(data.level + 1);
            Tp<UIText>.Get(aItem["LevelName"]).SetText(lv.rating);
            Tp<GameObject>.Get(aItem["Star"]).SetActive(false);
            Tp<UIText>.Get(aItem["StarCount"]).text = String.Empty;
        }


        // Rebuilds the level layout right away so its size fits the new label and star text in
        // this frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(Tp<RectTransform>.Get(aItem["LevelRect"]));
    }
}


/// <summary>
/// Shared helpers that drive the wrap-content lists with the item classes above.
/// </summary>
public static class DeluxeRoomRankItemController
{
    /// <summary>
    /// Medal sprites for ranks 1, 2 and 3, indexed by rank minus 1.
    /// </summary>
    public static List<string> rankImgList = new List<string>()
    {
        "ImgDeluxe_Rank1",
        "ImgDeluxe_Rank2",
        "ImgDeluxe_Rank3"
    };

    ///<summary> 刷新排行榜 </summary>
    public static void RefreshRankList<T>(Dictionary<string, object> m_Cmp,List<T> list
        ,string key,T selfData, Action<Dictionary<string, object> , int , T> setItemFunc) where T : class
    {

        // Component keys are built from the prefix. For example, key "Star" reads "StarContent",
        // "StarSelfGo" and "StarSelfItem". m_Cmp must also hold "Empty".
        var content = m_Cmp[key + "Content"];
        var selfGo = m_Cmp[key + "SelfGo"];
        var selfItem = m_Cmp[key + "SelfItem"];
        var empty = list == null || list.Count < 1;

        Tp<GameObject>.Get(m_Cmp["Empty"]).SetActive(empty);

        // Hides the loading indicator before the list count is applied, whether or not there is
        // data.
        CommonUIUtils.HideLoading();
        if (!empty)
        {
            // A null or empty list sets the count to 0, which clears the visible rows.
            Tp<UIWrapContent>.Get(content).SetDataNum(list.Count, 0, true, true);
        }
        else
        {
            Tp<UIWrapContent>.Get(content).SetDataNum(0, 0, true, true);
        }

        // Fills the user's own row with index -1 through the same setter used for list rows. When
        // selfData is null, the self row is left as it is.
        if (selfData != null)
        {
            Tp<GameObject>.Get(selfGo).SetActive(true);
            setItemFunc(Tp<Dictionary<string, object>>.Get(selfItem), -1, selfData);
        }
    }

    /// <summary>
    /// Runs for each row the wrap content refreshes. b is an object array holding the data index
    /// and the row Transform.
    /// </summary>
    public static void ProcessItemUpdate<T>(int a, object b, Dictionary<string, object> m_Cmp 
                        , string listKey, Func<Transform, Dictionary<string, object>> makeFunc
                        , Action<Dictionary<string, object>, int, T> setItemFunc
                        , List<T> dataList
                        ) where T : class
    {
        var ss = b as object[];
        var k = (int)ss[0];
        var t = (Transform)ss[1];
        // Creates the per-list cache of row dictionaries on first use, keyed under listKey in
        // m_Cmp.
        if (!m_Cmp.ContainsKey(listKey))
            m_Cmp[listKey] = MakeWrapContent.CreateList();
        // Rows are recycled Transforms, so each dictionary is built by makeFunc once and then
        // found again by its Transform.
        var aItem = MakeWrapContent.FindItemTrs(m_Cmp[listKey], t);
        if (aItem == null)
        {
            aItem = makeFunc(t);
            MakeWrapContent.AddNewItem(m_Cmp[listKey], aItem);
        }

        T data = null;
        // An index past the end of the list, or a null list, leaves the row's earlier content as
        // it was.
        if (dataList != null && k < dataList.Count)
            data = dataList[k];
        if (data != null)
        {
            setItemFunc(aItem, k, data);
        }
    }
}
