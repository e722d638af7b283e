/*
 * Shows the iOS diamond store. It requests priced products and the balance, builds a
 * RechargeListItem_DD row per product, and pays by product id when a row's button is clicked. The
 * JSON classes mirror the response, and each product's extraData can supply a badge title. Rows
 * report clicks through control ID 1000 with their list index, which OnBuyButtonClick uses to find
 * the product.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Selrevio;

/// <summary>
/// One product row. Awake caches its text, button and badge objects from UIItem in fixed prefab
/// order, and SetItem then uses them.
/// </summary>
public class RechargeListItem_DD : MonoBehaviour
{

    UIText m_Num;
    UIText m_Price;
    UIButton m_Buy;
    GameObject m_First;
    UIText m_First_text;
    private void Awake()
    {
       
        GameObject[] Objs = gameObject.GetComponent<UIItem>().relatedGameObject;
        m_Num = Objs[0].GetComponent<UIText>();
        m_Buy = Objs[1].GetComponent<UIButton>();
        m_Price = Objs[2].GetComponent<UIText>();
        m_First = Objs[3];
        m_First_text = Objs[4].GetComponent<UIText>();
    }
    /// <summary>
    /// The badge shows the title of the first extraData entry whose type is "money" and whose title
    /// is non-empty, and it is hidden when no entry matches. The button's value and control ID 1000
    /// route its click to the dialog's OnBuyButtonClick with the row index as param.
    /// </summary>
    public void SetItem(int index, IosRechargeListResponse_DD data)
    {
        string showFirst = "";
        for (int i = 0; i < data.extraData.Count; i++)
        {
            if (data.extraData[i].type == "money" && !string.IsNullOrEmpty(data.extraData[i].title))
            {
                showFirst = data.extraData[i].title;
                break;
            }
        }
        m_First.SetActive(!string.IsNullOrEmpty(showFirst));
        m_First_text.SetText(showFirst);
        m_Num.SetText(data.num.ToString() + "钻石");
        m_Price.SetText("¥ " + data.price.ToString());
        m_Buy.value = index;
        m_Buy.controlID = 1000;
    }

}

/// <summary>
/// One product from the response list: price is shown in yuan, num as the diamond count, and pid is
/// what gets paid for.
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
    public List<IosRechargeExtraDatum> extraData { get; set; }
}
public class IosRechargeExtraDatum
{
    [JsonProperty("type")]
    public string type { get; set; }
    [JsonProperty("title")]
    public string title { get; set; }
}
/// <summary>
/// balance is a string shown unchanged in the diamond label, and list feeds the rows.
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
public class DlgIosRecharge_DD : DlgBase
{
    public static DlgIosRecharge_DD _ins = new DlgIosRecharge_DD();

    Transform Content_Recharge;

    List<IosRechargeListResponse_DD> rechargeList = new List<IosRechargeListResponse_DD>();
    int m_CurMode;
    string currentDiamond = "";
    /// <summary>
    /// Overwritten with ConstDefine.AppName on every Open; the Android dialog also reads this field
    /// for its texts.
    /// </summary>
    public string appName = "点点开黑";
    public override void Open(Action closeF, Transform trs, object param)
    {
        appName = ConstDefine.AppName;
        LoadPrefab("DlgIosRecharge_DD", closeF, trs, "");
    }
    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] Objs = m_Dlg.relatedGameObject;
        m_Cmp["Prefab_Item"] = Objs[0];
        m_Cmp["Text_Diamond"] = Objs[1].GetComponent<UIText>();
        Content_Recharge = Objs[2].transform;

        m_Cmp["Text_Diandian"] = Objs[3].GetComponent<UIText>();

        SetEvent(ComponentID.Button, -1, OnCloseButtonClick);
        SetEvent(ComponentID.Button, 1000, OnBuyButtonClick);
        SetEvent(ComponentID.Button, 100, OnMinorityButtonClick);
        SetEvent(ComponentID.Button, 200, OnMinorityServiceButtonClick);
        SetEvent(ComponentID.Button, 300, OnInvoiceButtonClick);
        SetEvent(ComponentID.Button, 400, OnCustomerButtonClick);
        SetEvent(ComponentID.Button, 2000, OnBuyRecordButtonClick);

    }

    void OnBuyRecordButtonClick(int id, object param)
    {

    }
    /// <summary>
    /// The platform is sent as an extra query fragment. A non-zero error leaves the previous list
    /// in place. After a payment (isAddList false) the list is rebuilt so row badges reflect the
    /// new data, and "UI_GETMONEY" redraws the balance through SetDiamondNum.
    /// </summary>
    void GetRechargeList(bool isAddList = true)
    {
        string isDev = AppConst.IS_DEV ? "-test" : "";
        HttpRequestUtil.AsyncGet("https://yapi" + isDev + ".service.example/Recharge/payinfo?balance=1&format=json&place=1&is3d=1", string.Format("&platform={0}", AppConst.platform), (string json) =>
        {
            Debugger.Log(json);
            RootMessageResponse_DD response = JsonConvert.DeserializeObject<RootMessageResponse_DD>(json);
            if (response.error == 0)
            {
                IosRechargeResponse_DD data = JsonConvert.DeserializeObject<IosRechargeResponse_DD>(response.data.ToString());
                rechargeList = data.list;
                currentDiamond = data.balance;
                if (isAddList)
                {
                    SetDiamondNum();
                    InitRechargeList();
                }
                else
                {
                    InitRechargeList();
                    //刷新钻石
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GETMONEY");
                }
            }
        });
    }
    /// <summary>
    /// Old rows are destroyed first so a refetch does not stack duplicates. Each row's index
    /// matches its position in rechargeList.
    /// </summary>
    void InitRechargeList()
    {
        Utils.ClearChild(Content_Recharge);
        for (int i = 0; i < rechargeList.Count; i++)
        {
            GameObject recharge = GameObject.Instantiate(m_Cmp["Prefab_Item"] as GameObject) as GameObject;
            recharge.AddComponent<RechargeListItem_DD>().SetItem(i, rechargeList[i]);
            recharge.transform.parent = Content_Recharge;
            recharge.transform.localScale = Vector3.one;
        }
    }

    void OnCloseButtonClick(int id, object param)
    {
        Close();
    }
    void OnBuyButtonClick(int id, object param)
    {
        // The index comes from the row button's value; payment type is always 1 here.
        int index = Convert.ToInt32(param);
        RALBETOR.Pay(rechargeList[index].pid, 1, Pay_OrderType.recharge_diamond);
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

    /// <summary>
    /// Removes the two listeners that OnShow adds.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        AMessageProcess.DelMessageListenerStr(3, OnPayFinish);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GETMONEY", SetDiamondNum);
    }
    public override void OnShow()
    {
        base.OnShow();
        GetRechargeList();
        if (m_Cmp["Text_Diandian"] != null)
        {
            Tp<UIText>.Get(m_Cmp["Text_Diandian"]).SetText("《" + appName + "未成年人保护计划》");
        }
        AMessageProcess.AddMessageListenerStr(3, OnPayFinish);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GETMONEY", SetDiamondNum);
    }
    /// <summary>
    /// Receives the SDK result on message id 3. A message is shown as a tip, and code 0 refetches
    /// and rebuilds the list.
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
        Tp<UIText>.Get(m_Cmp["Text_Diamond"]).SetText(currentDiamond);
    }
}
