/*
 * Shows an in-app diamond recharge dialog: on show it fetches a price list over HTTP, deserializes
 * it into the response types below, and builds one row per entry by cloning a prefab and attaching
 * RechargeListItem_DD. Each row's buy button carries its list index and control ID 1000, which the
 * dialog routes to OnBuyButtonClick to start a payment with that entry's pid. OnShow registers
 * listeners for payment results and coin refresh events, and OnHide removes them. A successful
 * payment refreshes wallet info and refetches the list, replacing rechargeList and rebuilding all
 * rows.
 */
using Newtonsoft.Json;
using Selrevio.Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using WolfKill;

public class RechargeListItem_DD : MonoBehaviour
{
    private UIText m_Num;
    private UIText m_Price;
    private UIButton m_Buy;
    private GameObject m_First;
    private UIText m_First_text;

    void Awake()
    {
        // The order of relatedGameObject is set by the prefab: 0 count text, 1 buy button, 2 price
        // text, 3 the m_First object, 4 its text; reordering the prefab breaks these lookups.
        GameObject[] gos = gameObject.GetComponent<UIItem>().relatedGameObject;
        m_Num = gos[0].GetComponent<UIText>();
        m_Buy = gos[1].GetComponent<UIButton>();
        m_Price= gos[2].GetComponent<UIText>();
        m_First = gos[3];
        m_First_text = gos[4].GetComponent<UIText>();
    }

    public void SetItem(int index, IosRechargeListResponse_DD data)
    {
        // Takes the title of the first extraData entry of type "money" with a non-empty title. For
        // example, [{gift,"x"},{money,""},{money,"y"}] gives "y"; if no entry matches, first stays
        // empty and m_First is hidden.
        string first = "";
        for (int i = 0; i < data.extraData.Count; i++)
        {
            if (data.extraData[i].type == "money" && !string.IsNullOrEmpty(data.extraData[i].title))
            {
                first = data.extraData[i].title;
                break;
            }
        }
        m_First.SetActive(!string.IsNullOrEmpty(first));
        m_First_text.SetText(first);

        // num is a float, so a value of 60 prints as "60" before the suffix.
        m_Num.SetText(data.num.ToString()+"钻石");
        m_Price.SetText("¥ " + data.price.ToString());

        // The button value holds the row index, and control ID 1000 matches SetEvent(10, 1000,
        // ...) in the dialog, whose handler reads the value back as an index into rechargeList.
        m_Buy.value = index;
        m_Buy.controlID = 1000;
    }
}


/// <summary>
/// One recharge entry; each property maps to the JSON key named in its attribute.
/// </summary>
public class IosRechargeListResponse_DD
{
    [JsonProperty("pid")]
    public string pid { get; set; }

    [JsonProperty("price")]
    public int price { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("num")]
    public float num { get; set; }

    [JsonProperty("desc")]
    public string desc { get; set; }

    [JsonProperty("extraData")]
    public List<IosRechargeExtraDatum_DD> extraData { get; set; }
}

public class IosRechargeExtraDatum_DD
{
    [JsonProperty("type")]
    public string type { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }
}

/// <summary>
/// Payload parsed from response.data; balance arrives as a string and is kept as currentDiamond.
/// </summary>
public class IosRechargeResponse_DD
{
    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("desc")]
    public string desc { get; set; }

    [JsonProperty("balance")]
    public string balance { get; set; }

    [JsonProperty("list")]
    public List<IosRechargeListResponse_DD> list { get; set; }


    [JsonProperty("attent")]
    public string attent { get; set; }

    [JsonProperty("actid")]
    public int actid { get; set; }

    [JsonProperty("diamond")]
    public int diamond { get; set; }

    [JsonProperty("explain")]
    public string explain { get; set; }
}

/// <summary>
/// 点点开黑，内购代码
/// </summary>
public class DlgWKIosRecharge_DD : DlgBase
{
    /// <summary>
    /// Shared instance of the dialog.
    /// </summary>
    public static DlgWKIosRecharge_DD _ins = new DlgWKIosRecharge_DD();

    Transform Content_Recharge;

    /// <summary>
    /// Row button values index into this list, and each successful fetch replaces it whole,
    /// followed by a rebuild of every row.
    /// </summary>
    List<IosRechargeListResponse_DD> rechargeList = new();

    string currentDiamond = "";

    public string appName = "点点开黑";

