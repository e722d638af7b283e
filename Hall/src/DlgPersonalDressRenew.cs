/*
 * Shows a renewal dialog for one dress item passed to Open as a PersonalDressListData. Open stores
 * the item and loads the prefab. OnInit binds the prefab's related objects and click ids. OnShow
 * fills in the title, the remaining time, up to two price buttons and an icon sized by
 * DlgPersonalDress._ins.cur_type. A price click passes the matching RenewMoney to RenewDress,
 * which sends a renewal request or opens the recharge dialog when the diamond balance is too low.
 */
using System;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using GameCode.Scripts.Manager;

public class DlgPersonalDressRenew : DlgBase
{
    /// <summary>
    /// Single shared instance: each Open overwrites _PersonalDressListData, so the dialog shows
    /// whichever item was opened last.
    /// </summary>
    public static DlgPersonalDressRenew _ins = new DlgPersonalDressRenew();
    private PersonalDressListData _PersonalDressListData;
    public override void Open(Action closeF, Transform trs, object param)
    {
        // The `as` cast yields null for any other type, and OnShow reads the field without a null
        // check, so callers must pass a PersonalDressListData.
        _PersonalDressListData = param as PersonalDressListData;
        LoadPrefab("DlgPersonalDressRenew", closeF, trs);
    }

    public override void OnInit(GameObject Go)
    {

        // Indexes 0–6 must follow the prefab's order: title text, icon image, time text, the two
        // price texts, then the two button objects.
        var cs = m_Dlg.relatedGameObject;
        m_Cmp["Title"] = cs[0].GetComponent<UIText>();
        m_Cmp["Icon"] = cs[1].GetComponent<UIImage>();
        m_Cmp["Time"] = cs[2].GetComponent<UIText>();
        m_Cmp["Price_One"] = cs[3].GetComponent<UIText>();
        m_Cmp["Price_Two"] = cs[4].GetComponent<UIText>();

        m_Cmp["Btn_One"] = cs[5];
        m_Cmp["Btn_Two"] = cs[6];
        // Id -1 closes the dialog; 1000 and 1001 pick the first and second renewal option.
        SetEvent((int)CtrlActionType.OnClick, -1, GoBack);
        SetEvent((int)CtrlActionType.OnClick, 1000, RenewOne);
        SetEvent((int)CtrlActionType.OnClick, 1001, RenewTwo);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void OnShow()
    {
        base.OnShow();
        ((UIText)m_Cmp["Title"]).SetText(_PersonalDressListData.name+"续费");
        string va = "";
        // permanent == 1 wins over timeout. Only a non-permanent item is checked for timeout == 1;
        // any other item shows timelength formatted by Utils.ConvertTime.
        if (_PersonalDressListData.permanent == 1)
        {
            //永久有效
            va = "永不失效";
        }
        else
        {
            //过期
            if (_PersonalDressListData.timeout == 1)
            {
                va = "已失效";
            }
            else
            {
                va = Utils.ConvertTime(_PersonalDressListData.timelength);
            }
        }
        ((UIText)m_Cmp["Time"]).SetText("剩余时间:"+va);

        ((GameObject)m_Cmp["Btn_One"]).SetActive(false);
        ((GameObject)m_Cmp["Btn_Two"]).SetActive(false);
        // Both buttons were hidden just above and are re-shown per available option. One
        // renewMoneys entry shows only Btn_One, two or more show both, and entries past index 1
        // are never shown. The price text is diamond, unit, "/", name: diamond 30, unit "D", name
        // "week" gives "30D/week".
        if (_PersonalDressListData.renewMoneys != null && _PersonalDressListData.renewMoneys.Count > 0)
        {
            ((GameObject)m_Cmp["Btn_One"]).SetActive(true);
            RenewMoney renewMoney = _PersonalDressListData.renewMoneys[0];
            ((UIText)m_Cmp["Price_One"]).SetText($"{renewMoney.diamond}{renewMoney.unit}/{renewMoney.name}");
        }
        if (_PersonalDressListData.renewMoneys != null && _PersonalDressListData.renewMoneys.Count > 1)
        {
            ((GameObject)m_Cmp["Btn_Two"]).SetActive(true);
            RenewMoney renewMoney = _PersonalDressListData.renewMoneys[1];
            ((UIText)m_Cmp["Price_Two"]).SetText($"{renewMoney.diamond}{renewMoney.unit}/{renewMoney.name}");
        }
        RectTransform rect = ((UIImage)m_Cmp["Icon"]).rectTransform;
        // The default size is 280×280. When SizeDic has the current type, its size is scaled by
        // 1.75, so 100×60 becomes 175×105.
        var w = 280f;
        var h = 280f;
        if (PersonalDressItem.SizeDic.ContainsKey(DlgPersonalDress._ins.cur_type))
        {
            w = PersonalDressItem.SizeDic[DlgPersonalDress._ins.cur_type].x * 1.75f;
            h = PersonalDressItem.SizeDic[DlgPersonalDress._ins.cur_type].y * 1.75f;
        }

        // Resizes the icon along both axes while keeping its current anchors.
        rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, w);
        rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, h);
        HttpLoad.inst.LoadGif(_PersonalDressListData.icon, (UIImage)m_Cmp["Icon"]);
    }

    
    private void GoBack(int a, object b) {
        Close();
    }

    private void RenewOne(int a, object b)
    {
        // Repeats OnShow's count check, so a click never indexes past the list.
        if (_PersonalDressListData.renewMoneys != null && _PersonalDressListData.renewMoneys.Count > 0)
        {
            RenewMoney aa = _PersonalDressListData.renewMoneys[0];
            RenewDress(aa);
        }
    }
    private void RenewTwo(int a, object b)
    {
        if (_PersonalDressListData.renewMoneys != null && _PersonalDressListData.renewMoneys.Count > 1)
        {
            RenewMoney aa = _PersonalDressListData.renewMoneys[1];
            RenewDress(aa);
        }
    }
    private void RenewDress(RenewMoney money)
    {
        // An equal balance is enough: 30 diamonds can pay a price of 30.
        if (IxsaRa.Singleton<TW_PlayerMod>.Inst.m_MoneyInfo.diamond >= money.diamond)
        {
            //发请求
            IxsaRa.Singleton<TW_MyMod>.Inst.RenewPersonalDressByType(money.id, DlgPersonalDress._ins.cur_type, () => {
                // Runs only in the request's success callback. It dispatches the list-refresh
                // event with an empty payload, shows a toast, then closes.
                LE_Event_Mgr.Get().DispatchEvent("REFRENSH_PERSONALDRESS_LIST", "");
                UIHallUtils.ShowToast("续费成功");
                Close();
            });
        }
        else
        {
            // When the balance is too low, opens the recharge dialog with CurMode 1 and no close
            // callback or parent.
            DlgIosRecharge._ins.Open(null, null, new DlgAndroidRecharge.RechargeData() { CurMode = 1 });
        }
    }
}
