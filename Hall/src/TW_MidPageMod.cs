/*
 * Fetches data for the hall's mid-page and gang-up screens over HTTP GET and hands the parsed
 * results to callers through callbacks. Each public method follows the same path. It builds a
 * query fragment, issues HttpRequestUtil.AsyncGet, and parses the reply as an envelope carrying an
 * error code. It then deserializes the payload field into a concrete type and invokes the success
 * callback, or the optional failure callback. The module keeps no state of its own, so the
 * requests are independent and can be issued in any order.
 */
using Newtonsoft.Json;
using IxsaRa;
using System;
using System.Collections.Generic;
using Selrevio;
using Selrevio.Proto;
using Const = Selrevio.Const;

/// <summary>
/// Results always arrive asynchronously inside the AsyncGet callback, so callers must not assume
/// that two requests complete in the order they were sent.
/// </summary>
public class TW_MidPageMod : ModuleBase<TW_MidPageMod>
{
    /// <summary>
    /// base.Init runs before the log line, so any setup in the base class is complete by the time
    /// the message appears.
    /// </summary>
    public override void Init()
    {
        base.Init();
        Debugger.Log("TW_MidPageMod Init");
    }

    /// <summary>
    /// Mirrors Init: base.Clear runs first, and then the module logs that it was cleared.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        Debugger.Log("TW_MidPageMod Clear");
    }

    /// <summary>
    /// Sends an empty query. On a nonzero error code it returns without calling anything, and there
    /// is no failure callback, so the caller receives no signal on error.
    /// </summary>
    public void GetChatRoomTWList(Action<HomePageChatRoomInfoResponse> callback)
    {
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.ChatroomTWGetIndexV1, "", (json) =>
        {
            Debugger.Log($"GetChatRoomTWList==={json}");
            // Parsing happens in two passes, used throughout this file. The envelope is read first
            // to check error. Then its data member is turned back into text with ToString and
            // deserialized into the concrete response type.
            RootResponse resp = JsonConvert.DeserializeObject<RootResponse>(json);
            if (resp.error != 0)
            {
                return;
            }

            HomePageChatRoomInfoResponse response = JsonConvert.DeserializeObject<HomePageChatRoomInfoResponse>(resp.data.ToString());
            callback(response);
        }, null, false, false);
    }
    /// <summary>
    /// An empty or null body and a nonzero error code both route to failCallBack. Because
    /// failCallBack defaults to null, a caller that omits it gets no notice of failure.
    /// </summary>
    public void GetMidPageDetail(int id, Action<MidPageDetailData> callback, Action failCallBack = null)
    {
        // The query fragment is formed with string.Format. For example, id 12 produces "&id=12".
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.ChatroomTWMidPageDetail, string.Format("&id={0}", id), (json) =>
        {
            if (string.IsNullOrEmpty(json))
            {
                if (failCallBack != null)
                    failCallBack();
                return;
            }
            RootResponse resp = JsonConvert.DeserializeObject<RootResponse>(json);
            if (resp.error != 0)
            {
                if (failCallBack != null)
                    failCallBack();
                return;
            }

            MidPageDetailData response = JsonConvert.DeserializeObject<MidPageDetailData>(resp.data.ToString());
            callback(response);
        }, null, true, false);
    }

    /// <summary>
    /// Unlike most list methods here, the banner list is read from the envelope's banner member
    /// rather than from data.
    /// </summary>
    public void GetGangUpPageBannerList(int id, Action<List<BannerResponse>> callback, Action failCallBack = null)
    {
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GangUpGetActivityList, string.Format("&navid={0}", id), (json) =>
        {
            if (string.IsNullOrEmpty(json))
            {
                if (failCallBack != null)
                    failCallBack();
                return;
            }
            RootMessageResponse resp = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (resp.error == 0)
            {
                List<BannerResponse> response = JsonConvert.DeserializeObject<List<BannerResponse>>(resp.banner.ToString());
                callback(response);
            }
            else
            {
                if (failCallBack != null)
                    failCallBack();
            }
        }, null, true, false);
    }

    /// <summary>
    /// Reads data rather than banner and has no empty-body check or failure callback. A nonzero
    /// error code therefore means the callback never fires. It passes false as the fourth AsyncGet
    /// argument, where most methods pass true.
    /// </summary>
    public void GetMidPageBannerList(int id, Action<List<BannerResponse>> callback)
    {
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.ChatroomMidPageBanner, string.Format("&id={0}", id), (json) =>
        {
            RootMessageResponse resp = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (resp.error == 0)
            {
                List<BannerResponse> response = JsonConvert.DeserializeObject<List<BannerResponse>>(resp.data.ToString());
                callback(response);
            }
        }, null, false, false);
    }

    /// <summary>
    /// tagId is a string inserted verbatim without escaping. For example, navId 3 and tagId "5"
    /// give "&amp;navid=3&amp;tagid=5".
    /// </summary>
    public void GetMidPageHallList(int navId, string tagId, Action<List<RoomItemResponse>> callback, Action failCallBack = null)
    {
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.ChatroomMidPageHall, string.Format("&navid={0}&tagid={1}", navId, tagId), (json) =>
        {
            if (string.IsNullOrEmpty(json))
            {
                if (failCallBack != null)
                    failCallBack();
                return;
            }
            RootMessageResponse resp = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (resp.error == 0)
            {
                // The payload is a bare JSON array of room items, so it is deserialized straight
                // into a List rather than through a wrapper object.
                List<RoomItemResponse> response = JsonConvert.DeserializeObject<List<RoomItemResponse>>(resp.data.ToString());
                callback(response);
            }
            else
            {
                if (failCallBack != null)
                    failCallBack();
            }
        }, null, true, false);
    }
    /// <summary>
    /// Same query shape as GetMidPageHallList, but the activity list comes from the envelope's
    /// banner member.
    /// </summary>
    public void GetMidPageActivityList(int navId, string tagId, Action<List<BannerResponse>> callback, Action failCallBack = null)
    {
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.ChatroomMidPageActivity, string.Format("&navid={0}&tagid={1}", navId, tagId), (json) =>
        {
            if (string.IsNullOrEmpty(json))
            {
                if (failCallBack != null)
                    failCallBack();
                return;
            }
            RootMessageResponse resp = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (resp.error == 0)
            {
                List<BannerResponse> response = JsonConvert.DeserializeObject<List<BannerResponse>>(resp.banner.ToString());
                callback(response);
            }
            else
            {
                if (failCallBack != null)
                    failCallBack();
            }
        }, null, true, false);
    }

    //组队接口
    public void GetMidPageGangUpList(int navId, int page, int limit, Action<List<GangUpListItemData>> callback, Action failCallBack = null)
    {
        // navId is sent under the typeid key, not navid. Page and limit pass through unchanged, so
        // page 2 with limit 20 gives "&typeid=…&page=2&limit=20".
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.ChatroomMidPageGangUp, string.Format("&typeid={0}&page={1}&limit={2}", navId, page, limit), (json) =>
        {
            if (string.IsNullOrEmpty(json))
            {
                if (failCallBack != null)
                    failCallBack();
                return;
            }
            RootMessageResponse resp = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (resp.error == 0)
            {
                // The payload is a GangUpListData wrapper, and only its list member reaches the
                // callback.
                GangUpListData response = JsonConvert.DeserializeObject<GangUpListData>(resp.data.ToString());
                // When the list is empty, neither callback is invoked. The caller sees no response
                // for that page, which differs from GetGangUpList.
                if (response.list.Count > 0)
                    callback(response.list);
            }
            else
            {
                if (failCallBack != null)
                    failCallBack();
            }
        }, null, true, false);
    }

    /// <summary>
    /// Has no empty-body check and no failure callback. A nonzero error code leaves the callback
    /// uncalled, and it passes false as the fourth AsyncGet argument.
    /// </summary>
    public void MidPageQuickStart(int navId, int typeId, Action<MidPageQuickStartData> callback)
    {
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.ChatroomMidPageQuick, string.Format("&navid={0}&typeid={1}", navId, typeId), (json) =>
        {
            RootMessageResponse resp = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (resp.error == 0)
            {
                MidPageQuickStartData response = JsonConvert.DeserializeObject<MidPageQuickStartData>(resp.data.ToString());
                callback(response);
            }
        }, null, false, false);
    }

    /// <summary>
    /// 获取长腱界面的随机歌手列表
    /// </summary>
    public void GetSingerListForChangjian(int page, Action<SingerListPageData> callback, Action failCallBack = null)
    {
        // Only the page number is sent. For example, page 1 gives "&page=1".
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.ChatroomMidPageSinger, string.Format("&page={0}", page), (json) =>
        {
            if (string.IsNullOrEmpty(json))
            {
                if (failCallBack != null)
                    failCallBack();
                return;
            }
            // This method uses MidPageRootResponse as its envelope type instead of
            // RootMessageResponse, and reads its error and data members.
            MidPageRootResponse response = JsonConvert.DeserializeObject<MidPageRootResponse>(json);

            if (response.error == 0)
            {
                SingerListPageData pageData = JsonConvert.DeserializeObject<SingerListPageData>(response.data.ToString());
                callback(pageData);
            }
            else
            {
                if (failCallBack != null)
                    failCallBack();
            }
        }, null, true, false);
    }
    public void GetMidPageChangjianMyList(Action<List<RoomItemResponse>> callback, Action failCallBack = null)
    {
        // Sends no query parameters. The whole result is a bare array of room items taken from
        // data.
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.ChatroomMidPageChangjianMy, "", (json) =>
        {
            if (string.IsNullOrEmpty(json))
            {
                if (failCallBack != null)
                    failCallBack();
                return;
            }
            RootMessageResponse resp = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (resp.error == 0)
            {
                List<RoomItemResponse> response = JsonConvert.DeserializeObject<List<RoomItemResponse>>(resp.data.ToString());
                callback(response);
            }
            else
            {
                if (failCallBack != null)
                    failCallBack();
            }
        }, null, true, false);
    }

    public void GetGangUpData(Action<List<GangUpTypeData>> callback, Action failCallBack = null)
    {
        // string.Empty sends no query, the same as the "" used elsewhere. The envelope is
        // RootResponse, as in GetChatRoomTWList and GetMidPageDetail.
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GangUpTWgetNavList, string.Empty, (json) =>
        {
            if (string.IsNullOrEmpty(json))
            {
                if (failCallBack != null)
                    failCallBack();
                return;
            }
            RootResponse resp = JsonConvert.DeserializeObject<RootResponse>(json);
            if (resp.error != 0)
            {
                if (failCallBack != null)
                    failCallBack();
                return;
            }

            // The navigation entries are a bare array under data, deserialized directly into
            // GangUpTypeData items.
            List<GangUpTypeData> response = JsonConvert.DeserializeObject<List<GangUpTypeData>>(resp.data.ToString());
            callback(response);
        }, null, true, false);
    }

    public void GetGangUpSelfGameList(int navId, int page, int limit, Action<List<GangUpListItemData>> callback, Action failCallBack = null)
    {
        // Sends navid, page and limit. It passes false as the fourth AsyncGet argument, while
        // GetGangUpList passes true for the same parameter set.
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GangUpGetSelfGameList, string.Format("&navid={0}&page={1}&limit={2}", navId, page, limit), (json) =>
        {
            if (string.IsNullOrEmpty(json))
            {
                if (failCallBack != null)
                    failCallBack();
                return;
            }
            RootMessageResponse resp = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (resp.error == 0)
            {
                GangUpListData response = JsonConvert.DeserializeObject<GangUpListData>(resp.data.ToString());
                // An empty list invokes neither callback, so a page past the end produces no call
                // at all.
                if (response.list.Count > 0)
                    callback(response.list);
            }
            else
            {
                if (failCallBack != null)
                    failCallBack();
            }
        }, null, false, false);
    }

    /// <summary>
    /// 列表
    /// </summary>
    public void GetGangUpList(int navId, int page, int limit, Action<List<GangUpListItemData>> callback, Action failCallBack = null)
    {
        // Same request shape as GetGangUpSelfGameList against GangUpGetList. It differs in how an
        // empty page is reported.
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GangUpGetList, string.Format("&navid={0}&page={1}&limit={2}", navId, page, limit), (json) =>
        {
            if (string.IsNullOrEmpty(json))
            {
                if (failCallBack != null)
                    failCallBack();
                return;
            }
            RootMessageResponse resp = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (resp.error == 0)
            {
                GangUpListData response = JsonConvert.DeserializeObject<GangUpListData>(resp.data.ToString());
                if (response.list.Count > 0)
                    callback(response.list);
                else
                {
                    // When the server returns an empty list, a MidPageShowLoading event with
                    // argument 0 is raised through LE_Event_Mgr instead of calling either
                    // callback. It is the only place in this module that touches the event
                    // manager.
                    LE_Event_Mgr.Get().DispatchEvent("MidPageShowLoading", 0);
                }
            }
            else
            {
                if (failCallBack != null)
                    failCallBack();
            }
        }, null, true, false);
    }

    public void GetGangUpGameTypeList(int navId, Action<List<GangUpGameTypeData>> callback, Action failCallBack = null)
    {
        // Fetches the game types for one navigation entry. The payload is a bare array under data.
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GangUpGameTypeList, string.Format("&navid={0}", navId), (json) =>
        {
            if (string.IsNullOrEmpty(json))
            {
                if (failCallBack != null)
                    failCallBack();
                return;
            }
            RootMessageResponse resp = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (resp.error == 0)
            {
                List<GangUpGameTypeData> response = JsonConvert.DeserializeObject<List<GangUpGameTypeData>>(resp.data.ToString());
                callback(response);
            }
            else
            {
                if (failCallBack != null)
                    failCallBack();
            }
        }, null, true, false);
    }



    /// <summary>
    /// 进房找人接口
    /// </summary>
    public void GangUpFindPeople(int navId, int typeId, Action<GangUpFindPeopleData> callback, Action failCallBack = null)
    {
        // Fetches a single GangUpFindPeopleData object for a navid and typeid pair from the
        // GangUpFindTeamInfo endpoint.
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GangUpFindTeamInfo, string.Format("&navid={0}&typeid={1}", navId, typeId), (json) =>
        {
            if (string.IsNullOrEmpty(json))
            {
                if (failCallBack != null)
                    failCallBack();
                return;
            }
            RootMessageResponse resp = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (resp.error == 0)
            {
                GangUpFindPeopleData response = JsonConvert.DeserializeObject<GangUpFindPeopleData>(resp.data.ToString());
                callback(response);
            }
            else
            {
                if (failCallBack != null)
                    failCallBack();
            }
        }, null, true, false);
    }

    public void GangUpQuickStart(int navId, int typeId, Action<GangUpFindPeopleData> callback, Action failCallBack = null)
    {
        // Calls the GangUpGetTypeFleet endpoint with the same navid and typeid query as
        // GangUpFindPeople, and yields the same GangUpFindPeopleData type. One caller-side handler
        // can therefore serve both results.
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.GangUpGetTypeFleet, string.Format("&navid={0}&typeid={1}", navId, typeId), (json) =>
        {
            if (string.IsNullOrEmpty(json))
            {
                if (failCallBack != null)
                    failCallBack();
                return;
            }
            RootMessageResponse resp = JsonConvert.DeserializeObject<RootMessageResponse>(json);
            if (resp.error == 0)
            {
                GangUpFindPeopleData response = JsonConvert.DeserializeObject<GangUpFindPeopleData>(resp.data.ToString());
                callback(response);
            }
            else
            {
                if (failCallBack != null)
                    failCallBack();
            }
        }, null, true, false);
    }
}
