/*
 * Fills the player and match block of a share card from the logged-in user data and the stored
 * game share message. The name and UID are always written; avatar, game time, board and role are
 * written only when the share message exists.
 */
using GameCode.Scripts.Manager;
using System;
using Selrevio.Const;
using UnityEngine;
using WolfKill;
using WolfKill.Config;

public class WKShare_GroupInfo : MonoBehaviour
{
    [SerializeField]
    private UIText txtTime;
    [SerializeField]
    private UIText txtBoard;
    [SerializeField]
    private UIText txtPlayer;
    [SerializeField]
    private UIImage imgHead;
    [SerializeField]
    private UIText txtName;
    [SerializeField]
    private UIText txtUID;
    [SerializeField]
    private UIImage imgQRCode;
    [SerializeField]
    private UIText txtQR;

    public void SetShareInfo()
    {
        // playerInfo
        var myInfo = Store.userData;
        txtName.SetText($"玩家昵称：{myInfo.nickName}");
        txtUID.SetText($"玩家UID：{myInfo.uid}");
        
        var info = WKShareMod.Inst.gameShareMsg;
        // Without a share message an error is logged and the avatar, time, board and role fields
        // keep whatever they held.
        if (info == null) 
        {
            Debugger.LogError("=====没有分享需要的数据=====");
            return;
        }
        HttpLoad.inst.LoadGif(info.HeadIcon, imgHead);
        // The start time is converted with FromTimetag and shown as year-month-day with a 24-hour
        // clock, e.g. "2000-01-02 13:05:09".
        DateTime gameStartTime = WKDateTimeConvert.FromTimetag(info.GameStartTime, true);
        txtTime.SetText($"游戏时间：" + gameStartTime.ToString("yyyy-MM-dd HH:mm:ss"));
        // The board name is looked up through RoomMod with -1 as its argument.
        txtBoard.SetText($"游戏板子：" + RoomMod.Inst.GetRoomBoardName(-1));
        txtPlayer.SetText($"使用角色：" + ConfTableRoleBase.Get(info.RoleId).name);
    }
}
