/*
 * Shows the Android recharge dialog: it fetches the tier list from the hall API, builds one item
 * per tier, and lets the player pick a tier or type a custom amount before passing the amount and
 * payment type to RALBETOR.Pay. The current choice lives in m_CurIndex, isCustom and m_CurMoney,
 * where an index of -1 means the custom field is selected. Every selection change is broadcast as
 * AndroidRechargeSelect, and SetCurrent, subscribed while the dialog is shown, updates the custom
 * field and the pay label. Listeners are added in OnShow and removed in OnHide, so each show must
 * be paired with a hide.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Newtonsoft.Json;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using Spine.Unity;

public class DlgAndroidRecharge : DlgBase
{
    /// <summary>
    /// Optional parameter passed to Open and applied in OnShow; CurMode sets m_CurMode, IsCustom
    /// with CurMoney preselects a custom amount, otherwise CurIndex preselects a tier.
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
    /// <summary>
    /// Replaced wholesale by each successful list response; it stays empty until the first reply,
    /// which the pay path checks before indexing.
    /// </summary>
    List<AndroidRechargeListResponse> rechargeList = new List<AndroidRechargeListResponse>();
    
    Transform Content_Recharge;
    RectTransform diamondBox;
    
    int m_CurType = 1;
    int m_CurMode = 0;     // 0：大厅  1：房间
    int m_CurIndex = 0;    // 当前选择
    bool isCustom = false; // 是否自定义
    string m_CurMoney;     // 当前选中数字
    
    UIInputField _inputField;//自定义金额
    UIText _fakeText; //伪文本 用于显示充值金额
    RechargeData _rechargeData;

    public override void Open(Action closeF, Transform trs, object param)
    {
        DlgShowGiftBarrage._ins.Close();
        DlgShowGift._ins.Close();
        DlgShowFullGift._ins.Close();

        if (param != null)
        {
            // A non-null param of another type would throw here, since it is a direct cast.
            _rechargeData = (RechargeData)param;
        }
        else
        {
            _rechargeData = null;
        }

        // OnHide reopens the bottom bar only when m_CurMode is 0 and the player is not in a room.
        DlgBottom._ins.Close();//先把底部大厅关掉，onhide里面会重新打开
        LoadPrefab("DlgAndroidRecharge", closeF, trs);
        // The dialog name is pushed here and popped by OnCloseButtonClick only while it is still
        // on top of the stack.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    /// <summary>
    /// Restores the defaults: tier 0 selected, hall mode, payment type 1, no custom amount.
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

    public override void OnInit(GameObject Go)
    {
        // The related objects are read by position (item prefab, diamond label, list content,
        // custom input, custom diamond label, pay label, fake text), so their order in the prefab
        // must match these indices.
        GameObject[] gameObjs = m_Dlg.relatedGameObject;

        m_Cmp["Prefab_Item"] = gameObjs[0];
        m_Cmp["Text_Diamond"] = gameObjs[1].GetComponent<UIText>();
        // The diamond label's parent is kept so SetDiamondNum can rebuild its layout after the
        // text changes.
        diamondBox = gameObjs[1].transform.parent.rectTransform();
        Content_Recharge = gameObjs[2].transform;
        _inputField = gameObjs[3].GetComponent<UIInputField>();
        m_Cmp["Image_Custom"] = gameObjs[3].GetComponent<UIImage>();
        m_Cmp["Text_CustomNum"] = gameObjs[4].GetComponent<UIText>();
        m_Cmp["Text_PayNum"] = gameObjs[5].GetComponent<UIText>();
        _fakeText = gameObjs[6].GetComponent<UIText>();

        SetEvent(UIEvent.BUTTON_CLICK, (int)AndroidRechargeType.Close, OnCloseButtonClick);
        SetEvent(UIEvent.BUTTON_CLICK, (int)AndroidRechargeType.Buy, OnBuyButtonClick);
        SetEvent(UIEvent.TAB_MENU_CLICK, (int)AndroidRechargeType.Type, OnTypeClick);
        SetEvent(UIEvent.INPUT_TOUCH, (int)AndroidRechargeType.Input, OnInputClick);
        SetEvent(UIEvent.INPUT_VALUE_CHANGE, (int)AndroidRechargeType.Input, OnInputValueChange);
        // Both value and text change events go to the same handler, which rewrites the field with
        // a leading ¥.
        SetEvent(UIEvent.INPUT_TEXT_CHANGE, (int)AndroidRechargeType.Input, OnInputValueChange);
        SetEvent(UIEvent.BUTTON_CLICK, (int)AndroidRechargeType.Pay, OnPayButtonClick);
      
        SetEvent(UIEvent.BUTTON_CLICK, (int)AndroidRechargeType.Minority, OnMinorityButtonClick);
        SetEvent(UIEvent.BUTTON_CLICK, (int)AndroidRechargeType.MinorityService, OnMinorityServiceButtonClick);
        SetEvent(UIEvent.BUTTON_CLICK, (int)AndroidRechargeType.Invoice, OnInvoiceButtonClick);
        SetEvent(UIEvent.BUTTON_CLICK, (int)AndroidRechargeType.Customer, OnCustomerButtonClick);
        SetEvent(UIEvent.BUTTON_CLICK, (int)AndroidRechargeType.BuyRecord, OnBuyRecordButtonClick);
    }

    //获取充值列表信息
    void GetRechargeList()
    {
        string url = LE_API_Hall.GET_ANDROID_RECHARGE;
        // On a nonzero error code the list and UI are left as they were.
        HttpRequestUtil.AsyncGet(url, "", json =>
        {
            Debugger.Log(json);
            RootMessageResponse rootResponse = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (rootResponse.error == 0)
            {
                AndroidRechargeResponse rechargeListResponse = JsonConvert.DeserializeObject<AndroidRechargeResponse>(rootResponse.data.ToString());
                rechargeList = rechargeListResponse.list;
                InitRechargeList();
            }
        });
    }

    //初始化充值列表
    void InitRechargeList()
    {
        // When the custom field is selected (index -1) the pay label is left showing the custom
        // amount; otherwise it shows the selected tier's price.
        if(m_CurIndex!=-1)
        {
            SetPayMoneyText(rechargeList[m_CurIndex].money.ToString());
        }
       

        // Old items are destroyed before rebuilding, so a repeated fetch does not duplicate rows;
        // each item gets its list position as its index.
        Utils.ClearChild(Content_Recharge);
        for (int i = 0; i < rechargeList.Count; i++)
        {
            GameObject get = UnityEngine.Object.Instantiate(m_Cmp["Prefab_Item"] as GameObject) as GameObject;
            AndroidRechargeListItem item = get.AddComponent<AndroidRechargeListItem>();
            item.SetItem(i, rechargeList[i]);
            get.transform.parent = Content_Recharge;
            get.transform.localScale = Vector3.one;
        }

        // Broadcasts the current index after the rows exist, so the rows and SetCurrent can show
        // the preselected choice.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(DefineUIEvent.AndroidRechargeSelect, m_CurIndex);
    }
   
    private void OnCloseButtonClick( int a, object b)
    {
        Close();

        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }

    /// <summary>
    /// Touching the input switches to custom mode: the pay label resets to 0 and the index becomes
    /// -1 so no tier stays selected.
    /// </summary>
    void OnInputClick(int a, object b)
    {
        isCustom = true;
        Tp<UIImage>.Get(m_Cmp["Image_Custom"]).SetSprite("Shop_Custom_Current");
        SetPayMoneyText("0");
        m_CurIndex = -1;
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(DefineUIEvent.AndroidRechargeSelect, m_CurIndex);
    }

    void OnInputValueChange(int a, object b)
    {
        string money = (string) b;
        // The field displays a leading ¥, which must be stripped before parsing.
        money = money.Replace("¥", "");
        
        // 输入为空
        if (string.IsNullOrEmpty(money))
        {
            Tp<UIText>.Get(m_Cmp["Text_CustomNum"]).text = "";
            _inputField.text = "";
            _fakeText.text = "";
            SetPayMoneyText("0");
            return;
        }

        // Example: input "¥50" becomes "50", giving 500 diamonds (10 per unit) and a pay label of
        // "需支付 ¥50".
        int curMoney = Convert.ToInt32(money);
        
        // 超过20000
        if (curMoney > 20000)
        {
            // Amounts over 20000 are clamped in both the input and the fake text, and the pay
            // label is set to 20000.
            _inputField.text = "¥20000";
            _fakeText.text = "¥20000";
            UIHallUtils.ShowToast("最高充值¥20000，已为您自动调整");
            Tp<UIText>.Get(m_Cmp["Text_CustomNum"]).SetText("¥200000");
            SetPayMoneyText("20000");
        }
        else
        {
            var diamondNum = (curMoney * 10).ToString();
            _inputField.text = "¥" + money;
            _fakeText.text = "¥" + money;
            Tp<UIText>.Get(m_Cmp["Text_CustomNum"]).SetText(diamondNum);
            SetPayMoneyText(curMoney.ToString());
        }
    }

    void OnPayButtonClick(int a, object b)
    {
        int payNum = 0;// 需要支付的钱

        // 1. 自定义充值
        if (isCustom)
        {
            // The amount is read back from the input field rather than m_CurMoney, so it includes
            // any clamping done on input.
            string inputMoney = _inputField.text;
            inputMoney = inputMoney.Replace("¥", "");
            if (!string.IsNullOrEmpty(inputMoney))
            {
                payNum = Convert.ToInt32(inputMoney);
            }
            // The minimum applies only to custom amounts, an empty field counting as 0. Tier
            // prices come from the server list.
            if (payNum < 10)
            {
                UIHallUtils.ShowToast("单次自定义充值金额最低¥10哦~");
                return;
            }
        }
        // 2. 充值档位
        else
        {
            // With no list loaded or no tier selected, payNum stays 0 and is still passed to Pay.
            if (rechargeList.Count > 0 && m_CurIndex >= 0)
                payNum = rechargeList[m_CurIndex].money;
        }

        Debugger.Log($"支付： payNum:{payNum} curType:{m_CurType}");
        RALBETOR.Pay((object)payNum, m_CurType, 2003);
    }

    void OnTypeClick(int a, object b)
    {
        // The label is redrawn with the stored amount because the suffix depends on m_CurType.
        m_CurType = Convert.ToInt32(b);
        SetPayMoneyText(m_CurMoney);
    }

    private void OnBuyButtonClick(int a, object b)
    {
        // The clicked tier's index is only broadcast here; leaving custom mode and updating the
        // label happen in SetCurrent.
        m_CurIndex = Convert.ToInt32(b);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(DefineUIEvent.AndroidRechargeSelect, m_CurIndex);
    }

    private void OnMinorityButtonClick(int a, object b)
    {
        string url = string.Format("https://y.app.example/childbaohu?platform={0}", AppConst.platform);
        
        RALBETOR.OpenWebView(url, "", 0);
    }

    void OnMinorityServiceButtonClick(int a, object b)
    {
        RALBETOR.OpenWebView(RALBETOR.GetCustomServiceUrl(), "", 0);
    }
   
    void OnInvoiceButtonClick(int a, object b)
    {
        RALBETOR.OpenWebView("https://y.app.example/einvoice?full_screen=1", "", 1);
    }
    void OnCustomerButtonClick(int a, object b)
    {
        RALBETOR.OpenWebView(RALBETOR.GetCustomServiceUrl(), "", 0);
    }

    void OnBuyRecordButtonClick(int a, object b)
    {
        DlgTransactionRecord._ins.Open(null, null, null);
    }
    
    public override void OnHide(int Code)
    {
        StatusBarController.Inst.ShowGray();
        // Clearing the parameter here keeps a later Open without one from reusing old preselection
        // data.
        _rechargeData = null;
        base.OnHide(Code);
        
        if (m_CurMode == 0 && !IxsaRa.Singleton<TW_RoomMod>.Inst.InRoom)
        {
            DlgBottom._ins.Open();
        }

        // These removals mirror the AddEvent and AddMessageListenerStr calls in OnShow; without
        // them a hidden dialog would keep reacting to events.
        LE_Single<LE_Event_Mgr>.Get().DelEvent(DefineUIEvent.AndroidRechargeSelect, this.SetCurrent);
        AMessageProcess.DelMessageListenerStr(MessageType.SDK, OnPayFinish);
        LE_Single<LE_Event_Mgr>.Get().DelEvent(DefineUIEvent.UI_GETMONEY, this.SetDiamondNum);
       
    }

    void SetCurrent(object b = null)
    {
        // A null argument converts to 0 and is treated as the first tier.
        int index = Convert.ToInt32(b);
        if (index >= 0)
        {
            // Leaving custom mode resets the custom image and clears its text fields, so stale
            // custom values are not shown beside a tier.
            if (isCustom)
            {
                Tp<UIImage>.Get(m_Cmp["Image_Custom"]).SetSprite("Shop_Custom_Bg");
                _inputField.text = "";
                _fakeText.text = "";
                Tp<UIText>.Get(m_Cmp["Text_CustomNum"]).text = "";
            }
            
            isCustom = false;
            SetPayMoneyText(rechargeList[index].money.ToString());
        }
        else if (index == -1)
        {
            Tp<UIImage>.Get(m_Cmp["Image_Custom"]).SetSprite("Shop_Custom_Current");
        }
    }

    public override void OnShow()
    {
        StatusBarController.Inst.Show();
        base.OnShow();
         
        // InitRechargeList reads m_CurIndex when the response is handled, so if the reply arrives
        // after OnShow returns, the index set below from RechargeData is the one it uses.
        GetRechargeList();
        SetDiamondNum();

        LE_Single<LE_Event_Mgr>.Get().AddEvent(DefineUIEvent.AndroidRechargeSelect, this.SetCurrent);
        AMessageProcess.AddMessageListenerStr(MessageType.SDK, OnPayFinish);
        LE_Single<LE_Event_Mgr>.Get().AddEvent(DefineUIEvent.UI_GETMONEY, this.SetDiamondNum);
        
        if (_rechargeData != null)
        {
            m_CurMode = _rechargeData.CurMode;
            // Custom preselection mirrors OnInputValueChange for an amount of CurMoney (diamonds
            // are CurMoney × 10) and sets index -1, skipping the tier index.
            if (_rechargeData.IsCustom)
            {
                isCustom = true;
                SetPayMoneyText(_rechargeData.CurMoney.ToString());
                _inputField.text = "¥" + _rechargeData.CurMoney.ToString();
                _fakeText.text = "¥" + _rechargeData.CurMoney.ToString();
                Tp<UIText>.Get(m_Cmp["Text_CustomNum"]).text = (_rechargeData.CurMoney * 10).ToString();
                m_CurIndex = -1;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent(DefineUIEvent.AndroidRechargeSelect, m_CurIndex);
                return;
            }

            m_CurIndex = _rechargeData.CurIndex;
        }
      
    }
  
    void OnPayFinish(string response)
    {
        Debugger.LogWarning($"OnPayFinish = {response}");
        // The SDK reply is JSON; a non-empty message is shown to the player whatever the outcome.
        SDKBackData data = JsonConvert.DeserializeObject<SDKBackData>(response);

        if (!string.IsNullOrEmpty(data.message))
        {
            UIHallUtils.ShowToast(data.message);
        }

        Debugger.LogWarning("OnPayFinish: 刷新个人财富");
        // Requests fresh balances; SetDiamondNum is subscribed to UI_GETMONEY so the label updates
        // when that event fires.
        IxsaRa.Singleton<TW_PlayerMod>.Inst.GetMoney();
    }

    void SetDiamondNum(object b = null)
    {
        Debugger.Log("刷新个人财富的UI显示：" + IxsaRa.Singleton<TW_PlayerMod>.Inst.m_MoneyInfo.diamond_str);
        Tp<UIText>.Get(m_Cmp["Text_Diamond"]).SetText(IxsaRa.Singleton<TW_PlayerMod>.Inst.m_MoneyInfo.diamond_str);
        // Forces the diamond box to resize to the new text in this frame rather than waiting for
        // the next layout pass.
        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(diamondBox);
    }

    void SetPayMoneyText(string money)
    {
        m_CurMoney = money;
        // Example: money "30" with m_CurType 3 gives "需支付 ¥30点点币"; any other type gives "需支付 ¥30".
        Tp<UIText>.Get(m_Cmp["Text_PayNum"]).text = "需支付 ¥" + m_CurMoney + (m_CurType == 3 ? "点点币" : "");
    }

    /// <summary>
    /// Single shared instance used by other dialogs to open this one.
    /// </summary>
    public static DlgAndroidRecharge _ins = new DlgAndroidRecharge();
}
