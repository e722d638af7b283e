/*
 * Talks to the shop HTTP endpoints, keeps the parsed results in public fields, and tells the UI by
 * dispatching named events through the event manager. Most calls format a URL from a constant
 * template, run AsyncGet, parse a RootResponse envelope, and stop on a nonzero error (silently, or
 * by opening the recharge dialog). On success they parse item.data into a typed payload. For
 * preloading, GetNavList must have stored its response before any wheat or mount page callback
 * runs, because their completion checks read navList[1] and navList[2]. ClearPreloadDataState
 * resets the counters and flags before a new preload round.
 */
using UnityEngine;
using Selrevio.Proto;
using LitJson;
using Newtonsoft.Json;
using Selrevio;
using System;
using System.Collections.Generic;
using Const = Selrevio.Const;
using Hall;

/// <summary>
/// Module singleton holding shop state shared by the hall UI; listeners read these public fields
/// after the matching event fires.
/// </summary>
public class TW_ShopMode : IxsaRa.ModuleBase<TW_ShopMode>
{
    /// <summary>
    /// Stays null until GetIndexV2 succeeds; a failed call leaves the previous value in place.
    /// </summary>
    public ShopIndexV2Response ShopIndexV2Response = null;
    /// <summary>
    /// Filled by GetNavList; the wheat and mount preload callbacks read its navList entries 1 and 2
    /// to know how many pages to expect.
    /// </summary>
    public ShopGetNavListResponse ShopGetNavListResponse = null;
    /// <summary>
    /// 麦
    /// </summary>
    public Dictionary<int, string> WheatChildPageIndexToId = new Dictionary<int, string>();
    /// <summary>
    /// 座驾
    /// </summary>
    public Dictionary<int, string> MountChildPageIndexToId = new Dictionary<int, string>();

    /// <summary>
    /// Null until GetShopCoinList succeeds; each success replaces it.
    /// </summary>
    public ShopGetCoinListResponse ShopGetCoinListResponse = null;
    /// <summary>
    /// wheatpage
    /// </summary>
    public Dictionary<string, List<ShopIndexByTypeV2>> WheatChildPageItemResponseDic = new Dictionary<string, List<ShopIndexByTypeV2>>();
    /// <summary>
    /// mountpage
    /// </summary>
    public Dictionary<string, List<ShopIndexByTypeV2>> MountChildPageItemResponseDic = new Dictionary<string, List<ShopIndexByTypeV2>>();

    /// <summary>
    /// Replaced wholesale by the nav list response's fragmentActive, not merged with earlier
    /// contents.
    /// </summary>
    public List<FragmentActive> FragmentActiveList = new List<FragmentActive>();

