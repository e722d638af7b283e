/*
 * Fills one friend row in the share list: avatar, name, sex icon, rank name, online state and the
 * send button label. The button value carries the row index, and SetBtnText is public so the
 * caller can switch the label to sent once a share goes out.
 */
using UnityEngine;
using WolfKill.Config;
using GameCode.Scripts.Manager;

public class WKFriendShareItem : MonoBehaviour
{
    [SerializeField]
    private UIImage imgHead;
    [SerializeField]
    private UIText  txtName;
    [SerializeField]
    private UIImage imgSex;
    [SerializeField]
    private UIText  txtRank;
    // 分享按钮
    [SerializeField]
    private UIButton btnSend;
    [SerializeField]
    private UIText  txtSend;
    [SerializeField]
    private UIText  txtSent;
    // 在线状态
    [SerializeField]
    private UIImage imgOnline;
    [SerializeField]
    private UIText txtOnline;
    public void SetFriendShareInfo(int idx, ShareFriendInfo info)
    {
        HttpLoad.inst.LoadGif(info.headImg, imgHead);
        txtName.SetText(info.nickName);
        // Sex 1 shows the male sprite; any other value shows female.
        imgSex.SetSprite(info.sex == 1 ? "male" : "female");

        // When no rank config row exists for ratingId the rank text is cleared rather than left
        // from an earlier friend.
        var rankMat = ConfTableRankStar.Get(info.ratingId);
        if (rankMat != null) {
            txtRank.SetText(rankMat.rating);
        }else {
            txtRank.SetText(string.Empty);
        }

        // An online value of 0 or less grays the icon and shows "离线"; any positive value shows
        // "在线".
        imgOnline.isGray = info.online <= 0;
        txtOnline.SetText(info.online > 0 ? "在线" : "离线");
        btnSend.value = idx;
        // The sent label shows once at least one share message went to this friend today.
        SetBtnText(info.todaySendShareMsg > 0);
    }

    public void SetBtnText(bool isSent)
    {
        txtSend.gameObject.SetActive(!isSent);
        txtSent.gameObject.SetActive(isSent);
    }
}
