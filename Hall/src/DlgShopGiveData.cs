/*
 * Plain data holders for a user's id, nickname and avatar, and for the shop item fields used when
 * giving an item.
 */
using UnityEngine;
using UnityEngine.UI;
using GameCode.Scripts.Manager;

public class UserInfo
{
    public int uid;
    public string nickName;
    public string avatar;
}

public class DlgShopGiveData
{
    public string type;
    public int id;
    public string icon;
    public string title;
    public int payType;
    public string typeTitle;
}
