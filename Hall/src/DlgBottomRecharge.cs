/*
 * Shows a recharge dialog that fetches the recharge list over HTTP and builds up to three rows,
 * each with a buy button that switches to a buy panel for that row's price and diamonds. The buy
 * panel's button sends the stored price and the chosen payment type to RALBETOR.Pay, and the
 * result arrives as a string message in OnPayFinish, which closes the dialog. Opening pushes the
 * dialog's name on UINameStack and closing pops it, while TopUIName decides whether the native
 * back button applies. Listeners added in OnShow are removed in OnHide.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

public class DlgBottomRecharge : DlgBase
{
    List<IosRechargeListResponse> rechargeList = new List<IosRechargeListResponse>();
    List<AndroidRechargeListResponse> rechargeList_android = new List<AndroidRechargeListResponse>();

    UIScrollView scrollView;
    GameObject itemPrefab;
    GameObject listPanel;
    GameObject buyPanel;


    UIToggle wechatToggle;
    UIToggle zyfToggle;

    UIText diamondText;
    UIText moneyText;

    UIText numText;

    public static DlgBottomRecharge _ins = new DlgBottomRecharge();

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgBottomRecharge", closeF, trs);
        // Records this dialog as topmost so NativeBackBtnEvent will close it.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);
        itemPrefab = m_Dlg.relatedGameObject[0];
        scrollView = m_Dlg.relatedGameObject[2].GetComponent<UIScrollView>();
        listPanel = scrollView.gameObject;
        buyPanel = m_Dlg.relatedGameObject[3];
        wechatToggle = m_Dlg.relatedGameObject[4].GetComponent<UIToggle>();
        zyfToggle = m_Dlg.relatedGameObject[5].GetComponent<UIToggle>();

        diamondText = m_Dlg.relatedGameObject[6].GetComponent<UIText>();
        moneyText = m_Dlg.relatedGameObject[7].GetComponent<UIText>(); ;

        numText = m_Dlg.relatedGameObject[8].GetComponent<UIText>();

        wechatToggle.onValueChanged.AddListener(OnWeChatToggleValueChanged);
        zyfToggle.onValueChanged.AddListener(OnZFBValueChanged);

        // Code 1000 matches the controlID given to every row's buy button in InitRechargeList, so
        // the object argument is that row's index.
        SetEvent((int)GameUIImgType.RECHARGE, (int)EventCode.CLOSE, OnCancelBtnClick);
        SetEvent((int)GameUIImgType.RECHARGE, 1000, OnBuyButtonClick);
        SetEvent((int)GameUIImgType.RECHARGE, 2000, OnBuyBtnClick);
    }
    //微信toggle值变化处理器
    private void OnWeChatToggleValueChanged(bool isOn)
    {
        // Sets the other toggle only when it isn't already opposite, so each change causes at most
        // one reciprocal update and exactly one toggle stays on.
        if (zyfToggle.isOn != !isOn)
        {
            zyfToggle.isOn = !isOn;
        }
    }

    //支付宝toggle值变化处理器  
    private void OnZFBValueChanged(bool isOn)
    {
        if (wechatToggle.isOn != !isOn)
        {
            wechatToggle.isOn = !isOn;
        }
    }


    public override void OnShow()
    {
        base.OnShow();
        AMessageProcess.AddMessageListenerStr(AMessageProcessStr.RECHARGE, OnPayFinish);
        LE_Event_Mgr.Get().AddEvent(LE_Event_UI.UI_GETMONEY, SetDiamondNum);
        SetDiamondNum();
        numText.text = TW_PlayerMod.Inst.m_MoneyInfo.diamond_str;
        // Each show resets to toggle one and the list view, even if the buy panel was open before
        // hiding.
        wechatToggle.isOn = true;
        Utils.SafeActive(listPanel, true);
        Utils.SafeActive(buyPanel, false);
        GetRechargeList();

    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        AMessageProcess.DelMessageListenerStr(AMessageProcessStr.RECHARGE, OnPayFinish);
        LE_Event_Mgr.Get().DelEvent(LE_Event_UI.UI_GETMONEY, SetDiamondNum);

    }

    private void SetDiamondNum(object b = null)
    {
        numText.text = TW_PlayerMod.Inst.m_MoneyInfo.diamond_str;
    }

    void GetRechargeList()
    {
        HttpRequestUtil.AsyncGet(LE_API_Hall.GET_ANDROID_RECHARGE, "", (json) =>
        {
            // When error is nonzero nothing happens, and the rows and list from the previous show
            // remain.
            RootMessageResponse msg = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (msg.error == 0)
            {
                AndroidRechargeResponse data = JsonConvert.DeserializeObject<AndroidRechargeResponse>(msg.data.ToString());
                rechargeList_android = data.list;

                InitRechargeList();
            }
        });
    }

    void InitRechargeList()
    {
        // Rows are rebuilt on every show, so old rows are removed first to avoid duplicates.
        Utils.ClearChild(scrollView.content);

        // A null list yields zero rows; longer lists are cut to three, e.g. five entries give rows
        // 0 to 2.
        int listNum = rechargeList_android == null ? 0 : rechargeList_android.Count;
        if (listNum > 3)
        {
            listNum = 3;
        }

        for (int i = 0; i < listNum; i++)
        {
            GameObject go = UnityEngine.Object.Instantiate(itemPrefab);
            go.SetActive(true);
            RechargeListItem item = go.AddComponent<RechargeListItem>();
            GameObject[] subObjs = item.GetComponent<UIItem>().relatedGameObject;
            UIText diamondText = subObjs[0].GetComponent<UIText>();
            UIButton buyBtn = subObjs[1].GetComponent<UIButton>();
            UIText moneyText = subObjs[2].GetComponent<UIText>();
            GameObject firstChargeTip = subObjs[3];
            diamondText.SetText(rechargeList_android[i].diamond + "钻石");
            moneyText.SetText("¥ " + rechargeList_android[i].money);
            Utils.SafeActive(firstChargeTip, false);

            // The row index is stored as the button value and comes back as b in OnBuyButtonClick.
            int temp = i;
            buyBtn.value = temp;
            buyBtn.controlID = 1000;

            go.transform.parent = scrollView.content;
            go.transform.localScale = Vector3.one;
        }
    }

    // 支付后的操作（成功或者失败）（安卓）
    private void OnPayFinish(string response)
    {
        // The message is shown whenever present; money is refreshed only for code 0, and the
        // dialog closes in every case.
        SDKBackData sdkBackData = JsonConvert.DeserializeObject<SDKBackData>(response);
        if (!string.IsNullOrEmpty(sdkBackData.message))
        {
            UIHallUtils.ShowToast(sdkBackData.message);
        }

        if (sdkBackData.code == 0)
        {
            TW_PlayerMod.Inst.GetMoney(null);
        }

        OnCancelBtnClick(0, null);
    }

    int payNum;
    void OnBuyButtonClick(int a, object b)
    {
        // Indexes the current list, so the row must come from the same list the buttons were built
        // from.
        int index = System.Convert.ToInt32(b);
        // payNum is read later by OnBuyBtnClick, so a row must be chosen before paying.
        payNum = rechargeList_android[index].money;
        moneyText.SetText(string.Format("充值¥{0}", payNum));
        diamondText.SetText(rechargeList_android[index].diamond.ToString());
        Utils.SafeActive(listPanel, false);
        Utils.SafeActive(buyPanel, true);
        wechatToggle.isOn = true;

    }

    void OnBuyBtnClick(int a, object b)
    {
        // Type 1 when the first toggle is on, otherwise 2.
        int type = wechatToggle.isOn ? 1 : 2; // 1.微信支付 2.支付宝支付
        Debugger.Log(string.Format("支付： money:{0} type:{1}", payNum, type));
        RALBETOR.Pay(payNum, type, (int)TW_PlayerMod.TwRechargeDiamondType.canShow, "");
    }

    protected virtual void OnCancelBtnClick(int a, object b)
    {
        Close();

        // Pops only when this dialog's name is on top, so another dialog's entry is never removed.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            // With an empty stack TopUIName keeps its old value.
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }

    public override void NativeBackBtnEvent(object b)
    {
        // The back button closes this dialog only while it is topmost.
        if (TopUIName == mz_Name)
        {
            OnCancelBtnClick(0, null);
        }
    }

}
