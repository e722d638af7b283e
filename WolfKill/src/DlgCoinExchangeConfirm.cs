/*
 * Shows a confirmation popup for exchanging one currency for another, built from a ShortMoneyData
 * passed to Open. Open works out the cost text and pay type before the prefab loads. OnInit then
 * binds the text, toggle and popup, wires the buttons and starts a scale-in tween, and OnShow
 * writes the prepared text. Confirm broadcasts the "CoinExchangeConfirm" event carrying the
 * toggle's current value and then closes; every other button only closes.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using WolfKill;

public class DlgCoinExchangeConfirm : DlgBase
{
    /// <summary>
    /// One shared instance; fields set by one Open stay in place for the next.
    /// </summary>
    public static DlgCoinExchangeConfirm _ins = new DlgCoinExchangeConfirm();

    public const string CoinExchangeTipTime = "CoinExchangeTipTime";

    private UIToggle _toggle;
    private string _showTip;
    private PayType _payType = PayType.Amethyst;
    private GameObject _popWindow;

    private ShortMoneyData _shortMoneyData;
    private static readonly DateTime StartedDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // A null param skips this block, so the data from an earlier Open is used again.
            _shortMoneyData = param as ShortMoneyData;
            if (_shortMoneyData == null)
            {
                return;
            }
        }

        // A CostType other than 5, 1 or 3 leaves the text empty and _payType unchanged.
        string tipStr = "";
        if (_shortMoneyData.ExchangeFrom.CostType == 5)
        {
            tipStr = _shortMoneyData.ExchangeFrom.Costs + "紫晶";
            _payType = PayType.Amethyst;
        }
        else if (_shortMoneyData.ExchangeFrom.CostType == 1)
        {
            tipStr = _shortMoneyData.ExchangeFrom.Costs + "钻石";
            _payType = PayType.Diamond;
        }
        else if (_shortMoneyData.ExchangeFrom.CostType == 3)
        {
            tipStr = _shortMoneyData.ExchangeFrom.Costs + "点点币";
            _payType = PayType.Currency;
        }
        // The cost text, such as "50" plus the currency word, is put into localized template
        // 10190019.
        _showTip = string.Format(WkStrHelper.GetSafeStr(10190019), tipStr);

        LoadPrefab("DlgCoinExchangeConfirm", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        GameObject[] relatedGameObject = this.m_Dlg.relatedGameObject;
        UIText uiText = relatedGameObject[0].GetComponent<UIText>();
        this.m_Cmp["BuyTips"] = uiText;
        _toggle = relatedGameObject[1].GetComponent<UIToggle>();
        this._popWindow = relatedGameObject[2];

        this.SetEvent(10, 100, new Action<int, object>(this.OnCancelBtnClick));
        this.SetEvent(10, 200, new Action<int, object>(this.OnCancelBtnClick));
        this.SetEvent(10, 300, new Action<int, object>(this.OnConfirm));
        // Event type 22 routes the toggle's change to ToggleClick; the other ids are buttons.
        this.SetEvent(22, 400, new Action<int, object>(this.ToggleClick));
        this.SetEvent(10, 500, new Action<int, object>(this.OnCancelBtnClick));
        // The popup starts at zero scale and grows to full size over 0.3 seconds with an overshoot
        // ease.
        this._popWindow.transform.localScale = Vector3.zero;
        this._popWindow.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
    }

    public override void OnShow()
    {
        base.OnShow();
        ShowTip();
    }

    private void ShowTip()
    {
        Tp<UIText>.Get(this.m_Cmp["BuyTips"]).SetText(this._showTip);
    }

    private void ToggleClick(int a, object b)
    {
        if (b == null)
        {
            return;
        }

        // Writes the opposite of the reported value: 0 sets the toggle to 1, and any other number
        // sets it to 0.
        int isClick = Convert.ToInt32(b);
        Debugger.Log("ToggleClick:" + isClick);
        if (isClick == 0)
        {
            _toggle.value = 1;
        }
        else
        {
            _toggle.value = 0;
        }
    }

    private void OnConfirm(int a, object b)
    {
        // Listeners receive the toggle value as the event argument and must read it before the
        // dialog closes.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CoinExchangeConfirm", _toggle.value);
        Close();
    }

    private void OnCancelBtnClick(int a, object b)
    {
        Close();
    }
}