    private int m_CurMode;

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        appName = ConstDefine.AppName;
        LoadPrefab("DlgWKIosRecharge_DD", closeF, trs, "");
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        // Dialog parts are read by fixed position from the prefab's relatedGameObject. The control
        // IDs passed to SetEvent must match those on the prefab buttons.
        GameObject[] gos = m_Dlg.relatedGameObject;
        m_Cmp["Prefab_Item"] = gos[0];
        m_Cmp["Text_Diamond"] = gos[1].GetComponent<UIText>();
        Content_Recharge = gos[2].transform;
        m_Cmp["Text_Diandian"] = gos[3].GetComponent<UIText>();

        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, 1000, OnBuyButtonClick);
        SetEvent(10, 100, OnMinorityButtonClick);
        SetEvent(10, 200, OnMinorityServiceButtonClick);
        SetEvent(10, 300, OnInvoiceButtonClick);
        SetEvent(10, 400, OnCustomerButtonClick);
    }

    private void GetRechargeList(bool isAddList = true)
    {
        // AppConst.IS_DEV switches to the test host; the platform is passed as an extra query
        // string.
        string endPoint = AppConst.IS_DEV ? "-test" : "";
        string url = "https://yapi" + endPoint + ".gameportal.example/Recharge/payinfo?balance=1&format=json&place=1&is3d=1";
        
        Selrevio.HttpRequestUtil.AsyncGet(url, string.Format("&platform={0}", AppConst.platform)
            , (json) => {
                Debugger.Log(json);
                var response = JsonConvert.DeserializeObject<RootMessageResponse>(json);
                // With a non-zero error code nothing is updated and the existing rows stay as they
                // are.
                if (response.error == 0)
                {
                    IosRechargeResponse_DD msg = JsonConvert.DeserializeObject<IosRechargeResponse_DD>(response.data.ToString());
                    rechargeList = msg.list;
                    currentDiamond = msg.balance;
                    // Both branches rebuild the rows; only the first fetch also rewrites the
                    // diamond label, and that label comes from WkCurrencyMod, not from
                    // currentDiamond.
                    if (isAddList)
                    {
                        SetDiamondNum();
                        InitRechargeList();
                    }
                    else
                    {
                        InitRechargeList();
                    }
                }
            }, null, false, false);
    }

    private void InitRechargeList()
    {
        // Old rows are removed first so that a refetch does not duplicate entries.
        Utils.ClearChild(Content_Recharge);
        for (int i = 0; i < rechargeList.Count; i++)
        {
            GameObject item = GameObject.Instantiate(m_Cmp["Prefab_Item"] as GameObject);
            item.AddComponent<RechargeListItem_DD>().SetItem(i, rechargeList[i]);
            item.transform.parent = Content_Recharge;
            // Setting transform.parent keeps world scale, so local scale is reset to one after
            // reparenting.
            item.transform.localScale = Vector3.one;
        }
    }
    private void OnCloseButtonClick(int id, object data)
    {
        Close();
    }
    private void OnBuyButtonClick(int id, object data)
    {
        // data is the row index stored in the button value by SetItem.
        int index = Convert.ToInt32(data);
        RALBETOR.Pay(rechargeList[index].pid, 1, 2003, "");
    }
    private void OnMinorityButtonClick(int id, object data)
    {
        RALBETOR.OpenWebView($"https://y.gameportal.example/childbaohu?platform={AppConst.platform}", "", 0);
    }
    private void OnMinorityServiceButtonClick(int id, object data)
    {
RALBETOR.OpenWebView("https://y.gameportal.example/events/qiyuservice?platform=" + AppConst.platform, "", 0);
    }
    private void OnInvoiceButtonClick(int id, object data)
    {
RALBETOR.OpenWebView("https://y.gameportal.example/einvoice?full_screen=1", "", 1);
    }
    private void OnCustomerButtonClick(int id, object data)
    {
RALBETOR.OpenWebView("https://y.gameportal.example/events/qiyuservice?platform=" + AppConst.platform, "", 0);                
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Removes the listeners added in OnShow so a hidden dialog ignores payment results and
        // coin events; each add must stay paired with this removal.
        AMessageProcess.DelMessageListenerStr(AMessageProtroclType.ACMD_ANDROID_SVR_HTTP_RESPONSE, OnPayFinish);

        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshTopInfoCoin", RefreshDiamondNum);
    }

    public override void OnShow()
    {
        base.OnShow();

        if (m_Cmp["Text_Diandian"] != null)
            Tp<UIText>.Get(m_Cmp["Text_Diandian"]).SetText($"《{appName}未成年人保护计划》");

        GetRechargeList();

        // The label is set at once from current wallet data while the list fetch and GetWallInfo
        // run asynchronously.
        RefreshDiamondNum(null);
        AMessageProcess.AddMessageListenerStr(AMessageProtroclType.ACMD_ANDROID_SVR_HTTP_RESPONSE, OnPayFinish);

        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshTopInfoCoin", RefreshDiamondNum);
        IxsaRa.Singleton<WkCurrencyMod>.Inst.GetWallInfo();
    }

    private void RefreshDiamondNum(object o)
    {
        SetDiamondNum();
    }

    private void OnPayFinish(string response)
    {
        // Any message is shown as a toast; only code 0 counts as success and triggers a wallet
        // refresh and a list refetch without a label update.
        SDKBackData msg = JsonConvert.DeserializeObject<SDKBackData>(response);

        if (!string.IsNullOrEmpty(msg.message))
        {
            CommonUIUtils.ShowToast(msg.message);
        }
        if (msg.code == 0)
        {
            IxsaRa.Singleton<WkCurrencyMod>.Inst.GetWallInfo();
            GetRechargeList(false);
        }
    }

    private void SetDiamondNum(object b = null)
    {
        // The preformatted count string is preferred; when it is empty the numeric count is used
        // instead.
        string value = IxsaRa.Singleton<WkCurrencyMod>.Inst.DiamondCountStr;
        if (string.IsNullOrEmpty(value))
        {
            value = IxsaRa.Singleton<WkCurrencyMod>.Inst.DiamondCount.ToString();
        }
        Tp<UIText>.Get(m_Cmp["Text_Diamond"]).SetText(value);
    }
}
