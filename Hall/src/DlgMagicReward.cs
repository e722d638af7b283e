/*
 * Shows the rewards of an opening. Open takes [gift id, open type, open count, reward list, unit
 * price, optional skip-animation flag]. OnInit binds the widgets, sets the reopen text and the
 * toggle, and then plays an opening clip unless told to skip it. When the clip ends, or straight
 * away when skipped, one card is built per reward. The reopen button calls OpenGold when the open
 * type is 1, also notifying DlgMagicGold to refresh, and OpenMagic otherwise. Either way the
 * reward list is rebuilt.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using IxsaRa;
using Selrevio.Proto;
using UnityEngine;
using GameCode.Scripts.Manager;
/// <summary>
/// Card component added at runtime to each cloned reward prefab; Awake caches its widgets by index.
/// </summary>
public class MagicRewardItem : MonoBehaviour
{
    UIImage u_Bg;
    UIImage u_Icon;
    UIText u_Num;

    GameObject u_Current;

    void Awake()
    {
        GameObject[] u_items = gameObject.GetComponent<UIItem>().relatedGameObject;
        u_Bg = u_items[0].GetComponent<UIImage>();
        u_Icon = u_items[1].GetComponent<UIImage>();
        u_Num = u_items[2].GetComponent<UIText>();
        u_Current = u_items[3];
    }

    public void SetItem(OpenMagicResponse data)
    {
        // A gift_type of 1 uses the alternate card background and shows the u_Current object; any
        // other value shows the plain card.
        u_Bg.SetSprite(data.gift_type == 1 ? "MagicReward_kapian1" : "MagicReward_kapian0");
        Utils.SafeActive(u_Current, data.gift_type == 1);
        HttpLoad.inst.LoadImage(data.pic, u_Icon);
        // The count comes from the first uids entry; an empty list shows "x1".
        if (data.uids.Count > 0)
        {
            u_Num.SetText("x" + data.uids[0].num.ToString());
        }
        else
        {
            u_Num.SetText("x1");
        }
    }
}

/// <summary>
/// 开出超大奖动画
/// </summary>
public class DlgMagicReward : DlgBase
{
    public static DlgMagicReward _ins = new DlgMagicReward();
    int m_GiftId;
    int m_OpenType;
    List<OpenMagicResponse> m_GiftList;
    int m_OpenNum = 1;
    int m_Price = 1;
    protected PlayVapVideo playVap;
    protected bool noOpenAni;

    /// <summary>
    /// Public so DlgMagicGold can read it; it persists on the singleton across openings and is
    /// pushed into the toggle by SetBtnInfo.
    /// </summary>
    public bool m_CloseAnimation = true;

    public override void Open(Action closeF, Transform trs, object param)
    {
        object[] p = param as object[];
        m_GiftId = Convert.ToInt32(p[0]);
        m_OpenType = Convert.ToInt32(p[1]);
        m_OpenNum = Convert.ToInt32(p[2]);
        m_GiftList = p[3] as List<OpenMagicResponse>;
        m_Price = Convert.ToInt32(p[4]);

        // The sixth element is optional; when it is absent the opening clip plays.
        if (p.Length >= 6)
        {
            noOpenAni = Convert.ToBoolean(p[5]);
        }
        else
        {
            noOpenAni = false;
        }
        LoadPrefab("DlgMagicReward", closeF, trs);
    }
    public override void Clear()
    {
        base.Clear();
        m_OpenType = 0;
    }
    public override void OnInit(GameObject Go)
    {
        GameObject[] u_Info = m_Dlg.relatedGameObject;
        m_Cmp["Prefab_RewardItem"] = u_Info[0];
        m_Cmp["Panel_Reward"] = u_Info[1];
        m_Cmp["Text_Open"] = u_Info[2].GetComponent<UIText>();
        m_Cmp["Toggle_Animation"] = u_Info[3].GetComponent<UIToggle>();
        playVap = u_Info[4].GetComponent<PlayVapVideo>();
        SetEvent(10, (int)ButtonEvent.CLOSE, OnCloseButtonClick);
        SetEvent(10, (int)ButtonEvent.MAGIC_OPEN, OnOpenClick);
        SetEvent(21, (int)ToggleEvent.SELECT, OnOpenToggleClick);
        // Button text and toggle are set before the clip starts.
        SetBtnInfo();
        InitRewardList();
    }

    public void OnOpenToggleClick(int a, object b)
    {
        // b is the toggle's new state, stored for this dialog and for DlgMagicGold.
        m_CloseAnimation = Convert.ToBoolean(b);
    }
    void InitRewardList()
    {

        PlayOpenVideo();
    }
    void SetBtnInfo()
    {
        // For example, an m_OpenNum of 10 shows "再开启10次".
        Tp<UIText>.Get(m_Cmp["Text_Open"]).SetText(string.Format("再开启{0}次", m_OpenNum));
        Tp<UIToggle>.Get(m_Cmp["Toggle_Animation"]).isOn = m_CloseAnimation;
    }


    public void OnOpenClick(int a, object b)
    {
        // Open type 1 is what DlgMagicGold passes.
        if (m_OpenType == 1)
        {
            TW_RoomMod.Inst.OpenGold(m_GiftId, m_OpenNum, list =>
            {
                m_GiftList = list;
                // DlgMagicGold listens for this event while shown and refetches its balances.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MagicGold_SetMoneyInfo", null);
                InitRewardList();
            }, 1);
        }
        else
        {
            TW_RoomMod.Inst.OpenMagic(m_GiftId, m_OpenNum, list =>
            {
                m_GiftList = list;
                InitRewardList();
            }, 1);
        }
    }
    void OnCloseButtonClick(int a, object b)
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GETBAGLIST", null);
        Close();
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    #region 播放Vap
    /// <summary>
    /// 播放开宝箱视频
    /// </summary>
    void PlayOpenVideo()
    {
        // Skipping hides the player and builds the cards at once.
        if (noOpenAni)
        {
            playVap.gameObject.SetActive(false);
            OnVideoCompleted();
            return;
        }
        playVap.gameObject.SetActive(true);
        string weight = null;
        string json = null;
        // Specific gift ids pick their own clip and config pair; any other id uses the GoldOpen
        // pair.
        if (m_GiftId == 155)
        {
            weight = "https://cdn.example/Videos/Vap/BlueOpen/video.mp4";
            json = "https://cdn.example/Videos/Vap/BlueOpen/vapc.json";
        }
        else if (m_GiftId == 156)
        {
            weight = "https://cdn.example/Videos/Vap/LoveOpen/video.mp4";
            json = "https://cdn.example/Videos/Vap/LoveOpen/vapc.json";
        }
        else if (m_GiftId == 866)
        {
            weight = "https://cdn.example/Videos/Vap/MagicOpen/video.mp4";
            json = "https://cdn.example/Videos/Vap/MagicOpen/vapc.json";
        }
        else
        {
            weight = "https://cdn.example/Videos/Vap/GoldOpen/video.mp4";
            json = "https://cdn.example/Videos/Vap/GoldOpen/vapc.json";
        }
        if (weight == null || json == null)
        {
            OnVideoCompleted();
            return;
        }
        // Cards are built only when playback reports completion.
        playVap.Play(weight, json, () =>
        {
            OnVideoCompleted();
        });
    }
    void OnVideoCompleted()
    {
        if (m_OnOpen)
        {
            playVap.gameObject.SetActive(false);
        }

        //设置礼物展示
        Utils.ClearChild((m_Cmp["Panel_Reward"] as GameObject).transform);
        // The panel is cleared first, so a reopen replaces the old cards instead of appending to
        // them.
        for (int i = 0; i < m_GiftList.Count; i++)
        {
            GameObject go = UnityEngine.Object.Instantiate(m_Cmp["Prefab_RewardItem"] as GameObject);
            go.AddComponent<MagicRewardItem>().SetItem(m_GiftList[i]);
            go.transform.parent = (m_Cmp["Panel_Reward"] as GameObject).transform;
            // Each card starts at zero scale and grows to full size over 0.35s.
            go.transform.localScale = Vector3.zero;
            go.transform.DOScale(1, 0.35f).Play();
        }
    }
    #endregion

    public override void SetShowDefault()
    {
        base.SetShowDefault();
    }
}
