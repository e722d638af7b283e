/*
 * Shows a confirmation popup that offers to pay with one currency when another is short. Open
 * takes an ExchangeCoinData, builds the tip text from its exchangeTo and exchangeFrom cost types
 * and the exchangeFrom cost, then loads the prefab. OnInit wires the buttons and toggle and scales
 * the window in, and OnShow writes the stored tip into the BuyTips text. Confirming serializes the
 * exchange data to JSON and passes it with the toggle value to RoomMod.DiamondExCoin before
 * closing.
 */
using System;
using UnityEngine;
using IxsaRa;
using UnityEngine.UI;
using DG.Tweening;
using WolfKill;
using Newtonsoft.Json;

public class DlgDeluxeUpgradeConform : DlgBase
{
    /// <summary>
    /// Shared instance whose fields hold the dialog state, so each Open overwrites what an earlier
    /// one stored.
    /// </summary>
    public static DlgDeluxeUpgradeConform _ins = new DlgDeluxeUpgradeConform();
    /// <summary>
    /// Unix epoch in UTC; ToTimetag and FromTimetag count milliseconds from it.
    /// </summary>
    static readonly DateTime StartedDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    long _payCoin;
    long _diamond;
    long _amethyst;
    double _currency;
    PayType _payType = PayType.Amethyst;
    private UIToggle _toggle;
    private string _showTip;

    public const string CoinInsufficientTipAmethystTime = "CoinInsufficientTipAmethystTime";
    public const string CoinInsufficientTipDiamondTime = "CoinInsufficientTipDiamondTime";
    public const string CoinInsufficientTipCurrencyTime = "CoinInsufficientTipCurrencyTime";

    GameObject _popWindow;
    private ExchangeCoinData _exchangeCoinData;

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // A null param leaves the exchange data from an earlier Open in place.
            this._exchangeCoinData = (ExchangeCoinData)param;
        }

        var leestr = "货币不足";
        // The target currency's costType picks the shortage wording; values outside 1 to 5 keep
        // the generic default.
        switch (this._exchangeCoinData.exchangeTo.costType)
        {
            case 1:
                leestr = "钻石不足";
                break;
            case 2:
                leestr = "金币不足";
                break;
            case 3:
                leestr = "点券不足";
                break;
            case 4:
                leestr = "人民币不足";
                break;
            case 5:
                leestr = "紫晶不足";
                break;
        }

        var exstr = "钻石";
        // The paying currency's costType picks its name; unmatched values keep the default, which
        // equals case 1.
        switch (this._exchangeCoinData.exchangeFrom.costType)
        {
            case 1:
                exstr = "钻石";
                break;
            case 2:
                exstr = "金币";
                break;
            case 3:
                exstr = "点券";
                break;
            case 4:
                exstr = "人民币";
                break;
            case 5:
                exstr = "紫晶";
                break;
        }

        // The shortage phrase comes first, then a question offering exchangeFrom.costs of the
        // paying currency, e.g. costs 10 with costType 1 offers 10 of that currency.
        this._showTip = string.Format("{0}，是否使用{1}{2}直接购买",leestr, this._exchangeCoinData.exchangeFrom.costs, exstr);
        LoadPrefab("DlgDeluxeUpgradeConform", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        var relateObjects = m_Dlg.relatedGameObject;
        m_Cmp["BuyTips"] = relateObjects[0].GetComponent<UIText>();
        this._toggle = relateObjects[1].GetComponent<UIToggle>();
        this._popWindow = relateObjects[2];

        SetEvent(10, 100, OnCancelBtnClick);
        SetEvent(10, 200, OnCancelBtnClick);
        SetEvent(10, 300, this.OnConfirm);
        SetEvent(22, 400, this.ToggleClick);
        SetEvent(10, 500, OnCancelBtnClick);

        // The window starts at zero scale and grows to full size over 0.3 s with the overshooting
        // OutBack ease.
        m_Dlg.relatedGameObject[2].transform.localScale = Vector3.zero;
        m_Dlg.relatedGameObject[2].transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
    }

    public override void OnShow()
    {
        base.OnShow();
        this.ShowTip();
    }

    private void ShowTip()
    {
        Tp<UIText>.Get(m_Cmp["BuyTips"]).SetText(_showTip);
    }

    private void ToggleClick(int a, object b)
    {
        if (b == null)
        {
            return;
        }

        // The stored toggle value is set to the inverse of the reported state: 0 stores 1, any
        // other value stores 0.
        int state = Convert.ToInt32(b);
        Debugger.Log("ToggleClick:" + state);
        if (state == 0)
        {
            this._toggle.value = 1;
        }
        else
        {
            this._toggle.value = 0;
        }
    }

    private void OnConfirm(int a, object b)
    {
        var data = JsonConvert.SerializeObject(this._exchangeCoinData);
        // RoomMod receives the toggle value together with the serialized exchange.
        IxsaRa.Singleton<WolfKill.RoomMod>.Inst.DiamondExCoin(this._toggle.value, data);
        Close();
    }

    private void OnCancelBtnClick(int a, object b)
    {
        Close();
    }

    bool isTodayFirst(string key)
    {
        var storeTime = PlayerPrefs.GetString(key, "");
        Debugger.Log("storeTime:" + storeTime);
        if (string.IsNullOrEmpty(storeTime)) return true;

        // Expects the millisecond timetag form produced by ToTimetag; Convert.ToInt64 throws on
        // non-numeric text.
        var timetag = Convert.ToInt64(storeTime);
        DateTime latestDate = FromTimetag(timetag);
        DateTime localDate = DateTime.Now;

        // Only day-of-month numbers are compared, e.g. stored on the 3rd and checked on the 3rd
        // gives 0 and returns false.
        int day = localDate.Day - latestDate.Day;
        Debugger.Log("isTodayFirst:" + day);
        return day != 0;
    }

    /// <summary>
    /// The tick difference is in 100 ns units, so dividing by 10000 yields milliseconds since the
    /// epoch.
    /// </summary>
    static long ToTimetag(DateTime dateTime) { return (dateTime.ToUniversalTime().Ticks - StartedDateTime.Ticks) / 10000; }
    DateTime FromTimetag(long timetag, bool toLocalTime = true)
    {
        // Multiplying by 10000 turns milliseconds back into ticks; the result has Unspecified
        // kind, which ToLocalTime treats as UTC.
        DateTime dateTime = new DateTime(StartedDateTime.Ticks + timetag * 10000);
        if (!toLocalTime)
        {
            return dateTime;
        }

        return dateTime.ToLocalTime();
    }
}
