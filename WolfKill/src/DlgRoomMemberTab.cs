/*
 * Plain data holders for room-member pages. EnterMemerPageData says which room is entered and
 * whether top info shows on exit; RoomManagerItemData carries one member row's profile and
 * selection flags.
 */
using IxsaRa;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EnterMemerPageData
{
    public bool IsShowTopInfoOnExit;
    //进入的是哪个房间
    public int RoomId;
}

public class RoomManagerItemData
{
    public int Uid;
    public int State;
    public string Avatar;
    public string Name;
    public int Sex;
    public string LevelName;
    public RoleType RoleType;
    public int GaveScores;
    public int RatingLevel;
    public int LastLogin;

    //是否是选取的页面
    public bool isChoosePage;

    //检索类型 盟主添加盟主 选择成员的时候用
    public int selectType;
}
