/*
 * Shows a dialog for opening a magic gift. It slides a panel into view, fetches the gift's info by
 * id to fill in the balance, prices and description, and lets the player open one, ten or a typed
 * count. Each open plays a video and then hands the results to DlgMagicReward. Open must run
 * before OnInit, because it sets m_GiftId and m_OpenType, which OnInit reads. Controls are kept in
 * m_Cmp under name keys, and isCanClick blocks most input while the video plays. Subclasses can
 * swap the prefab through prefabName and override SetMoneyInfo.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.Video;

public class DlgMagic : DlgBase
{
    #region Static Objects

    public static DlgMagic _ins = new DlgMagic();

    #endregion

    /// <summary>
    /// The panel rests at m_StartY and is parked off view at m_EndY, and it moves between the two
    /// when opening and closing.
    /// </summary>
    private float m_EndY = -980f;
    private float m_StartY = -22f;
    private Transform Center;
    protected bool isCanClick = true;
    protected int m_GiftId;
    protected int m_OpenType;
    private MagicGiftInfoDataResponse m_GiftInfo;
    private int m_OpenNum = 0;
    private bool isUnlock = false;
    private bool noOpenAni = false;
    private VideoPlayer m_VideoPlayer;
    private List<OpenMagicResponse> m_RewardList;
    private int m_GiftNum;

    protected virtual string prefabName
    {
        get
        {
            return "DlgMagic";
        }
    }

    private UIToggle noAniToggle;

    /// <summary>
    /// param must be an object[] with at least two entries: [0] is the gift id and [1] is the open
    /// type or null. A null entry keeps the previous open type, which Clear resets to 0.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        isCanClick = true;
        object[] local = param as object[];
        m_GiftId = Convert.ToInt32(local[0]);
        if (local[1] != null)
        {
            m_OpenType = Convert.ToInt32(local[1]);
        }
        LoadPrefab(prefabName, closeF, trs, "");
    }

    public override void Clear()
    {
        base.Clear();
        m_OpenType = 0;
        m_OpenNum = 0;
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] objs = m_Dlg.relatedGameObject;
        Center = objs[0].transform;
        m_Cmp["Text_Diamond"] = objs[1].GetComponent<UIText>();
        m_Cmp["Text_Magic"] = objs[2].GetComponent<UIText>();
        m_Cmp["Text_One"] = objs[3].GetComponent<UIText>();
        m_Cmp["Text_Ten"] = objs[4].GetComponent<UIText>();
        m_Cmp["Text_Tip"] = objs[5].GetComponent<UIText>();
        m_Cmp["Text_Desc"] = objs[6].GetComponent<UIText>();
        m_Cmp["Lock"] = objs[7];
        m_Cmp["Unlock"] = objs[8];
        m_Cmp["Toggle_Lock"] = objs[9].GetComponent<UIToggle>();
        m_Cmp["Input_Num"] = objs[10].GetComponent<UIInputField>();
        m_VideoPlayer = objs[11].GetComponent<VideoPlayer>();
        m_Cmp["Video"] = objs[12];
        // Entry 13 is optional, and the no-animation toggle is used only when it exists.
        if (objs[13] != null)
        {
            noAniToggle = objs[13].GetComponent<UIToggle>();
        }
        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, (int)OpenMagicType.OpenMagic, OnOpenClick);
        SetEvent(10, (int)OpenMagicType.OpenMagicUnlock, OnOpenUnlockClick);
        SetEvent(21, (int)OpenMagicType.OpenToggle, OnOpenToggleClick);
        // The no-animation toggle uses the negated OpenToggle id, so the two toggles reach
        // different handlers.
        SetEvent(21, -(int)OpenMagicType.OpenToggle, OnNoAniToggleClick);
        SetEvent(10, (int)OpenMagicType.OpenRecord, OnRecordClick);
        SetEvent(10, (int)OpenMagicType.OpenQuestion, OnQuestionClick);
        // Open type 0 slides the panel up from m_EndY to m_StartY over 0.25 seconds. Any other
        // type places it at rest at once.
        if (m_OpenType == 0)
        {
            Center.localPosition = new Vector3(0, m_EndY, 0);
            Center.DOLocalMoveY(m_StartY, 0.25f).SetEase(Ease.InBack);
        }
        else
        {
            Center.localPosition = new Vector3(0, m_StartY, 0);
        }
        // A gift id of 0 skips the fetch, so m_GiftInfo stays unset and the price texts keep their
        // prefab values. The fetch also overwrites the player's diamond and number with the values
        // from the gift response.
        if (m_GiftId != 0)
        {
            IxsaRa.Singleton<TW_RoomMod>.Inst.GetGiftInfoById(m_GiftId, (giftinfo) =>
            {
                m_GiftInfo = giftinfo;
                IxsaRa.Singleton<TW_PlayerMod>.Inst.m_MoneyInfo.diamond = giftinfo.diamond;
                IxsaRa.Singleton<TW_PlayerMod>.Inst.m_MoneyInfo.number = giftinfo.number;
                SetMoneyInfo();
                SetBuyBtnInfo();
            });
        }
        isUnlock = false;
        noOpenAni = false;
        if (noAniToggle)
        {
            noAniToggle.isOn = false;
        }
        Tp<UIToggle>.Get(m_Cmp["Toggle_Lock"]).isOn = isUnlock;
        if (isUnlock && m_OpenNum > 0)
        {
            Tp<UIInputField>.Get(m_Cmp["Input_Num"]).text = m_OpenNum.ToString();
        }
        else
        {
            m_OpenNum = 0;
        }
        SetLockOpenNum();
    }

    /// <summary>
    /// Runs when the video ends or is called directly. It re-enables clicks, hides the video and
    /// passes the gift id, 0, the count, the rewards, the unit price and noOpenAni to the reward
    /// dialog.
    /// </summary>
    void OnVideoCompete(VideoPlayer vp)
    {
        isCanClick = true;
        Utils.SafeActive(m_Cmp["Video"] as GameObject, false);
        DlgMagicReward._ins.Open(null, null, new object[] { m_GiftId, 0, m_GiftNum, m_RewardList, m_GiftInfo.unit_price, noOpenAni });
    }

    void SetLockOpenNum()
    {
        Utils.SafeActive(m_Cmp["Lock"] as GameObject, !isUnlock);
        Utils.SafeActive(m_Cmp["Unlock"] as GameObject, isUnlock);
    }

    public void OnOpenClick(int a, object b)
    {
        if (!isCanClick)
        {
            return;
        }
        // b is the number of gifts to open. Its result list and count are stored only in the
        // callback, because OnVideoCompete reads them later.
        int num = Convert.ToInt32(b);
        IxsaRa.Singleton<TW_RoomMod>.Inst.OpenMagic(m_GiftId, num, new Action<List<OpenMagicResponse>>((list) =>
        {
            m_GiftNum = num;
            m_RewardList = list;
            IxsaRa.Singleton<TW_PlayerMod>.Inst.GetMoney();
            // When the reward dialog's m_CloseAnimation is set, the video is skipped and the
            // rewards are shown right away.
            if (DlgMagicReward._ins.m_CloseAnimation)
            {
                OnVideoCompete(null);
                return;
            }
            isCanClick = false;
            Utils.SafeActive(m_Cmp["Video"] as GameObject, true);
            // Unsubscribing before subscribing keeps exactly one OnVideoCompete handler attached
            // after repeated opens.
            m_VideoPlayer.loopPointReached -= OnVideoCompete;
            m_VideoPlayer.loopPointReached += OnVideoCompete;
            m_VideoPlayer.Play();
        }), 1);
    }

    public void OnQuestionClick(int a, object b)
    {
        if (!isCanClick)
        {
            return;
        }
        string questionUrl = null;
        // Picks a help page by gift id, with a fallback page for any other id.
        if (m_GiftId == 155)
        {
            questionUrl = "https://y.h5host.example/activity/36C33a2de?v=1742870689450#/";
        }
        else if (m_GiftId == 156)
        {
            questionUrl = "https://y.h5host.example/activity/36C33a2de?v=1742870689450#/";
        }

        else if (m_GiftId == 866)
        {
            questionUrl = "https://y.h5host.example/activity/340Cb43562?v=1742870676059#/";
        }
        else
        {
            questionUrl = "https://y.h5host.example/activity/354C139769?v=1742870759906#/";
        }

        if (string.IsNullOrEmpty(questionUrl))
        {
            return;
        }
        RALBETOR.OpenWebView(questionUrl);
    }

    public void OnRecordClick(int a, object b)
    {
        if (!isCanClick)
        {
            return;
        }
        DlgMagicRecord._ins.Open(null, null, m_GiftId);
    }

    public void OnOpenUnlockClick(int a, object b)
    {
        if (!isCanClick)
        {
            return;
        }
        string numStr = Tp<UIInputField>.Get(m_Cmp["Input_Num"]).text;
        // Empty input keeps the previous m_OpenNum. A count of 0, whether typed or left over,
        // shows a toast and stops.
        if (!string.IsNullOrEmpty(numStr))
        {
            m_OpenNum = Convert.ToInt32(numStr);
        }
        if (m_OpenNum == 0)
        {
            UIHallUtils.ShowToast("开启数量不能为0哦");
            return;
        }
        OnOpenClick((int)OpenMagicType.OpenMagicUnlock, m_OpenNum);
    }

    public void OnOpenToggleClick(int a, object b)
    {
        if (!isCanClick)
        {
            return;
        }
        // The toggle's value swaps which of the Lock and Unlock groups is visible.
        isUnlock = Convert.ToBoolean(b);
        SetLockOpenNum();
    }

    public void OnNoAniToggleClick(int a, object b)
    {
        // Unlike the other handlers, this one is not blocked by isCanClick. The value is passed on
        // to the reward dialog.
        noOpenAni = Convert.ToBoolean(b);
    }

    protected virtual void SetMoneyInfo(object b = null)
    {
        Tp<UIText>.Get(m_Cmp["Text_Diamond"]).SetText(IxsaRa.Singleton<TW_PlayerMod>.Inst.m_MoneyInfo.diamond_str);
        Tp<UIText>.Get(m_Cmp["Text_Magic"]).SetText(IxsaRa.Singleton<TW_PlayerMod>.Inst.m_MoneyInfo.number_str);
    }

    /// <summary>
    /// The ten-open price is the unit price times 10, so a unit price of 20 shows 200.
    /// </summary>
    private void SetBuyBtnInfo()
    {
        var pr = m_GiftInfo.unit_price;
        Tp<UIText>.Get(m_Cmp["Text_One"]).SetText(pr.ToString());
        Tp<UIText>.Get(m_Cmp["Text_Ten"]).SetText((pr * 10).ToString());
        Tp<UIText>.Get(m_Cmp["Text_Desc"]).SetText(m_GiftInfo.remark);
        Tp<UIText>.Get(m_Cmp["Text_Tip"]).SetText(GetContentArr(m_GiftInfo.contentArr));
    }

    /// <summary>
    /// Joins colour-tagged segments into one rich text string. For example, ("a","red") and
    /// ("b","#fff") give "&lt;color=red&gt;a&lt;/color&gt;&lt;color=#fff&gt;b&lt;/color&gt;", and
    /// an empty list gives "".
    /// </summary>
    private string GetContentArr(List<ContentArrResponse> contenList)
    {
        var content = "";
        for (var i = 0; i < contenList.Count; i++)
        {
            content += GetLabel(contenList[i].txt, contenList[i].color);
        }

        return content;
    }

    private string GetLabel(string desc, string color)
    {
        return string.Format("<color={0}>{1}</color>", color, desc);
    }

    private void OnCloseButtonClick(int a, object b)
    {
        if (!isCanClick)
        {
            return;
        }
        // Slides the panel down to m_EndY over 0.25 seconds and closes it once the move ends. This
        // is ignored while the video is playing.
        DOTween.Sequence().Append(Center.DOLocalMoveY(m_EndY, 0.25f).SetEase(Ease.OutBack)).AppendCallback(() =>
        {
            Close();
        }).Play();
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // The UI_GETMONEY listener is added in OnShow and removed here, so the two stay paired and
        // SetMoneyInfo runs once per event.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GETMONEY", SetMoneyInfo);
    }

    public override void OnShow()
    {
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GETMONEY", SetMoneyInfo);
    }

    public override void SetShowDefault()
    {
        base.SetShowDefault();
    }
}
