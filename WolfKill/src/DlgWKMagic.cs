/*
 * Runs a slide-in panel where the player opens a mystery gift, either one or ten at a time or a
 * typed count, then plays a video before passing the results to DlgWKMagicReward. Open stores the
 * gift id and the entry mode. OnInit binds the prefab parts and buttons and requests the gift
 * info. The handlers added in OnShow fill in prices, balances and the reward list. The isCanClick
 * flag is shared by every click and toggle handler: OpenMagicFunc clears it while the video plays,
 * and OnVideoCompete and Open set it again.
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

public class DlgWKMagic : DlgBase
{
    /// <summary>
    /// Single shared instance, so fields keep their values between openings unless Open or Clear
    /// resets them.
    /// </summary>
    public static DlgWKMagic _ins = new DlgWKMagic();
    Transform Center;
    float m_EndY = -980;
    float m_StartY = -22;
    int m_GiftId = 0;//礼物id
    int m_OpenType = 0;//0:开启页面从上滑动显示，1：从下自动显示
    WKMagicGiftInfoDataResponse m_GiftInfo = null;//神秘物信息
    int m_OpenNum = 0;//开启物的个数
    /// <summary>
    /// Clear does not reset this, so OnInit restores the toggle state chosen on the previous
    /// opening.
    /// </summary>
    private bool isUnlock = false;//是否解锁,默认没解锁
    VideoPlayer m_VideoPlayer;

    /// <summary>
    /// Filled by OpenMagicFunc and handed to the reward dialog in OnVideoCompete, together with
    /// m_GiftNum, which holds the count last requested.
    /// </summary>
    List<OpenMagicResponse> m_RewardList = null;
    int m_GiftNum = 0;
    /// <summary>
    /// Every button handler checks this flag; it is false only from the start of the opening video
    /// until the clip ends.
    /// </summary>
    private bool isCanClick = true;
    public override void Open(Action closeF, Transform trs, object param)
    {
        isCanClick = true;
        // param must be an object array with at least two entries: the gift id and the entry mode.
        // A null mode keeps the current m_OpenType, which Clear resets to 0.
        var item = param as object[];
        m_GiftId = System.Convert.ToInt32(item[0]);
        if (item[1] != null) m_OpenType = System.Convert.ToInt32(item[1]);
        LoadPrefab("DlgWKMagic", closeF, trs);
    }

    public override void Clear()
    {
        base.Clear();
        m_OpenType = 0;
        m_OpenNum = 0;
    }

    public override void OnInit(GameObject Go)
    {

        // These indexes must match the prefab's relatedGameObject order, so reordering children in
        // the prefab means changing them here.
        var rets = m_Dlg.relatedGameObject;
        Center = rets[0].transform;
        m_Cmp["Text_Diamond"] = rets[1].GetComponent<UIText>();
        m_Cmp["Text_Magic"] = rets[2].GetComponent<UIText>();
        m_Cmp["Text_One"] = rets[3].GetComponent<UIText>();
        m_Cmp["Text_Ten"] = rets[4].GetComponent<UIText>();
        m_Cmp["Text_Tip"] = rets[5].GetComponent<UIText>();
        m_Cmp["Text_Desc"] = rets[6].GetComponent<UIText>();
        m_Cmp["Lock"] = rets[7];//Toggle锁定状态
        m_Cmp["Unlock"] = rets[8];//Toggle解锁状态
        m_Cmp["Toggle_Lock"] = rets[9].GetComponent<UIToggle>();
        m_Cmp["Input_Num"] = rets[10].GetComponent<UIInputField>();
        m_VideoPlayer = rets[11].GetComponent<VideoPlayer>();
        // loopPointReached fires when the clip reaches its end, and that is what opens the reward
        // dialog after the animation.
        m_VideoPlayer.loopPointReached += OnVideoCompete;
        m_Cmp["Video"] = rets[12];
        SetEvent((int)UI_Event_Type.Click, -1, OnCloseButtonClick);
        SetEvent((int)UI_Event_Type.Click, 1000, OnOpenClick);//开启1
        SetEvent((int)UI_Event_Type.Click, 2000, OnOpenUnlockClick);//开启指定个数
        SetEvent((int)UI_Event_Type.ToggleChange, 3000, OnOpenToggleClick);//开启指定个数锁定/解锁
        SetEvent((int)UI_Event_Type.Click, 4000, OnRecordClick);//开启记录
        SetEvent((int)UI_Event_Type.Click, 5000, OnQuestionClick);//问号按钮问神秘物说明

        // Mode 0 places the panel at m_EndY (-980) and tweens it to m_StartY (-22) over 0.25
        // seconds with InBack easing; any other mode sets it at -22 with no animation.
        if (m_OpenType == 0)
        {
            Center.localPosition = new Vector3(0, m_EndY, 0);
            Center.DOLocalMoveY(m_StartY, 0.25f).SetEase(Ease.InBack);
        }
        else
        {
            Center.localPosition = new Vector3(0, m_StartY, 0);
        }
        //获取礼物信息
        if (m_GiftId != 0)
        {
            // Prices and balances stay blank until the gift info payload reaches GetGiftInfoFunc;
            // a zero id sends no request.
            WolfKill.RoomMod.Inst.GetGiftInfoById(m_GiftId);
        }
        Toggle toggle = Tp<UIToggle>.Get(m_Cmp["Toggle_Lock"]);
        toggle.isOn = isUnlock;
        // The saved count is written back to the input only when unlocked; otherwise it is zeroed,
        // so OnOpenUnlockClick has to read a fresh value from the field.
        if (isUnlock && m_OpenNum > 0)
        {
            InputField input_Num = Tp<UIInputField>.Get(m_Cmp["Input_Num"]);
            input_Num.text = m_OpenNum.ToString();
        }
        else
        {
            m_OpenNum = 0;
        }

        SetLockOpenNum();

    }
    /// <summary>
    /// Stores the info first because SetBuyBtnInfo reads m_GiftInfo, and copies the payload's
    /// balances into the shared money record so SetMoneyInfo shows them.
    /// </summary>
    void GetGiftInfoFunc(object obj)
    {
        if (obj == null) return;
        var dd = obj as WKMagicGiftInfoDataResponse;
        m_GiftInfo = dd;
        WolfKill.TablePlayerMod.Inst.m_MoneyInfo.diamond = dd.diamond;
        WolfKill.TablePlayerMod.Inst.m_MoneyInfo.number = dd.number;
        SetMoneyInfo();
        SetBuyBtnInfo();
    }
    void OnVideoCompete(VideoPlayer vp)
    {
        isCanClick = true;
        Utils.SafeActive(m_Cmp["Video"] as GameObject, false);
        // Array order is gift id, dialog kind (0 here, 1 from the gold dialog), opened count,
        // reward list and unit price; m_GiftInfo must already be loaded.
        DlgWKMagicReward._ins.Open(null, null, new object[] { m_GiftId, 0, m_GiftNum, m_RewardList, m_GiftInfo.unit_price });
    }
    private void SetLockOpenNum()
    {
        Utils.SafeActive(m_Cmp["Lock"] as GameObject, !isUnlock);
        Utils.SafeActive(m_Cmp["Unlock"] as GameObject, isUnlock);
    }
    public void OnOpenClick(int a, object b)
    {
        if (!isCanClick) return;
        // b is converted to the number to open; OnOpenUnlockClick calls this with the count typed
        // in the input.
        int num = System.Convert.ToInt32(b);
        m_GiftNum =  num;
        WolfKill.RoomMod.Inst.OpenMagic(m_GiftId, num);
    }
    void OpenMagicFunc(object obj)
    {
        if (obj == null) return;
        m_RewardList = obj as List<OpenMagicResponse>;
        // Requests a money refresh. If DlgWKMagicReward's m_CloseAnimation is set, the video is
        // skipped and the rewards open at once; otherwise clicks are locked and the video plays
        // until OnVideoCompete.
        WolfKill.TablePlayerMod.Inst.GetMoney(null);
        if (DlgWKMagicReward._ins.m_CloseAnimation)
        {
            OnVideoCompete(null);
            return;
        }
        isCanClick = false;
        Utils.SafeActive(m_Cmp["Video"] as GameObject, true);
        m_VideoPlayer.Play();
    }
    public void OnRecordClick(int a, object b)
    {
        if (!isCanClick) return;
        DlgWKMagicRecord._ins.Open(null, null, m_GiftId);
    }
    public void OnOpenUnlockClick(int a, object b)
    {
        if (!isCanClick) return;
        InputField input_Num = Tp<UIInputField>.Get(m_Cmp["Input_Num"]);
        string numStr = input_Num.text;
        // An empty field keeps the previous m_OpenNum. For example, typing 5 sends
        // OnOpenClick(2000, 5), while a count of 0 shows a toast and sends nothing.
        if (!string.IsNullOrEmpty(numStr))
        {
            m_OpenNum = System.Convert.ToInt32(numStr);
        }
        if (m_OpenNum == 0)
        {
            CommonUIUtils.ShowToast("开启数量不能为0哦");
            return;
        }
        OnOpenClick(2000, m_OpenNum);
    }
    public void OnOpenToggleClick(int a, object b)
    {
        if (!isCanClick) return;
        // b carries the toggle's new state: true shows the Unlock object with the count input, and
        // false shows the Lock object.
        isUnlock = System.Convert.ToBoolean(b);
        SetLockOpenNum();
    }
    /// <summary>
    /// The unused optional parameter lets this method serve as the MoneyUpdate event handler.
    /// </summary>
    void SetMoneyInfo(object b = null)
    {
        Tp<UIText>.Get(m_Cmp["Text_Diamond"]).SetText(WolfKill.TablePlayerMod.Inst.m_MoneyInfo.diamond_str);
        Tp<UIText>.Get(m_Cmp["Text_Magic"]).SetText(WolfKill.TablePlayerMod.Inst.m_MoneyInfo.number_str);
    }
    void SetBuyBtnInfo()
    {
        int singlePrice = m_GiftInfo.unit_price;
        Tp<UIText>.Get(m_Cmp["Text_One"]).SetText(singlePrice.ToString());
        // The ten-pack label is ten times the unit price; for example, a price of 25 shows 25 and
        // 250.
        Tp<UIText>.Get(m_Cmp["Text_Ten"]).SetText((singlePrice * 10).ToString());
        Tp<UIText>.Get(m_Cmp["Text_Desc"]).SetText(m_GiftInfo.remark);
        Tp<UIText>.Get(m_Cmp["Text_Tip"]).SetText(GetContentArr(m_GiftInfo.contentArr));
    }
    string GetContentArr(List<WKContentArrResponse> contenList)
    {
        string content = "";
        for (int i = 0; i < contenList.Count; i++)
        {
            // Each entry is wrapped in a rich-text color tag, so txt A with color #ff0000 becomes
            // <color=#ff0000>A</color>, and the pieces are joined with no separator.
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
        // Slides the panel back to m_EndY over 0.25 seconds and calls Close only after the tween
        // finishes.
        var seq = DOTween.Sequence();
        var ease = Ease.OutBack;
        seq.Append(Center.DOLocalMoveY(m_EndY, 0.25f).SetEase(ease))
       .AppendCallback(() =>
       {
           Close();
       }).Play();
    }
    public override void OnShow()
    {
        // OnHide removes each handler added here, so the dialog reacts to these events only while
        // it is shown.
        LE_Event_Mgr.Get().AddEvent("MoneyUpdate", SetMoneyInfo);
        LE_Event_Mgr.Get().AddEvent("WK_GIFT_OpenMagic", OpenMagicFunc);
        LE_Event_Mgr.Get().AddEvent("WK_GIFT_GetGiftInfo", GetGiftInfoFunc);
    }
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Event_Mgr.Get().DelEvent("MoneyUpdate", SetMoneyInfo);
        LE_Event_Mgr.Get().DelEvent("WK_GIFT_OpenMagic", OpenMagicFunc);
        LE_Event_Mgr.Get().DelEvent("WK_GIFT_GetGiftInfo", GetGiftInfoFunc);
    }
    public override void SetShowDefault()
    {
        base.SetShowDefault();
    }
    public void OnQuestionClick(int a, object b)
    {
        if (!isCanClick) return;
        // Opens a fixed activity page in a web view that explains the gift.
        RALBETOR.OpenWebView("https://y.portal.example/activity/340Cb43562m?v=1703303588331#/");
    }
}
