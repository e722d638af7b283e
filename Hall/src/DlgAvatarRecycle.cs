/*
 * Lets the player sell back some copies of one avatar item for currency. Open unpacks the item,
 * page type and in-use flag, requests the unit recycle price, and pushes the dialog's name on
 * UINameStack. OnShow registers the two reply listeners, resets count to 1 and fills
 * AvatarRecycleUI. The minus and plus buttons keep count within 1..maxCount, and the view reads
 * that count back from DlgAvatarRecycle._ins to draw the number and total. A successful recycle
 * reply closes this dialog, opens DlgAvatarRecycleTips with the gained currency, and rebuilds the
 * avatar dialog's lists. OnHide removes the listeners.
 */
using System;
using UnityEngine;

using LitJson;

/// <summary>
/// Holds no count of its own and reads DlgAvatarRecycle._ins.count each time it redraws.
/// </summary>
public class AvatarRecycleUI : MonoBehaviour
{

    [Header("icon")]
    public UIImage icon;

    [Header("多少个道具")]
    public UIText count;

    [Header("衣服名字")]
    public UIText clothName;

    [Header("选择回收的数量")]
    public UIText editorCount;

    [Header("最小")]
    public GameObject minTextNormal;
    public GameObject maxTextNormal;

    [Header("最小")]
    public GameObject minTextOn;
    public GameObject maxTextOn;

    [Header("修券数量")]
    public UIText xiuQuanNum;

    [Header("金币数量")]
    public UIText coinNum;

    [Header("钻石数量")]
    public UIText diamondNum;

    /// <summary>
    /// Stays null until SetData runs. RefreshCost hides every currency line while it is null.
    /// </summary>
    ItemData itemData;

    /// <summary>
    /// 回收：是返回原价格的20%。
    /// 原价格需要curType转换，
    /// 服务器肯定不会计算浮点数。
    /// （service.sustainmentInterface.facde.CommonSustainment.sellAvatarPart）
    /// </summary>
    const float recycleRate = 0.2f;
    /// <summary>
    /// Unit price and currency come only from SetPrice. Until the server reply arrives they keep
    /// their int defaults.
    /// </summary>
    int price;
    int currency_type;
    public void SetData(ItemData itemData, int curMax)
    {
        this.itemData = itemData;
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(LE_COMMON_API.GetAvatarUrl(itemData.icon, true), icon, null);
        count.text = string.Format("x{0}", itemData.count);

        var nameData = Common.Config.ConfLocalize.Get(itemData.nameID);
        clothName.text = nameData?.str ?? "";
        int recycleNum = DlgAvatarRecycle._ins.count;
        editorCount.text = string.Format("{0}", recycleNum);
        RefreshState(curMax);
    }
    public void RefreshCount(int max)
    {
        int recycleNum = DlgAvatarRecycle._ins.count;
        editorCount.text = string.Format("{0}", recycleNum);
        RefreshState(max);
    }
    /// <summary>
    /// Each bound swaps a normal object for its "On" object. For example, with count 1 and max 4,
    /// minTextOn is shown and the max side stays normal.
    /// </summary>
    public void RefreshState(int max)
    {
        int recycleNum = DlgAvatarRecycle._ins.count;
        bool isMin = recycleNum <= 1;
        minTextNormal.SetActive(!isMin);
        minTextOn.SetActive(isMin);
        bool isMax = recycleNum >= max;
        maxTextNormal.SetActive(!isMax);
        maxTextOn.SetActive(isMax);
        RefreshCost();
    }

    /// <summary>
    /// Picks the text matching currency_type, shows only that one, and writes price times count.
    /// For example, price 30 with count 3 shows "+90". An unknown currency or a null itemData hides
    /// all three.
    /// </summary>
    public void RefreshCost()
    {
        UIText getObj = null;
        if(itemData != null)
        {
            switch (currency_type)
            {
                case (int)CurrencyType.diamond: getObj = diamondNum; break;
                case (int)CurrencyType.coin: getObj = coinNum; break;
                case (int)CurrencyType.xiuTicket: getObj = xiuQuanNum; break;
            }
        }
        xiuQuanNum.gameObject.SetActive(xiuQuanNum == getObj);
        coinNum.gameObject.SetActive(coinNum == getObj);
        diamondNum.gameObject.SetActive(diamondNum == getObj);
        int recycleNum = DlgAvatarRecycle._ins.count;
        int recycleTotal = price*recycleNum;
        if (null != getObj)
        {
            getObj.text = string.Format("+{0}", recycleTotal);
        }
    }
    /// <summary>
    /// SetData and SetPrice both end in RefreshCost, so the display is correct whichever of them
    /// runs last.
    /// </summary>
    public void SetPrice(PartRecyclePriceSC.Data data)
    {
        price = data.recyclePrice;
        currency_type = data.costType;
        RefreshCost();
    }
}

public class DlgAvatarRecycle : DlgBase
{
    public static DlgAvatarRecycle _ins = new DlgAvatarRecycle();

    AvatarRecycleUI UI;

    ItemData itemData;

    /// <summary>
    /// 1:人物  2:衣柜
    /// </summary>
    int type;

    /// <summary>
    /// Marks that one copy of the item is currently in use, which lowers maxCount by one.
    /// </summary>
    bool isItemInUse;

    public int count;

