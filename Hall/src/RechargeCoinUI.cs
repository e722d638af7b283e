/*
 * Draws the exchange dialog. RechargeCoinItem shows one amount with the coin icon for the dialog
 * type and a compact price. RechargeCoinUI fills titles and balances, builds one item per amount
 * and tracks the items by index. SetUI must run before SetData, because it stores the open type
 * that picks the balances and item icons. Selecting an item highlights only that item and asks
 * DlgRechargeCoin for the cost to show on the pay button.
 */
using System.Collections.Generic;
using Common.Config;
using UnityEngine;
using UnityEngine.UI;

public class RechargeCoinItem : MonoBehaviour
{
    public UIButton btn;
    public GameObject fuZhuangCoin;
    public GameObject goldCoin;
    public UIText priceText;
    public GameObject selected;

    public void SetItem(DlgRechargeCoin.OpenType openType, int index, int price)
    {
        btn.value = index;
        fuZhuangCoin.SetActive(openType == DlgRechargeCoin.OpenType.XiuCoin);
        goldCoin.SetActive(openType == DlgRechargeCoin.OpenType.Coin);
        // Amounts of 10000 and up show in ten-thousands with a w suffix, truncated: 25000 shows
        // "2w", 9999 shows "9999".
        priceText.text = price >=10000 ? $"{price / 10000}w" : $"{price}";
    }

    public void SetSelected(bool isSelected)
    {
        selected.SetActive(isSelected);
    }
}

public class RechargeCoinUI : MonoBehaviour
{
    public UIText title;

    public UIText coinNum;
    public UIText coinName;

    public GameObject rechargeCoinItem;
    public Transform itemRoot;

    public UIToggle diamondToggle;
    public UIToggle goldToggle;

    public UIText payDiamondName;
    public UIText payCoinName;

    public UIText diamondStr;
    public UIText coinStr;

    public UIText tipsTitle;
    public UIText tips;

    public UIText btnText;

    public GameObject isLeader;

    private DlgRechargeCoin.OpenType openType;

    /// <summary>
    /// Keyed by list index, which matches the button values and DlgRechargeCoin's curIndex.
    /// </summary>
    private Dictionary<int, RechargeCoinItem> itemDic = new Dictionary<int, RechargeCoinItem>();

    private string GetRemainStr(object num)
    {
        string str = DlgAvatar.GetConfLocalize(10020081);
        return string.Format(str, num);
    }

    private void CreateList(List<int> currencyList)
    {
        // Clearing both the map and the child objects keeps items from an earlier fetch from being
        // selected.
        itemDic.Clear();
        Utils.ClearChild(itemRoot);
        for (var i = 0; i < currencyList.Count; i++)
        {
            var gObj = Instantiate(rechargeCoinItem, itemRoot);
            var rcl = gObj.GetComponent<RechargeCoinItem>();
            rcl.SetItem(openType, i, currencyList[i]);
            itemDic[i] = rcl;
        }
    }

    private void RefreshBtnText()
    {
        int num = DlgRechargeCoin._ins.GetCost();
        int confId = diamondToggle.isOn ? 10020085 : 10020086;
        string str = DlgAvatar.GetConfLocalize(confId);
        btnText.text = string.Format(str, num);
    }

    public void SetSelected(int i)
    {
        // With no items there is nothing to highlight and no cost to compute.
        if (null == itemDic || itemDic.Count < 1)
        {
            return;
        }

        foreach (var item in itemDic)
        {
            item.Value.SetSelected(item.Key == i);
        }

        // Needs loaded data, since GetCost reads the selected amount from the dialog.
        RefreshBtnText();
    }
    
    public void SetUI(DlgRechargeCoin.OpenType openType)
    {
        this.openType = openType;
        title.text = DlgAvatar.GetConfLocalize(openType == DlgRechargeCoin.OpenType.Coin ? 10020075 : 10020074);
        coinName.text = DlgAvatar.GetConfLocalize(openType == DlgRechargeCoin.OpenType.Coin ? 10020077 : 10020076);
        payDiamondName.text = DlgAvatar.GetConfLocalize(10020079);
        payCoinName.text = DlgAvatar.GetConfLocalize(10020080);
        // Balances show zero until SetData arrives.
        diamondStr.text = DlgAvatar.GetConfLocalize(10020079) + GetRemainStr(0);
        coinStr.text = DlgAvatar.GetConfLocalize(10020080) + GetRemainStr(0);
        tipsTitle.text = string.Format(DlgAvatar.GetConfLocalize(10020082), ConstDefine.AppName);
        // The tips title shows only on the two iOS platform types.
        tipsTitle.gameObject.SetActive(AppConst.platform == PlatformType.IOS ||
                                       AppConst.platform == PlatformType.IOSPlatform);
        tips.text = DlgAvatar.GetConfLocalize(openType == DlgRechargeCoin.OpenType.Coin ? 10020084 : 10020083);
    }

    public void SetData(ExchangeInfoSC.Data sc)
    {
        diamondStr.text = DlgAvatar.GetConfLocalize(10020079) + GetRemainStr(sc.wallet.diamond);
        coinStr.text = DlgAvatar.GetConfLocalize(10020080) + GetRemainStr(sc.wallet.money);

        var num = openType == DlgRechargeCoin.OpenType.Coin ? sc.wallet.golds : sc.wallet.xiuTicket;
        coinNum.text = string.Format("{0}", num);
        // Rebuilds the parent layout right away so it fits the new balance text width.
        LayoutRebuilder.ForceRebuildLayoutImmediate(coinNum.transform.parent.GetComponent<RectTransform>());

        CreateList(sc.currencyList);
        // The marker shows only when isLeader is exactly 1.
        isLeader.SetActive(sc.isLeader == 1);
    }
}
