/*
 * Binds and fills one row of the room invite list used by DlgWkRoomInvite. Make maps the row's
 * UIItem slots to named entries. SetPlayerData writes a user's avatar, nickname, sex icon and VIP
 * icon into those entries.
 */
using GameCode.Scripts.Manager;
using System.Collections.Generic;
using UnityEngine;

public class InvitePlayerItem
{

    public static Dictionary<string, object> Make(Transform tr, int idx)
    {
        var item = new Dictionary<string, object> { { "trs", tr } };

        UIItem uiItem = tr.GetComponent<UIItem>();
        GameObject[] list = uiItem.relatedGameObject;

        item["Head"] = list[0].GetComponent<UIImage>();
        item["Name"] = list[1].GetComponent<UIText>();
        item["Sex"] = list[2].GetComponent<UIImage>();
        item["RankTitle"] = list[3].GetComponent<UIImage>();
        item["BtnInvite"] = list[4].GetComponent<UIButton>();
        // The raw button object is stored as well, so callers can hide or show the whole button.
        item["BtnInviteObj"] = list[4];

        return item;
    }

    public static void SetPlayerData(Dictionary<string, object> aItem, InviteUserInfo userInfo, int index)
    {
        var searchtType = userInfo;
        HttpLoad.inst.LoadGif(userInfo.avatar, Tp<UIImage>.Get(aItem["Head"]));
        Tp<UIText>.Get(aItem["Name"]).text = searchtType.nickname;
        // Sex 1 shows the male sprite, and every other value shows female.
        Tp<UIImage>.Get(aItem["Sex"]).SetSprite(userInfo.sex == 1 ? "male" : "female");
        HttpLoad.inst.LoadGifForAvatar(userInfo.vipicon, Tp<UIImage>.Get(aItem["RankTitle"]));
        // The uid stored as the button value is what OnClickInvite reads. The button stays visible
        // only while is_invite_im is 0.
        Tp<UIButton>.Get(aItem["BtnInvite"]).value = userInfo.uid;
        (aItem["BtnInviteObj"] as GameObject).SetActive(userInfo.is_invite_im == 0);
    }
}
