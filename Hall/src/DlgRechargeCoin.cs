/*
 * Runs the currency exchange dialog for either Coin or XiuCoin, chosen by the Open parameter.
 * OnShow registers two event handlers and fetches exchange info over HTTP. The HTTP callbacks only
 * dispatch events carrying the response text; the handlers parse it, fill RechargeCoinUI and
 * select the first amount. Paying asks for confirmation, then sends the pay type from the toggle,
 * the coin type and the selected amount. On success it refetches data and broadcasts a purchase
 * event. sc and curIndex are shared by the handlers, GetCost and the pay callback, so data must be
 * loaded before any of them run.
 */
using System;
using Common;
using Common.Config;
using Selrevio;
using UnityEngine;
using Object = UnityEngine.Object;

public class DlgRechargeCoin : DlgBase
{
    public static DlgRechargeCoin _ins = new DlgRechargeCoin();

    private RechargeCoinUI ui;
    private OpenType openType;
    /// <summary>
    /// Set from every fetch response that passes the network check, even one with a non-zero code.
    /// </summary>
    private ExchangeInfoSC sc;
    /// <summary>
    /// Index into sc.data.currencyList of the selected amount, matching the item button value.
    /// </summary>
    private int curIndex;

    public enum OpenType
    {
        Coin,
        XiuCoin,
    }

    #region 数据请求

    private void OpenTips(int id)
    {
        ConfLocalize conf = ConfLocalize.Get(id);
        if (conf != null)
        {
            DlgTips._ins.Open(null, null, conf.str);
        }
        else
        {
            Debugger.LogError($"ConfLocalize.Get({id}) == null");    
        }
    }
    
    /// <summary>
    /// 下载数据
    /// </summary>
    private void GetRechargeCoinData(object o)
    {
        var str = (string) o;
        // On a flagged network response it returns early and leaves the previous sc in place.
        if (DlgAvatar.CheckNetError(str)) return;
        
        Debugger.Log("GetData sc\r\n"+str);
        sc = DressDataBase<ExchangeInfoSC>.FromJson(str);
        if (sc.code == 0)
        {
            ui.SetData(sc.data);
            // Selecting index 0 also refreshes the pay button cost through the UI.
            OnItemClick(0, 0);
        }
        else
        {
            DlgTips._ins.Open(null, null, sc.message);
        }
    }

    /// <summary>
    /// 支付结果
    /// </summary>
    private void GetRechargeCoinPay(object o)
    {
        var str = (string) o;
        if (DlgAvatar.CheckNetError(str)) return;
        Debugger.Log("exchange sc\r\n"+str);
        // This local shadows the field, so the stored exchange info is not replaced by the pay
        // result.
        var sc = DressDataBase<ExchangeSC>.FromJson(str);
        if (sc.code == 0)
        {
            // Refetching updates the wallet balances and the list after a successful exchange.
            GetData();
            LE_Event_Mgr.Get().DispatchEvent("UI_ShopBuyCoinSuccess", null);
            OpenTips(10020093);
        }
        else
        {
            DlgTips._ins.Open(null, null, sc.message);
        }
    }

    /// <summary>
    /// 获取数据
    /// </summary>
    private void GetData()
    {
        // Maps the dialog type to the request's exchange type: Coin to 1, XiuCoin to 2.
        int ExchangeType = 1;
        switch (openType)
        {
            case OpenType.Coin:
                ExchangeType = 1;
                break;
            case OpenType.XiuCoin:
                ExchangeType = 2;
                break;
        }

        string cs = string.Format(LE_COMMON_API.exchangeInfo, ExchangeType);
        Debugger.Log("GetData cs\r\n"+cs);
        HttpRequestUtil.AsyncGet(cs, string.Empty, (str) =>
        {
            // 防止在主线程报错 UnityEngine.UI:DestroyChildren ()
            LE_Event_Mgr.Get().DispatchEvent("GetRechargeCoinData", str);
        });
    }

