/*
 * Shows one reward icon with a name, an optional day badge and an optional detail button, turning
 * LuxuryRoomSaijiAwardData into the plain values InternalSetData applies.
 */
using GameCode.Scripts.Manager;
using UnityEngine;
using WolfKill;

public class WKPrivilegeRewardItem : MonoBehaviour
{
    public GameObject Icon_svga;
    public GameObject Icon_gif;
    public UIText TextName;
    public GameObject BtnDetailGo;
    public GameObject DayGo;
    public UIText TextDay;

    public void SetData(LuxuryRoomSaijiAwardData awardData, int num, int timeUnit, bool hideDetailBtn = false)
    {
        if (awardData != null)
        {
            int day = 0;
            // Only timeUnit 1 yields a day count, e.g. num 7 with unit 1 shows 7; any other unit
            // leaves day at 0, which hides the badge.
            if (timeUnit == 1) // 天
            {
                day = num;
            }
            bool hasDetail = (!hideDetailBtn && awardData.spShow == 1) ? true : false;
            InternalSetData(awardData.icon, awardData.name, day, hasDetail, awardData.sn);
        }
    }

    public void InternalSetData(string url, string name, int day, bool hasDetail, int sn)
    {
        CommonUIUtils.SetIcon(Icon_svga, Icon_gif, url, true, 0f, 180f);

        TextName.text = name;

        DayGo.SetActive((day > 0));
        if (day > 0)
        {
            string strDay = string.Format("{0}天", day);
            TextDay.SetText(strDay);
        }

        BtnDetailGo.SetActive(hasDetail);
        // The detail button carries the award sn even when it is hidden.
        BtnDetailGo.GetComponent<UIButton>().value = sn;
    }
}
