/*
 * Runs the same slide-in flow as DlgWKMagic for a gift that is opened one unit at a time and shows
 * gold progress on a slider. Open stores the id and entry mode, and OnInit binds the prefab parts
 * and requests the gift info. GetGiftInfoFunc fills in balances, price, description and the
 * slider. An open request goes through RoomMod.OpenGold, and its payload is handled by
 * OpenGoldFunc. That method re-requests the gift info, then plays or skips the video, and
 * OnVideoCompete hands the results to DlgWKMagicReward with kind 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using System.Timers;
using DG.Tweening;
using Common;
using GameCode.Scripts.Manager;

public class DlgWKMagicGold : DlgBase
{
    public static DlgWKMagicGold _ins = new DlgWKMagicGold();
    Transform Center;
    float m_EndY = -980;
    float m_StartY = -22;
    int m_GiftId = 0;//礼物id
    int m_OpenType = 0;//0:开启页面从上滑动显示，1：从下自动显示
    WKMagicGiftInfoDataResponse m_GiftInfo = null;//神秘物信息
    VideoPlayer m_VideoPlayer;

    List<OpenMagicResponse> m_RewardList = null;
    /// <summary>
    /// The count last requested in OnOpenClick, which is passed to the reward dialog.
    /// </summary>
    int m_GiftNum = 0;

    private bool isCanClick = true;
    public override void Open(Action closeF, Transform trs, object param)
    {
        isCanClick = true;
        var item = param as object[];
        m_GiftId = System.Convert.ToInt32(item[0]);
        // A null second entry keeps the current m_OpenType, which Clear resets to 0.
        if (item[1] != null) m_OpenType = System.Convert.ToInt32(item[1]);
        LoadPrefab("DlgWKMagicGold", closeF, trs);
    }

    public override void Clear()
    {
        base.Clear();
        m_OpenType = 0;
    }

    public override void OnInit(GameObject Go)
    {
        // These indexes follow this prefab's relatedGameObject order, which differs from
        // DlgWKMagic's layout.
        var rets = m_Dlg.relatedGameObject;
        Center = rets[0].transform;
        m_Cmp["Text_Diamond"] = rets[1].GetComponent<UIText>();
        m_Cmp["Text_Magic"] = rets[2].GetComponent<UIText>();
        m_Cmp["Text_Gold"] = rets[3].GetComponent<UIText>();
        m_Cmp["Slider_Gold"] = rets[4].GetComponent<UISlider>();
        m_Cmp["Text_Tip"] = rets[5].GetComponent<UIText>();
        m_Cmp["Text_Desc"] = rets[6].GetComponent<UIText>();
        m_Cmp["Text_One"] = rets[7].GetComponent<UIText>();
        m_VideoPlayer = rets[8].GetComponent<VideoPlayer>();
        m_VideoPlayer.loopPointReached += OnVideoCompete;
        m_Cmp["Video"] = rets[9];
        SetEvent((int)UI_Event_Type.Click, -1, OnCloseButtonClick);
        SetEvent((int)UI_Event_Type.Click, 1000, OnOpenClick);//开启
        SetEvent((int)UI_Event_Type.Click, 4000, OnRecordClick);//开启记录
        SetEvent((int)UI_Event_Type.Click, 5000, OnQuestionClick);//问号按钮问神秘物说明

        // Mode 0 tweens the panel from -980 up to -22 in 0.25 seconds; any other mode places it at
        // -22 at once.
        if (m_OpenType == 0)
        {
            Center.localPosition = new Vector3(0, m_EndY, 0);
            Center.DOLocalMoveY(m_StartY, 0.25f).SetEase(Ease.InBack);
        }
        else
        {
            Center.localPosition = new Vector3(0, m_StartY, 0);
        }
        GetGiftInfo();

    }
    public override void OnShow()
    {
        // GetGiftInfo doubles as the handler for this event, so raising the event re-requests the
        // info, and GetGiftInfoFunc then redraws the panel.
        LE_Event_Mgr.Get().AddEvent("MagicGold_SetMoneyInfo_WK", GetGiftInfo);
        LE_Event_Mgr.Get().AddEvent("WK_GIFT_OpenGold", OpenGoldFunc);
        LE_Event_Mgr.Get().AddEvent("WK_GIFT_GetGiftInfo", GetGiftInfoFunc);
    }
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Event_Mgr.Get().DelEvent("MagicGold_SetMoneyInfo_WK", GetGiftInfo);
        LE_Event_Mgr.Get().DelEvent("WK_GIFT_OpenGold", OpenGoldFunc);
        LE_Event_Mgr.Get().DelEvent("WK_GIFT_GetGiftInfo", GetGiftInfoFunc);
    }
    /// <summary>
    /// The optional parameter lets this serve as an event handler; a zero gift id sends nothing.
    /// </summary>
    void GetGiftInfo(object b = null)
    {
        if (m_GiftId != 0)
        {
            WolfKill.RoomMod.Inst.GetGiftInfoById(m_GiftId);
        }
    }
    void GetGiftInfoFunc(object obj)
    {
        if (obj == null) return;
        var dd = obj as WKMagicGiftInfoDataResponse;
        // Stored before drawing because SetMoneyInfo and SetBuyBtnInfo both read m_GiftInfo.
        m_GiftInfo = dd;
        WolfKill.TablePlayerMod.Inst.m_MoneyInfo.diamond = dd.diamond;
        WolfKill.TablePlayerMod.Inst.m_MoneyInfo.number = dd.number;
        SetMoneyInfo();
        SetBuyBtnInfo();
    }
    public void OnOpenClick(int a, object b)
    {
        if (!isCanClick) return;
        int num = System.Convert.ToInt32(b);
        m_GiftNum = num;
        WolfKill.RoomMod.Inst.OpenGold(m_GiftId, num);
    }
    void OpenGoldFunc(object obj)
    {
        if (obj == null) return;
        // Keeps the rewards for OnVideoCompete and re-requests the gift info so that balances,
        // gold count and slider update after opening.
        m_RewardList = obj as List<OpenMagicResponse>;
        GetGiftInfo();
        // When the reward dialog's m_CloseAnimation is set, the video is skipped and the results
        // are shown immediately.
        if (DlgWKMagicReward._ins.m_CloseAnimation)
        {
            OnVideoCompete(null);
            return;
        }
        // Cleared before the video plays, so no button responds until the clip ends.
        isCanClick = false;
        Utils.SafeActive(m_Cmp["Video"] as GameObject, true);
        m_VideoPlayer.Play();
    }
    void OnVideoCompete(VideoPlayer vp)
    {
        isCanClick = true;
        Utils.SafeActive(m_Cmp["Video"] as GameObject, false);
        // Kind 1 marks this dialog; the other entries follow the same order as in DlgWKMagic.
        DlgWKMagicReward._ins.Open(null, null, new object[] { m_GiftId, 1, m_GiftNum, m_RewardList, m_GiftInfo.unit_price});
    }
    public void OnRecordClick(int a, object b)
    {
        if (!isCanClick) return;
        DlgWKMagicRecord._ins.Open(null, null, m_GiftId);
    }
    public void OnQuestionClick(int a, object b)
    {
        if (!isCanClick) return;
        RALBETOR.OpenWebView("https://y.portal.example/activity/354C139769m");
    }
    void SetMoneyInfo()
    {
        Tp<UIText>.Get(m_Cmp["Text_Diamond"]).SetText(WolfKill.TablePlayerMod.Inst.m_MoneyInfo.diamond_str);
        Tp<UIText>.Get(m_Cmp["Text_Magic"]).SetText(WolfKill.TablePlayerMod.Inst.m_MoneyInfo.number_str);
        // Reads m_GiftInfo, so this works only after the gift info has arrived.
        Tp<UIText>.Get(m_Cmp["Text_Gold"]).SetText(m_GiftInfo.glod_num.ToString());
    }
    void SetBuyBtnInfo()
    {
        Tp<UIText>.Get(m_Cmp["Text_Desc"]).SetText(m_GiftInfo.remark);
        Tp<UIText>.Get(m_Cmp["Text_Desc"]).SetText(m_GiftInfo.remark);
        Tp<UIText>.Get(m_Cmp["Text_One"]).SetText(m_GiftInfo.unit_price.ToString());
        Tp<UIText>.Get(m_Cmp["Text_Tip"]).SetText(GetContentArr(m_GiftInfo.contentArr));

        // A null gold_process counts as 0. For example, a progress of 30 with a total of 100 sets
        // the slider to 0.3, and the float cast keeps the division from truncating.
        int gold_process = 0;
        if(m_GiftInfo.gold_process != null)
        {
            gold_process = System.Convert.ToInt32(m_GiftInfo.gold_process);
        }
        Slider slider_Gold = Tp<UISlider>.Get(m_Cmp["Slider_Gold"]);
        slider_Gold.value = (float)gold_process / m_GiftInfo.gold_total;
    }
    string GetContentArr(List<WKContentArrResponse> contenList)
    {
        // Wraps each content entry in a rich-text color tag and joins the pieces with no
        // separator.
        string content = "";
        for (int i = 0; i < contenList.Count; i++)
        {
            content += (GetLabel(contenList[i].txt, contenList[i].color));
        }
        return content;
    }
    string GetLabel(string desc, string color)
    {
        return "<color=" + color + ">" + desc + "</color>";
    }
    void OnCloseButtonClick(int a, object b)
    {
        if (!isCanClick) return;
        // Close runs only after the 0.25-second slide back to m_EndY.
        var seq = DOTween.Sequence();
        var ease = Ease.OutBack;
        seq.Append(Center.DOLocalMoveY(m_EndY, 0.25f).SetEase(ease))
       .AppendCallback(() =>
       {
           Close();
       }).Play();
    }
    public override void SetShowDefault()
    {
        base.SetShowDefault();
    }
}
