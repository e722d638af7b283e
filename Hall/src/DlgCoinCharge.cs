/*
 * Runs the coin purchase dialog. When shown, it closes the bottom navigation if that is open,
 * subscribes to two shop events and asks TW_ShopMode for the coin list. The refresh event then
 * creates one toggle item per coin entry, and clicking a toggle stores that entry's index in
 * _chooseIndex. OnConfirm uses that index to send the buy request, and BuySuccess uses it to fill
 * the success dialog. OnHide reopens the bottom navigation if this dialog closed it and removes
 * the handlers that OnShow added.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using BestHTTP.Extensions;
using GameCode.Scripts.Manager;


public class DlgCoinCharge : DlgBase
    
{
    /// <summary>
    /// Shared instance that holds all of the dialog's state, so every caller sees the same
    /// _chooseIndex and _needOpenBottomNav.
    /// </summary>
    public static DlgCoinCharge _ins = new DlgCoinCharge();
    
    private GameObject _content;
    private GameObject _itemPrefab;
    private string _diamondCoinUrl;
    /// <summary>
    /// Index into ShopGetCoinListResponse.list of the selected entry; it is reset to 0 on each
    /// refresh to match the first toggle being turned on.
    /// </summary>
    private int _chooseIndex;
    /// <summary>
    /// True only when OnShow found the bottom navigation open and closed it, so OnHide knows to
    /// reopen it.
    /// </summary>
    private bool _needOpenBottomNav;
    
    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgCoinCharge", closeF, trs);
        // Pushing the name makes this dialog the top UI, which NativeBackBtnEvent checks before it
        // closes anything.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }
    
    public override void OnInit(GameObject go)
    {
        // relatedGameObject is read by position: element 0 is the item template and element 1 is
        // the container the items are created under.
        GameObject[] array = m_Dlg.relatedGameObject;
        _content = array[1];
        _itemPrefab = array[0];
        SetEvent(10, 1, OnConfirm);
        SetEvent(10, 2, OnCancelBtnClick);
        SetEvent(10, 3, OnCancelBtnClick);
        // Toggle events carry the toggle's value, which RefreshCoinList sets to the item's list
        // index.
        SetEvent(22, 100, OnItemToggleClick);
    }
    
    private void OnItemToggleClick(int a, object b)
    {
        int num = Convert.ToInt32(b);
        _chooseIndex = num;
        Debugger.Log("OnRoomTypeClick:" + num);
        HttpLoad.inst.StartCoroutine(RebuildUI());
    }
    
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        if(_needOpenBottomNav)
        {
            DlgBottom._ins.Open(null, null, null);
        }
        // Pairs with the AddEvent calls in OnShow.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopRefreshCoinList", RefreshCoinList);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopBuyCoinSuccess", BuySuccess);
    }
    
    public override void OnShow()
    {
        base.OnShow();
        Debugger.Log("dlg bottom on open:" + DlgBottom._ins.m_OnOpen);
        if(DlgBottom._ins.m_OnOpen)
        {
            _needOpenBottomNav = true;
            // The navigation stays closed while this dialog shows and is restored in OnHide.
            DlgBottom._ins.Close();
        }
        else
        {
            _needOpenBottomNav = false;
        }
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopRefreshCoinList", RefreshCoinList);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopBuyCoinSuccess", BuySuccess);
        // RefreshCoinList reads ShopGetCoinListResponse when the UI_ShopRefreshCoinList event
        // fires.
        IxsaRa.Singleton<TW_ShopMode>.Inst.GetShopCoinList();
    }
    
    private void BuySuccess(object b = null)
    {
        // Reads the selected entry, so _chooseIndex must be a valid index into the current list.
        CoinItem coinItem = IxsaRa.Singleton<TW_ShopMode>.Inst.ShopGetCoinListResponse.list[_chooseIndex];
        BuySuccessParam param = new BuySuccessParam();
        param.avatar = "";
        param.isShowAvatar = false;
        param.content = coinItem.moneyTitle;
        param.iconUrl = coinItem.icon;
        // Closes this dialog and pops it from UINameStack before the success dialog opens.
        OnCancelBtnClick(0, null);
        DlgBuySuccess._ins.Open(null, null, param);
    }
    
    private void RefreshCoinList(object b = null)
    {
        ShopGetCoinListResponse shopGetCoinListResponse = IxsaRa.Singleton<TW_ShopMode>.Inst.ShopGetCoinListResponse;
        // A null response leaves the item list unchanged.
        if(shopGetCoinListResponse != null)
        {
            // Stored before SetItemData runs, because each item loads its price icons from this
            // URL.
            _diamondCoinUrl = shopGetCoinListResponse.diamond_icon;
            for(int i = 0; i < shopGetCoinListResponse.list.Count; i++)
            {
                GameObject itemGo = UnityEngine.Object.Instantiate(_itemPrefab, _content.transform, false);
                itemGo.SetActive(true);
                // Only the first item starts switched on, which matches _chooseIndex = 0 below.
                if(i == 0)
                {
                    itemGo.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIToggle>().isOn = true;
                }
                itemGo.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIToggle>().value = i;
                SetItemData(itemGo.GetComponent<UIItem>(), shopGetCoinListResponse.list[i]);
            }
            _chooseIndex = 0;
            HttpLoad.inst.StartCoroutine(RebuildUI());
        }
    }
    
    public IEnumerator RebuildUI()
    {
        // Skips child 0; for each later child it waits 0.2 seconds, then turns the child off and
        // on again. With three children, the second is refreshed after 0.2 s and the third after
        // 0.4 s.
        for(int i = 0; i < _content.transform.childCount; i++)
        {
            if(i != 0)
            {
                Transform item = _content.transform.GetChild(i);
                yield return new WaitForSeconds(0.2f);
                item.gameObject.SetActive(false);
                item.gameObject.SetActive(true);
            }
        }
    }
    
    private void SetItemData(UIItem item, CoinItem data)
    {
        // Slots 3 to 8 of the item hold the animated icon, the title, and two icon/price pairs.
        // Both pairs get the diamond icon and the same price.
        HttpLoad.inst.LoadGif(data.icon, item.relatedGameObject[3].GetComponent<UIImage>());
        item.relatedGameObject[4].GetComponent<UIText>().SetText(data.moneyTitle);
        HttpLoad.inst.LoadImage(_diamondCoinUrl, item.relatedGameObject[5].GetComponent<UIImage>());
        item.relatedGameObject[6].GetComponent<UIText>().SetText(data.price);
        HttpLoad.inst.LoadImage(_diamondCoinUrl, item.relatedGameObject[7].GetComponent<UIImage>());
        item.relatedGameObject[8].GetComponent<UIText>().SetText(data.price);
    }
    
    private void OnConfirm(int a, object b)
    {
        CoinItem coinItem = IxsaRa.Singleton<TW_ShopMode>.Inst.ShopGetCoinListResponse.list[_chooseIndex];
        // The price string is converted to an int with ToInt32 before it is sent together with the
        // entry's money.
        IxsaRa.Singleton<TW_ShopMode>.Inst.ShopBuyCoins(coinItem.money, coinItem.price.ToInt32());
    }
    
    private void OnCancelBtnClick(int a, object b)
    {
        Close();
        // Pops only when this dialog is on top. TopUIName then follows the new top, and it is left
        // unchanged if the stack is empty.
        if(UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if(UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }
    
    public override void NativeBackBtnEvent(object b)
    {
        if(TopUIName == mz_Name)
        {
            OnCancelBtnClick(0, null);
        }
    }
}
