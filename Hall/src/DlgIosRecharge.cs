/*
 * Shows the iOS recharge dialog. On show it fetches the product list over HTTP, builds at most
 * three rows from a prefab and displays the player's diamond balance. A buy click reads the row
 * index from the event payload and passes that product's pid to RALBETOR.Pay. The native order
 * result comes back through a message listener, which shows a toast and refreshes money on
 * success. The "UI_GETMONEY" event then updates the balance. Listeners added in OnShow are removed
 * in OnHide, so the two must stay paired.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft;
using Newtonsoft.Json;
using Selrevio.Proto;
using GameCode.Scripts.Manager;
using SimpleJSON;
using Selrevio;

public class DlgIosRecharge : DlgBase
{
    /// <summary>
    /// Shared instance that other code uses to reach this dialog.
    /// </summary>
    public static DlgIosRecharge _ins = new DlgIosRecharge();

    List<IosRechargeListResponse> rechargeList = new List<IosRechargeListResponse>();
    private JSONArray rechargeNodeArray;
    private Transform Content_Recharge;
    private RectTransform diamondBox;

    /// <summary>
    /// OnHide reads this, and only 0 reopens the bottom bar; nothing shown here changes it.
    /// </summary>
    private int m_CurMode = 0;
    private DlgAndroidRecharge.RechargeData _rechargeData;

    /// <summary>
    /// Forwards only param to the Android recharge dialog's Open and ignores closeF and trs, so
    /// this call does not show this dialog.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        DlgAndroidRecharge._ins.Open(null, null, param);
    }

    public override void Clear()
    {
        base.Clear();

        _rechargeData = null;
    }

    public override void OnInit(GameObject Go)
    {
        // The order of relatedGameObject is fixed: 0 is the item prefab, 1 the diamond text, 2 the
        // row container; reordering it in the prefab breaks these lookups.
        GameObject[] objs = m_Dlg.relatedGameObject;

        m_Cmp["Prefab_Item"] = objs[0];
        m_Cmp["Text_Diamond"] = objs[1].GetComponent<UIText>();
        // The text's parent box is rebuilt in SetDiamondNum so it resizes to fit the new text.
        diamondBox = objs[1].transform.parent.rectTransform();

        Content_Recharge = objs[2].transform;
        

        // Event id -1 binds the close action for this logic group.
        SetEvent((int)LogicEnum.Recharge, -1, OnCloseButtonClick);
        SetEvent((int)LogicEnum.Recharge, (int)EventEnum.RechargeBuy, OnBuyButtonClick);
        SetEvent((int)LogicEnum.Recharge, (int) EventEnum.MinorityButton, OnMinorityButtonClick);
        SetEvent((int)LogicEnum.Recharge, (int)EventEnum.MinorityServiceButton, OnMinorityServiceButtonClick);
        SetEvent((int)LogicEnum.Recharge, (int)EventEnum.InvoiceButton, OnInvoiceButtonClick);
        SetEvent((int)LogicEnum.Recharge, (int)EventEnum.CustomerButton, OnCustomerButtonClick);
        SetEvent((int)LogicEnum.Recharge, (int)EventEnum.BuyRecord, OnBuyRecordButtonClick);
    }

    private void OnBuyRecordButtonClick(int a, object b)
    {
        DlgTransactionRecord._ins.Open();
    }

    private void GetRechargeList()
    {
        HttpRequestUtil.AsyncGet(Selrevio.Const.LE_API_Hall.GET_IOS_RECHARGE,
        $"&platform={AppConst.platform}",
        (string json) =>
        {
            Debugger.Log("老充值信息：" + json);
            RootMessageResponse responseData = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            // A non-zero error leaves the previous list and rows untouched.
            if (responseData.error == 0)
            {
                // data is turned back into text and parsed a second time as the list payload.
                IosRechargeResponse gameLvList = JsonConvert.DeserializeObject<IosRechargeResponse>(responseData.data.ToString());
                rechargeList = gameLvList.list;
                InitRechargeList();
            }
        });
    }

    private void InitRechargeList()
    {
        // Old rows are removed first so repeated shows don't stack duplicate rows.
        Utils.ClearChild(Content_Recharge);

        int count = this.rechargeList == null ? 0 : this.rechargeList.Count;
        // Only the first three products get rows; five entries from the server yield indices 0 to
        // 2.
        if (count > 3)
            count = 3;
        for (int i = 0; i < count; i++)
        {
            GameObject obj = UnityEngine.Object.Instantiate(m_Cmp["Prefab_Item"] as GameObject);
            RechargeListItem item = obj.AddComponent<RechargeListItem>();
            item.SetItem(i, rechargeList[i]);
            obj.transform.parent = Content_Recharge;
            obj.transform.localScale = Vector3.one;
        }
    }

    // “X” 按钮
    void OnCloseButtonClick(int a, object b)
    {
        this.Close();
    }

    void OnBuyButtonClick(int a, object b)
    {
        // b must convert to an index into rechargeList; a value of 2 buys the third product's pid
        // with quantity 1.
        int index = Convert.ToInt32(b);
        RALBETOR.Pay(rechargeList[index].pid, 1, (int)WebEventEnum.APP_IOS_ORDER_ID);
    }

    //买币未成年退款申请
    void OnMinorityButtonClick(int a, object b)
    {
        string url = $"https://y.app.example/childbaohu?platform={AppConst.platform}";
        RALBETOR.OpenWebView(url, "");
    }

    //未成年充值客服
    void OnMinorityServiceButtonClick(int a, object b)
    {
        string url = RALBETOR.GetCustomServiceUrl();
        RALBETOR.OpenWebView(url, "");
    }

    //充值发票申请
    void OnInvoiceButtonClick(int a, object b)
    {
        string url = $"https://y.app.example/einvoice?full_screen=1";
        RALBETOR.OpenWebView(url, "", (int)WebActEnum.ALL_PORTRAIT);
    }

    //客服按钮
    void OnCustomerButtonClick(int id, object info)
    {
        string url = RALBETOR.GetCustomServiceUrl();
        RALBETOR.OpenWebView(url, "");
    }

    public override void OnHide(int Code)
    {
        StatusBarController.Inst.ShowGray();
        base.OnHide(Code);
        if (m_CurMode == 0)
        {
            DlgBottom._ins.Open();
        }
        // Mirrors the registration in OnShow; without it a hidden dialog would still react to
        // payment results and money events.
        AMessageProcess.DelMessageListenerStr((int)NativeEventEnum.GET_ORDER_RESULT, OnPayFinish);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GETMONEY", SetDiamondNum);
    }

    public override void OnShow()
    {
        StatusBarController.Inst.Show();
        base.OnShow();
        // The list request is asynchronous, so rows appear only after the response, while the
        // balance is set at once from cached money info.
        GetRechargeList();
        SetDiamondNum();
        AMessageProcess.AddMessageListenerStr((int)NativeEventEnum.GET_ORDER_RESULT, OnPayFinish);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GETMONEY", SetDiamondNum);
    }

    private void OnPayFinish(string response)
    {
        SDKBackData data = JsonConvert.DeserializeObject<SDKBackData>(response);
        if (!string.IsNullOrEmpty(data.message))
        {
            UIHallUtils.ShowToast(data.message);
        }
        // Code 0 counts as success and triggers a money refresh; the balance label updates when
        // UI_GETMONEY is raised.
        if (data.code == 0)
        {
            TW_PlayerMod.Inst.GetMoney();
        }
    }

    private void SetDiamondNum(object b = null)
    {
        Tp<UIText>.Get(m_Cmp["Text_Diamond"]).SetText(TW_PlayerMod.Inst.m_MoneyInfo.diamond_str);
        // Forces the layout now so the balance box fits the new text in the same frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(diamondBox);
    }
}
