/*
 * Creates rooms and loads followed-room lists, banners and search results over HTTP, passing each
 * reply to a dialog or to a named LE_Event_Mgr event. CreateRoom nests its arguments into
 * CreateWKRoomParams and posts them. On success it refreshes list type 10, closes the create
 * dialog and can enter the new room through EnterRoom, which defers to RoomMod.GetWKCanJoin.
 * GetCreateRoomInfo keeps its first successful reply in a static field and reuses it on later
 * calls. The banner, list and search requests drop a null or non-zero-code reply without a
 * message, while the two create paths show the server's message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Selrevio;

namespace WolfKill
{
    public class CreateWKRoomRewardInfo
    {
        public int money;
        public int costType;
    }

    public class CreateWKRoomInfo
    {
        public int cid;
        public string roomName;
        public int roomType;
        public int roomBgImg;
        public CreateWKRoomRewardInfo rewardInfo;
        public bool pushTeacher;
        /// <summary>
        /// Not set by CreateRoom, so every create request carries this default of 3.
        /// </summary>
        public int gameVersion = 3;
    }

    /// <summary>
    /// Serialized as the POST body: buildTypeId at the top, roomInfo beneath it, and rewardInfo
    /// with money and costType nested inside roomInfo.
    /// </summary>
    public class CreateWKRoomParams
    {
        public int buildTypeId;
        public CreateWKRoomInfo roomInfo;
    }

    public class FollowRoomMod : IxsaRa.ModuleBase<FollowRoomMod>
    {
        /// <summary>
        /// Filled by the first code-0 reply to GetCreateRoomInfo and reused from then on without a
        /// request; Clear resets only _bSendingMsg, not this cache.
        /// </summary>
        static CreateRoomInfoResponse _createRoomInfoResponse;
        static bool _bSendingMsg = false;
        public override void Init()
        {
            base.Init();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void Clear()
        {
            base.Clear();
            _bSendingMsg = false;
        }

        public static void GetCreateRoomInfo()
        {
            if (_createRoomInfoResponse != null)
            {
                DlgWKCreateRoom.Ins.Open(null, null, _createRoomInfoResponse);
                return;
            }
            string url = string.Format(LE_API_WolfKill.Get_Room_Info);
            HttpRequestUtil.AsyncGet(url, "", (string data) => {
                Debugger.Log("CreateRoom response:" + data);
                CreateRoomInfoResponse response = JsonConvert.DeserializeObject<CreateRoomInfoResponse>(data);
                if (response != null)
                {
                    // A non-zero code shows the server message and leaves the cache empty, so the
                    // next call asks again; a null reply does nothing.
                    if (response.code != 0)
                    {
                        CommonUIUtils.ShowToast(response.message);
                        return;
                    }

                    _createRoomInfoResponse = response;
                    DlgWKCreateRoom.Ins.Open(null, null, response);
                }
            });

            Debugger.Log("CreateRoom request:" + url);
        }

        public static async void CreateRoom(int buildTypeId, int cid, string roomName, int roomType, int roomBgImg, int money, int costType, bool pushTeacher = false, bool enter = true)
        {
            CreateWKRoomRewardInfo rewardInfo = new CreateWKRoomRewardInfo {
                money = money,
                costType = costType,
            };
            CreateWKRoomInfo roomInfo = new CreateWKRoomInfo {
                cid = cid,
                roomName = roomName,
                roomType = roomType,
                roomBgImg = roomBgImg,
                rewardInfo = rewardInfo,
                pushTeacher = pushTeacher,
            };
            CreateWKRoomParams requestParams = new CreateWKRoomParams {
                buildTypeId = buildTypeId,
                roomInfo = roomInfo,
            };

            Debugger.Log("CreateRoom request: " + LE_API_WolfKill.Create_Room + " params:" + JsonConvert.SerializeObject(requestParams));
            string requestJson = await HttpRequestUtil.POSTAsync(LE_API_WolfKill.Create_Room, requestParams);

            Debugger.Log("CreateRoom response: " + requestJson);
            // A null or empty reply is treated as a network failure and ends with a toast.
            if (string.IsNullOrEmpty(requestJson))
            {
                CommonUIUtils.ShowToast("网络错误");
                return;
            }
            CreateRoomInfo_Return response = JsonConvert.DeserializeObject<CreateRoomInfo_Return>(requestJson);
            if (response.code != 0)
            {
                CommonUIUtils.ShowToast(response.message);
                return;
            }
            // 刷新列表
            GetFollowRoomDataByType(10);
            CommonUIUtils.ShowToast("创建成功");
            // 关闭界面
            DlgWKCreateRoom.Ins.Close();
            // 进入房间
            if (enter)
            {
                // response.data is turned back into text and parsed again as CreateRoomInfo_Data;
                // entry happens only when enter is true, that text is non-empty and EnterRoom gets
                // a positive roomId.
                string jsonStr = response.data.ToString();
                if (!string.IsNullOrEmpty(jsonStr))
                {
                    CreateRoomInfo_Data data = JsonConvert.DeserializeObject<CreateRoomInfo_Data>(jsonStr);
                    IxsaRa.Singleton<FollowRoomMod>.Inst.EnterRoom(data.roomId, data.cid);
                }
            }
        }
        
        public static void GetFollowRoomBanner(int itemType = 0)
        { 
            string url = string.Format(LE_API_WolfKill.Follow_Room_Banner_Info);
            HttpRequestUtil.AsyncGet(url, "", (string Json) => 
            {
                FollowRoomToggleResponse response = JsonConvert.DeserializeObject<FollowRoomToggleResponse>(Json);

                if (response == null || response.code != 0 ) return;
                object[] objects;
                // A non-zero itemType gives the dialog an array of the data list and itemType;
                // zero gives a one-element array holding only the list, so the list sits at index
                // 0 either way.
                if(itemType != 0)
                {
                    objects = new object[] {response.data, itemType};
                }
                else
                {
                    // A List<FollowRoomToggle>[] is accepted as object[] through array covariance.
                    objects = new List<FollowRoomToggle>[] {response.data};
                }
                DlgWKFollowRoom.Ins.Open(null, null, objects);
            });
        }

        public static void GetFollowRoomDataByType(int itemType, int pageIndex = 1, string conditionTypes = "", int needChange = 0)
        {
            // The loading indicator appears before the request is sent and is hidden at the end of
            // the reply callback.
            CommonUIUtils.ShowLoading(5f, 10180006);
            string url = string.Format(LE_API_WolfKill.Follow_Room_Info_Type, itemType, pageIndex, conditionTypes);
            HttpRequestUtil.AsyncGet(url, "", (string Json) =>
            {
                FollowRoomInfoTypeResponse response = JsonConvert.DeserializeObject<FollowRoomInfoTypeResponse>(Json);
                if (response == null || response.code != 0 ) return;
                // Only itemType 10, 18, 17 and 13 dispatch anything: 10 sends the whole response,
                // 18 only permanentRankData, and 17 and 13 send a page event followed by the
                // response.
                switch (itemType)
                {
                    case 10:
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("FollowRoomDataMine", response);
                        break;
                    case 18:
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("FollowRoomDataLuxuryRank", response.data.permanentRankData);
                        break;
                    case 17:
                        // Page 1 is forwarded even when empty; a later page is forwarded only if
                        // it has rooms, e.g. page 3 with no otherRoomInfos dispatches neither
                        // event.
                        if (pageIndex == 1 || response.data.otherRoomInfos.Count > 0)
                        {
                            // The page event carries itemType, pageIndex and needChange in that
                            // order and is sent before the data event.
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("FollowRoomDataRoomsPage", new int[] {itemType, pageIndex, needChange});
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("FollowRoomDataRooms", response);
                        }
                        break;
                    case 13:
                        if (pageIndex == 1 || response.data.otherRoomInfos.Count > 0)
                        {
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("FollowRoomDataWatchPage", new int[] {itemType, pageIndex, needChange});
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("FollowRoomDataWatch", response);
                        }
                        break;
                }
                CommonUIUtils.HideLoading();
            });
        }

        public static void GetSearchRoomInfo()
        {
            string url = string.Format(LE_API_WolfKill.Follow_Room_Search_Recommend);
            HttpRequestUtil.AsyncGet(url, "", (string data) => {
                Debugger.Log("OpenSearchRoom response:" + data);
                FollowRoomSearchResponse response = JsonConvert.DeserializeObject<FollowRoomSearchResponse>(data);
                if (response == null || response.code != 0 ) return;
                // Recommendations go to FollowRoomSearchInfo, while SearchRoom sends its results
                // to a separate event, SearchRoomInfo.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("FollowRoomSearchInfo", response);

            });

            Debugger.Log("OpenSearchRoom request:" + url);
        }

        public static void SearchRoom(string search)
        {
            string url = string.Format(LE_API_WolfKill.Follow_Room_Search, search);
            HttpRequestUtil.AsyncGet(url, "", (string data) => {
                Debugger.Log("SearchRoom response:" + data);
                FollowRoomSearchResponse response = JsonConvert.DeserializeObject<FollowRoomSearchResponse>(data);
                if (response == null || response.code != 0 ) return;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SearchRoomInfo", response);
            });

            Debugger.Log("SearchRoom request:" + url);
        }

        public void EnterRoom(int roomId, int cid)
        {
            // A roomId of 0 or below returns before any request.
            if (roomId <= 0)
            {
                return;
            }
            Debugger.Log(string.Format("EnterRoom request:{0}", roomId));
            // The callback handed to GetWKCanJoin closes both the search and follow-room dialogs;
            // when it runs is decided by RoomMod.
            IxsaRa.Singleton<RoomMod>.Inst.GetWKCanJoin("", roomId, cid, 0, () => {
                DlgWKSearchRoom.Ins.Close();
                DlgWKFollowRoom.Ins.Close();
            });
        }

        public static string GetMoneyIconName(int moneyType)
        {
            // 1 maps to the diamond icon, 2 and 3 share the coin icon, and any other type returns
            // an empty string.
            switch(moneyType)
            {
                case 1:
                    return "icon_diamond_wk";
                case 2:
                    return "icon_coin_wk";
                case 3:
                    return "icon_coin_wk";
            }
            return "";
        }


    }
}
