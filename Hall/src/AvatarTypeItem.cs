/*
 * A tab button in the avatar type bar: it stores the tab sn in btn.value, picks the man or woman
 * icons from the config by sex (1 selects the man icons), swaps the plain background for the
 * selected overlay, and shows a red point only in shop mode when AvatarRedPointManager reports one
 * for that tab.
 */
using UnityEngine;
using Common.Config;

public class AvatarTypeItem : MonoBehaviour
{
    public UIButton btn;
    public UIImage u_Bg;
    public UIImage u_Open;
    public GameObject selectObj;
    public GameObject redPoint;

    void RefreshRedPoint(int tabSn)
    {
        bool canShowRedPoint = DlgAvatar._ins.shopMode
            && AvatarRedPointManager.GetTabRedPoint(DlgAvatar._ins.avatarPlayerID, DlgAvatar._ins.playerSex, tabSn);
        redPoint.SetActive(canShowRedPoint);
    }

    public void SetItem(ConfAvatarTabs avatar, bool isOn, int sex)
    {
        btn.value = avatar.sn;

        UpdateIsOn(isOn);
        u_Bg.SetSprite(sex == 1 ? avatar.dis_icon_man : avatar.dis_icon_woman);
        u_Open.SetSprite(sex == 1 ? avatar.open_icon_man : avatar.open_icon_woman);

        RefreshRedPoint(avatar.sn);
    }

    public void UpdateIsOn(bool isOn)
    {
        selectObj.SetActive(isOn);
        u_Bg.gameObject.SetActive(!isOn);
    }

    public void UpdateIsOn(int curTab)
    {
        // The red point is refreshed only for the tab that becomes selected.
        bool isOn = btn.value == curTab;
        UpdateIsOn(isOn);
        if (isOn)
        {
            RefreshRedPoint((int)btn.value);
        }
    }
}
