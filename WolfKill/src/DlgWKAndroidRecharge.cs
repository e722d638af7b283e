/*
 * Runs the diamond top-up dialog. Open picks a prefab variant and a mode, and OnInit binds widgets
 * to button ids. OnShow fetches the pack list, shows the wallet balance and subscribes to
 * selection, payment-done and coin-refresh events, and OnHide removes those same listeners. A pack
 * is chosen either by a list button, which dispatches "Android_Recharge_Select" so SetCurrent can
 * leave custom mode, or by focusing the input field, which enters custom mode with index -1. The
 * pay button creates a server order and, on success, passes the amount and the pay type held in
 * m_CurType to RALBETOR.Pay.
 */
using System;
using System.Collections.Generic;
using LitJson;
using BestHTTP.Extensions;
using Newtonsoft.Json;
using Selrevio.Proto;
using IxsaRa;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Diamond top-up dialog. It lists preset packs from the server and accepts a custom amount. It
/// creates an order, then hands payment to RALBETOR. DlgWKIosRecharge.Open also forwards here.
/// </summary>
public class DlgWKAndroidRecharge : DlgBase
{
    /// <summary>
    /// 当前选择的充值项
    /// </summary>
    private int m_CurIndex = 0;

    /// <summary>
    /// 是否自定义充值
    /// </summary>
    private bool isCustom = false;

    /// <summary>
    /// Filled by SetRechargeList with the productDetails of one server group; UI row i, m_CurIndex
    /// and the pay button's index all point into it.
    /// </summary>
    private List<GiftRechargeDiamondResponse> rechargeList = new List<GiftRechargeDiamondResponse>();

    /// <summary>
    /// Stored by OnTypeClick from the toggle value; SetPayMoneyText appends a coin suffix when it
    /// is 3, and CommitPay forwards it as the pay type.
    /// </summary>
    private int m_CurType = 1;//1是微信3是点点

    /// <summary>
    /// 当前充值金额
    /// </summary>
    private string m_CurMoney;

    /// <summary>
    /// 0为充值 1为 中途充值
    /// </summary>
    private int m_CurMode;

    /// <summary>
    /// Overwritten with ConstDefine.AppName on every Open; OnShow puts it into the protection-plan
    /// and subscription texts.
    /// </summary>
    public string appName = "星游";

    /// <summary>
    /// Parent of the instantiated pack rows; RefreshRechargeList empties it before adding new ones.
    /// </summary>
    private Transform Content_Recharge = null;

    /// <summary>
    /// Single shared instance that callers open the dialog through, DlgWKIosRecharge.Open among
    /// them, so its fields carry over between openings except where Open or Clear set them.
    /// </summary>
    public static DlgWKAndroidRecharge _ins = new DlgWKAndroidRecharge();

    public override void Open(Action closeF, Transform trs, object param)
    {
        appName = ConstDefine.AppName;
        //聊天里面点钻石进入
        DlgWKShowGiftBarrage._ins.Close();
        // The three gift dialogs are closed before this prefab loads.
        DlgWKShowGift._ins.Close();
        DlgWKShowFullGift._ins.Close();

        // A non-null param must convert to an int, a RechargeMode value; null falls back to
        // RECHARGE.
        if (param != null)
        {
            m_CurMode = Convert.ToInt32(param);
        }
        else
        {
            m_CurMode = (int)RechargeMode.RECHARGE;
        }
        
        // The prefab choice has to match OnInit, which reads relatedGameObject[7] only when
        // AppConst.IsImport is set.
        if (AppConst.IsImport)
            LoadPrefab("DlgWKAndroidRecharge_DD", closeF, trs);
        else
            LoadPrefab("DlgWKAndroidRecharge", closeF, trs);
    }

