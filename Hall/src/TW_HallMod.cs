/*
 * Hall-screen data loading: it fetches home-page navigation, room lists, rankings, entry tips and
 * search results over HTTP and keeps the parsed results in public fields for the UI.
 * PrepareHomepageData starts whichever of four preload requests have not finished. Each request's
 * callback calls CheckLoadState, which reports true once, when all four flags are set. The
 * per-request "requesting" flags are cleared on response or by a timer. Results reach other code
 * through the shared fields, callbacks, or named events on LE_Event_Mgr. The classes after the
 * module are JSON models for invite and tip payloads.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;
using IxsaRa;
using Newtonsoft.Json;
using Selrevio.Proto;
using Selrevio;
using IxsaRa.Utils;
using Const = Selrevio.Const;
using Hall;

public class TW_HallMod : ModuleBase<TW_HallMod>
{
    public string PreciousUrl;
    public string PreciousTitle;
    
    /// <summary>
    /// Room lists keyed by navigation id. PreloadChatRoomList and GetChatRoomListByIdFromHomPage
    /// overwrite the entry for an id when a newer list arrives.
    /// </summary>
    public Dictionary<int, List<RoomItemResponse>> RoomItemResponseDic = new Dictionary<int, List<RoomItemResponse>>();
    public Dictionary<int, int> KaiHeiPageIndexToId = new Dictionary<int, int>();
    /// <summary>
    /// Set only by GetAppNavV4NavNameAndIcon from the GetAppNav endpoint. PreloadChatRoomList reads
    /// it and does nothing while it is null.
    /// </summary>
    public RootGetAppNav RootGetAppNav;

    /// <summary>
    /// Guard for CheckLoadState, so onDataBack(true) fires at most once per PrepareHomepageData
    /// call even though up to five calls can see all four flags set.
    /// </summary>
    private bool hadExcuted = false;

    /// <summary>
    /// One of the four preload flags that CheckLoadState tests. This class only clears it, in
    /// CleanPreloadState.
    /// </summary>
    public bool UserInfoLoaded;
    public string LoginType_DaDian;

    public bool FindPeopleLoaded;
    public bool AppNavLoaded;
    public bool AppNavDetailLoaded;

    /// <summary>
    /// These three flags are read to drop a duplicate call while a request is in flight. Each is
    /// reset both in its response handler and in a timer, so a lost response cannot block later
    /// calls for good.
    /// </summary>
    private bool findPeopleRequesting;
    private bool appNavRequesting;
    private bool appNavDetailRequesting;
    /// <summary>
    /// Time of the last successful ChatroomTWGetIndexV1 response. It starts as DateTime.MinValue,
    /// so the first CheckHomePageKaiheiListNeedUpdate call always passes the 15-second check.
    /// </summary>
    private DateTime lastRoomlistRefreshTime;

    public override void Init()
    {
        base.Init();
        Debugger.Log("TW_HallMod Init");
    }

    /// <summary>
    /// Fires five independent requests on the user-message and player modules with null or fixed
    /// paging arguments. Their results are handled inside those modules, not here.
    /// </summary>
    public void PreLanuch()
    {
        Singleton<TW_UserMessageMod>.Inst.GetLatestAnnouncementAsync();
        Singleton<TW_UserMessageMod>.Inst.GetSysMessageResponseByPageAsync(0, 1, 1);
        Singleton<TW_UserMessageMod>.Inst.GetAnnouncementByPage(0, 1, 0, null);
        Singleton<TW_PlayerMod>.Inst.GetIndxInfo(null);
        Singleton<TW_PlayerMod>.Inst.GetMoney(null);
    }

    public override void Clear()
    {
        base.Clear();
        Debugger.Log("TW_HallMod Clear");
    }

    /// <summary>
    /// Closes the home dialog before opening the login dialog, then drops the socket connection.
    /// </summary>
    public void ReLogin()
    {
        //直接回到登录页面。
        DlgHomePage._ins.Close();
        DlgLogin._ins.Open(null, null, null);
        CommonSocketMgr.instance.DisConnect();
    }

    /// <summary>
    /// Clearing all four flags makes the next PrepareHomepageData issue all four preload requests
    /// again instead of reusing cached results.
    /// </summary>
    public void CleanPreloadState()
    {
        UserInfoLoaded = false;
        FindPeopleLoaded = false;
        AppNavLoaded = false;
        AppNavDetailLoaded = false;
    }

    //预加载各房间类型房间列表
    public void PreloadChatRoomList()
    {
        // Each item's id is captured per iteration. When several requests return in any order,
        // each list is stored under its own nav id; for example, ids 1 and 2 fill keys 1 and 2. A
        // failed response leaves the old entry in place, because GetChatRoomListById skips the
        // callback then.
        if (RootGetAppNav == null) return;
        foreach (Datum item in RootGetAppNav.data)
        {
            GetChatRoomListById(item.id, (data) =>
            {
                RoomItemResponseDic[item.id] = data;
            });
        }
    }

    public void GetHomeGiftRank(int typeId,Action<List<HomeGiftRankResponse>, HomeGiftRankResponse> callback)
    {

        // With typeId 3 this builds "typeid=3&limit=50&format=json". The limit is fixed at 50
        // entries.
        string GetHomeRankPar = "typeid=" + typeId +"&limit="+ 50+"&format=json";
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GET_HOME_RANK, GetHomeRankPar, (json) => {
            Debugger.Log(json);

            RootRankResponse RootHomeGiftRankResponse =
                JsonConvert.DeserializeObject<RootRankResponse>(json);

            // data is re-serialized with ToString and parsed again as a typed list. The owner
            // entry goes through the same two-step parse below.
            List<HomeGiftRankResponse> blankListHomeGiftRankResponse =
                JsonConvert.DeserializeObject<List<HomeGiftRankResponse>>(RootHomeGiftRankResponse.data.ToString());

            HomeGiftRankResponse homeGiftRankResponse = new HomeGiftRankResponse();
            // An absent owner or an empty JSON object "{}" yields a blank entry with uid -1, so
            // the callback always gets a non-null owner object to check.
            if (RootHomeGiftRankResponse.owner != null && !RootHomeGiftRankResponse.owner.ToString().Equals("{}"))
            {
                homeGiftRankResponse =
                    JsonConvert.DeserializeObject<HomeGiftRankResponse>(RootHomeGiftRankResponse.owner.ToString());
            }
            else {
                homeGiftRankResponse.uid = -1;
            }
            callback.SafeInvoke(blankListHomeGiftRankResponse, homeGiftRankResponse);
        }, null, false);
    }


    public void GetHomeCharmRank(int typeId, Action<List<HomeCharmRankResponse>, HomeCharmRankResponse> callback)
    {

        // Same query as the gift rank and the same 50-entry limit, against a different endpoint
        // constant.
        string GetHomeRankPar = "typeid=" + typeId + "&limit=" + 50 + "&format=json";
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GET_HOME_GIFT_RANK, GetHomeRankPar, (json) => {
            Debugger.Log(json);
            RootRankResponse RootHomeCharmRankResponse =
                    JsonConvert.DeserializeObject<RootRankResponse>(json);

            List<HomeCharmRankResponse> blankListHomeCharmRankResponse =
                JsonConvert.DeserializeObject<List<HomeCharmRankResponse>>(RootHomeCharmRankResponse.data.ToString());

            HomeCharmRankResponse homeCharmRankResponse = new HomeCharmRankResponse();
            if (RootHomeCharmRankResponse.owner != null && !RootHomeCharmRankResponse.owner.ToString().Equals("{}"))
            {
                homeCharmRankResponse =
                    JsonConvert.DeserializeObject<HomeCharmRankResponse>(RootHomeCharmRankResponse.owner.ToString());
            } else {
                // Here the "no owner" marker is id -1, not uid -1 as in GetHomeGiftRank, so
                // callers must check the matching field.
                homeCharmRankResponse.id = -1;
            }
            callback.SafeInvoke(blankListHomeCharmRankResponse, homeCharmRankResponse);
        }, null, false);
    }

    public void GetChatRoomListById(int id, Action<List<RoomItemResponse>> callback)
    {
        Debugger.Log("GetChatRoomListById==="+id);
        // For id 7 this yields "&navid=7&format=json".
        string par = "&navid=" + id+ "&format=json";
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GetRoomList, par, (data) =>
        {
            RootResponse root = JsonConvert.DeserializeObject<RootResponse>(data);
            // On a nonzero error the callback is not invoked at all, so callers get no signal of
            // failure.
            if (root.error == 0)
            {
                List<RoomItemResponse> blankList = JsonConvert.DeserializeObject<List<RoomItemResponse>>(root.data.ToString());
                callback(blankList);
            }
        });
    }

    /// <summary>
    /// Same request as GetChatRoomListById, but the result goes into RoomItemResponseDic. When
    /// isRefreshView is true, it also raises UI_GetAppNavRoomList with the id and the list as event
    /// arguments.
    /// </summary>
    public void GetChatRoomListByIdFromHomPage(int id,bool isRefreshView = false) {
        Debugger.Log("GetChatRoomListById==="+id);
        string par = "&navid=" + id+ "&format=json";
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GetRoomList, par, (data) =>
        {
            RootResponse root = JsonConvert.DeserializeObject<RootResponse>(data);
            if (root.error == 0)
            {
                List<RoomItemResponse> blankList = JsonConvert.DeserializeObject<List<RoomItemResponse>>(root.data.ToString());
                RoomItemResponseDic[id] = blankList;
                if (isRefreshView) LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GetAppNavRoomList",new object[]{id, blankList});
            }

        });
    }

    /// <summary>
    /// Resetting hadExcuted first lets this call report success again even if an earlier call
    /// already did. Only flags still false trigger requests. The user-info path calls ReLogin on
    /// failure instead of reporting false.
    /// </summary>
    public void PrepareHomepageData(Action<bool> onDataBack)
    {
        hadExcuted = false;
        if (!UserInfoLoaded) {
            Singleton<TW_PlayerMod>.Inst.GetIndxInfo(delegate(bool ret)
            {
                if (ret)
                {
                    CheckLoadState(onDataBack);
                } else
                {
                    ReLogin();
                }
            });
        }
        if (!AppNavLoaded) {
            GetAppNav(onDataBack);
        }
        if (!AppNavDetailLoaded) {
            GetAppNavV4NavNameAndIcon(onDataBack);
        }
        if (!FindPeopleLoaded) {
            GetChatRoomTWList(onDataBack);
        }

        // Covers the case where all four flags were already set: onDataBack(true) then fires at
        // once, before this method returns. If requests were started, this check does nothing and
        // a later response completes the set. A failing request may call onDataBack(false), and
        // more than one failure can each report false.
        CheckLoadState(onDataBack);
    }

    public HomePageChatRoomInfoResponse HomePageChatRoomInfoResponse;

    //首页-开服折叠推荐
    //每次进入房间停留时长大于15秒才刷新
    public void CheckHomePageKaiheiListNeedUpdate()
    {
        // AddMinutes(0.25) is 15 seconds. A refresh at time t blocks calls until after t+15s; a
        // call at t+10s does nothing and one at t+20s requests again.
        if (lastRoomlistRefreshTime.AddMinutes(0.25f) < DateTime.Now)
        {
            // Shares findPeopleRequesting with GetChatRoomTWList, since both hit the same endpoint
            // and write HomePageChatRoomInfoResponse.
            if (findPeopleRequesting) return;
            TimerManager.Instance.CreateTimer(TimerType.Thread, false, 3, () =>
            {
                findPeopleRequesting = false;
            });
            HttpRequestUtil.AsyncGet(Const.LE_API_Hall.ChatroomTWGetIndexV1, "", (json) =>
            {
                findPeopleRequesting = false;
                RootResponse root = JsonConvert.DeserializeObject<RootResponse>(json);
                // On error the timestamp is not updated, so the next call after the flag clears
                // will try again.
                if (root.error != 0)
                {
                    return;
                }

                HomePageChatRoomInfoResponse homePageChatRoomInfoResponse = JsonConvert.DeserializeObject<HomePageChatRoomInfoResponse>(root.data.ToString());
                HomePageChatRoomInfoResponse = homePageChatRoomInfoResponse;
                lastRoomlistRefreshTime = DateTime.Now;
                // Unlike GetChatRoomTWList, this path does not touch FindPeopleLoaded. It notifies
                // the UI through an event instead of a callback.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshChatRoomList", null);
            }, null, false);
        }
    }

    public void GetChatRoomTWList(Action<bool> onDataBack)
    {
        if (findPeopleRequesting) return;
        TimerManager.Instance.CreateTimer(TimerType.Thread, false, 3, () =>
        {
            findPeopleRequesting = false;
        });
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.ChatroomTWGetIndexV1, "", (json) =>
        {
            findPeopleRequesting = false;
            RootResponse root = JsonConvert.DeserializeObject<RootResponse>(json);
            if (root.error != 0)
            {
                onDataBack?.Invoke(false);
                return;
            }

            HomePageChatRoomInfoResponse homePageChatRoomInfoResponse = JsonConvert.DeserializeObject<HomePageChatRoomInfoResponse>(root.data.ToString());
            HomePageChatRoomInfoResponse = homePageChatRoomInfoResponse;
            // Both the flag and the timestamp are set on success only, so
            // CheckHomePageKaiheiListNeedUpdate measures its 15 seconds from this load.
            FindPeopleLoaded = true;
            lastRoomlistRefreshTime = DateTime.Now;
            CheckLoadState(onDataBack);
        }, null, false);
    }


    /// <summary>
    /// Loads from GetAppNavNew into RootGetAppNavFirst. GetAppNavV4NavNameAndIcon instead loads
    /// GetAppNav into RootGetAppNav and RootGetAppNavKaiHei.
    /// </summary>
    public void GetAppNav(Action<bool> onDataBack)
    {
        if (appNavRequesting) return;
        TimerManager.Instance.CreateTimer(TimerType.Thread, false, 3, () =>
        {
            appNavRequesting = false;

        });
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GetAppNavNew, "", (data) =>
        {
            appNavRequesting = false;
            RootGetAppNav root = JsonConvert.DeserializeObject<RootGetAppNav>(data);
            if (root.error != 0)
            {
                onDataBack?.Invoke(false);
                return;
            }
            AppNavLoaded = true;
            // The field is declared after the methods, together with RootGetAppNavKaiHei.
            RootGetAppNavFirst = root;
            CheckLoadState(onDataBack);
        }, null, false);
    }

    public void GetAppNavV4NavNameAndIcon(Action<bool> onDataBack)
    {
        if (appNavDetailRequesting) return;
        TimerManager.Instance.CreateTimer(TimerType.Thread, false, 3, () =>
        {
            appNavDetailRequesting = false;
        });

        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GetAppNav, "", (json) =>
        {
            appNavDetailRequesting = false;
            RootGetAppNav root = JsonConvert.DeserializeObject<RootGetAppNav>(json);
            if (root.error != 0)
            {
                onDataBack?.Invoke(false);
                return;
            }
            // Both fields refer to the same parsed object, so a change made through one is visible
            // through the other.
            RootGetAppNav = root;
            RootGetAppNavKaiHei = root;
            AppNavDetailLoaded = true;
            CheckLoadState(onDataBack);
        }, null, false);
    }
    public RootGetAppNav RootGetAppNavFirst;
    public RootGetAppNav RootGetAppNavKaiHei;

    /// <summary>
    /// Logs the four flags in the order user info, find people, app nav, nav detail. Success is
    /// reported only when all four are true and hadExcuted is still false, which is then set so
    /// later calls stay silent.
    /// </summary>
    public void CheckLoadState(Action<bool> onDataBack)
    {
        Debugger.Log("CheckLoadState one:"+UserInfoLoaded + " two:" + FindPeopleLoaded+ " three:" + AppNavLoaded+ " four:" + AppNavDetailLoaded);
        if (UserInfoLoaded && FindPeopleLoaded && AppNavLoaded && AppNavDetailLoaded && !hadExcuted)
        {
            onDataBack?.Invoke(true);
            hadExcuted = true;
        }
    }

    //导航内容（上排数据）
    public void GetIndexNavData(long id,Action<IndexNavData> callback) { 
        // The id fills the placeholder in the URL template. On a nonzero error the callback is
        // skipped.
        HttpRequestUtil.AsyncGet(string.Format(Const.LE_API_Hall.GetIndexNavData, id), (dataInfo)=> { 
            Debugger.Log("GetIndexNavData==="+dataInfo);

            RootResponse root = JsonConvert.DeserializeObject<RootResponse>(dataInfo);
            if (root.error != 0)
            {
                return;
            }
            IndexNavData indexNavData = JsonConvert.DeserializeObject<IndexNavData>(root.data.ToString());
            callback(indexNavData);

        }, null);
    }


    #region 进入房间提示

    public void GetEnterTip()
    {
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.API_GET_TIPS, "", (json) =>
        {
            Debugger.Log("GetEnterTip === " + json);

            TipResponse tipResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<TipResponse>(json);
            if (tipResponse.error != 0)
            {
                return;
            }
            // Each tip opens its own message box, so several tips produce several dialogs. Operate
            // codes other than 11 and 12 are ignored.
            if (tipResponse.data.Count >0)
            {
                for (int i = 0; i < tipResponse.data.Count; i++)
                {
                    switch (tipResponse.data[i].operate)
                    {
                        case 11:
                            // The channel name is read into a local declared inside the case, so
                            // each dialog's confirm action uses its own tip's value rather than
                            // the last one in the loop.
                            string cid = tipResponse.data[i].TipDetail.operate_info.channel_name;
                            UIHallUtils.ShowDynamicMessageBox("提示", tipResponse.data[i].TipDetail.operate_info.msg, () =>
                            {
                                // The URL is built from the current room's Cid and the tip's
                                // channel name. Only the first entry of the returned list is used
                                // to enter the game. An error or an empty list ends the flow
                                // silently.
                                HttpRequestUtil.AsyncGet(string.Format(Const.LE_API_Hall.GetWKCanJointData, Singleton<TW_RoomMod>.Inst.Cid, cid), string.Empty, (ret) =>
                                {
                                    NetResponse response = JsonConvert.DeserializeObject<NetResponse>(ret);
                                    if (response.error != 0) return;
                                    List<WKCanJoinData> dataList = JsonConvert.DeserializeObject<List<WKCanJoinData>>(response.data.ToString());
                                    if (dataList.Count == 0) return;
                                    WKCanJoinData data = dataList[0];
                                    Singleton<TW_GameMod>.Inst.IntoGame(data);
                                });
                            }, "确定", null, "取消");
                            break;
                        case 12:
                            string channelName = tipResponse.data[i].TipDetail.operate_info.channel_name;
                            UIHallUtils.ShowDynamicMessageBox("提示", tipResponse.data[i].TipDetail.operate_info.msg, () =>
                            {
                                // Confirming asks TW_RoomMod for the channel's info with
                                // EnterRoomType.None.
                                Singleton<TW_RoomMod>.Inst.getChanelInfo(channelName, EnterRoomType.None);
                            }, "确定", null, "取消");
                            break;
                    }
                }
            }
            // Raised after any successful tip response, even one with no tips. It is not raised
            // when the response carries an error.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshChatRoomList", null);
        });
    }

    #endregion

    #region 搜索

    public void GetSearchInfoByKey(string key, Action<SearchByTypeResponse> callback)
    {
        // HttpRequestUtil.GET returns the body directly, not through a callback, so the caller
        // waits on the request. The key is placed into the URL template as is.
        string json = HttpRequestUtil.GET(string.Format(Const.LE_API_Hall.SearchByType, key));
        Debugger.Log("GetSearchInfoByKey===" + json);

        SearchByTypeResponse response = JsonConvert.DeserializeObject<SearchByTypeResponse>(json);
        // This endpoint reports failure in code rather than error; a nonzero code skips the
        // callback.
        if (response.code != 0)
        {
            return;
        }
        callback(response);
    }

    public void GetSearchRecommendInfo()
    {
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.SearchRecommendInfo
            , ""
            , (data) => {
                SearchRecommendInfo root = JsonConvert.DeserializeObject<SearchRecommendInfo>(data);
                if (root.code != 0)
                {
                    return;
                }
                // The whole parsed response object is the event payload for
                // UI_GetSearchRecommendInfo.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GetSearchRecommendInfo", root);
            });
    }

    /// <summary>
    /// As an async void method, a failure during the await or the parse cannot be caught by the
    /// caller. The caller also cannot wait for completion.
    /// </summary>
    public async void SearchLabels(string kw)
    {
        string url = string.Format(Const.LE_API_Hall.SearchLabels, kw);
        Debugger.Log("SearchLabels request:" + url);

        string ret = await HttpUtil.AsyncGet2(url, string.Empty);
        Debugger.Log("SearchLabels response:" + ret);

        SearchLabelsResponse response = JsonConvert.DeserializeObject<SearchLabelsResponse>(ret);
    }

    public async void SearchByTypes(string kw, int type, int page)
    {
        // The URL template is filled with keyword, type and page, in that order.
        string url = string.Format(Const.LE_API_Hall.SearchByTypes, kw, type, page);
        Debugger.Log("SearchByTypes request:" + url);

        string ret = await HttpUtil.AsyncGet2(url, string.Empty);
        Debugger.Log("SearchByTypes response:" + ret);

        SearchByTypesResponse response = JsonConvert.DeserializeObject<SearchByTypesResponse>(ret);
    }

    public async void SearchAll(string kw)
    {
        string url = string.Format(Const.LE_API_Hall.SearchAll, kw);
        Debugger.Log("SearchAll request:" + url);

        string ret = await HttpUtil.AsyncGet2(url, string.Empty);
        Debugger.Log("SearchAll response:" + ret);

        SearchAllResponse response = JsonConvert.DeserializeObject<SearchAllResponse>(ret);
    }

    #endregion



}


/// <summary>
/// JSON model for an invite payload. JsonProperty maps each property to its exact wire name.
/// </summary>
public class InviteData
{
    [JsonProperty("id")]
    public int id { get; set; }

    /// <summary>
    /// Here tipsLogId is a string, whereas DataH5 maps the same name to an int, so each model's
    /// type must match its own payload.
    /// </summary>
    [JsonProperty("tipsLogId")]
    public string tipsLogId { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("url")]
    public string url { get; set; }

    [JsonProperty("ddGameId")]
    public int ddGameId { get; set; }

    [JsonProperty("tipsReportId")]
    public int tipsReportId { get; set; }
}

/// <summary>
/// Wrapper around an InviteData payload with timing and page-filter fields.
/// </summary>
public class InviteFullData
{
    [JsonProperty("time")]
    public int time { get; set; }

    [JsonProperty("is_now")]
    public int is_now { get; set; }

    [JsonProperty("stay_time")]
    public int stay_time { get; set; }

    /// <summary>
    /// The List&lt;object&gt; fields accept array elements of any JSON type, so each element has to
    /// be cast before use.
    /// </summary>
    [JsonProperty("platform")]
    public List<object> platform { get; set; }

    [JsonProperty("page_show")]
    public List<object> page_show { get; set; }

    [JsonProperty("page_not_show")]
    public List<object> page_not_show { get; set; }

    [JsonProperty("tips_type")]
    public int tips_type { get; set; }

    [JsonProperty("data")]
    public InviteData data { get; set; }
}

/// <summary>
/// Response model whose data list reuses the Datum type that RootGetAppNav items use in
/// PreloadChatRoomList. It also carries an optional DataH5 block.
/// </summary>
public class NewTeamTipsData
{
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("error_msg")]
    public string error_msg { get; set; }

    [JsonProperty("data")]
    public List<Datum> data { get; set; }

    [JsonProperty("dataH5")]
    public DataH5 dataH5 { get; set; }

    [JsonProperty("sleep_time")]
    public int sleep_time { get; set; }

    [JsonProperty("jump")]
    public int jump { get; set; }

    /// <summary>
    /// Typed as object, so any JSON shape, including null, deserializes here.
    /// </summary>
    [JsonProperty("youths")]
    public object youths { get; set; }
}
/// <summary>
/// Model for the dataH5 block of NewTeamTipsData.
/// </summary>
public class DataH5
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("tipsLogId")]
    public int tipsLogId { get; set; }

    [JsonProperty("tipsReportId")]
    public int tipsReportId { get; set; }

    [JsonProperty("typeid")]
    public int typeid { get; set; }

    [JsonProperty("url")]
    public string url { get; set; }

    [JsonProperty("rate")]
    public double rate { get; set; }

    [JsonProperty("is_room")]
    public int is_room { get; set; }

    [JsonProperty("h5_typeid")]
    public int h5_typeid { get; set; }

    /// <summary>
    /// Declared as a string here, while InviteFullData.stay_time is an int.
    /// </summary>
    [JsonProperty("stay_time")]
    public string stay_time { get; set; }
}
/// <summary>
/// Flat JSON model for a single tip or invite record, with one property per wire field.
/// </summary>
public class TipsData
{
    [JsonProperty("tips_id")]
    public int tips_id { get; set; }

    [JsonProperty("operate")]
    public int operate { get; set; }

    [JsonProperty("tag_typeid")]
    public int tag_typeid { get; set; }

    [JsonProperty("page_style")]
    public int page_style { get; set; }

    [JsonProperty("cid")]
    public int cid { get; set; }

    [JsonProperty("tcid")]
    public int tcid { get; set; }

    [JsonProperty("captain_cid")]
    public int captain_cid { get; set; }

    [JsonProperty("typeid")]
    public int typeid { get; set; }

    [JsonProperty("channel_name")]
    public string channel_name { get; set; }

    [JsonProperty("fleet_num")]
    public int fleet_num { get; set; }

    [JsonProperty("token")]
    public string token { get; set; }

    /// <summary>
    /// Typed as object, so this field takes whatever JSON value the server sends.
    /// </summary>
    [JsonProperty("token_check")]
    public object token_check { get; set; }

    [JsonProperty("fid")]
    public int fid { get; set; }

    [JsonProperty("fleet_typeid")]
    public int fleet_typeid { get; set; }

    [JsonProperty("fleet_channel_name")]
    public string fleet_channel_name { get; set; }

    [JsonProperty("live")]
    public int live { get; set; }

    [JsonProperty("game_type")]
    public int game_type { get; set; }

    [JsonProperty("type_icon")]
    public object type_icon { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("button")]
    public string button { get; set; }

    [JsonProperty("uid")]
    public int uid { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("avatar")]
    public string avatar { get; set; }

    [JsonProperty("sex")]
    public int sex { get; set; }

    [JsonProperty("age")]
    public int age { get; set; }

    [JsonProperty("sid")]
    public int sid { get; set; }

    [JsonProperty("dtid")]
    public int dtid { get; set; }

    /// <summary>
    /// game_id and gameid are separate wire names mapped to separate properties. A payload may fill
    /// either one, so readers must check the one their endpoint sends.
    /// </summary>
    [JsonProperty("game_id")]
    public int game_id { get; set; }

    [JsonProperty("gameid")]
    public int gameid { get; set; }

    [JsonProperty("game_icon")]
    public string game_icon { get; set; }

    [JsonProperty("game_desc")]
    public string game_desc { get; set; }

    [JsonProperty("desc")]
    public string desc { get; set; }

    [JsonProperty("style_type")]
    public int style_type { get; set; }

    [JsonProperty("game_title")]
    public string game_title { get; set; }

    [JsonProperty("game_title_arr")]
    public List<string> game_title_arr { get; set; }

    [JsonProperty("speech")]
    public string speech { get; set; }

    [JsonProperty("speech_durtion")]
    public int speech_durtion { get; set; }

    [JsonProperty("pic")]
    public List<string> pic { get; set; }

    [JsonProperty("invite_title")]
    public string invite_title { get; set; }

    [JsonProperty("invite_desc")]
    public string invite_desc { get; set; }

    [JsonProperty("invite_img")]
    public List<string> invite_img { get; set; }

    [JsonProperty("invite_bg")]
    public List<string> invite_bg { get; set; }

    [JsonProperty("fleet_type")]
    public int fleet_type { get; set; }

    [JsonProperty("is_rec_cid")]
    public int is_rec_cid { get; set; }

    [JsonProperty("is_queue")]
    public int is_queue { get; set; }

    [JsonProperty("mode")]
    public int mode { get; set; }

    /// <summary>
    /// The @ prefix lets the C# keyword event be used as a property name, while JsonProperty keeps
    /// the wire name "event".
    /// </summary>
    [JsonProperty("event")]
    public int @event { get; set; }

    [JsonProperty("score")]
    public int score { get; set; }

    [JsonProperty("honor")]
    public int honor { get; set; }

    [JsonProperty("is_user_score_addition")]
    public int is_user_score_addition { get; set; }

    [JsonProperty("data_from")]
    public int data_from { get; set; }

    [JsonProperty("http_umengcode")]
    public string http_umengcode { get; set; }

    [JsonProperty("http_subchannel")]
    public string http_subchannel { get; set; }

    [JsonProperty("platform")]
    public int platform { get; set; }

    [JsonProperty("apptype")]
    public int apptype { get; set; }

    [JsonProperty("channel_typeid")]
    public int channel_typeid { get; set; }

    [JsonProperty("showMode")]
    public int showMode { get; set; }

    [JsonProperty("tipsTitle")]
    public string tipsTitle { get; set; }

    [JsonProperty("from")]
    public string from { get; set; }
}