    /// <summary>
    /// These four flags become true only inside the success callbacks and go back to false only
    /// through ClearPreloadDataState.
    /// </summary>
    public bool IsIndexV2Loaded = false;  // 标记IndexV2接口是否已加载完成
    public bool IsNavListLoaded = false;  // 标记NavList接口是否已加载完成
    public bool IsWheatDataLoaded = false;  // 标记麦位数据是否已加载完成
    public bool IsMountDataLoaded = false;  // 标记座驾数据是否已加载完成
    /// <summary>
    /// These count successful page responses, not distinct navids, so fetching the same navid twice
    /// counts twice.
    /// </summary>
    private int _preloadWheatDataCount = 0;  // 记录已预加载的麦位数据个数
    private int _preloadMountDataCount = 0;  // 记录已预加载的座驾数据个数
    /// <summary>
    /// Per-navid markers that are only ever set true; a failed page leaves its key absent rather
    /// than false.
    /// </summary>
    public Dictionary<string, bool> WheatDataPreloadState = new Dictionary<string, bool>();  // 记录每个麦位数据的加载状态
    public Dictionary<string, bool> MountDataPreloadState = new Dictionary<string, bool>();  // 记录每个座驾数据的加载状态
    public override void Init()
    {
        base.Init();
    }
    /// <summary>
    /// Only delegates to the base; the cached responses, flags and dictionaries of this class are
    /// left as they are.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
    }
    /// <summary>
    /// Resets only the preload bookkeeping; the cached responses and page dictionaries survive, so
    /// pages already shown stay readable while a new preload runs.
    /// </summary>
    public void ClearPreloadDataState()
    {
        IsIndexV2Loaded = false;
        IsNavListLoaded = false;
        IsWheatDataLoaded = false;
        IsMountDataLoaded = false;
        _preloadMountDataCount = 0;
        _preloadWheatDataCount = 0;
        WheatDataPreloadState.Clear();
        MountDataPreloadState.Clear();
    }
    /// <summary>
    /// Fetches the shop index; on success it caches the result, marks it loaded and raises
    /// UI_ShopIndexV2.
    /// </summary>
    public void GetIndexV2()
    {
        string api = Const.LE_API_Hall.ShopIndexV2;
        HttpRequestUtil.AsyncGet(api, "", (json) =>
        {
            RootResponse item = JsonConvert.DeserializeObject<RootResponse>(json);
            // On a nonzero error nothing is dispatched and IsIndexV2Loaded stays false, so
            // anything waiting on the event or flag keeps waiting.
            if (item.error != 0)
            {
                return;
            }
            // Two-stage parse: the envelope first, then its data node is turned back into JSON
            // text and parsed into the typed payload.
            ShopIndexV2Response response = JsonConvert.DeserializeObject<ShopIndexV2Response>(item.data.ToString());
            this.ShopIndexV2Response = response;
            IsIndexV2Loaded = true;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopIndexV2", null);
        });
    }
    public void GetNavList()
    {
        string api = Const.LE_API_Hall.ShopGetNavList;
        HttpRequestUtil.AsyncGet(api, "", (json) =>
        {
            RootResponse item = JsonConvert.DeserializeObject<RootResponse>(json);
            if (item.error != 0)
            {
                return;
            }
            ShopGetNavListResponse response = JsonConvert.DeserializeObject<ShopGetNavListResponse>(item.data.ToString());
            this.ShopGetNavListResponse = response;
            // Set even if the payload parsed to null, in which case the wheat and mount completion
            // checks would dereference a null response.
            IsNavListLoaded = true;
            // When the payload is null, FragmentActiveList keeps its old contents.
            if (response != null)
            {
                FragmentActiveList = response.fragmentActive;
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopGetNavList", null);
        });
    }

    /// <summary>
    /// Preloads one wheat sub-page; the caller issues one call per second-level nav entry under
    /// navList[1].
    /// </summary>
    public void GetIndexV2ByTypeByWheat(string navid)
    {
        string api = string.Format(Const.LE_API_Hall.ShopIndexByTypeV2, "wheat", navid);
        HttpRequestUtil.AsyncGet(api, "", (json) =>
        {
            RootResponse item = JsonConvert.DeserializeObject<RootResponse>(json);
            if (item.error != 0)
            {
                return;
            }
            List<ShopIndexByTypeV2> response = JsonConvert.DeserializeObject<List<ShopIndexByTypeV2>>(item.data.ToString());
            // The indexer overwrites any earlier list for this navid instead of throwing on a
            // duplicate key.
            WheatChildPageItemResponseDic[navid] = response;
            // Example: with three entries under navList[1], the third successful reply makes the
            // count 3 and fires UI_NotifyWheatData once. If one request fails, the count stops at
            // 2 and the flag never sets. Further calls push the count past 3, so the event does
            // not repeat.
            _preloadWheatDataCount++;

            // 标记当前数据为已加载
            WheatDataPreloadState[navid] = true;

            // 所有麦位数据都预加载完成后，通知
            if (_preloadWheatDataCount == ShopGetNavListResponse.navList[1].twoNavList.Count)
            {
                IsWheatDataLoaded = true;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_NotifyWheatData", null);  // 通知主界面麦位数据加载完成
            }


        });
    }

    /// <summary>
    /// RefreshIndexV2ByTypeByWheat
    /// </summary>
    /// <param name="navid"></param>
    public void RefreshIndexV2ByTypeByWheat(string navid)
    {
        // Same fetch as the wheat preload, but it does not touch the counters or preload state and
        // only raises the generic refresh event.
        string api = string.Format(Const.LE_API_Hall.ShopIndexByTypeV2, "wheat", navid);
        HttpRequestUtil.AsyncGet(api, "", (json) =>
        {
            RootResponse item = JsonConvert.DeserializeObject<RootResponse>(json);
            if (item.error != 0)
            {
                return;
            }
            List<ShopIndexByTypeV2> response = JsonConvert.DeserializeObject<List<ShopIndexByTypeV2>>(item.data.ToString());
            WheatChildPageItemResponseDic[navid] = response;
            // 更新数据加载完成后再显示
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopRefreshViewByType", null);
        });
    }

    #region Mount
    /// <summary>
    /// RefreshIndexV2ByTypeByMount
    /// </summary>
    /// <param name="navid"></param>
    public void RefreshIndexV2ByTypeByMount(string navid)
    {
        // Mount pages use the "car" type in the same endpoint template as wheat pages.
        string api = string.Format(Const.LE_API_Hall.ShopIndexByTypeV2, "car", navid);
        HttpRequestUtil.AsyncGet(api, "", (json) =>
        {
            RootResponse item = JsonConvert.DeserializeObject<RootResponse>(json);
            if (item.error != 0)
            {
                return;
            }
            List<ShopIndexByTypeV2> response = JsonConvert.DeserializeObject<List<ShopIndexByTypeV2>>(item.data.ToString());
            MountChildPageItemResponseDic[navid] = response;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopRefreshViewByType", null);
        });
    }
    /// <summary>
    /// Unlike the wheat preload, this raises UI_ShopRefreshViewByType for every page and also
    /// raises the completion event once all pages have arrived.
    /// </summary>
    public void GetIndexV2ByTypeByMount(string navid)
    {
        string api = string.Format(Const.LE_API_Hall.ShopIndexByTypeV2, "car", navid);
        HttpRequestUtil.AsyncGet(api, "", (json) =>
        {
            RootResponse item = JsonConvert.DeserializeObject<RootResponse>(json);
            if (item.error != 0)
            {
                return;
            }
            List<ShopIndexByTypeV2> response = JsonConvert.DeserializeObject<List<ShopIndexByTypeV2>>(item.data.ToString());
            MountChildPageItemResponseDic[navid] = response;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopRefreshViewByType", null);

            _preloadMountDataCount++;
            MountDataPreloadState[navid] = true;

            // Mount pages are counted against navList[2], with the same equality rule as the wheat
            // pages.
            if (_preloadMountDataCount == ShopGetNavListResponse.navList[2].twoNavList.Count)
            {
                IsMountDataLoaded = true;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_NotifyMountData", null);  // 通知主界面座驾数据加载完成
            }

        });
    }
    #endregion

    /// <summary>
    /// Arguments fill the ShopBuyV2 template in order: type, buyType, id, num, money. A failed
    /// purchase opens the recharge dialog.
    /// </summary>
    public void ShopBuyV2(string type, int buyType, int id, int num, int money)
    {
        string api = string.Format(Const.LE_API_Hall.ShopBuyV2, type, buyType, id, num, money);
        HttpRequestUtil.AsyncGet(api, "", (json) =>
        {
            RootResponse item = JsonConvert.DeserializeObject<RootResponse>(json);
            if (item.error != 0)
            {
                TryDealWithBuyError(item.error_msg);
                return;
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopBuySuccess", null);
        });
    }

    /// <summary>
    /// Same endpoint and failure handling as ShopBuyV2; only the success event name differs, so
    /// listeners can tell a money pack purchase apart.
    /// </summary>
    public void ShopBuyMoneyPackV2(string type, int buyType, int id, int num, int money)
    {
        string api = string.Format(Const.LE_API_Hall.ShopBuyV2, type, buyType, id, num, money);
        HttpRequestUtil.AsyncGet(api, "", (json) =>
        {
            RootResponse item = JsonConvert.DeserializeObject<RootResponse>(json);
            if (item.error != 0)
            {
                TryDealWithBuyError(item.error_msg);
                return;
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopBuyMoneyPackSuccess", null);
        });
    }

    /// <summary>
    /// Same request again, reporting success as UI_ShopBuyPackSuccess.
    /// </summary>
    public void ShopBuyPackV2(string type, int buyType, int id, int num, int money)
    {
        string api = string.Format(Const.LE_API_Hall.ShopBuyV2, type, buyType, id, num, money);
        HttpRequestUtil.AsyncGet(api, "", (json) =>
        {
            RootResponse item = JsonConvert.DeserializeObject<RootResponse>(json);
            if (item.error != 0)
            {
                TryDealWithBuyError(item.error_msg);
                return;
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopBuyPackSuccess", null);
        });
    }

    /// <summary>
    /// Buys an item as a gift for uid through the ShopBuyV2Give template, logging the URL first.
    /// </summary>
    public void ShopBuyV2Give(string type, int buyType, int id, int num, int money, int uid)
    {
        string api = string.Format(Const.LE_API_Hall.ShopBuyV2Give, type, buyType, id, num, money, uid);
        Debugger.Log("ShopBuyV2Give:" + api);
        HttpRequestUtil.AsyncGet(api, "", (json) =>
        {
            if (AppConst.IS_DEV)
            {
                RootResponse item = JsonConvert.DeserializeObject<RootResponse>(json);
                if (item.error != 0)
                {
                    TryDealWithBuyError(item.error_msg);
                    return;
                }
            }
            else
            {
                RootResponse item = JsonConvert.DeserializeObject<RootResponse>(json);
                if (item.error != 0)
                {
                    TryDealWithBuyError(item.error_msg);
                    return;
                }
            }
            // Success raises the same UI_ShopBuySuccess event as a normal purchase, so listeners
            // cannot tell a gift from a purchase by the event alone.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopBuySuccess", null);
        });
    }

    /// <summary>
    /// Loads the coin list; a failure here also opens the recharge dialog through the buy-error
    /// path.
    /// </summary>
    public void GetShopCoinList()
    {
        string api = Const.LE_API_Hall.ShopCoinList;
        HttpRequestUtil.AsyncGet(api, "", (json) =>
        {
            RootResponse item = JsonConvert.DeserializeObject<RootResponse>(json);
            if (item.error != 0)
            {
                TryDealWithBuyError(item.error_msg);
                return;
            }
            ShopGetCoinListResponse response = JsonConvert.DeserializeObject<ShopGetCoinListResponse>(item.data.ToString());
            ShopGetCoinListResponse = response;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopRefreshCoinList", null);
        });
    }

    public void ShopBuyCoins(int money, int price)
    {
        string api = string.Format(Const.LE_API_Hall.ShopBuyCoins, money, price);
        HttpRequestUtil.AsyncGet(api, "", (json) =>
        {
            RootResponse item = JsonConvert.DeserializeObject<RootResponse>(json);
            if (item.error != 0)
            {
                // A failed coin purchase opens the same recharge dialog in mode 1 that
                // TryDealWithBuyError opens.
                DlgIosRecharge._ins.Open(null, null, new DlgAndroidRecharge.RechargeData()
                {
                    CurMode = 1
                });
                return;
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopBuyCoinSuccess", null);
        });
    }

    /// <summary>
    /// The event fires on both paths; a null payload means failure, so listeners must handle null.
    /// </summary>
    public void ShopGetFriendList()
    {
        string api = Const.LE_API_Hall.ShopGetFriendList;
        HttpRequestUtil.AsyncGet(api, "", (json) =>
        {
            RootResponse item = JsonConvert.DeserializeObject<RootResponse>(json);
            if (item.error != 0)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopGetFriendList", null);
                return;
            }
            ShopGetFriendListResponse response = JsonConvert.DeserializeObject<ShopGetFriendListResponse>(item.data.ToString());
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopGetFriendList", response);
        });
    }

    /// <summary>
    /// Fetches one item's details for a type, id and uid and passes them as the event payload; a
    /// failure is silent.
    /// </summary>
    public void ShopGetInfoV2(string type, int id, int uid)
    {
        string api = string.Format(Const.LE_API_Hall.ShopGetInfoV2, type, id, uid);
        HttpRequestUtil.AsyncGet(api, "", (json) =>
        {
            RootResponse item = JsonConvert.DeserializeObject<RootResponse>(json);
            if (item.error != 0)
            {
                return;
            }
            ShopIndexByTypeV2 response = JsonConvert.DeserializeObject<ShopIndexByTypeV2>(item.data.ToString());
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopGetInfoV2", response);
        });
    }

    public void SearchUserByType(string kw)
    {
        string api = string.Format(Const.LE_API_Hall.SearchUserByType, kw);
        HttpRequestUtil.AsyncGet(api, "", (json) =>
        {
            // This endpoint is not wrapped in the RootResponse envelope: the whole JSON parses
            // into SearchUserByTypeResponse and success is checked on code, not error.
            SearchUserByTypeResponse item = JsonConvert.DeserializeObject<SearchUserByTypeResponse>(json);
            if (item.code != 0)
            {
                // A null payload signals a failed search to listeners.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopSearchUserByType", null);
                return;
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopSearchUserByType", item);
        });
    }

    /// <summary>
    /// Sets the wear status of an item; the result is shown only as a toast plus an event carrying
    /// the whole response.
    /// </summary>
    public void ShopWear(string type, int id, int status)
    {
        string api = string.Format(Const.LE_API_Hall.ShopWear, type, id, status);
        HttpRequestUtil.AsyncGet(api, "", (json) =>
        {
            ShopWearResponse item = JsonConvert.DeserializeObject<ShopWearResponse>(json);
            if (item.error != 0)
            {
                UIHallUtils.ShowToast("佩戴失败");
                return;
            }
            // On success the toast shows the server's error_msg field, which here carries the
            // message text.
            UIHallUtils.ShowToast(item.error_msg);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ShopWearSuccess", item);
        });
    }

    /// <summary>
    /// Every buy-failure path routed here opens the recharge dialog in mode 1, whatever message the
    /// server returned.
    /// </summary>
    public void TryDealWithBuyError(string tip)
    {
        DlgIosRecharge._ins.Open(null, null, new DlgAndroidRecharge.RechargeData()
        {
            CurMode = 1
        });
    }
}