    public override void Clear()
    {
        base.Clear();

        // m_CurMode is not reset here because Open sets it on every call.
        m_CurIndex = 0;
        m_CurType = 1;
        isCustom = false;
	}
    public override void OnInit(GameObject Go)
    {
        // Index order is fixed by the prefab: 0 row template, 1 balance text, 2 list parent, 3
        // custom input (its field and image share one object), 4 custom diamond count, 5 pay
        // amount, 6 protection-plan text.
        var related_Objs = m_Dlg.relatedGameObject;
        m_Cmp["Prefab_Item"] = related_Objs[0];
        m_Cmp["Text_Diamond"] = related_Objs[1].GetComponent<UIText>();
        Content_Recharge = related_Objs[2].transform;
        m_Cmp["Input_Custom"] = related_Objs[3].GetComponent<UIInputField>();
        m_Cmp["Image_Custom"] = related_Objs[3].GetComponent<UIImage>();
        //自定义充值金额
        m_Cmp["Text_CustomNum"] = related_Objs[4].GetComponent<UIText>();
        //真实充值金额
        m_Cmp["Text_PayNum"] = related_Objs[5].GetComponent<UIText>();
        m_Cmp["Text_Diandian"] = related_Objs[6].GetComponent<UIText>();
		if (AppConst.IsImport)
		{
            m_Cmp["Text_DiandianGuanzhu"] = related_Objs[7].GetComponent<UIText>();
        }

        // Ids tie prefab controls to handlers: -1 close, 1000 pack rows, 1001 pay-type toggles,
        // 1002 the custom input's three input events, 1003 pay, and 100 to 400 the web pages.
        SetEvent(E_Component.Button, -1, OnCloseButtonClick);
        SetEvent(E_Component.Button, 1000, OnBuyButtonClick);

        SetEvent(E_Component.Toggle, 1001, OnTypeClick);
        SetEvent(E_Component.InputField, 1002, OnInputClick);
        SetEvent(E_Component.InputField_Online, 1002, OnInputValueChange);
        SetEvent(E_Component.InputField_ValueChanged, 1002, OnInputValueChange);
        SetEvent(E_Component.Button, 1003, OnPayButtonClick);
        
        SetEvent(E_Component.Button, 100, OnMinorityButtonClick);
        SetEvent(E_Component.Button, 200, OnMinorityServiceButtonClick);
        SetEvent(E_Component.Button, 300, OnInvoiceButtonClick);
        SetEvent(E_Component.Button, 400, OnCustomerButtonClick);
    }

