/*
 * Four-tab menu whose labels are chosen by match type. InitInfo dispatches to one private
 * initializer per SaishiType, each writing the same caption into a tab's normal and selected text;
 * types not listed in the switch leave the labels unchanged. SelectToggle and the two red-dot
 * methods act on single tabs.
 */
using UnityEngine;
using WolfKill;

public class WkSaiShiMenu_4 : MonoBehaviour
{
    //以下：toggle2，toggle3有可能被设置为隐藏
    public GameObject groupToggle;
    public UIToggle toggle1;
    public UIText textNormal1;
    public UIText textSelect1;
    public GameObject imgRed1;

    public UIToggle toggle2;
    public UIText textNormal2;
    public UIText textSelect2;
    public GameObject imgRed2;

    public UIToggle toggle3;
    public UIText textNormal3;
    public UIText textSelect3;
    public GameObject imgRed3;

    public UIToggle toggle4;
    public UIText textNormal4;
    public UIText textSelect4;
    public GameObject imgRed4;

    /// <summary>
    /// Fetched from groupToggle on every access rather than stored, so SelectToggle sees whatever
    /// component is on that object at the time.
    /// </summary>
    private UIToggleGroup toggleGroup
    {
        get
        {
            return groupToggle.GetComponent<UIToggleGroup>();
        }
    }


    public void SelectToggle(int idx)
    {
        // If groupToggle has no UIToggleGroup, the request is ignored.
        if (toggleGroup != null)
        {
            toggleGroup.SelectToggle(idx);
        }
    }

    public void InitInfo(SaishiMod.SaishiType ssType)
    {
        // Each case overwrites all four labels, so switching types fully relabels the menu.
        switch (ssType)
        {
            case SaishiMod.SaishiType.JINBIAOSAI:
                InitMenuInfo_jbs();
                break;

            case SaishiMod.SaishiType.LANGWANGSAI:
                InitMenuInfo_lws();
                break;
            case SaishiMod.SaishiType.HAOHUASHENGYAN:
                InitMenuInfo_hhsy();
                break;
        }
    }

    /// <summary>
    /// Tabs 1 to 3 share their ids with InitMenuInfo_hhsy; tab 4 uses its own.
    /// </summary>
    private void InitMenuInfo_jbs()
    {
        //1--本期冠军
        string strZhuangYuan = WkStrHelper.GetSafeStr(10191021);
        textNormal1.SetText(strZhuangYuan);
        textSelect1.SetText(strZhuangYuan);
        //2--本周进度
        string strBenzhouTitle = WkStrHelper.GetSafeStr(10191020);
        textNormal2.SetText(strBenzhouTitle);
        textSelect2.SetText(strBenzhouTitle);
        //3--金标赛介绍
        string strJianJie = WkStrHelper.GetSafeStr(10191022);
        textNormal3.SetText(strJianJie);
        textSelect3.SetText(strJianJie);
        //4--赛事规则
        string strGuize = WkStrHelper.GetSafeStr(10191023);
        textNormal4.SetText(strGuize);
        textSelect4.SetText(strGuize);
    }

    private void InitMenuInfo_lws()
    {
        // Tabs 2 to 4 use the same string ids as InitMenuInfo_hhsy; only tab 1 differs.
        string strTitle = WkStrHelper.GetSafeStr(10191099);
        textNormal1.SetText(strTitle);
        textSelect1.SetText(strTitle);
        string strBenzhouTitle = WkStrHelper.GetSafeStr(10191020);
        textNormal2.SetText(strBenzhouTitle);
        textSelect2.SetText(strBenzhouTitle);
        string strJianJie = WkStrHelper.GetSafeStr(10191022);
        textNormal3.SetText(strJianJie);
        textSelect3.SetText(strJianJie);
        string strGuize = WkStrHelper.GetSafeStr(10191067);
        textNormal4.SetText(strGuize);
        textSelect4.SetText(strGuize);
    }

    private void InitMenuInfo_hhsy()
    {
        //1--本期冠军
        string strZhuangYuan = WkStrHelper.GetSafeStr(10191021);
        textNormal1.SetText(strZhuangYuan);
        textSelect1.SetText(strZhuangYuan);
        //2--本周进度
        string strBenzhouTitle = WkStrHelper.GetSafeStr(10191020);
        textNormal2.SetText(strBenzhouTitle);
        textSelect2.SetText(strBenzhouTitle);
        //3--赛事介绍
        string strJianJie = WkStrHelper.GetSafeStr(10191022);
        textNormal3.SetText(strJianJie);
        textSelect3.SetText(strJianJie);
        //4--赛事规则
        string strGuize = WkStrHelper.GetSafeStr(10191067);
        textNormal4.SetText(strGuize);
        textSelect4.SetText(strGuize);
    }

    public void RefreshImgRed_JBS_Score(bool recordRed)
    {
        // Red dot for tab 4 only; the other dots are not touched.
        imgRed4.SetActive(recordRed);
    }

    public void RefreshImgRed_LWS_Reward(bool bValue)
    {
        // Red dot for tab 2 only.
        imgRed2.SetActive(bValue);
    }
}