    /// <summary>
    /// An item in use keeps one copy back: 5 in use gives 4, while 1 in use still gives 1. An item
    /// not in use allows its full count.
    /// </summary>
    private int maxCount
    {
        get
        {
            if (isItemInUse)
            {
                if (itemData.count > 1)
                {
                    return itemData.count - 1;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                return itemData.count;
            }
        }
    }

    #region

    /// <summary>
    /// 点击减号
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    void OnBtnMinusClick(int a, object b)
    {
        // Decrements first, then clamps, so pressing minus at 1 goes to 0 and is clamped back to
        // 1.
        count = Mathf.Clamp(--count, 1, maxCount);
        UI.RefreshCount(maxCount);
    }

    /// <summary>
    /// 点击加号
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    void OnBtnAddClick(int a, object b)
    {
        // At the cap, for example 4, the increment gives 5 and the clamp returns 4.
        count = Mathf.Clamp(++count, 1, maxCount);
        UI.RefreshCount(maxCount);
    }

    void RecycleAvatar(object o)
    {
        string recvStr = (string)o;
        Debugger.LogError("一键回收sc\r\n" + recvStr);
        // When CheckNetError reports a problem, handling stops here and the dialog stays open.
        if (DlgAvatar.CheckNetError(recvStr)) return;

        var json = DressDataBase<RecycleSC>.FromJson(recvStr);
        if (json == null)
        {
            Debugger.LogError("RecycleSC ==null");
            return;
        }
        else if (json.code == 0)
        {
            //通知商城更新一下金币数量
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopBuyCoinSuccess", null);
            // On success the dialog closes first, then the tips popup opens with the gained
            // currency type and amount, and only then are the avatar dialog's item data, lists and
            // Shop menu refreshed.
            OnCloseButtonClick(0, null);
            DlgAvatarRecycleTips._ins.Open(null, null, new object[] { json.data.addCurrencyType, json.data.addCurrencyNum });
            // The first argument tells UpdateItemDataList whether the recycled item came from the
            // avatar change room page.
            DlgAvatar._ins.UpdateItemDataList(json.data.type==(int)AvatarPageType.AtAvatarChangeRoom, json.data.avatarPartCountInfos);
            DlgAvatar._ins.InitDataList(-1);
            DlgAvatar._ins.RefreshItemList(true, true);
            DlgAvatar._ins.OnChangeShopHaveClick(0, (int)TopMenuType.Shop);
        }
        else
        {
            DlgTips._ins.Open(null, null, json.message);
            Debugger.Log(json.message ?? "");
        }
    }

    /// <summary>
    /// 点击回收
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    void OnBtnRecycleClick(int a, object b)
    {

        // The request carries the page type, the item's sn and the chosen count.
        string url = string.Format(LE_COMMON_API.recycleAvatar, type, itemData.sn, count);
        Debugger.LogError("一键回收cs\r\n" + url);
        Selrevio.HttpRequestUtil.AsyncGet(url, string.Empty, recvStr =>
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RecycleAvatar", recvStr);
        });
    }
    #endregion

    /// <summary>
    /// Pops the stack only when this dialog is on top, then points TopUIName at the new top if one
    /// remains. Colour mode on the avatar dialog is turned off on every close.
    /// </summary>
    void OnCloseButtonClick(int a, object b)
    {
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
        Close();
        DlgAvatar._ins.SetColorMode(false);
    }

    public void GetPartRecyclePrice(int partSn)
    {
        string url = string.Format("{0}?partSn={1}", LE_COMMON_API.getPartRecyclePrice,partSn);
        Debugger.Log("GetPartRecyclePrice cs\r\n" + url);
        Selrevio.HttpRequestUtil.AsyncGet(url, string.Empty, recvStr =>
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GetPartRecyclePrice", recvStr);
        });
    }

    private void OnGetPartRecyclePrice(object o)
    {
        string recvStr = (string)o;
        Debugger.Log("GetPartRecyclePrice sc\r\n" + recvStr);
        if (DlgAvatar.CheckNetError(recvStr)) return;

        var json = DressDataBase<PartRecyclePriceSC>.FromJson(recvStr);
        // A successful reply passes the unit price and currency to the view. Any other code shows
        // the server message.
        if (json.code == 0)
        {
            UI.SetPrice(json.data);
        }
        else
        {
            DlgTips._ins.Open(null, null, json.message);
        }
    }

    public override void NativeBackBtnEvent(object b)
    {
        // The native back button acts only while this dialog is the top UI.
        if (TopUIName == mz_Name)
        {
            OnCloseButtonClick(0, null);
        }
    }
    /// <summary>
    /// param must be an object[] holding {ItemData, int type, bool inUse}. The price request is
    /// sent before the prefab loads, and the name is pushed so that the close and back handlers can
    /// recognise this dialog as top.
    /// </summary>
    public override void Open(Action closeF,Transform trs, object param)
    {
        object[] parameters = param as object[];
        itemData = (ItemData)parameters[0];
        type= (int)parameters[1];
        isItemInUse = (bool)parameters[2];
        GetPartRecyclePrice(itemData.sn);
        LoadPrefab("DlgAvatarRecycle", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }
    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        UI = Go.GetComponent<AvatarRecycleUI>();

        SetEvent(10, -1, OnCloseButtonClick);// close
        SetEvent(10, 1, OnBtnMinusClick);
        SetEvent(10, 2, OnBtnAddClick);
        SetEvent(10, 3, OnBtnRecycleClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RecycleAvatar", RecycleAvatar);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("GetPartRecyclePrice", OnGetPartRecyclePrice);
        // Each show starts again from one copy, before the view reads count in SetData.
        count = 1;
        UI.SetData(itemData, maxCount);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Removing both listeners stops late replies from reaching a hidden dialog.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RecycleAvatar", RecycleAvatar);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("GetPartRecyclePrice", OnGetPartRecyclePrice);
    }
}
