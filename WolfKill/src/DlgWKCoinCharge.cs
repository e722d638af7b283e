/*
 * Lets the player pick a coin pack and buy it through WKShopMod. OnShow subscribes to the
 * list-refresh and buy-success events and asks the shop module for the list. RefreshCoinList then
 * builds one toggle row per entry, and toggling stores the row index in _chooseIndex. Confirm
 * sends that entry's money and price to ShopBuyCoins, and the success event closes this dialog and
 * opens DlgWKBuySuccess for the same entry. OnHide removes both listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IxsaRa;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;

using GameCode.Scripts.Manager;

public class DlgWKCoinCharge : DlgBase
{
    public static DlgWKCoinCharge _ins = new DlgWKCoinCharge();

    private GameObject _content;
    private GameObject _itemPrefab;

    private string _diamondCoinUrl;

    private int _chooseIndex;
    private bool _needOpenBottomNav;

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgWKCoinCharge", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        var related_Objs = m_Dlg.relatedGameObject;
        _content = related_Objs[1];
        _itemPrefab = related_Objs[0];

        SetEvent(E_Component.Button, 1, OnConfirm);
        SetEvent(E_Component.Button, 2, OnCancelBtnClick);
        SetEvent(E_Component.Button, 3, OnCancelBtnClick);
        SetEvent(E_Component.Toggle, 100, OnItemToggleClick);
    }

    private void OnItemToggleClick(int code, object param)
    {
        // Each row toggle's value was set to its list index, so the param maps straight into
        // response.list.
        int index = Convert.ToInt32(param);
        _chooseIndex = index;
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("WKShopRefreshCoinList", RefreshCoinList);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("WKShopBuyCoinSuccess", BuySuccess);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("WKShopRefreshCoinList", RefreshCoinList);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("WKShopBuyCoinSuccess", BuySuccess);

        WKShopMod.Inst.GetShopCoinList();
    }

    private void BuySuccess(object b = null)
    {
        var response = WKShopMod.Inst.ShopGetCoinListResponse;
        // _chooseIndex still holds the toggle choice, so the confirmation describes the entry
        // selected when confirming.
        var coinItem = response.list[_chooseIndex];
        BuySuccessParam buySuccessParam = new BuySuccessParam
        {
            avatar = "",
            isShowAvatar = false,
            content = coinItem.moneyTitle,
            iconUrl = coinItem.icon
        };
        // This dialog closes first, and then the confirmation opens with a plain icon and no
        // avatar.
        Close();
        DlgWKBuySuccess._ins.Open(null, null,buySuccessParam);
    }

    private void RefreshCoinList(object b = null)
    {
        var response = WKShopMod.Inst.ShopGetCoinListResponse;
        _diamondCoinUrl = response.diamond_icon;
        if (response != null)
        {
            for (int i = 0; i < response.list.Count; i++)
            {
                var item = GameObject.Instantiate(_itemPrefab, _content.transform, false);
                // Rows are named from one upward, coinItem_1, coinItem_2 and so on, and the first
                // starts switched on.
                item.name = $"coinItem_{i+1}";
                item.SetActive(true);
                if (i == 0)
                {
                    item.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIToggle>().isOn = true;
                }
                item.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIToggle>().value = i;
                SetItemData(item.GetComponent<UIItem>(), response.list[i]);
            }

            // The choice resets to 0 to match the first child being switched on.
            _chooseIndex = 0;
            _content.transform.GetChild(_chooseIndex).GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIToggle>().isOn = true ;
        }
    }

    /// <summary>
    /// Coroutine that reveals every child after the first, one at a time, waiting 0.2 s before
    /// each; with four children they appear at 0.2, 0.4 and 0.6 s.
    /// </summary>
    public IEnumerator RebuildUI()
    {
        for (int i = 0; i < _content.transform.childCount; i++)
        {
            if (i != 0)
            {
                var item = _content.transform.GetChild(i);
                yield return new WaitForSeconds(0.2f);
                item.gameObject.SetActive(true);
            }
        }
    }

    private void SetItemData(UIItem item, WKCoinItem data)
    {
        var objs = item.relatedGameObject;
        // Row slots 3 and 4 hold the pack icon and title; the diamond icon and price appear twice,
        // in slots 5 and 6 and again in 7 and 8.
        HttpLoad.inst.LoadGif(data.icon, objs[3].GetComponent<UIImage>());
        objs[4].GetComponent<UIText>().SetText(data.moneyTitle);
        HttpLoad.inst.LoadImage(_diamondCoinUrl, objs[5].GetComponent<UIImage>());
        objs[6].GetComponent<UIText>().SetText(data.price);
        HttpLoad.inst.LoadImage(_diamondCoinUrl, objs[7].GetComponent<UIImage>());
        objs[8].GetComponent<UIText>().SetText(data.price);

    }

    private void OnConfirm(int code, object param)
    {
        var response = WKShopMod.Inst.ShopGetCoinListResponse;
        var data = response.list[_chooseIndex];
        // price is held as text in the list and is converted to an int for the purchase call.
        WKShopMod.Inst.ShopBuyCoins(data.money, data.price.ToInt32());
    }

    private void OnCancelBtnClick(int code, object param)
    {
        Close();
    }
}
