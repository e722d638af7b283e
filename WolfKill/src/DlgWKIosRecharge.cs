/*
 * Open loads no prefab of its own: it passes the param to the DlgWKAndroidRecharge singleton,
 * which shows the top-up instead. The rest of the class is a pack-only dialog. OnShow fetches the
 * list with sysPlatform 1, fills rows driven by RechargeListItem, and subscribes to payment-done
 * and coin-refresh events that OnHide removes. A row's buy button goes straight to CommitPay with
 * that pack's product id. On success, the pay point returned by the server, not a local price, is
 * passed to RALBETOR.Pay with type 1.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using LitJson;
using BestHTTP.Extensions;
using Newtonsoft.Json;
using Selrevio.Proto;
using IxsaRa;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class DlgWKIosRecharge : DlgBase
{
    /// <summary>
    /// 0为充值 1为 中途充值
    /// </summary>
    private int m_CurMode;

    /// <summary>
    /// Replaced by the productDetails of the group with productType 4 when the list arrives; row
    /// buttons index into it.
    /// </summary>
    private List<GiftRechargeDiamondResponse> rechargeList = new List<GiftRechargeDiamondResponse>();
    
    public static DlgWKIosRecharge _ins = new DlgWKIosRecharge();

    private Transform Content_Recharge = null;

    public override void Open(Action closeF, Transform trs, object param)
    {
        // The Android dialog's Open sets the mode from this param, closes the gift dialogs and
        // chooses its prefab.
        DlgWKAndroidRecharge._ins.Open(null, null, param);
    }

    public override void Clear()
    {
        base.Clear();
	}
    public override void OnInit(GameObject Go)
    {
        // Only the row template, balance text and list parent are bound, since this layout has no
        // custom-amount input.
        var related_Objs = m_Dlg.relatedGameObject;
        m_Cmp["Prefab_Item"] = related_Objs[0];
        m_Cmp["Text_Diamond"] = related_Objs[1].GetComponent<UIText>();
        Content_Recharge = related_Objs[2].transform;

        SetEvent(E_Component.Button, -1, OnCloseButtonClick);
        SetEvent(E_Component.Button, 1000, OnBuyButtonClick);

        SetEvent(E_Component.Button, 100, OnMinorityButtonClick);
        SetEvent(E_Component.Button, 200, OnMinorityServiceButtonClick);
        SetEvent(E_Component.Button, 300, OnInvoiceButtonClick);
        SetEvent(E_Component.Button, 400, OnCustomerButtonClick);
    }
    
    void GetRechargeList()
    {
        int sys = 1;
        var param = string.Format("&sysPlatform={0}&gameAppId=1", sys);
        CommonUIUtils.ShowLoading(15f, 10180006);
        HttpRequestUtil.AsyncGet(LE_API_WolfKill.GET_RECHARGE_LIST, param, (json) =>
        {
            // The overlay is hidden before any check; an empty reply toasts, and a nonzero error
            // leaves the old rows in place.
            CommonUIUtils.HideLoading();
            if (string.IsNullOrEmpty(json))
            {
                CommonUIUtils.ShowToast("数据获取失败");
                return;
            };

            RootMessageResponse jr = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (jr.error == 0)
            {
                List<GiftRechargeInfoResponse> recharge = JsonConvert.DeserializeObject<List<GiftRechargeInfoResponse>>(jr.data.ToString());
                SetRechargeList(recharge);
                RefreshRechargeList();
            }
        });
    }

    void SetRechargeList(List<GiftRechargeInfoResponse> plist)
    {
        rechargeList.Clear();

        for (int i = 0; i < plist.Count; i++)
        {
            var item = plist[i];
            if (item.productType == 4)
            {
                rechargeList = item.productDetails;
                break;
            }
        }

    }

    void RefreshRechargeList()
    {
        // Rows are cleared and rebuilt on each fetch; localScale is reset after reparenting
        // because assigning transform.parent keeps the world scale.
        Utils.ClearChild(Content_Recharge);
        for (int i = 0; i < rechargeList.Count; i++)
        {
            var item = Object.Instantiate(m_Cmp["Prefab_Item"] as GameObject);
            
            var andrecharge = item.AddComponent<RechargeListItem>();

            andrecharge.SetItem(i, rechargeList[i]);

            item.transform.parent = Content_Recharge;
            item.transform.localScale = Vector3.one;
        }
    }

    void OnCloseButtonClick(int code, object param)
    {
        Close();
    }
    
    void OnBuyButtonClick(int code, object param)
    {
        int index = Convert.ToInt32(param);
        // The param is the index that RechargeListItem.SetItem stored on the row's button.
        CommitPay(rechargeList[index].productId);
    }

    void CommitPay(int goodsId)
    {
        HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.recharge_createOrder, goodsId, 1, 0), "", (data) =>
        {
            if (string.IsNullOrEmpty(data))
            {
                CommonUIUtils.ShowToast("数据获取失败");
                return;
            }
            RechargeResponse payresponse = JsonConvert.DeserializeObject<RechargeResponse>(data);

            if (payresponse.code == 0)
            {
                // The amount comes from the created order's payPoint rather than from the pack's
                // priceRmb.
                RALBETOR.Pay(payresponse.data.payPoint, 1, 2003, "");
            }
            else
            {
                // OpenLargerTips handles the failure first; the server message is toasted only if
                // it returns false.
                if(!IxsaRa.Singleton<WolfKill.WKPayMod>.Inst.OpenLargerTips(payresponse))
                    CommonUIUtils.ShowToast(payresponse.message);
            }
        });
    }
    
    void OnMinorityButtonClick(int code, object param)
    {
        RALBETOR.OpenWebView(string.Format("https://y.shop.example/childbaohu?platform={0}", AppConst.platform), "", 0);
    }

    void OnMinorityServiceButtonClick(int code, object param)
    {
        // Both service buttons open the URL from RALBETOR.GetCustomServiceUrl.
        RALBETOR.OpenWebView(RALBETOR.GetCustomServiceUrl(), "", 0);
    }

    void OnInvoiceButtonClick(int code, object param)
    {
        RALBETOR.OpenWebView("https://y.shop.example/einvoice?full_screen=1", "", 1);
    }

    void OnCustomerButtonClick(int code, object param)
    {
        RALBETOR.OpenWebView(RALBETOR.GetCustomServiceUrl(), "", 0);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Removes the two listeners OnShow adds; unlike the Android dialog, there is no selection
        // event here.
        AMessageProcess.DelMessageListenerStr(TRANSACTION_EVENT.DONE, OnPayFinish);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshTopInfoCoin", RefreshDiamondNum);
    }

    public override void OnShow()
    {
        base.OnShow();

        GetRechargeList();
        RefreshDiamondNum(null);

        // 充值添加监听
        AMessageProcess.AddMessageListenerStr(TRANSACTION_EVENT.DONE, OnPayFinish);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshTopInfoCoin", RefreshDiamondNum);

        IxsaRa.Singleton<WolfKill.WkCurrencyMod>.Inst.GetWallInfo();
    }

    /// <summary>
    /// Toasts any SDK message and, on code 0, refetches the wallet.
    /// </summary>
    void OnPayFinish(string response)
    {
        SDKBackData json = JsonConvert.DeserializeObject<SDKBackData>(response);
        if(!String.IsNullOrEmpty(json.message))
            CommonUIUtils.ShowToast(json.message);
        if (json.code == 0)
        {
            // 获取钱包信息
            IxsaRa.Singleton<WolfKill.WkCurrencyMod>.Inst.GetWallInfo();
        }
    }

    void RefreshDiamondNum(object o)
    {
        SetDiamondNum();
    }

    /// <summary>
    /// 设置当前钻石数量
    /// </summary>
    /// <param name="b"></param>
    void SetDiamondNum(object b = null)
    {
        // Prefers the preformatted DiamondCountStr and falls back to the integer DiamondCount when
        // it is empty.
        string diamondstr = IxsaRa.Singleton<WolfKill.WkCurrencyMod>.Inst.DiamondCountStr;
        if (String.IsNullOrEmpty(diamondstr))
        {
            diamondstr = IxsaRa.Singleton<WolfKill.WkCurrencyMod>.Inst.DiamondCount.ToString();
        }
        m_Cmp["Text_Diamond"].GetComponent<UIText>().SetText(diamondstr);
    }
}

/// <summary>
/// Row behaviour added at runtime by RefreshRechargeList; Awake runs during AddComponent, so the
/// count text, buy button and price text at indices 0 to 2 are bound before SetItem.
/// </summary>
public class RechargeListItem : MonoBehaviour
{
    private UIText m_Num;
    private UIText m_Price;
    private UIButton m_Buy;

    void Awake()
    {
        var related_Objs = gameObject.GetComponent<UIItem>().relatedGameObject;
        m_Num = related_Objs[0].GetComponent<UIText>();
        m_Buy = related_Objs[1].GetComponent<UIButton>();
        m_Price = related_Objs[2].GetComponent<UIText>();
    }

    public void SetItem(int index, GiftRechargeDiamondResponse data)
    {
        // For example, goodsNum 60 and priceRmb 6 show 60 followed by the diamond word, and then ¥
        // 6.
        m_Num.SetText(data.goodsNum + "钻石");
        m_Price.SetText("¥ " + data.priceRmb);
        m_Buy.value = index;
        // controlID 1000 matches the id under which OnInit registers OnBuyButtonClick, and value
        // carries the row index that handler reads.
        m_Buy.controlID = 1000;
    }
}
