/*
 * Runs a gift-box opening dialog. Open takes a parameter array of gift id and an optional open
 * type, then loads the prefab. OnInit binds the widgets and slides the panel in when the open type
 * is 0, then fetches gift info. That info updates the shared player money record, the balance
 * labels, the tip text and the progress slider. The open button calls OpenGold and then either
 * plays a video or goes straight to DlgMagicReward, depending on that dialog's m_CloseAnimation
 * flag. While shown, the dialog also refetches gift info whenever "MagicGold_SetMoneyInfo" is
 * dispatched.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using IxsaRa;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.Video;
public class DlgMagicGold : DlgBase
{
    /// <summary>
    /// Single shared instance, so fields keep their values between openings; Open resets isCanClick
    /// and Clear resets m_OpenType.
    /// </summary>
    public static DlgMagicGold _ins = new DlgMagicGold();
    Transform Center;
    int m_GiftId;
    int m_OpenType;
    MagicGiftInfoDataResponse m_GiftInfo;
    VideoPlayer m_VideoPlayer;
    /// <summary>
    /// Result of the last successful OpenGold call, kept until OnVideoCompete passes it to the
    /// reward dialog.
    /// </summary>
    List<OpenMagicResponse> m_RewardList;
    int m_GiftNum;
    /// <summary>
    /// Panel Y positions: the open tween moves from m_EndY to m_StartY and the close tween moves
    /// back.
    /// </summary>
    private float m_EndY = -980;
    private float m_StartY = -22;
    /// <summary>
    /// Set false only while the opening video plays; every button handler returns early while it is
    /// false.
    /// </summary>
    bool isCanClick = true;

    public override void Open(Action closeF, Transform trs, object param)
    {
        isCanClick = true;
        object[] p = param as object[];
        m_GiftId = Convert.ToInt32(p[0]);
        // The open type is optional: a null second element leaves m_OpenType as it was, which is 0
        // after Clear.
        if (p[1] != null)
        {
            m_OpenType = Convert.ToInt32(p[1]);
        }
        LoadPrefab("DlgMagicGold", closeF, trs);
    }
    public override void Clear()
    {
        base.Clear();
        m_OpenType = 0;
    }
    public override void OnInit(GameObject Go)
    {
        GameObject[] u_Info = m_Dlg.relatedGameObject;
        Center = u_Info[0].transform;
        m_Cmp["Text_Diamond"] = u_Info[1].GetComponent<UIText>();
        m_Cmp["Text_Magic"] = u_Info[2].GetComponent<UIText>();
        m_Cmp["Text_Gold"] = u_Info[3].GetComponent<UIText>();
        m_Cmp["Slider_Gold"] = u_Info[4].GetComponent<UISlider>();
        m_Cmp["Text_Tip"] = u_Info[5].GetComponent<UIText>();
        m_Cmp["Text_Desc"] = u_Info[6].GetComponent<UIText>();
        m_Cmp["Text_One"] = u_Info[7].GetComponent<UIText>();
        m_VideoPlayer = u_Info[8].GetComponent<VideoPlayer>();
        // Removing before adding keeps a single subscription if OnInit runs again on the same
        // player, so one playback opens the reward dialog only once.
        m_VideoPlayer.loopPointReached -= OnVideoCompete;
        m_VideoPlayer.loopPointReached += OnVideoCompete;
        m_Cmp["Video"] = u_Info[9];
        SetEvent(10, (int)ButtonEvent.CLOSE, OnCloseButtonClick);
        SetEvent(10, (int)ButtonEvent.GOLD_OPEN, OnOpenClick);
        SetEvent(10,(int)ButtonEvent.GOLD_RECORD, OnRecordClick);
        SetEvent(10, (int)ButtonEvent.QUESTION, OnQuestionClick);

        // Open type 0 slides the panel up over 0.25s; any other value shows it in place.
        if (m_OpenType == 0)
        {
            Center.localPosition = new Vector3(0, m_EndY, 0);
            Center.DOLocalMoveY(m_StartY, 0.25f).SetEase(Ease.InBack);
        }
        else
        {
            Center.localPosition = new Vector3(0, m_StartY, 0);
        }
        // Runs after the widgets are bound, because the callback writes into them.
        GetGiftInfo();
    }
    public void OnQuestionClick(int a, object b)
    {
        if (!isCanClick)
        {
            return;
        }
        RALBETOR.OpenWebView("https://help.example/activity/magic-gold");
    }
    /// <summary>
    /// The unused object parameter lets this method serve as the "MagicGold_SetMoneyInfo" event
    /// handler. A gift id of 0 sends no request.
    /// </summary>
    private void GetGiftInfo(object b = null)
    {
        if (m_GiftId != 0)
        {
            TW_RoomMod.Inst.GetGiftInfoById(m_GiftId, giftinfo =>
            {
                m_GiftInfo = giftinfo;
                // Writes into the shared player money record; SetMoneyInfo then reads the
                // diamond_str and number_str fields of that same record.
                TW_PlayerMod.Inst.m_MoneyInfo.diamond = giftinfo.diamond;
                TW_PlayerMod.Inst.m_MoneyInfo.number = giftinfo.number;
                SetMoneyInfo();
                SetBuyBtnInfo();
            });
        }
    }
    public void OnOpenClick(int a, object b)
    {
        if (!isCanClick)
        {
            return;
        }
        // b is the clicked button's value, used as the number of boxes to open.
        int num = Convert.ToInt32(b);

        TW_RoomMod.Inst.OpenGold(m_GiftId, num, list =>
        {
            // Count and rewards are stored only inside the success callback.
            m_GiftNum = num;
            m_RewardList = list;
            // Refetches gift info so the balances reflect what the open spent.
            GetGiftInfo();
            // The flag lives on the reward dialog's singleton, so the toggle set there also
            // decides here; its default of true skips the video.
            if (DlgMagicReward._ins.m_CloseAnimation)
            {
                OnVideoCompete(null);
            }
            else
            {
                // Clicks stay blocked until the video's loopPointReached calls OnVideoCompete.
                isCanClick = false;
                Utils.SafeActive(m_Cmp["Video"] as GameObject, true);
                m_VideoPlayer.Play();
            }
        }, 1);
    }
    /// <summary>
    /// Called both by the player at the end of the video and directly with null; the argument is
    /// not read.
    /// </summary>
    void OnVideoCompete(VideoPlayer vp)
    {
        isCanClick = true;
        Utils.SafeActive(m_Cmp["Video"] as GameObject, false);
        // Array layout matches DlgMagicReward.Open. The open type of 1 makes that dialog's reopen
        // button use OpenGold, and m_GiftInfo supplies the unit price.
        DlgMagicReward._ins.Open(null, null, new object[] { m_GiftId, 1, m_GiftNum, m_RewardList, m_GiftInfo.unit_price });
    }
    public void OnRecordClick(int a, object b)
    {
        if (!isCanClick)
        {
            return;
        }
        DlgMagicRecord._ins.Open(null, null, m_GiftId);
    }
    void SetMoneyInfo()
    {
        Tp<UIText>.Get(m_Cmp["Text_Diamond"]).SetText(TW_PlayerMod.Inst.m_MoneyInfo.diamond_str);
        Tp<UIText>.Get(m_Cmp["Text_Magic"]).SetText(TW_PlayerMod.Inst.m_MoneyInfo.number_str);
        Tp<UIText>.Get(m_Cmp["Text_Gold"]).SetText(m_GiftInfo.glod_num.ToString());
    }
    void SetBuyBtnInfo()
    {
        Tp<UIText>.Get(m_Cmp["Text_Desc"]).SetText(m_GiftInfo.remark);
        Tp<UIText>.Get(m_Cmp["Text_Desc"]).SetText(m_GiftInfo.remark);
        Tp<UIText>.Get(m_Cmp["Text_One"]).SetText(m_GiftInfo.unit_price.ToString());
        // Tip text is every content entry joined as colored rich-text fragments.
        Tp<UIText>.Get(m_Cmp["Text_Tip"]).SetText(GetContentArr(m_GiftInfo.contentArr));
        // Progress ratio; for example, a gold_process of "30" with gold_total 100 sets the slider
        // to 0.3. A null gold_process gives 0.
        int num = 0;
        if (m_GiftInfo.gold_process != null)
        {
            num = Convert.ToInt32(m_GiftInfo.gold_process);
        }
        Tp<UISlider>.Get(m_Cmp["Slider_Gold"]).value = (float)num / m_GiftInfo.gold_total;
    }
    /// <summary>
    /// An empty list yields an empty string.
    /// </summary>
    string GetContentArr(List<ContentArrResponse> contenList)
    {
        string text = "";
        for (int i = 0; i < contenList.Count; i++)
        {
            text += GetLabel(contenList[i].txt, contenList[i].color);
        }
        return text;
    }

    string GetLabel(string desc, string color)
    {
        // For example, ("Win", "#FF0000") gives "<color=#FF0000>Win</color>".
        return string.Format("<color={0}>{1}</color>", color, desc);
    }
    void OnCloseButtonClick(int a, object b)
    {
        if (!isCanClick)
        {
            return;
        }
        // Slides the panel out first and calls Close only when the tween finishes.
        var seq = DOTween.Sequence();
        seq.Append(Center.DOLocalMoveY(m_EndY, 0.25f).SetEase(Ease.OutBack));
        seq.AppendCallback(() =>
        {
            Close();
        });
        seq.Play();
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Unsubscribes on hide, paired with OnShow, so gift info is refetched only while the
        // dialog is visible.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("MagicGold_SetMoneyInfo", GetGiftInfo);
    }

    public override void OnShow()
    {
        LE_Single<LE_Event_Mgr>.Get().AddEvent("MagicGold_SetMoneyInfo", GetGiftInfo);
    }

    public override void SetShowDefault()
    {
        base.SetShowDefault();
    }
}