    void GetRechargeList()
    {
        // sysPlatform 2 is sent here, while the iOS dialog sends 1 to the same endpoint.
        int sys = 2;
        var param = string.Format("&sysPlatform={0}&gameAppId=1", sys);
        CommonUIUtils.ShowLoading(15f, 10180006);
        HttpRequestUtil.AsyncGet(LE_API_WolfKill.GET_RECHARGE_LIST, param, (json) =>
        {
            // The overlay is hidden before any check, so an empty reply or a nonzero error still
            // removes it.
            CommonUIUtils.HideLoading();
            if (string.IsNullOrEmpty(json))
            {
                CommonUIUtils.ShowToast("数据获取失败");
                return;
            };

            RootMessageResponse jr = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            // A nonzero error is dropped without a message; only error 0 parses data as a list of
            // groups and rebuilds the rows.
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
        // Only the group with productType 4 is kept; the first match replaces the list reference,
        // and with no match the list stays empty.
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
        // The pay text starts at the price under the current index, which is 0 after Clear, before
        // the rows are rebuilt.
        SetPayMoneyText(rechargeList[m_CurIndex].priceRmb + "");

        // Old rows are removed so that refetching on each OnShow does not stack duplicates.
        Utils.ClearChild(Content_Recharge);
        for (int i = 0; i < rechargeList.Count; i++)
        {
            var item = Object.Instantiate(m_Cmp["Prefab_Item"] as GameObject);
            
            // Each row gets an AndroidRechargeListItem fed with its index and pack data.
            var andrecharge = item.AddComponent<AndroidRechargeListItem>();

            andrecharge.SetItem(i, rechargeList[i]);

            // Assigning transform.parent keeps the world scale, so localScale is reset to one
            // afterwards.
            item.transform.parent = Content_Recharge;
            item.transform.localScale = Vector3.one;

        }
    }

    void OnCloseButtonClick(int code, object param)
    {
        Close();
    }

    /// <summary>
    /// 手动输入框获取焦点回调
    /// </summary>
    /// <param name="code"></param>
    /// <param name="param"></param>
    void OnInputClick(int code, object param)
    {
        // Focusing the field enters custom mode: pay shows 0 until digits are typed, and the
        // dispatched -1 is ignored by SetCurrent, which acts only on values of 0 or more.
        isCustom = true;
        m_Cmp["Image_Custom"].SetSprite("Shop_Custom_Current");
        SetPayMoneyText("0");
        m_CurIndex = -1;

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Android_Recharge_Select", m_CurIndex);
    }

    /// <summary>
    ///  手动输入框输入回调
    /// </summary>
    /// <param name="code"></param>
    /// <param name="param"></param>
    void OnInputValueChange(int code, object param)
    {
        // An empty field clears the diamond count and shows 0 to pay.
        if (string.IsNullOrEmpty(param.ToString()))
        {
            m_Cmp["Text_CustomNum"].GetComponent<UIText>().text = "";
            SetPayMoneyText("0");
            return;
        }
        // Convert.ToInt32 accepts whole-number text; for example, 150 gives 1500 diamonds and a
        // pay amount of 150.
        int num = Convert.ToInt32(param);
        // Amounts above 20000 are clamped: typing 25000 rewrites the field to 20000, shows 200000
        // diamonds (ten per unit) and a pay amount of 20000.
        if (num > 20000)
        {
            m_Cmp["Input_Custom"].GetComponent<UIInputField>().text = "20000";
            CommonUIUtils.ShowToast("最高充值¥20000，已为您自动调整");
            m_Cmp["Text_CustomNum"].GetComponent<UIText>().SetText("200000");
            SetPayMoneyText("20000");
            return;
        }
        string diamondNum = (num * 10).ToString();
        m_Cmp["Text_CustomNum"].GetComponent<UIText>().SetText(diamondNum);
        SetPayMoneyText(num + "");
    }

    void OnPayButtonClick(int code, object param)
    {
        // index comes from the button param and selects the goods id for CommitPay, while payMoney
        // comes from the custom field or from the pack at m_CurIndex.
        int index = Convert.ToInt32(param);
        int payMoney = 0;
        if (isCustom)
        {
            string money = m_Cmp["Input_Custom"].GetComponent<UIInputField>().text;
            if (!string.IsNullOrEmpty(money))
            {
                payMoney = Convert.ToInt32(money);
            }
            // Custom amounts under 10, an empty field among them, are refused with a toast before
            // any order is created.
            if (payMoney < 10)
            {
                CommonUIUtils.ShowToast("单次自定义充值金额最低¥10哦~");
                return;
            }
        }
        else
        {
            // With an empty list or a negative index, payMoney stays 0 and is passed on as is.
            if (rechargeList.Count > 0 && m_CurIndex >= 0)
            {
                payMoney = rechargeList[m_CurIndex].priceRmb;
            }
        }

        CommitPay(payMoney, rechargeList[index].productId);
    }

    /// <summary>
    /// Creates an order through recharge_createOrder formatted with goodsId, 1 and 0; only reply
    /// code 0 hands payNum and m_CurType to RALBETOR.Pay.
    /// </summary>
    void CommitPay(int payNum, int goodsId)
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
                RALBETOR.Pay(payNum, m_CurType, 2003, "");
            }
            else
            {
                // On failure, WKPayMod.OpenLargerTips gets the response first, and the server
                // message is toasted only when it returns false.
                if (!IxsaRa.Singleton<WolfKill.WKPayMod>.Inst.OpenLargerTips(payresponse))
                    CommonUIUtils.ShowToast(payresponse.message);
            }
        });
    }

    void OnTypeClick(int code, object param)
    {
        // The toggle param is the pay type; the last amount is redrawn so the coin suffix follows
        // the new type.
        m_CurType = Convert.ToInt32(param);
        SetPayMoneyText(m_CurMoney);
    }

    void OnBuyButtonClick(int code, object param)
    {
        // The row button's value is its pack index; dispatching it lets SetCurrent, subscribed in
        // OnShow, leave custom mode and show that price.
        m_CurIndex = Convert.ToInt32(param);

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Android_Recharge_Select", m_CurIndex);
    }

    void OnMinorityButtonClick(int code, object param)
    {
        RALBETOR.OpenWebView(string.Format("https://y.shop.example/childbaohu?platform={0}", AppConst.platform), "", 0);
    }

    void OnMinorityServiceButtonClick(int code, object param)
    {
        RALBETOR.OpenWebView("https://y.shop.example/events/qiyuservice?platform=" + AppConst.platform, "", 0);
    }

    void OnInvoiceButtonClick(int code, object param)
    {
        RALBETOR.OpenWebView("https://y.shop.example/einvoice?full_screen=1", "", 1);
    }

    void OnCustomerButtonClick(int code, object param)
    {
        RALBETOR.OpenWebView("https://y.shop.example/events/qiyuservice?platform=" + AppConst.platform, "", 0);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Removes exactly the three listeners OnShow adds, so reopening does not register
        // duplicate handlers.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("Android_Recharge_Select", SetCurrent);
        AMessageProcess.DelMessageListenerStr(TRANSACTION_EVENT.DONE, OnPayFinish);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshTopInfoCoin", RefreshDiamondNum);
    }

    void SetCurrent(object b = null)
    {
        // Negative values, such as the -1 from OnInputClick, leave everything unchanged.
        int num = Convert.ToInt32(b);
        if (num >= 0)
        {
            // Leaving custom mode restores the normal input image and empties the field and the
            // diamond count.
            if (isCustom)
            {
                m_Cmp["Image_Custom"].SetSprite("Shop_Custom_Bg");
                m_Cmp["Input_Custom"].GetComponent<UIInputField>().text = "";
                m_Cmp["Text_CustomNum"].GetComponent<UIText>().text = "";
            }
            isCustom = false;
            SetPayMoneyText(rechargeList[num].priceRmb + "");
        }
    }

    public override void OnShow()
    {
        base.OnShow();

        // TryGetValue guards Text_DiandianGuanzhu, which is bound only for the IsImport prefab; on
        // platform 24 the prefab's own texts stay.
        if (m_Cmp.TryGetValue("Text_Diandian", out var txt) && AppConst.platform != 24)
            txt.SetText($"《{appName}未成年人保护计划》");
        if (m_Cmp.TryGetValue("Text_DiandianGuanzhu", out var txtGuanzhu) && AppConst.platform != 24)
            txtGuanzhu.SetText($"关注{appName}微信公众号，有惊喜哦");    

        // The list request and the wallet fetch run asynchronously; the balance shown at once
        // comes from the currency module's current values, and the listener redraws it when
        // UI_RefreshTopInfoCoin fires.
        GetRechargeList();
        RefreshDiamondNum(null);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("Android_Recharge_Select", SetCurrent);

        // 充值添加监听
        AMessageProcess.AddMessageListenerStr(TRANSACTION_EVENT.DONE, OnPayFinish);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshTopInfoCoin", RefreshDiamondNum);

        IxsaRa.Singleton<WolfKill.WkCurrencyMod>.Inst.GetWallInfo();
    }

    void OnPayFinish(string response)
    {
        // The SDK reply must be JSON; any non-empty message is toasted, and code 0 refetches the
        // wallet.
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
        // The preformatted string wins; when it is empty, the integer DiamondCount is shown
        // instead.
        string diamondstr = IxsaRa.Singleton<WolfKill.WkCurrencyMod>.Inst.DiamondCountStr;
        if (String.IsNullOrEmpty(diamondstr))
        {
            diamondstr = IxsaRa.Singleton<WolfKill.WkCurrencyMod>.Inst.DiamondCount.ToString();
        }
        m_Cmp["Text_Diamond"].GetComponent<UIText>().SetText(diamondstr);
    }

    /// <summary>
    /// 设置需支付：
    /// </summary>
    /// <param name="money"></param>
    void SetPayMoneyText(string money)
    {
        
        // m_CurMoney keeps the raw amount so OnTypeClick can redraw it; for example, "30" with
        // type 3 gets the coin suffix, while with type 1 the text ends at the number.
        m_CurMoney = money;
        
        m_Cmp["Text_PayNum"].GetComponent<UIText>().text = "需支付:¥" + m_CurMoney + (m_CurType == 3 ? "点点币" : "");
    }
}
