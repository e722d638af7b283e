/*
 * Two-tab menu whose labels are switched per screen: each setter writes one label into both the
 * normal and the selected text of a tab, so the caption stays the same when the tab is toggled.
 * SelectToggle forwards a tab index to toggleGroup.
 */
using UnityEngine;
using WolfKill;

public class WkSaiShiMenu_2 : MonoBehaviour
{
    public GameObject rankMenuToggleObj;
    public UIToggleGroup toggleGroup;
    public UIToggle toggle1;
    public UIText textNormal1;
    public UIText textSelect1;
    public GameObject imgRed1;

    public UIToggle toggle2;
    public UIText textNormal2;
    public UIText textSelect2;
    public GameObject imgRed2;

    public void SelectToggle(int idx)
    {
        // Only the group is told which index to select; the tab labels are not touched.
        toggleGroup.SelectToggle(idx);
    }

    public void SetJinbiaosaiReward()
    {
        // Labels come from WkStrHelper string ids; the first id goes on tab 1 and the second on
        // tab 2, as in the other setters.
        string strReward = WkStrHelper.GetSafeStr(10191028);
        textNormal1.SetText(strReward);
        textSelect1.SetText(strReward);

        string strRank = WkStrHelper.GetSafeStr(10191027);
        textNormal2.SetText(strRank);
        textSelect2.SetText(strRank);
    }

    public void InitRankToggle_JBS_SJ()
    {
        string strReward = WkStrHelper.GetSafeStr(10191042);
        textNormal1.SetText(strReward);
        textSelect1.SetText(strReward);

        string strRank = WkStrHelper.GetSafeStr(10191099);
        textNormal2.SetText(strRank);
        textSelect2.SetText(strRank);
    }

    public void InitRewardInfo_HHSY_JD()
    {
        // This setter uses literal text, while InitRewardInfo_HHSY_ZJS loads its tab labels
        // through WkStrHelper.
        string strHaiXuan = "海选赛";
        textNormal1.SetText(strHaiXuan);
        textSelect1.SetText(strHaiXuan);

        string strZongJueSai = "总决赛";
        textNormal2.SetText(strZongJueSai);
        textSelect2.SetText(strZongJueSai);
    }

    public void InitRewardInfo_HHSY_ZJS()
    {
       string strHaiXuan = WkStrHelper.GetSafeStr(10191082);
       textNormal1.SetText(strHaiXuan);
       textSelect1.SetText(strHaiXuan);

       string strZongJueSai = WkStrHelper.GetSafeStr(10191083);
       textNormal2.SetText(strZongJueSai);
       textSelect2.SetText(strZongJueSai);
    }

    public void SetTeamJiFenMenu()
    {
        string strReward = WkStrHelper.GetSafeStr(10191071);
        textNormal1.SetText(strReward);
        textSelect1.SetText(strReward);

        string strRank = WkStrHelper.GetSafeStr(10191072);
        textNormal2.SetText(strRank);
        textSelect2.SetText(strRank);
    }

    public void SetBaoMingMenu()
    {
        // Like every setter here, only text changes; imgRed1 and imgRed2 are left as they are.
        string strReward = WkStrHelper.GetSafeStr(10191073);
        textNormal1.SetText(strReward);
        textSelect1.SetText(strReward);

        string strRank = WkStrHelper.GetSafeStr(10191074);
        textNormal2.SetText(strRank);
        textSelect2.SetText(strRank);
    }
}
