/*
 * Runs the diamond recharge dialog. It fetches preset packages and the balance over HTTP, builds
 * one list item per package, and lets the user pick a preset or type a custom amount before paying
 * through RALBETOR.Pay. Selection lives in m_CurIndex (-1 means the custom field), isCustom and
 * m_CurMoney, and both kinds of choice reach SetCurrent through the "Android_Recharge_Select"
 * event. OnShow registers listeners that OnHide removes, so the two must stay paired.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Selrevio;

public class DlgAndroidRecharge_DD : DlgBase
{
    public static DlgAndroidRecharge_DD _ins = new DlgAndroidRecharge_DD();

    Transform Content_Recharge;
    int m_CurMode;
    int m_CurIndex;
    int m_CurType = 1;// 1:现金，2：话费点，3：点点币
    bool isCustom;// 是否是自定义价格
    string m_CurMoney;// 当前选择的支付金额
    int currentDiamond; // 当前钻石
    /// <summary>
    /// Optional state passed to Open to restore an earlier selection; OnShow reads CurMode,
    /// CurIndex, CurMoney and IsCustom from it.
    /// </summary>
    public class RechargeData
    {
        public int CurMode;
        public int CurIndex;
        public int CurType;
        public int CurMoney;
        public bool IsCustom;
        public string backPage;
    }
    private RechargeData _rechargeData;
    /// <summary>
    /// A non-null param is cast straight to RechargeData; null discards state from an earlier
    /// opening.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            _rechargeData = (RechargeData)param;
        }
        else
        {
            _rechargeData = null;
        }
        LoadPrefab("DlgAndroidRecharge_DD", closeF, trs, "");
    }
    /// <summary>
    /// Resets to the first preset (index 0) and payment type 1, so a reopened dialog starts from
    /// defaults unless Open supplies RechargeData.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        m_CurIndex = 0;
        m_CurMode = 0;
        m_CurType = 1;
        isCustom = false;
        _rechargeData = null;
    }
    List<AndroidRechargeListResponse_DD> rechargeList = new List<AndroidRechargeListResponse_DD>();

    /// <summary>
    /// The relatedGameObject indexes follow the prefab's order, and the custom field's input and
    /// image share Objs[3]. Control IDs: 1000 preset items, 1001 payment-type toggles, 1002 custom
    /// input (click, change and end-edit), 1003 pay, 100 to 400 web pages, 2000 purchase record.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        GameObject[] Objs = m_Dlg.relatedGameObject;
        m_Cmp["Prefab_Item"] = Objs[0];
        m_Cmp["Text_Diamond"] = Objs[1].GetComponent<UIText>();
        Content_Recharge = Objs[2].transform;
        //获取输入框
        m_Cmp["Input_Custom"] = Objs[3].GetComponent<UIInputField>();
        m_Cmp["Image_Custom"] = Objs[3].GetComponent<UIImage>();
        m_Cmp["Text_CustomNum"] = Objs[4].GetComponent<UIText>();
        m_Cmp["Text_PayNum"] = Objs[5].GetComponent<UIText>();

        m_Cmp["Text_Diandian"] = Objs[6].GetComponent<UIText>();
        m_Cmp["Text_DiandianGuanzhu"] = Objs[7].GetComponent<UIText>();

        // The follow-prompt text is shown only on the HD and QY platforms.
        Objs[7].SetActive(AppConst.platform == (int)PlatformType.Platform_HD ||
                          AppConst.platform == (int)PlatformType.Platform_QY);
        SetEvent(ComponentID.Button, -1, OnCloseButtonClick);
        SetEvent(ComponentID.Button, 1000, OnBuyButtonClick);
        SetEvent(ComponentID.Toggle, 1001, OnTypeClick);

        SetEvent(ComponentID.InputClick, 1002, OnInputClick);
        SetEvent(ComponentID.InputValueChanged, 1002, OnInputValueChange);
        SetEvent(ComponentID.InputEndEdit, 1002, OnInputValueChange);

        SetEvent(ComponentID.Button, 1003, OnPayButtonClick);
        SetEvent(ComponentID.Button, 100, OnMinorityButtonClick);
        SetEvent(ComponentID.Button, 200, OnMinorityServiceButtonClick);
        SetEvent(ComponentID.Button, 300, OnInvoiceButtonClick);
        SetEvent(ComponentID.Button, 400, OnCustomerButtonClick);
        SetEvent(ComponentID.Button, 2000, OnBuyRecordButtonClick);
    }
    /// <summary>
    /// A response with a non-zero error code is ignored and the previous list stays. With isAddList
    /// false, which is used after a payment, only "UI_GETMONEY" is raised, and it reaches
    /// SetDiamondNum through the listener added in OnShow.
    /// </summary>
    void GetRechargeList(bool isAddList = true)
    {
        string isDev = AppConst.IS_DEV ? "-test" : "";
        HttpRequestUtil.AsyncGet("https://yapi" + isDev + ".service.example/Diamond/payinfo?format=json", "", (string json) =>
        {
            Debugger.Log(json);
            RootMessageResponse_DD response = JsonConvert.DeserializeObject<RootMessageResponse_DD>(json);
            if (response.error == 0)
            {
                AndroidRechargeResponse_DD data = JsonConvert.DeserializeObject<AndroidRechargeResponse_DD>(response.data.ToString());
                rechargeList = data.list;
                currentDiamond = data.diamond;
                if (isAddList)
                {
                    SetDiamondNum();
                    InitRechargeList();
                }
                else
                {
                    //刷新钻石
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GETMONEY");
                }
            }
        });
    }
    /// <summary>
    /// Expects m_CurIndex to be -1 or a valid index into rechargeList. The final dispatch
    /// re-applies the current selection through SetCurrent.
    /// </summary>
    void InitRechargeList()
    {
        if(m_CurIndex != -1)
        {
            SetPayMoneyText(rechargeList[m_CurIndex].money.ToString() ?? "");
        }

        Utils.ClearChild(Content_Recharge);
        for (int i = 0; i < rechargeList.Count; i++)
        {
            GameObject recharge = GameObject.Instantiate(m_Cmp["Prefab_Item"] as GameObject) as GameObject;
            recharge.AddComponent<AndroidRechargeListItem_DD>().SetItem(i, rechargeList[i]);
            recharge.transform.parent = Content_Recharge;
            recharge.transform.localScale = Vector3.one;
        }

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Android_Recharge_Select", this.m_CurIndex);
    }

    void OnCloseButtonClick(int id, object param)
    {
        Close();
    }
    /// <summary>
    /// Switches to custom mode. The pay text shows 0 until a value is typed, and index -1 tells
    /// listeners that no preset is selected.
    /// </summary>
    void OnInputClick(int id, object param)
    {
        isCustom = true;
        Tp<UIImage>.Get(m_Cmp["Image_Custom"]).SetSprite("Shop_Custom_Current");
        SetPayMoneyText("0");
        
        m_CurIndex = -1;
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Android_Recharge_Select", m_CurIndex);
    }
    /// <summary>
    /// Converts at ten diamonds per yuan, so 150 shows 1500. Typing 25000 resets the field to
    /// 20000, shows a tip, and sets the labels to 200000 and 20000.
    /// </summary>
    void OnInputValueChange(int id, object param)
    {
        if (string.IsNullOrEmpty(param.ToString()))
        {
            Tp<UIText>.Get(m_Cmp["Text_CustomNum"]).text = "";
            SetPayMoneyText("0");
        }
        else
        {
            int num = Convert.ToInt32(param);
            if (num > 20000)
            {
                Tp<UIInputField>.Get(m_Cmp["Input_Custom"]).text = "20000";
                DlgTips._ins.Open(null, null, "最高充值¥20000，已为您自动调整");
                Tp<UIText>.Get(m_Cmp["Text_CustomNum"]).SetText("200000");
                SetPayMoneyText("20000");
            }
            else
            {
                string num1 = (num * 10).ToString();
                Tp<UIText>.Get(m_Cmp["Text_CustomNum"]).SetText(num1);
                SetPayMoneyText(num + "");
            }
        }

    }
    /// <summary>
    /// For a preset with an empty list or index -1, money stays 0 and Pay is still called.
    /// </summary>
    void OnPayButtonClick(int id, object param)
    {
        int money = 0;
        if (isCustom)
        {
            string customMoney = Tp<UIInputField>.Get(m_Cmp["Input_Custom"]).text;
            
            
            if (!string.IsNullOrEmpty(customMoney))
            {
                money = Convert.ToInt32(customMoney);
            }
            // The 10-yuan minimum is checked only when paying, not while typing, so the field
            // can hold smaller values until then; an empty field counts as 0.
            if (money < 10)
            {
                DlgTips._ins.Open(null, null, "单次自定义充值金额最低¥10哦");
                return;
            }
        }
        else
        {
            if (rechargeList.Count > 0 && m_CurIndex >= 0)
            {
                money = rechargeList[m_CurIndex].money;
            }
        }
        RALBETOR.Pay(money, m_CurType, Pay_OrderType.recharge_diamond);
    }
    //切换支付类型
    void OnTypeClick(int id, object param)
    {
        // The toggle's param is the new type; the stored amount is redrawn so the type-3 suffix
        // appears or disappears.
        m_CurType = Convert.ToInt32(param);
        SetPayMoneyText(m_CurMoney);
    }

    /// <summary>
    /// A preset item's button carries its list index as param.
    /// </summary>
    void OnBuyButtonClick(int id, object param)
    {
        m_CurIndex = Convert.ToInt32(param);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Android_Recharge_Select", m_CurIndex);
    }


    void OnMinorityButtonClick(int id, object param)
    {
        RALBETOR.OpenWebView(string.Format("https://y.service.example/childbaohu?platform={0}", AppConst.platform), "", 0);
    }
    void OnMinorityServiceButtonClick(int id, object param)
    {
        RALBETOR.OpenWebView("https://y.service.example/events/qiyuservice?platform=" + AppConst.platform, "", 0);
    }

    void OnInvoiceButtonClick(int id, object param)
    {
        RALBETOR.OpenWebView("https://y.service.example/einvoice?full_screen=1", "", 1);
    }
    void OnCustomerButtonClick(int id, object param)
    {
        RALBETOR.OpenWebView("https://y.service.example/events/qiyuservice?platform=" + AppConst.platform, "", 0);
    }

    void OnBuyRecordButtonClick(int id, object param)
    {

    }
    public override void OnHide(int Code)
    {
        _rechargeData = null;
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("Android_Recharge_Select", SetCurrent);
        AMessageProcess.DelMessageListenerStr(3, OnPayFinish);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GETMONEY", SetDiamondNum);
    }
    /// <summary>
    /// A non-negative index leaves custom mode, clearing the custom field's sprite, input and
    /// diamond label if it was active, and shows that preset's price. An index of -1 only marks the
    /// custom field as current.
    /// </summary>
    void SetCurrent(object param = null)
    {
        int index = Convert.ToInt32(param);
        if (index >= 0)
        {
            if(isCustom)
            {
                Tp<UIImage>.Get(m_Cmp["Image_Custom"]).SetSprite("Shop_Custom_Bg");
                Tp<UIInputField>.Get(m_Cmp["Input_Custom"]).text = "";
                Tp<UIText>.Get(m_Cmp["Text_CustomNum"]).text = "";
            }
            isCustom = false;
            SetPayMoneyText(rechargeList[index].money.ToString() ?? "");
        }
        else if (index == -1)
        {
            Tp<UIImage>.Get(m_Cmp["Image_Custom"]).SetSprite("Shop_Custom_Current");
        }
    }
    /// <summary>
    /// appName comes from the iOS dialog instance and keeps its initial value until that dialog's
    /// Open has run.
    /// </summary>
    public override void OnShow()
    {
        if (m_Cmp["Text_Diandian"] != null)
        {
            Tp<UIText>.Get(m_Cmp["Text_Diandian"]).SetText("《" + DlgIosRecharge_DD._ins.appName + "未成年人保护计划》");
        }
        if (m_Cmp["Text_DiandianGuanzhu"] != null)
        {
            Tp<UIText>.Get(m_Cmp["Text_DiandianGuanzhu"]).SetText("关注" + DlgIosRecharge_DD._ins.appName + "微信公众号，有惊喜哦");
        }
        base.OnShow();
        // InitRechargeList, run from the list callback, reads m_CurIndex, so the index restored
        // below decides which preset is highlighted once the response arrives.
        GetRechargeList();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("Android_Recharge_Select", SetCurrent);
        AMessageProcess.AddMessageListenerStr(3, OnPayFinish);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GETMONEY", SetDiamondNum);
        if (_rechargeData != null)
        {
            m_CurMode = _rechargeData.CurMode;
            if (_rechargeData.IsCustom)
            {
                isCustom = true;
                SetPayMoneyText(_rechargeData.CurMoney.ToString() ?? "");
                Tp<UIInputField>.Get(m_Cmp["Input_Custom"]).text = _rechargeData.CurMoney.ToString() ?? "";
                // CurMoney 50 fills the diamond label with 500.
                Tp<UIText>.Get(m_Cmp["Text_CustomNum"]).text = (_rechargeData.CurMoney * 10).ToString() ?? "";
                m_CurIndex = -1;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Android_Recharge_Select", m_CurIndex);
            }
            else
            {
                m_CurIndex = _rechargeData.CurIndex;
            }
        }
    }
    /// <summary>
    /// Receives the payment SDK's JSON result on message id 3. Any message is shown as a tip, and
    /// code 0 triggers a balance-only refetch.
    /// </summary>
    void OnPayFinish(string response)
    {
        SDKBackData resData = JsonConvert.DeserializeObject<SDKBackData>(response);
        if (!string.IsNullOrEmpty(resData.message))
        {
            DlgTips._ins.Open(null, null, resData.message);
        }
        if (resData.code == 0)
        {
            GetRechargeList(false);
        }
    }
    void SetDiamondNum(object param = null)
    {
        Tp<UIText>.Get(m_Cmp["Text_Diamond"]).SetText(currentDiamond.ToString());
    }
    ///设置支付金额（默认钻石充值选择的价格，来源于获取到的充值钻石数据）
    void SetPayMoneyText(string money)
    {
        // Kept so OnTypeClick can redraw the text when the payment type changes.
        m_CurMoney = money;
        Tp<UIText>.Get(m_Cmp["Text_PayNum"]).text = "需支付:¥" + m_CurMoney + (m_CurType == 3 ? "点点币" : "");
    }
}
