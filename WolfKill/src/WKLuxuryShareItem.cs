/*
 * Fills one room row in the share list: room avatar, room name, the player count as "in
 * room/total", a tag for the player's role in that room and the send button label.
 * SetLuxuryShareInfo fills the fields, then SetBtnText and SetPlayerRoleTypeInfo set the label and
 * the tag; SetBtnText stays public so the label can be flipped after a share.
 */
using GameCode.Scripts.Manager;
using UnityEngine;
using WolfKill;

public class WKLuxuryShareItem : MonoBehaviour
{
    [SerializeField]
    private UIImage imgHead;
    [SerializeField]
    private UIText  txtName;
    [SerializeField]
    private UIText  txtNum;
    // 职位
    [SerializeField]
    private UIImage imgZW;
    [SerializeField]
    private UIText  txtZW;
    // 分享按钮
    [SerializeField]
    private UIButton btnSend;
    [SerializeField]
    private UIText  txtSend;
    [SerializeField]
    private UIText  txtSent;

    public void SetLuxuryShareInfo(int idx, ShareLuxuryInfo info)
    {
        HttpLoad.inst.LoadGif(info.roomAvatar, imgHead);
        txtName.SetText(info.roomName);
        // For example 5 players in a 12-seat room shows "5/12".
        txtNum.SetText($"{info.roomPlayers}/{info.totalPlayers}");
        // The row index rides on the button so the click handler knows which room to share.
        btnSend.value = idx;
        SetBtnText(info.todaySendShareMsg > 0);
        SetPlayerRoleTypeInfo(info.roleType);
    }

    private void SetPlayerRoleTypeInfo(int roleType)
    {
        // Role types 0, 1 and 5 each get their own tag sprite and string with the same yellow
        // text; every other value gets a transparent sprite, a separate string and a dark brown
        // text color.
        switch (roleType)
        {
            case 0:
                imgZW.SetSprite("room_setting_red_tag");
                txtZW.SetText(WkStrHelper.GetSafeStr(10190427));
                txtZW.color = new Color32(251, 239, 100, 255);
                break;
            case 1:
                imgZW.SetSprite("room_setting_blue_tag");
                txtZW.SetText(WkStrHelper.GetSafeStr(10190416));
                txtZW.color = new Color32(251, 239, 100, 255);
                break;
            case 5:
                imgZW.SetSprite("room_setting_orange_tag");
                txtZW.SetText(WkStrHelper.GetSafeStr(10190417));
                txtZW.color = new Color32(251, 239, 100, 255);
                break;
            default:
                imgZW.SetSprite("transparent_picture_wk");
                txtZW.SetText(WkStrHelper.GetSafeStr(10190426));
                txtZW.color = new Color32(102, 81, 26, 255);
                break;
        }
    }

    public void SetBtnText(bool isSent)
    {
        txtSend.gameObject.SetActive(!isSent);
        txtSent.gameObject.SetActive(isSent);
    }
}