    /// <summary>
    /// 交换
    /// </summary>
    private void OnPayClick(int a, object b)
    {
        DlgMessageBox._ins.OpenBox(
          DlgAvatar.GetConfLocalize(10020022),
          DlgAvatar.GetConfLocalize(10020087),
          null,
          new ButtonInfo(DlgAvatar.GetConfLocalize(10020018), true),
          new ButtonInfo(DlgAvatar.GetConfLocalize(10020017), true, () =>
          {
              // Diamonds pay as type 1, the other currency as 2; the toggle is read when the user
              // confirms, not when the box opens.
              int ExchangeType = ui.diamondToggle.isOn ? 1 : 2;
              int SType = openType == OpenType.Coin ? 1 : 2;
              // Reads the field sc, so the list must be loaded and curIndex must lie within
              // currencyList.
              int ExchangeValue = sc.data.currencyList[curIndex];
              var cs = string.Format(LE_COMMON_API.exchange, ExchangeType, SType, ExchangeValue);
              Debugger.Log("exchange cs\r\n"+cs);
              HttpRequestUtil.AsyncGet(cs, string.Empty, (str) =>
              {
                  LE_Event_Mgr.Get().DispatchEvent("GetRechargeCoinPay", str);
              });
          }));
    }

    /// <summary>
    /// 客服
    /// </summary>
    private void OnCustomerServiceClick(int a, object b)
    {
        RALBETOR.OpenWebView("https://service.example/events/qiyuservice?platform=" + AppConst.platform.ToString(), "", 0);
    }

    #endregion

    private void OnItemClick(int a, object b)
    {
        // b is the clicked item's index; a null b converts to 0.
        var index = Convert.ToInt32(b);
        curIndex = index;
        ui.SetSelected(index);
    }

    private void OnToggleClick(int a, object b)
    {
        // Re-applying the current selection makes the button text recompute the cost in the newly
        // chosen pay currency.
        OnItemClick(0, curIndex);
    }

    /// <summary>
    /// Converts the selected amount into its cost in the chosen pay currency by integer division.
    /// Example: Coin 25000 costs 250 with diamonds, or 25 otherwise; XiuCoin 25 costs 25 with
    /// diamonds, or 2 otherwise, with the fraction dropped.
    /// </summary>
    public int GetCost()
    {
        var num = sc.data.currencyList[curIndex];
        switch (openType)
        {
            case OpenType.Coin:
                if (ui.diamondToggle.isOn)
                {
                    num = num / 100;
                }
                else
                {
                    num = num / 1000;
                }
                break;
            case OpenType.XiuCoin:
                if (ui.diamondToggle.isOn)
                {
                    num = num / 1;
                }
                else
                {
                    num = num / 10;
                }
                break;
        }
        return num;
    }


    public override void Open(Action closeF, Transform trs, object param)
    {
        // param must box an OpenType value, or the unboxing cast throws.
        openType = (OpenType) param;
        base.LoadPrefab("DlgRechargeCoin", closeF, trs, "");
    }

    public override void OnInit(GameObject Go)
    {
        ui = Go.GetComponent<RechargeCoinUI>();

        base.SetEvent((int) ViewType.Button, (int) EvButton.Close, (a, b) => { Close(); });
        base.SetEvent((int) ViewType.Button, (int) EvButton.MsgButton, OnPayClick);
        base.SetEvent((int) ViewType.Button, (int) EvButton.ServiceButton, OnCustomerServiceClick);
        base.SetEvent((int) ViewType.Button, (int) XuanZhe.SheZhi, OnItemClick);
        base.SetEvent((int) ViewType.Toggle, (int) EvToggle.Click, OnToggleClick);
    }

    public override void OnShow()
    {
        StatusBarController.Inst.Show();
        base.OnShow();
        
        // Handlers are added before GetData, so the response event already has a listener.
        LE_Event_Mgr.Get().AddEvent("GetRechargeCoinData", GetRechargeCoinData);
        LE_Event_Mgr.Get().AddEvent("GetRechargeCoinPay", GetRechargeCoinPay);
        
        ui.SetUI(openType);
        GetData();
    }

    public override void OnHide(int Code)
    {
        StatusBarController.Inst.ShowGray();
        base.OnHide(Code);
        // Removing both handlers keeps a late HTTP response from updating a hidden dialog.
        LE_Event_Mgr.Get().DelEvent("GetRechargeCoinData", GetRechargeCoinData);
        LE_Event_Mgr.Get().DelEvent("GetRechargeCoinPay", GetRechargeCoinPay);
    }

    public override void Clear()
    {
        base.Clear();
    }
}
