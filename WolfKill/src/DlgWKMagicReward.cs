/*
 * Shows the rewards from opening a gift and lets the player open the same gift again. Open unpacks
 * an object array (gift id, open type, open count, reward list, price) and loads the prefab.
 * OnInit then binds the widgets and events, fills in the button text and toggle, and builds one
 * item per reward. The open button asks RoomMod to open again with the same id and count. While
 * the dialog is shown it listens for "WK_GIFT_OpenGold" and rebuilds the list from that event's
 * payload.
 */
using DG.Tweening;
using LitJson;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;
using WolfKill.Config;
using System;

public class DlgWKMagicReward : DlgBase
{
    /// <summary>
    /// Single shared instance, so field values such as m_CloseAnimation carry over between openings
    /// unless Clear resets them.
    /// </summary>
    public static DlgWKMagicReward _ins = new DlgWKMagicReward();
    int m_GiftId;
    int m_OpenType;
    List<OpenMagicResponse> m_GiftList;
    int m_OpenNum = 1;
    int m_Price = 1;
    /// <summary>
    /// Mirrors the animation toggle: OnOpenToggleClick writes it and SetBtnInfo copies it back into
    /// the toggle; Clear does not reset it.
    /// </summary>
    public bool m_CloseAnimation = true;
    public override void Open(System.Action closeF, Transform trs, object param)
    {
        // param must be an object[] with at least five entries in this order; Convert.ToInt32
        // throws on entries that are not numeric.
        object[] vals = param as object[];
        m_GiftId = Convert.ToInt32(vals[0]);
        m_OpenType = Convert.ToInt32(vals[1]);
        m_OpenNum = Convert.ToInt32(vals[2]);
        m_GiftList = vals[3] as List<OpenMagicResponse>;
        m_Price = Convert.ToInt32(vals[4]);
        this.LoadPrefab("DlgWKMagicReward", closeF, trs);
    }

    public override void Clear()
    {
        base.Clear();
        m_OpenType = 0;
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] gos = m_Dlg.relatedGameObject;
        m_Cmp["Prefab_RewardItem"] = gos[0];
        m_Cmp["Panel_Reward"] = gos[1];
        m_Cmp["Text_Open"] = gos[2].GetComponent<UIText>();
        m_Cmp["Toggle_Animation"] = gos[3].GetComponent<UIToggle>();
        SetEvent((int)EWK_UIEvent.UIClick_Close, -1, OnCloseButtonClick);
        // The open button uses the same click event type as the -1 close handler and is told apart
        // by its BtnType_Open button type.
        SetEvent((int)EWK_UIEvent.UIClick_Close, (int)EBtNType.BtnType_Open, OnOpenClick);
        SetEvent((int)EWK_UIEvent.UIToggle_Click, (int)EWolfUIEvent.OpenMagicToggleClick, OnOpenToggleClick);
        SetBtnInfo();
        InitRewardList();
    }

    public void OnOpenToggleClick(int a, object b)
    {
        m_CloseAnimation = Convert.ToBoolean(b);
    }

    void InitRewardList()
    {
        var m_RewordList = m_Cmp["Panel_Reward"] as GameObject;
        // Old items are removed first, so each rebuild replaces the list instead of appending to
        // it.
        Utils.ClearChild(m_RewordList.transform);
        var rewardItem = m_Cmp["Prefab_RewardItem"] as GameObject;
        for (int i = 0; i < m_GiftList.Count; i++)
        {
            var obj = GameObject.Instantiate(rewardItem);
            var ojbHandler = obj.AddComponent<MagicRewardItem>();
            ojbHandler.SetItem(m_GiftList[i]);
            obj.transform.parent = m_RewordList.transform;
            // Each item starts at zero scale and grows to full size over 0.35 s.
            obj.transform.localScale = Vector3.zero;
            obj.transform.DOScale(1, 0.35f).Play();
        }
    }

    void SetBtnInfo()
    {
        Tp<UIText>.Get(m_Cmp["Text_Open"]).SetText(string.Format("再开启{0}次", m_OpenNum));
        Tp<UIToggle>.Get(m_Cmp["Toggle_Animation"]).isOn = m_CloseAnimation;
    }

    public void OnOpenClick(int a, object b)
    {
        // Open type 1 goes through OpenGold and every other value goes through OpenMagic; both
        // pass the stored gift id and count.
        if (m_OpenType == 1)
        {
            WolfKill.RoomMod.Inst.OpenGold(m_GiftId, m_OpenNum, true);
        }
        else
        {
            WolfKill.RoomMod.Inst.OpenMagic(m_GiftId, m_OpenNum, true);
        }
    }

    void OpenGoldFunc(object obj)
    {
        if (obj == null)
        {
            return;
        }
        // Tells other listeners to refresh the money display before the new reward list is shown.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MagicGold_SetMoneyInfo_WK");
        m_GiftList = obj as List<OpenMagicResponse>;
        InitRewardList();
    }

    void OpenMagicFunc(object obj)
    {
        if (obj == null)
        {
            return;
        }
        m_GiftList = obj as List<OpenMagicResponse>;
        InitRewardList();
    }

    /// <summary>
    /// 调开界面背包
    /// </summary>
    void OnCloseButtonClick(int a, object b)
    {
        // The bag-list event is sent before Close, while the dialog is still open.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GETBAGLIST_WK");
        Close();
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("WK_GIFT_OpenGold", OpenGoldFunc);
    }
    public override void OnShow()
    {
        base.OnShow();
        // The listener is added here and removed in OnHide, so gold-open results only reach this
        // dialog while it is visible.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("WK_GIFT_OpenGold", OpenGoldFunc);
    }

    public override void SetShowDefault()
    {
        base.SetShowDefault();
    }
}
