/*
 * Runs the shop dialog, which has a recommend and gift-pack page followed by wheat and mount item
 * pages inside one paged view. On show it subscribes to shop events and asks the shop model
 * singleton for the index and nav-list data, while a full-screen loading dialog stays up. Each
 * response event redraws part of the view. The first nav-list response also builds the
 * second-level tabs and one page per wheat and mount nav, and starts a per-nav item request for
 * each. CheckLoadState closes the loading dialog only once all four load flags are set. Clicks
 * open buy, exchange or description popups, and purchase or wear events trigger a fresh request
 * for both data sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Game;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;

public class DlgShoppingMall : DlgBase
{
    /// <summary>
    /// Shared instance used both by other dialogs and by this class's own callers.
    /// </summary>
    public static DlgShoppingMall _ins = new DlgShoppingMall();

    private PageMgr _pageView;

    /// <summary>
    /// Container whose children are reused or trimmed on each recommend refresh.
    /// </summary>
    private GameObject _recommendContent;
    private GameObject _recommendContentItemPrefab;
    /// <summary>
    /// Container whose first three children are kept and whose later children are rebuilt as pack
    /// items on every refresh.
    /// </summary>
    private GameObject _packContent;
    private GameObject _packItemPrefab;

    private GameObject _wheatTypeItem;
    private GameObject _wheatTableNavContent;
    private GameObject _wheatPageItemPrefab;
    private GameObject _wheatChildPageContent;
    private GameObject _topContent;
    private GameObject _giftPack;
    private KaiHeiPageView _wheatPageView;

    /// <summary>
    /// Row of second-level tabs. It is hidden on show and on the recommend page, and shown on the
    /// wheat and mount pages.
    /// </summary>
    private GameObject _toTwoNavTab;
    
    private GameObject _mountTypeItem;
    private GameObject _mountTableNavContent;
    private GameObject _mountPageItemPrefab;
    private GameObject _mountChildPageContent;
    private ShopPageView _mountPageView;
    
    /// <summary>
    /// Maps a wheat navid to its page GameObject. The dictionary is filled once when the tabs are
    /// first built, and ShowWheatChildPage ignores navids that are not in it.
    /// </summary>
    private Dictionary<string, GameObject> _wheatChildPageDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// Items currently shown in the active child page. ShowMountChildPage also writes mount items
    /// here, so OnWheatChildPageItemUpdate and the click handlers serve both wheat and mount pages
    /// from this list.
    /// </summary>
    public List<ShopIndexByTypeV2> WheatChildPageItemList = new List<ShopIndexByTypeV2>();

    private Dictionary<string, GameObject> _mountChildPageDic = new Dictionary<string, GameObject>();
    private List<ShopIndexByTypeV2> _mountChildPageItemList = new List<ShopIndexByTypeV2>();

    /// <summary>
    /// Coin balance as the nav-list response gives it, stored by RefreshBottomAssetView.
    /// </summary>
    public string m_coinNum;

    public int m_fragment;
    /// <summary>
    /// 0商城 1小麦 2座驾
    /// </summary>
    public int pageType = 0;
    /// <summary>
    /// Navid of the child page shown last. RefreshViewByType and RefreshWheatTabAndChildPage use it
    /// to re-request or redraw that page.
    /// </summary>
    private string _currentNavId;

    /// <summary>
    /// Id of the item last opened in the buy popup. The refresh handlers look it up in new data so
    /// that the open popup can be updated.
    /// </summary>
    private int _refreshShopId;

    /// <summary>
    /// Rewards of the pack last opened for purchase, shown by ShopBuyPackSuccess once the purchase
    /// succeeds.
    /// </summary>
    private List<Reward> _currentChooseRewards;

    /// <summary>
    /// Money-pack recommend item last clicked. ShopBuyMoneyPackSuccess reads its title and first
    /// money entry for the success dialog.
    /// </summary>
    private Datuma _currentChooseRecommendItem;
    protected override string daDianName => "shop";

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        // Marks the shop as the page the chat room is hidden behind, then loads the prefab and
        // covers it with the loading dialog until CheckLoadState finds every data set loaded. The
        // dialog name is pushed so GoBack can pop it later.
        StatusBarController.Inst.Show();
        DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.Shop;
        base.LoadPrefab("DlgShoppingMall", closeF, trs);
        DlgFullScreenLoading._ins.Open();
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject Go)
    {
        // The prefab's related objects are read by fixed position, so reordering them in the
        // prefab breaks every assignment below.
        var components = m_Dlg.relatedGameObject;
        _recommendContent = components[0];
        _packContent = components[1];
        _recommendContentItemPrefab = components[2];
        _packItemPrefab = components[3];
        m_Cmp["Bottom"] = components[4].GetComponent<UIItem>();
        
        _wheatTypeItem = components[8];
        _wheatTableNavContent = components[7];
        _wheatPageItemPrefab = components[5];
        _wheatChildPageContent = components[6];
        _wheatPageView = components[9].GetComponent<KaiHeiPageView>();
        
        _mountTypeItem = components[15];
        _mountTableNavContent = components[14];
        _mountPageItemPrefab = components[12];
        _mountChildPageContent = components[13];
        _mountPageView = components[16].GetComponent<ShopPageView>();
        
        _toTwoNavTab = components[19];
        
        _pageView = components[17].GetComponent<PageMgr>();

        _giftPack = components[20];
        _topContent = components[18];
        m_Cmp["TitleToggleGroup"] = components[11].GetComponent<UIItem>();
        // Handlers are registered under numeric pairs. The UI handlers below receive the sender's
        // value as their second argument, which is null-checked and converted to an index where
        // needed.
        SetEvent(53, 200, OnWheatChildPageItemUpdate);
        SetEvent(22, 60, OnShopToggle);
        SetEvent(10, 157, GoBack);
        SetEvent(22, 100, OnWheatPageToggleClick);
        SetEvent(10, 1000, RecommendItemClick);
        SetEvent(10, 2000, WheatItemClick);
        SetEvent(10, 200, CoinAssetClick);
        SetEvent(10, 300, OnDiamondClick);
        SetEvent(10, 500, OnDressingUpClick);
        SetEvent(10, 600, OnFragmentClick);
        SetEvent(160, 700, OnPageChange);
        SetEvent(10, 800, OnPackItemClick);
        SetEvent(10, 900, OnPackClick);
        SetEvent(10, 1100, OnUseButtonClick);
        SetEvent(10, 1200, OnRecommendUseButtonClick);
    }

    private void OnRecommendUseButtonClick(int a, object b)
    {
        // Index into dataList.data. Only wheat and car items can be worn, and the wear is sent
        // with the item's user prop id.
        if (b == null) return;
        var index = Convert.ToInt32(b);
        var data = IxsaRa.Singleton<TW_ShopMode>.Inst.ShopIndexV2Response.dataList.data[index];
        if (data.type == "wheat" || data.type == "car")
        {
            IxsaRa.Singleton<TW_ShopMode>.Inst.ShopWear(data.type, data.userPorpId, 1);
        }
    }

    private void OnUseButtonClick(int a, object b)
    {
        // The value here is a user prop id, not a list position. The item is found by matching
        // userPorpId in the current child page list.
        if (b == null) return;
        var index = Convert.ToInt32(b);
        var data = WheatChildPageItemList.Find(c => c.userPorpId == index);
        IxsaRa.Singleton<TW_ShopMode>.Inst.ShopWear(data.type, data.userPorpId, 1);
        Debugger.Log("OnUseButtonClick:" + data.userPorpId+"  type:"+data.type);
    }
    
    private void OnPackClick(int a, object b)
    {
        
        // Index into pack.data. A pack whose purchases today have reached allowBuyNum shows the
        // limit toast and opens nothing.
        if (b == null) return;
        var index = Convert.ToInt32(b);
        Debugger.Log("onPackClick:"+index);
        var data = IxsaRa.Singleton<TW_ShopMode>.Inst.ShopIndexV2Response.pack.data[index];
        if (data.todayBuyNum >= data.allowBuyNum)
        {
            UIHallUtils.ShowToast("今日该礼包已达限购次数");
            return;
        }
        // Saved before the popup opens so the pack-success handler can show what was bought.
        _currentChooseRewards = data.rewardList;
        var dlgExchangePopUpWindowData = new DlgExchangePopUpWindowData
        {
            id = data.id,
            title = data.title,
            type = data.type,
            payType = data.payType,
            typeTitle = data.typeTitle,
            payTypeTitle = data.payTypeTitle,
            ChooseMoneyListByType = data.moneyList[0]
        };
        DlgExchangePopUpWindow._ins.Open(null, null, dlgExchangePopUpWindowData);
    }
    
    private void OnPackItemClick(int a, object b)
    {
        if (b == null) return;
        // The button value packs two indexes as pack index × 10 + reward index (see
        // SetPackItemData). For example, 23 gives pack 2 and reward 3. The scheme works only while
        // a pack has at most ten rewards.
        var id = Convert.ToInt32(b);
        var index = id / 10;
        var index2 = id % 10;
        var data = IxsaRa.Singleton<TW_ShopMode>.Inst.ShopIndexV2Response.pack.data[index].rewardList[index2];
        var descriptionData = new DlgShopPackDescriptionData
        {
            icon = data.icon,
            content = data.name + " ×" + data.num + data.unit
        };
        DlgShopPackDescription._ins.Open(null, null, descriptionData);
    }

    private void OnPageChange(int a, object b)
    {
        // The page view sends an object array whose first element is the new page index. Page 0 is
        // recommend, page 1 is the first wheat page, and later pages go through
        // OnWheatChildPageChanged shifted down by one.
        var index = (int) (b as object[])[0];
        if (index == 0)
        {
            Debugger.Log("=======================");
            // Back on the recommend page, the first title toggle is selected and the tab row is
            // hidden.
            Tp<UIItem>.Get(m_Cmp["TitleToggleGroup"]).relatedGameObject[0].GetComponent<UIToggle>().isOn = true;
            _toTwoNavTab.SetActive(false);
            
        }else if (index == 1)
        {
            _toTwoNavTab.SetActive(true);
            Tp<UIItem>.Get(m_Cmp["TitleToggleGroup"]).relatedGameObject[1].GetComponent<UIToggle>().isOn = true;
            // Shows the first wheat child page and then selects the first real tab; child 0 of the
            // tab container is skipped.
            OnPageChanged(index);
            var itemToggle = _wheatTableNavContent.transform.GetChild(index).GetComponent<UIItem>();
            itemToggle.relatedGameObject[2].GetComponent<UIToggle>().isOn = true;
            itemToggle.relatedGameObject[2].GetComponent<UIToggle>().value = 0;
        }
        else
        {
            
            Tp<UIItem>.Get(m_Cmp["TitleToggleGroup"]).relatedGameObject[2].GetComponent<UIToggle>().isOn = true;
            _toTwoNavTab.SetActive(true);
            
            // Page 2 becomes child index 1, page 5 becomes index 4 (the first mount page), and
            // page 6 becomes index 5 (the second mount page).
            OnWheatChildPageChanged(index-1);
            RefreshWheatTabAndChildPage();
        }
        
    }

    private void OnFragmentClick(int a, object b)
    {
        DlgFragmentActivity._ins.Open();
    }

    private void OnDressingUpClick(int a, object b)
    {
        Debugger.Log("OnDressingUpClick");
        DlgPersonalDress._ins.Open(null, null, 1);
    }

    private void OnDiamondClick(int a, object b)
    {
        // Opens the recharge dialog in mode 1 through the iOS recharge dialog, passing the Android
        // dialog's data type.
        DlgIosRecharge._ins.Open(null, null, new DlgAndroidRecharge.RechargeData() { CurMode = 1});
    }

    private void CoinAssetClick(int a, object b)
    {
        DlgCoinCharge._ins.Open();
    }

    private void RecommendItemClick(int a, object b)
    {
        // Index into dataList.data. Money packs go to the exchange popup and are subject to the
        // daily limit. Wheat and car items go to the buy popup, and other types do nothing.
        if (b == null) return;
        var index = Convert.ToInt32(b);
        Debugger.Log("RecommendItemClick");
        var data = IxsaRa.Singleton<TW_ShopMode>.Inst.ShopIndexV2Response.dataList.data[index];
        if (data.type == "money_pack")
        {
            // Stored before the limit check, so the last clicked money pack is remembered even
            // when the toast blocks the purchase.
            _currentChooseRecommendItem = data;
            if (data.todayBuyNum >= data.allowBuyNum)
            {
                UIHallUtils.ShowToast("今日该礼包已达限购次数");
                return;
            }
            var dlgExchangePopUpWindowData = new DlgExchangePopUpWindowData
            {
                id = data.id,
                title = data.title,
                type = data.type,
                payType = data.payType,
                typeTitle = data.typeTitle,
                payTypeTitle = data.payTypeTitle,
                ChooseMoneyListByType = data.moneyList[0]
            };
            DlgExchangePopUpWindow._ins.Open(null, null, dlgExchangePopUpWindowData);
        }else if (data.type == "wheat" || data.type == "car")
        {
            var item = data;
            var dlgBuyPopUpWindowData = new DlgBuyPopUpWindowData()
            {
                icon = item.icon,
                id = item.id,
                intro = item.intro,
                money_empty_title = item.money_empty_title,
                money_empty_url = item.money_empty_url,
                state = item.state,
                timelength = item.timelength,
                title = item.title,
                type = item.type,
                moneyList = item.moneyList,
                payType = item.payType,
                typeTitle = item.typeTitle,
                vipTitle = item.vipTitle,
                payTypeTitle = item.payTypeTitle,
                userPropId = item.userPorpId,
                svgaApp = item.svga_app,
                attr = item.attr
            };
            // Remembered so that RefreshRecommend can push updated data for this item into the
            // open buy popup.
            _refreshShopId = item.id;

            
            DlgBuyPopUpWindow._ins.Open(null, null, dlgBuyPopUpWindowData);
            
            
        }
        
    }

    private void WheatItemClick(int a, object b)
    {
        if (b == null) return;
        var index = Convert.ToInt32(b);
        // Position in WheatChildPageItemList, the list of the child page currently shown, which
        // may be wheat or mount.
        var item = WheatChildPageItemList[index];
        var dlgBuyPopUpWindowData = new DlgBuyPopUpWindowData()
        {
            icon = item.icon,
            id = item.id,
            intro = item.intro,
            money_empty_title = item.money_empty_title,
            money_empty_url = item.money_empty_url,
            state = item.state,
            timelength = item.timelength,
            title = item.title,
            type = item.type,
            moneyList = item.moneyList,
            payType = item.payType,
            typeTitle = item.typeTitle,
            vipTitle = item.vipTitle,
            payTypeTitle = item.payTypeTitle,
            userPropId = item.userPorpId,
            svgaApp = item.svga_app,
            attr = item.attr
        };
        // Lets RefreshViewByType find this item again after the data changes and refresh the
        // popup.
        _refreshShopId = item.id;
        DlgBuyPopUpWindow._ins.Open(null, null, dlgBuyPopUpWindowData);
        Debugger.Log("WheatItemClick:" + index);
    }

    private void OnWheatPageToggleClick(int a, object b)
    {
        // Tab values are child page indexes, and page 0 of the view is the recommend page. Tab
        // value 0 therefore scrolls to page 1, and tab value 4 (the first mount tab) to page 5.
        var index = Convert.ToInt32(b);
        Debugger.Log("OnRoomTypeClick:" + index);
        // 滚动到对应的pageItem
        _pageView.Page2Index(index + 1);
    }

    private void OnShopToggle(int a, object b)
    {
        Debugger.Log("GameTogetherToggleClick:" + b);
        var index = (int) b;
        // Title toggle 0 means the recommend page. It sets pageType 0 so the fragment slot is
        // hidden.
        if (index == 0)
        {
            pageType = 0;
            _pageView.Page2Index(0);
            RefreshFragmentAssetView();
            return;
        }

        if (index == 1)
        {
           
            // The same tab objects serve both wheat and mount, so the title toggle renumbers them.
            // Wheat tabs take values 0, 1, 2… and mount tabs take 4, 5, 6…. Child 0 is skipped.
            for (int i = 1; i < _wheatTableNavContent.transform.childCount; i++)
            {
                _wheatTableNavContent.transform.GetChild(i).GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIToggle>().value = i-1;
            }
           
            _pageView.Page2Index(1);
            return;
        }

        if (index == 2)
        {
            for (int i = 1; i < _wheatTableNavContent.transform.childCount; i++)
            {
                _wheatTableNavContent.transform.GetChild(i).GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIToggle>().value = i-1+4;
            }
            // Page 5 is the first mount page when four wheat pages follow the recommend page,
            // matching the offset of 4 used in the tab values.
            _pageView.Page2Index(5);
        }
    }

    private void GoBack(int a, object b)
    {
        // The name is popped only when this dialog is on top of the stack, so closing from a lower
        // position leaves other entries alone.
        Close();
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
                TopUIName = UINameStack.Peek();
        }
    }

    protected override void OnEsc()
    {
        GoBack(0, null);
    }

    private void OnPageChanged(int index)
    {
        Debugger.Log("On PageChanged===============:"+index);
        // Only index 1 is handled, showing the first wheat nav if its items have arrived. The tab
        // refresh also re-requests the current nav.
        if (index == 1)
        {
            if (IxsaRa.Singleton<TW_ShopMode>.Inst.WheatChildPageItemResponseDic
                .ContainsKey(IxsaRa.Singleton<TW_ShopMode>.Inst.WheatChildPageIndexToId[0]))
            {
                ShowWheatChildPage(IxsaRa.Singleton<TW_ShopMode>.Inst.WheatChildPageIndexToId[0]);
            }
            RefreshWheatTabAndChildPage();
        }
    }

    private void OnWheatChildPageChanged(int index)
    {
        // Indexes 0–3 are wheat pages, and larger indexes are mount pages offset by 4. For
        // example, index 5 selects mount tab 1 and looks up MountChildPageIndexToId[1]. Both
        // branches renumber the shared tabs and switch the title toggle first.
        if (index <= 3)
        {
            for (int i = 1; i < _wheatTableNavContent.transform.childCount; i++)
            {
                _wheatTableNavContent.transform.GetChild(i).GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIToggle>().value = i-1;
            }
            Tp<UIItem>.Get(m_Cmp["TitleToggleGroup"]).relatedGameObject[1].GetComponent<UIToggle>().isOn = true;
            var itemToggle = _wheatTableNavContent.transform.GetChild(index+1).GetComponent<UIItem>();
            itemToggle.relatedGameObject[2].GetComponent<UIToggle>().isOn = true;
            // The selected tab keeps the full child index, so a mount tab stores 5 rather than 1.
            itemToggle.relatedGameObject[2].GetComponent<UIToggle>().value = index;
            // The page is drawn only once its item response exists in the model, otherwise the
            // page keeps its current state until the next refresh.
            if (IxsaRa.Singleton<TW_ShopMode>.Inst.WheatChildPageItemResponseDic
                .ContainsKey(IxsaRa.Singleton<TW_ShopMode>.Inst.WheatChildPageIndexToId[index]))
            {
                ShowWheatChildPage(IxsaRa.Singleton<TW_ShopMode>.Inst.WheatChildPageIndexToId[index]);
            }
        }
        else
        {
            Debugger.Log("nWheatChildPageChanged:"+index);
            for (int i = 1; i < _wheatTableNavContent.transform.childCount; i++)
            {
                _wheatTableNavContent.transform.GetChild(i).GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIToggle>().value = i-1+4;
            }
            Tp<UIItem>.Get(m_Cmp["TitleToggleGroup"]).relatedGameObject[2].GetComponent<UIToggle>().isOn = true;
            var index2 = index - 4;
            var itemToggle = _wheatTableNavContent.transform.GetChild(index2+1).GetComponent<UIItem>();
            itemToggle.relatedGameObject[2].GetComponent<UIToggle>().isOn = true;
            itemToggle.relatedGameObject[2].GetComponent<UIToggle>().value = index;
            if (IxsaRa.Singleton<TW_ShopMode>.Inst.MountChildPageItemResponseDic
                .ContainsKey(IxsaRa.Singleton<TW_ShopMode>.Inst.MountChildPageIndexToId[index2]))
            {
                ShowMountChildPage(IxsaRa.Singleton<TW_ShopMode>.Inst.MountChildPageIndexToId[index2]);
            }
        }
    }

    private void OnMountChildPageChanged(int index)
    {
        // The tab child is index + 1 because child 0 of the nav container is not a tab.
        _mountTableNavContent.transform.GetChild(index+1).GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIToggle>().isOn = true;
        if (IxsaRa.Singleton<TW_ShopMode>.Inst.MountChildPageItemResponseDic
            .ContainsKey(IxsaRa.Singleton<TW_ShopMode>.Inst.MountChildPageIndexToId[index]))
        {
            ShowMountChildPage(IxsaRa.Singleton<TW_ShopMode>.Inst.MountChildPageIndexToId[index]); 
        }
    }

    private void ShowWheatChildPage(string navid)
    {
        // Navids not built by RefreshWheatTabAndChildPage are ignored without changing pageType.
        if (_wheatChildPageDic.ContainsKey(navid))
        {
            // Sets the mode to wheat, updates the fragment slot and makes this nav's list the one
            // the item callbacks read.
            pageType = 1;
            RefreshFragmentAssetView();
            _currentNavId = navid;
            WheatChildPageItemList =
                IxsaRa.Singleton<TW_ShopMode>.Inst.WheatChildPageItemResponseDic[navid];
            var wrapContent = _wheatChildPageDic[navid].GetComponent<UIItem>().relatedGameObject[0]
                .GetComponent<UIWrapContent>();
            var noDataGo = _wheatChildPageDic[navid].GetComponent<UIItem>().relatedGameObject[2];
            var loadingGo = _wheatChildPageDic[navid].GetComponent<UIItem>().relatedGameObject[1];
            // An empty list shows related object 1 and hides object 2. A non-empty list swaps them
            // and sizes the wrap content to the item count, which drives
            // OnWheatChildPageItemUpdate for each visible row.
            if (WheatChildPageItemList.Count == 0)
            {
                noDataGo.SetActive(false);
                loadingGo.SetActive(true);
            }
            else
            {
                noDataGo.SetActive(true);
                loadingGo.SetActive(false);
                wrapContent.SetDataNum(WheatChildPageItemList.Count);
            }
        }
    }
    
    private void ShowMountChildPage(string navid)
    {
        if (_mountChildPageDic.ContainsKey(navid))
        {
            // Same as ShowWheatChildPage but for mount navs. pageType 2 makes the fragment slot
            // visible.
            pageType = 2;
            RefreshFragmentAssetView();
            _currentNavId = navid;
            WheatChildPageItemList =
                IxsaRa.Singleton<TW_ShopMode>.Inst.MountChildPageItemResponseDic[navid];
            var wrapContent = _mountChildPageDic[navid].GetComponent<UIItem>().relatedGameObject[0]
                .GetComponent<UIWrapContent>();
            var noDataGo = _mountChildPageDic[navid].GetComponent<UIItem>().relatedGameObject[2];
            var loadingGo = _mountChildPageDic[navid].GetComponent<UIItem>().relatedGameObject[1];
            if (WheatChildPageItemList.Count == 0)
            {
                noDataGo.SetActive(false);
                loadingGo.SetActive(true);
            }
            else
            {
                noDataGo.SetActive(true);
                loadingGo.SetActive(false);
                wrapContent.SetDataNum(WheatChildPageItemList.Count);
            }
        }
    }
    

    public override void OnHide(int Code)
    {
        // Removes every subscription that OnShow adds, so a hidden shop no longer reacts to shop
        // events.
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopIndexV2", RefreshShopRecommendView);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopGetNavList", RefreshBottomAssetView);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopBuyCoinSuccess", ShopBuyCoinSuccess);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopRefreshViewByType", RefreshViewByType);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopBuySuccess", ShopBuySuccess);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopBuyPackSuccess", ShopBuyPackSuccess);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopWearSuccess", ShopWearSuccess);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopRefreshRecommend", RefreshRecommend);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_ShopBuyMoneyPackSuccess", ShopBuyMoneyPackSuccess);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_FullScreenLoadFailClick", FullScreenLoadFailClick);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_NotifyWheatData", NotifyWheatData);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_NotifyMountData", NotifyMountData);
    }

    public override void OnShow()
    {
        base.OnShow();
        // The bottom bar is closed while the shop is visible.
        DlgBottom._ins.Close();
        // Subscribed before the requests below are sent, so their responses find these handlers in
        // place.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopIndexV2", RefreshShopRecommendView);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopGetNavList", RefreshBottomAssetView);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopBuyCoinSuccess", ShopBuyCoinSuccess);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopRefreshViewByType", RefreshViewByType);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopBuySuccess", ShopBuySuccess);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopBuyPackSuccess", ShopBuyPackSuccess);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopBuyMoneyPackSuccess", ShopBuyMoneyPackSuccess);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopWearSuccess", ShopWearSuccess);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_ShopRefreshRecommend", RefreshRecommend);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_FullScreenLoadFailClick", FullScreenLoadFailClick);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_NotifyWheatData", NotifyWheatData);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_NotifyMountData", NotifyMountData);
        IxsaRa.Singleton<TW_ShopMode>.Inst.GetIndexV2();
        IxsaRa.Singleton<TW_ShopMode>.Inst.GetNavList();
        RefreshFragmentAssetView();
        // The tab row stays hidden until a wheat or mount page is chosen.
        _toTwoNavTab.SetActive(false);
    }
    
    private void RefreshViewByType(object b = null)
    {
        // Redraws the current child page from the model for pageType 1 or 2. On the recommend page
        // only the popup lookup runs.
        Debugger.Log("RefreshViewByType:"+pageType+"  nav:"+_currentNavId);
        if (pageType == 1)
        {
            ShowWheatChildPage(_currentNavId);
        }else if (pageType == 2)
        {
            ShowMountChildPage(_currentNavId);
        }

        // If the item open in the buy popup is in the current list, its fresh fields are sent to
        // the popup as an event. A missing item sends nothing.
        var data = WheatChildPageItemList.Find(a => a.id == _refreshShopId);
        if (data != null)
        {
                var dlgBuyPopUpWindowData = new DlgBuyPopUpWindowData()
            {
                icon = data.icon,
                id = data.id,
                intro = data.intro,
                money_empty_title = data.money_empty_title,
                money_empty_url = data.money_empty_url,
                state = data.state,
                timelength = data.timelength,
                title = data.title,
                type = data.type,
                moneyList = data.moneyList,
                payType = data.payType,
                typeTitle = data.typeTitle,
                vipTitle = data.vipTitle,
                payTypeTitle = data.payTypeTitle,
                userPropId = data.userPorpId,
                attr = data.attr
            };
                
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopRefreshBuyPopUp", dlgBuyPopUpWindowData);
        }
    }

    private void ShopBuyCoinSuccess(object b = null)
    {
        Debugger.Log("ShopBuySuccess in mall1");
        // Both data sets are requested again, and the response events redraw the recommend view,
        // the balances and the current child page.
        IxsaRa.Singleton<TW_ShopMode>.Inst.GetIndexV2();
        IxsaRa.Singleton<TW_ShopMode>.Inst.GetNavList();
    }

    private void ShopBuySuccess(object b = null)
    {
        Debugger.Log("ShopBuySuccess in mall1");
        IxsaRa.Singleton<TW_ShopMode>.Inst.GetIndexV2();
        IxsaRa.Singleton<TW_ShopMode>.Inst.GetNavList();
    }
    
    private void ShopBuyPackSuccess(object b = null)
    {
        Debugger.Log("ShopBuySuccess in mall1");
        // Shows the rewards saved when the pack was clicked, then reloads the data.
        DlgBuyPackSuccess._ins.Open(null, null, _currentChooseRewards);
        IxsaRa.Singleton<TW_ShopMode>.Inst.GetIndexV2();
        IxsaRa.Singleton<TW_ShopMode>.Inst.GetNavList();
    }

    private void ShopBuyMoneyPackSuccess(object b = null)
    {
        Debugger.Log("ShopBuySuccess in mall1");
        // A success dialog is shown only when a money pack was chosen through RecommendItemClick.
        // Its text uses the first money entry, e.g. "Title(100coins)" for num 100 and unit
        // "coins".
        if (_currentChooseRecommendItem != null)
        {
            var buySuccessParam = new BuySuccessParam
            {
                avatar = "",
                isShowAvatar = false,
                iconUrl = _currentChooseRecommendItem.icon,
                isBuyMoneyPack = true,
                content = $"{_currentChooseRecommendItem.title}({_currentChooseRecommendItem.moneyList[0].num}{_currentChooseRecommendItem.moneyList[0].unit})"
            };
            DlgBuySuccess._ins.Open(null,null, buySuccessParam);

        }
        IxsaRa.Singleton<TW_ShopMode>.Inst.GetIndexV2();
        IxsaRa.Singleton<TW_ShopMode>.Inst.GetNavList();
    }
    private void ShopWearSuccess(object b = null)
    {
        IxsaRa.Singleton<TW_ShopMode>.Inst.GetIndexV2();
        IxsaRa.Singleton<TW_ShopMode>.Inst.GetNavList();
    }

    /// <summary>
    /// Raised by RefreshShopRecommendView while pageType is 0. It pushes updated data for the item
    /// last opened from the recommend list into the buy popup.
    /// </summary>
    private void RefreshRecommend(object b = null)
    {
        var data = IxsaRa.Singleton<TW_ShopMode>.Inst.ShopIndexV2Response.dataList.data.Find(a => a.id == _refreshShopId);
        if (data != null)
        {
            var dlgBuyPopUpWindowData = new DlgBuyPopUpWindowData()
            {
                icon = data.icon,
                id = data.id,
                intro = data.intro,
                money_empty_title = data.money_empty_title,
                money_empty_url = data.money_empty_url,
                state = data.state,
                timelength = data.timelength,
                title = data.title,
                type = data.type,
                moneyList = data.moneyList,
                payType = data.payType,
                typeTitle = data.typeTitle,
                vipTitle = data.vipTitle,
                payTypeTitle = data.payTypeTitle,
                userPropId = data.userPorpId,
                attr = data.attr
            };
            
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopRefreshBuyPopUp", dlgBuyPopUpWindowData);

        }
    }

    public void OnWheatChildPageItemUpdate(int a, object b)
    {
        // The wrap content passes the row's data index and its transform. Row views are cached per
        // transform in m_Cmp["bagTrs"], so each recycled transform is wrapped once.
        var obj = b as object[];
        var index = (int) obj[0];
        var trs = (Transform) obj[1];
        if (!m_Cmp.ContainsKey("bagTrs"))
        {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }

        var cur = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], trs);
        if (cur == null)
        {
            cur = WheatChildPageItem.Make(trs);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], cur);
        }

        ShopIndexByTypeV2 model = null;
        var list = WheatChildPageItemList;
        // An index beyond the list leaves the row as it was.
        if (list != null && index < list.Count)
        {
            model = list[index];
        }

        if (model != null) WheatChildPageItem.SetItem(cur, model, index);
    }
    
    public void OnMountChildPageItemUpdate(int a, object b)
    {
        var obj = b as object[];
        var index = (int) obj[0];
        var trs = (Transform) obj[1];
        if (!m_Cmp.ContainsKey("bagTrs"))
        {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }

        var cur = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], trs);
        if (cur == null)
        {
            cur = WheatChildPageItem.Make(trs);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], cur);
        }

        ShopIndexByTypeV2 model = null;
        // This reads its own mount list rather than WheatChildPageItemList, unlike the wheat
        // callback.
        var list = _mountChildPageItemList;
        if (list != null && index < list.Count)
        {
            model = list[index];
        }

        if (model != null) WheatChildPageItem.SetItem(cur, model, index);
    }
    
    public void RefreshBottomAssetView(object b = null)
    {
        Debugger.Log("ShopBuySuccess in mall2");
        // The nav-list response may be the last of the four loads, so the loading dialog is
        // checked first.
        CheckLoadState();
        var model = IxsaRa.Singleton<TW_ShopMode>.Inst.ShopGetNavListResponse;
        var bottomHelper = Tp<UIItem>.Get(m_Cmp["Bottom"]);
        var rtHelper = bottomHelper.GetComponent<RectTransform>();
        bottomHelper.relatedGameObject[0].GetComponent<UIText>().SetText(model.diamond + "");
        bottomHelper.relatedGameObject[1].GetComponent<UIText>().SetText(model.coin + "");
        // Coin and fragment values are kept on the instance after being written to the bottom bar
        // texts.
        m_coinNum = model.coin;
        m_fragment = model.fragment;
        bottomHelper.relatedGameObject[2].GetComponent<UIText>().SetText(model.fragment + "");
        LayoutRebuilder.ForceRebuildLayoutImmediate(rtHelper);
        var layoutGroups = rtHelper.GetComponentsInChildren<LayoutGroup>();

        // The bottom bar root is rebuilt once per layout group found beneath it.
        if (layoutGroups != null)
            for (int i = 0; i < layoutGroups.Length; i++)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(rtHelper);
            }

        // Re-requests the current child page and, on the first nav-list response, builds the tabs
        // and pages.
        RefreshWheatTabAndChildPage();
    }

    private void RefreshFragmentAssetView()
    {
        var bottomHelper = Tp<UIItem>.Get(m_Cmp["Bottom"]);
        // The fragment slot is visible only for pageType 2, and the layout is rebuilt so the bar
        // resizes around it.
        if (pageType == 2)
        {
            bottomHelper.relatedGameObject[3].gameObject.SetActive(true);
        }  
        else
        {
            bottomHelper.relatedGameObject[3].gameObject.SetActive(false);
        }

        var rtHelper = bottomHelper.rectTransform();
        LayoutRebuilder.ForceRebuildLayoutImmediate(rtHelper);
        var layoutGroups = rtHelper.GetComponentsInChildren<LayoutGroup>();

        if (layoutGroups != null)
            for (int i = 0; i < layoutGroups.Length; i++)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(rtHelper);
            }
    }
    
    

    private void RefreshWheatTabAndChildPage()
    {
        Debugger.Log("ShopBuySuccess in mall3:"+pageType+"  currentNavid:"+_currentNavId);
        // Wheat tabs come from nav entry 1 and mount pages from nav entry 2, so the response must
        // have at least three nav entries.
        var twoNavList = IxsaRa.Singleton<TW_ShopMode>.Inst.ShopGetNavListResponse.navList[1].twoNavList;
        if (pageType == 1)
        {
            // Requests fresh items for the current nav in the active mode. pageType 0 requests
            // nothing.
            IxsaRa.Singleton<TW_ShopMode>.Inst.RefreshIndexV2ByTypeByWheat(_currentNavId);
        }else if (pageType == 2)
        {
            IxsaRa.Singleton<TW_ShopMode>.Inst.RefreshIndexV2ByTypeByMount(_currentNavId);
        }
        // Tabs and pages are built only once. Any child beyond the first means the build has
        // already run, so later calls stop after the refresh request.
        if (_wheatTableNavContent.transform.transform.childCount > 1 ) return;
        for (var i = 0; i < twoNavList.Count; i++)
        {
            var item = UnityEngine.Object.Instantiate(_wheatTypeItem, _wheatTableNavContent.transform, false);
            item.SetActive(true);
            item.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>().SetText(twoNavList[i].title);
            item.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIText>().SetText(twoNavList[i].title);
            // Initial tab values are wheat indexes 0, 1, 2…, renumbered later by the title toggle.
            item.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIToggle>().value = i;
            var pageItem = UnityEngine.Object.Instantiate(_wheatPageItemPrefab, _topContent.transform, false);
            pageItem.SetActive(true);
            // Each page is added to the page view with its position in its own nav list.
            _pageView.AddChild(i,pageItem.transform);
            _wheatChildPageDic[twoNavList[i].navid] = pageItem;
            // Records navid by position, so OnPageChanged and OnWheatChildPageChanged can turn a
            // tab index back into a navid.
            IxsaRa.Singleton<TW_ShopMode>.Inst.WheatChildPageIndexToId[i] = twoNavList[i].navid;
            PreloadWheatChildPageItemList(twoNavList[i].navid);
        }
        // Mount pages are built right after the wheat pages, in the same pass.
        RefreshMountTabAndChildPage();
    }

    private void RefreshMountTabAndChildPage()
    {
        var twoNavList = IxsaRa.Singleton<TW_ShopMode>.Inst.ShopGetNavListResponse.navList[2].twoNavList;
        for (var i = 0; i < twoNavList.Count; i++)
        {
            // Mount pages are made from the wheat page prefab and parented under the same content,
            // so they follow the wheat pages in the paged view.
            var pageItem = UnityEngine.Object.Instantiate(_wheatPageItemPrefab, _topContent.transform, false);
            pageItem.SetActive(true);
            _pageView.AddChild(i,pageItem.transform);
            _mountChildPageDic[twoNavList[i].navid] = pageItem;
            // Same index-to-navid mapping as the wheat pages, read by OnWheatChildPageChanged and
            // OnMountChildPageChanged.
            IxsaRa.Singleton<TW_ShopMode>.Inst.MountChildPageIndexToId[i] = twoNavList[i].navid;
            PreloadMountChildPageItemList(twoNavList[i].navid);
        }
    }

    private void PreloadWheatChildPageItemList(string navId)
    {
        // Starts the item request for one wheat nav when its page is built.
        IxsaRa.Singleton<TW_ShopMode>.Inst.GetIndexV2ByTypeByWheat(navId);
    }
    
    private void PreloadMountChildPageItemList(string navId)
    {
        // Starts the item request for one mount nav when its page is built.
        IxsaRa.Singleton<TW_ShopMode>.Inst.GetIndexV2ByTypeByMount(navId);
    }
    
    private void RefreshShopRecommendView(object b = null)
    {
        
        var model = IxsaRa.Singleton<TW_ShopMode>.Inst.ShopIndexV2Response;
        // The index response may be the last load to finish, so the loading overlay is checked
        // before the view is rebuilt.
        CheckLoadState();
        Debugger.Log("RefreshShopRecommendView");
        if (model.dataList != null && model.dataList.data != null)
        {
            Debugger.Log($"超值礼包数量为:{model.pack.data.Count}");
            if (model.pack.data.Count == 0)
            {
                _giftPack.SetActive(false);
            }

            // Extra recommend rows are destroyed from the end, existing rows are reused, and
            // missing rows are cloned from the prefab. With 5 rows and 3 items, rows 4 and 3 are
            // destroyed and rows 0–2 are refilled.
            for (var i = _recommendContent.transform.childCount-1; i >= model.dataList.data.Count; i--)
            {
                UnityEngine.Object.Destroy(_recommendContent.transform.GetChild(i).gameObject);
            }
            
            for (var i = 0; i < model.dataList.data.Count; i++)
            {
                GameObject item = null;
                if (i < _recommendContent.transform.childCount)
                {
                    item = _recommendContent.transform.GetChild(i).gameObject;
                }
                else
                {
                    item = UnityEngine.Object.Instantiate(_recommendContentItemPrefab, _recommendContent.transform, false);
                }

                item.SetActive(true);
                SetRecommendItemData(item.GetComponent<UIItem>(), model.dataList.data[i], i);
                
            }
        }
        else
        {
            // Without recommend data, every row is removed.
            for (var i = _recommendContent.transform.childCount-1; i >= 0; i--)
            {
                UnityEngine.Object.Destroy(_recommendContent.transform.GetChild(i).gameObject);
            }
        }
        
        for (var i = _packContent.transform.childCount-1; i >= 0; i--)
        {
            // Children at positions 0–2 are fixed parts of the pack area. All later children are
            // destroyed and rebuilt from the current pack list.
            if (i > 2)
            {
                UnityEngine.Object.Destroy(_packContent.transform.GetChild(i).gameObject);
            }
        }
        
        if (model.pack != null && model.pack.data != null)
        {
            for (var i = 0; i < model.pack.data.Count; i++)
            {
                var item = UnityEngine.Object.Instantiate(_packItemPrefab, _packContent.transform, false);
                item.SetActive(true);
                // The button value is the pack's index in pack.data, which OnPackClick reads back.
                item.GetComponent<UIButton>().value = i;
                SetPackItemData(item.GetComponent<UIItem>(), model.pack.data[i], i);
                
            }
        }

        

        // Only the recommend page refreshes the buy popup through the recommend event.
        if (pageType == 0)
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopRefreshRecommend");
        }

       
    }

    private void SetPackItemData(UIItem item, Datuma data, int index)
    {
        // Price texts use the first money option. Both original and current prices are shown,
        // along with today's purchase count against the limit.
        HttpLoad.inst.LoadImage(data.icon, item.relatedGameObject[0].GetComponent<UIImage>());
        HttpLoad.inst.LoadImage(data.levelIcon, item.relatedGameObject[1].GetComponent<UIImage>());
        item.relatedGameObject[4].GetComponent<UIText>().SetText($"原价￥{data.moneyList[0].original_money}");
        item.relatedGameObject[5].GetComponent<UIText>().SetText($"限购 {data.todayBuyNum}/{data.allowBuyNum} 次");
        item.relatedGameObject[6].GetComponent<UIText>().SetText($"￥{data.moneyList[0].money}");
        if (data.rewardList != null)
        {
            for (var i = 0; i < data.rewardList.Count; i++)
            {
                // Each reward is cloned from template object 3 into container 2. Its button value
                // encodes pack and reward indexes for OnPackItemClick.
                var item2 = UnityEngine.Object.Instantiate(item.relatedGameObject[3], item.relatedGameObject[2].transform, false);
                item2.SetActive(true);
                item2.GetComponent<UIButton>().value = i + index * 10;
                SetPackItemDetailData(item2.GetComponent<UIItem>(), data.rewardList[i]);
            }
        }
    }

    private void SetPackItemDetailData(UIItem item, Reward reward)
    {
        UIImage image = item.relatedGameObject[0].GetComponent<UIImage>();
        var contentSizeFilter = item.relatedGameObject[0].GetComponent<ContentSizeFitter>();
        // Once the image has loaded, the layout is rebuilt to get its natural size. An image wider
        // or taller than 90 has its fitter released and is scaled to width 80 with its aspect
        // kept. For example, 120×180 gives a height of 180 / 120 × 80 = 120, so the size becomes
        // 80×120.
        HttpLoad.inst.LoadGif(reward.icon, image,()=>
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(image.rectTransform);
            var layoutGroups = image.rectTransform.GetComponentsInChildren<LayoutGroup>();

            if (layoutGroups != null)
                for (int i = 0; i < layoutGroups.Length; i++)
                {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(image.rectTransform);
                }
            Debugger.Log($"SetPackItemDetailData===:{image.rectTransform.sizeDelta.ToString()}");
            if (image.rectTransform.sizeDelta.y > 90 || image.rectTransform.sizeDelta.x > 90)
            {
                contentSizeFilter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                contentSizeFilter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
                var height = image.rectTransform.sizeDelta.y / image.rectTransform.sizeDelta.x * 80;
                image.rectTransform.sizeDelta = new Vector2(80, height);
            }
        });
        var color = new Color();
        // bg_color is parsed as given. The value "FF9D69" is parsed again with a leading "#", the
        // form ColorUtility.TryParseHtmlString reads as hex.
        ColorUtility.TryParseHtmlString(reward.bg_color, out color);
        item.relatedGameObject[2].GetComponent<UIImage>().color = color;
        if (reward.bg_color == "FF9D69")
        {
            var color2 = new Color();
            ColorUtility.TryParseHtmlString("#" + reward.bg_color, out color2);
            Debugger.Log("SetPackItemDetailData: "+color2);
            item.relatedGameObject[2].GetComponent<UIImage>().color = color2;
        }

        item.relatedGameObject[1].GetComponent<UIText>().SetText($"{reward.num}{reward.unit}");
    }

    private void SetRecommendItemData(UIItem item, Datuma data, int index)
    {
        // Both buttons carry the item's position in dataList.data, the index the recommend click
        // and use handlers read.
        item.relatedGameObject[7].GetComponent<UIButton>().value = index;
        item.relatedGameObject[10].GetComponent<UIButton>().value = index;
        // Wheat and voices items hide the static image and play an animation from icon. Other
        // types load icon_static into the image.
        if (data.type == "wheat" || data.type == "voices")
        {
            item.relatedGameObject[0].GetComponent<UIImage>().gameObject.SetActive(false);
            item.relatedGameObject[6].GetComponent<SvgaComponent>().PlaySvga(data.icon);;
        }
        else
        {
            var icon = item.relatedGameObject[0].GetComponent<UIImage>();
            HttpLoad.inst.LoadImage(data.icon_static, icon);
        }
        
        HttpLoad.inst.LoadImage(data.levelIcon, item.relatedGameObject[1].GetComponent<UIImage>());
        if (data.type == "wheat" || data.type == "voices")
        {
            item.relatedGameObject[2].GetComponent<UIText>().SetText(" ");
        }
        else
        {
            item.relatedGameObject[2].GetComponent<UIText>().SetText(data.level+"");
        }
        item.relatedGameObject[3].GetComponent<UIText>().SetText(data.title);

        // state 1 shows the label with the button text, and state 0 shows the use button. Any
        // other state shows the first money option's icon and amount, or the button text when
        // there is no money option.
        if (data.state == 1)
        {
            item.relatedGameObject[8].SetActive(false);
            item.relatedGameObject[10].SetActive(false);
            item.relatedGameObject[9].SetActive(true);
            item.relatedGameObject[9].GetComponent<UIText>().SetText(data.button);
        }else if (data.state == 0)
        {
            item.relatedGameObject[8].SetActive(false);
            item.relatedGameObject[10].SetActive(true);
            item.relatedGameObject[9].SetActive(false);
        }
        else
        {
            item.relatedGameObject[10].SetActive(false);
            if (data.moneyList != null && data.moneyList.Count > 0)
            {
                item.relatedGameObject[8].SetActive(true);
                item.relatedGameObject[9].SetActive(false);
                HttpLoad.inst.LoadImage(data.moneyList[0].icon, item.relatedGameObject[4].GetComponent<UIImage>());
                item.relatedGameObject[5].GetComponent<UIText>().SetText(data.moneyList[0].money+"");
            }
            else
            {
                item.relatedGameObject[8].SetActive(false);
                item.relatedGameObject[9].SetActive(true);
                item.relatedGameObject[9].GetComponent<UIText>().SetText(data.button);
            }
        }

        
    }

    private void NotifyWheatData(object b = null)
    {
        // A per-nav item response may complete the last load, so the overlay is checked again.
        CheckLoadState();
    }
    
    private void NotifyMountData(object b = null)
    {
        CheckLoadState();
    }

    /// <summary>
    /// Retries only the requests whose loaded flag is unset. Per-nav item requests are sent only
    /// for navids not yet in the model's preload state.
    /// </summary>
    private void FullScreenLoadFailClick(object b = null)
    {
        Debugger.Log("FullScreenLoadFailClick");
        if (!IxsaRa.Singleton<TW_ShopMode>.Inst.IsIndexV2Loaded)
        {
            IxsaRa.Singleton<TW_ShopMode>.Inst.GetIndexV2();
        }

        if (!IxsaRa.Singleton<TW_ShopMode>.Inst.IsNavListLoaded)
        {
            IxsaRa.Singleton<TW_ShopMode>.Inst.GetNavList();
        }
        if (!IxsaRa.Singleton<TW_ShopMode>.Inst.IsMountDataLoaded)
        {
            // This reads the stored nav-list response, so it depends on an earlier nav-list
            // response being present.
            var twoNavList = IxsaRa.Singleton<TW_ShopMode>.Inst.ShopGetNavListResponse.navList[2].twoNavList;
            for (var i = 0; i < twoNavList.Count; i++)
            {
                if (!IxsaRa.Singleton<TW_ShopMode>.Inst.MountDataPreloadState.ContainsKey(twoNavList[i].navid))
                {
                    
                    IxsaRa.Singleton<TW_ShopMode>.Inst.GetIndexV2ByTypeByMount(twoNavList[i].navid);
                }
            }
        }

        if (!IxsaRa.Singleton<TW_ShopMode>.Inst.IsWheatDataLoaded)
        {
            var twoNavList = IxsaRa.Singleton<TW_ShopMode>.Inst.ShopGetNavListResponse.navList[1].twoNavList;
            for (var i = 0; i < twoNavList.Count; i++)
            {
                if (!IxsaRa.Singleton<TW_ShopMode>.Inst.WheatDataPreloadState.ContainsKey(twoNavList[i].navid))
                {
                    
                    IxsaRa.Singleton<TW_ShopMode>.Inst.GetIndexV2ByTypeByWheat(twoNavList[i].navid);
                }
            }
        }
    }

    private void CheckLoadState()
    {
        var mode = IxsaRa.Singleton<TW_ShopMode>.Inst;
        Debugger.Log("CheckLoadState one:"+mode.IsIndexV2Loaded+" two:"+mode.IsNavListLoaded+"  three:"+mode.IsMountDataLoaded+" four:"+mode.IsWheatDataLoaded);
        // All four data sets must be loaded, and the loading dialog must be open, before it is
        // closed. A check run while the overlay is closed does nothing.
        if (mode.IsIndexV2Loaded 
            && mode.IsNavListLoaded 
            && mode.IsMountDataLoaded 
            && mode.IsWheatDataLoaded
            && DlgFullScreenLoading._ins.m_OnOpen)
        {
            DlgFullScreenLoading._ins.Close();
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // After base teardown, an OnMemClear event is sent to whichever handlers listen for it.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear");
    }
}
