/*
 * Wraps the HTTP calls behind the luxury-room screens: rank lists, picture-wall rankings and
 * notices, banners, the room claim, the Saiji privilege pages, the award warehouse and dispatch,
 * and room creation. Most methods build a URL from an LE_API_WolfKill template, send it through
 * HttpRequestUtil, deserialize the JSON reply with Newtonsoft, and on code 0 either raise an
 * LE_Event_Mgr event for an open panel or open a dialog directly. Non-zero codes usually show the
 * server message as a toast, and a null parse usually ends the callback silently. The current room
 * and cid are read live from RoomMod, so calls made after CreateRoom switches rooms target the new
 * room.
 */
using Const = Selrevio.Const;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Selrevio;
using WolfKill;

namespace WolfKill {
    /// <summary>
    /// Instance fields keep the latest members and warehouse data gathered for the award dispatch
    /// screen; the static field caches the create-room info across all callers.
    /// </summary>
    public class LuxuryRoomMod : IxsaRa.ModuleBase<LuxuryRoomMod> {
        /// <summary>
        /// Set only after a create-room info request returns code 0; nothing in this class clears
        /// it, so later GetCreateRoomInfo calls reuse it without a request.
        /// </summary>
        static CreateRoomInfoResponse _createRoomInfoResponse;

        /// <summary>
        /// Read from RoomMod on every access rather than stored, so each request uses whatever room
        /// RoomMod holds at that moment.
        /// </summary>
        private int roomId { get { return IxsaRa.Singleton<RoomMod>.Inst.RoomID; } }
        private int cid { get { return IxsaRa.Singleton<RoomMod>.Inst.Cid; } }

        /// <summary>
        /// Written by GetAwardDispatchUIData before it requests the warehouse, so it can be newer
        /// than LuxuryRoomSaijiWarehouseItemDatas if that second request fails.
        /// </summary>
        public PermanentMembersGetData PermanentMembersGetData;
        public  List<LuxuryRoomSaijiWarehouseItemData> LuxuryRoomSaijiWarehouseItemDatas;
        /// <summary>
        /// Only a non-empty list reaches callback; failCallBack runs on an empty reply body or a
        /// non-zero code, and defaults to null so callers may omit it.
        /// </summary>
        public void GetLuxuryRoomRankList(int navId, int page, int limit, Action<List<LuxuryRoomRankListItemData>> callback, Action failCallBack = null) {
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.LuxuryRoomRankGetList, navId, page), null, (json) => {
                // An empty body is treated as failure before any parsing is attempted.
                if (string.IsNullOrEmpty(json)) {
                    if(failCallBack != null) {
                        failCallBack();
                    }
                    return;
                }

                LuxuryRoomRankListResponse response = JsonConvert.DeserializeObject<LuxuryRoomRankListResponse>(json);
                if(response.code == 0) {
                    var rankList = response.data;
                    // An empty but successful list calls neither callback nor failCallBack; it
                    // dispatches the "MidPageShowLoading" event with 0 instead.
                    if(rankList.Count > 0) {
                        callback(rankList);
                    } else {
                        LE_Event_Mgr.Get().DispatchEvent("MidPageShowLoading", 0);
                    }
                } else {
                    if(failCallBack != null) {
                        failCallBack();
                    }
                }
            }, null, true, false);
        }

        // 图片墙-好友助贺榜
        public void GetPictureWall_RankList() {
            // Uses the live room id, so the ranking belongs to whichever room RoomMod currently
            // holds.
            string url = string.Format(LE_API_WolfKill.GetPicWallRankList, roomId);
            HttpRequestUtil.AsyncGet(url, "", delegate (string data) {
                // A null parse, such as from an empty body, returns quietly; a non-zero code is
                // also ignored with no toast.
                var rsp = JsonConvert.DeserializeObject<LuxuryRoomPictureWallRankResponse>(data);
                if(rsp == null) {
                    return;
                }
                if(rsp.code == 0) {
                    LE_Event_Mgr.Get().DispatchEvent(LuxuryRoomMod_Event.RefreshPicWallRankList, rsp.data);
                }
            }, null, false, false);
        }

        // 图片墙-公告
        public void GetPictureWall_PublicNoticeList(int pageNo, int pageSize) {
            // Unlike the event notice list, this URL carries only paging values and no room id.
            string url = string.Format(LE_API_WolfKill.GetPicWallPublicNoticeList, pageNo, pageSize);
            HttpRequestUtil.AsyncGet(url, "", delegate (string data) {
                var rsp = JsonConvert.DeserializeObject<LuxuryRoomPictureWallNoticeResponse>(data);
                if(rsp == null) {
                    return;
                }
                if(rsp.code == 0) {
                    // pageSize picks the consumer: a call with pageSize 2 feeds the short list on
                    // the page through an event, while any other size, for example 20, opens the
                    // full public notice dialog with the returned data.
                    if(pageSize == 2) {
                        LE_Event_Mgr.Get().DispatchEvent(LuxuryRoomMod_Event.RefreshPicWallPublicNoticeList, rsp.data);
                    } else {
                        DlgWkLuxuryRoom_NoticePublic._ins.Open(null, null, rsp.data);
                    }
                }
            }, null, false, false);
        }
        /// <summary>
        /// Same pattern as the public notice list, but the URL also carries the current room id and
        /// the full list opens the event notice dialog.
        /// </summary>
        public void GetPictureWall_EventNoticeList(int pageNo, int pageSize) {
            string url = string.Format(LE_API_WolfKill.GetPicWallEventNoticeList, roomId, pageNo, pageSize);
            HttpRequestUtil.AsyncGet(url, "", delegate (string data) {
                var rsp = JsonConvert.DeserializeObject<LuxuryRoomPictureWallNoticeResponse>(data);
                if(rsp == null) {
                    return;
                }
                if(rsp.code == 0) {
                    // As above, pageSize 2 refreshes the embedded preview and any other size opens
                    // the dialog.
                    if(pageSize == 2) {
                        LE_Event_Mgr.Get().DispatchEvent(LuxuryRoomMod_Event.RefreshPicWallEventNoticeList, rsp.data);
                    } else {
                        DlgWkLuxuryRoom_NoticeEvent._ins.Open(null, null, rsp.data);
                    }
                }
            }, null, false, false);
        }
        public void CheckPictureWall_PublicNotice(int noticeId) {
            // Sends the notice id in the URL; after the null check the reply triggers no event,
            // toast or dialog.
            string url = string.Format(LE_API_WolfKill.CheckPicWallPublicNotice, noticeId);
            HttpRequestUtil.AsyncGet(url, "", delegate (string data) {
                var rsp = JsonConvert.DeserializeObject<LuxuryRoomPictureWallNoticeResponse>(data);
                if(rsp == null) {
                    return;
                }
            }, null, false, false);
        }

        /// <summary>
        /// 创建战队接口2:检测创建战队是否可用
        /// </summary>
        public static void GetCreateRoomInfo() {
            // A cached reply opens the create-room dialog at once with no request.
            if (_createRoomInfoResponse != null) {
                DlgWkLuxuryCreateRoom.Ins.Open(null, null, _createRoomInfoResponse);
                return;
            }
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.Get_Room_Info), "", (data) => {
                Debugger.Log("CreateRoom response:" + data);
                var rsp = JsonConvert.DeserializeObject<CreateRoomInfoResponse>(data);
                if (rsp != null) {
                    // Failed replies are not cached, so the next call asks the server again; a
                    // null parse does nothing at all.
                    if (rsp.code != 0) {
                        CommonUIUtils.ShowToast(rsp.message);
                        return;
                    }
    				// Only a successful reply is cached, and it is the same object handed to the
    				// dialog.
    				_createRoomInfoResponse = rsp;
                    DlgWkLuxuryCreateRoom.Ins.Open(null, null, rsp);
                }
            }, null, false, false);
        }

        /// <summary>
        /// Banner
        /// </summary>
        public void GetLuxuryRoomBannerList() {
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetLuxuryRoomBannerList), "", delegate (string data) {
                var rsp = JsonConvert.DeserializeObject<LuxuryRoomBannerResponse>(data);
                if(rsp == null) {
                    return;
                }
                if(rsp.code == 0) {
                    LE_Event_Mgr.Get().DispatchEvent(LuxuryRoomMod_Event.RefreshLuxuryRoomBannerList, rsp.data);
                }
            }, null, false, false);
        }
        /// <summary>
        /// Thin pass-through so screens can route jumps through this module.
        /// </summary>
        public void LuxuryRoomJumpToByUrl(string url) {
            WKJumpMod.JumpToByUrl(url);
        }
        public void LuxuryRoomJump(WKJumpType jumpType, params object[] obj) {
            WKJumpMod.Jump(jumpType, obj);
        }

        public void EnterRoom() {
            // Checks whether the current room and cid can be joined; the delegate closes the main
            // luxury room dialog.
            IxsaRa.Singleton<RoomMod>.Inst.GetWKCanJoin("", roomId, cid, 0, delegate () {
                DlgWkLuxuryRoom_Main._ins.Close();
            }, false, 1);
        }


        /// <summary>
        /// 编辑公告
        /// </summary>
        /// <param name="claimStr"></param>
        public void ResetRoomClaim(string claimStr) {
            // The claim text is escaped before going into the query string, and a null claim is
            // sent as an empty string.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.LuxuryRoomEditClaim, roomId, Uri.EscapeDataString(claimStr ?? string.Empty)), "", delegate (string data) {
                var rsp = JsonConvert.DeserializeObject<LuxuryRoomClaimResponse>(data);
                if(rsp == null) {
                    return;
                }
                if(rsp.code == 0) {
                    // The shared base info is updated before the event fires, so listeners that
                    // read DeluxeRoomMod see the new claim.
                    IxsaRa.Singleton<DeluxeRoomMod>.Inst.BaseInfo.roomClaim = rsp.data;
                    LE_Event_Mgr.Get().DispatchEvent(LuxuryRoomMod_Event.ResetLuxuryRoomClaim, rsp.data);
                    CommonUIUtils.ShowToast("保存成功");
                } else {
                    // Failure leaves the stored claim unchanged and only shows the server message.
                    CommonUIUtils.ShowToast(rsp.message);
                }
            }, null, false, false);
        }
        /// <summary>
        /// 赛季内页面-特权介绍
        /// </summary>
        /// <param name="isRefresh"></param>
        public static void ShowSaijiLuxuryRoomPanel(bool isRefresh = false) {
            // Static so it can be called without the module instance; the whole response, not just
            // its data, is sent with the event.
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.GetLuxurySaijiUpgradePage, "", (data) => {
                Debugger.Log("ShowSaijiLuxuryRoomPanel response:" + data);
                var rsp = JsonConvert.DeserializeObject<LuxuryRoomSaijiUpgradePageResponse>(data);
                if (rsp != null) {
                    if (rsp.code != 0) {
                        CommonUIUtils.ShowToast(rsp.message);
                        return;
                    }
                    // isRefresh chooses between refreshing a panel already open and opening it;
                    // both events carry the same payload.
                    if (isRefresh) {
                        LE_Event_Mgr.Get().DispatchEvent(LuxuryRoomMod_Event.LuxurySaiji_RefreshLuxuryRoom, rsp);
                    } else {
                        LE_Event_Mgr.Get().DispatchEvent(LuxuryRoomMod_Event.LuxurySaiji_OpenLuxuryRoom, rsp);
                    }
                }
            }, null, false, false);
        }
        /// <summary>
        /// 赛季-升星帮助界面
        /// </summary>
        public void ShowStarUpHelp() {
            // Title and body come from string table ids resolved by WkStrHelper; no request is
            // made.
            var param = new DlgWkSimpleHelpParam();
            param.titleText = WkStrHelper.GetSafeStr(10192034);
            param.infoText = WkStrHelper.GetSafeStr(10192035);
            DlgWkSimpleHelp._ins.Open(null, null, param);
        }
        /// <summary>
        /// 展示0经验-获取规则
        /// </summary>
        /// <param name="donate"></param>
        /// <param name="game"></param>
        /// <param name="act"></param>
        /// <param name="match"></param>
        public void ShowDayExpDetail(int donate, int game, int act, int match) {
            // Only copies the four experience values into the dialog parameter; nothing is fetched
            // here.
            var param = new DlgWkPrivilegeExpInfoParam();
            param.donateExp = donate;
            param.gameExp = game;
            param.activeExp = act;
            param.matchExp = match;
            DlgWkPrivilegeExpInfo._ins.Open(null, null, param);
        }
        /// <summary>
        /// 特权赏赐-奖励仓库
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="roleType"></param>
        public void ShowPrivilegeStore(int roomId, int roleType) {
            // Takes roomId as a parameter instead of the live room, and passes roleType through
            // untouched to the store dialog.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetLuxurySaijiAwardWarehouse, roomId), "", (data) => {
                Debugger.Log("ShowPrivilegeStore response:" + data);
                var rsp = JsonConvert.DeserializeObject<LuxuryRoomSaijiAwardWarehouseResponse>(data);
                if (rsp != null) {
                    if (rsp.code != 0) {
                        CommonUIUtils.ShowToast(rsp.message);
                        return;
                    }
                    var param = new DlgWkPrivilegeRewardStoreParam();
                    param.res = rsp;
                    param.roleType = roleType;
                    param.roomId = roomId;
                    DlgWkPrivilegeRewardStore._ins.Open(null, null, param);
                }
            }, null, false, false);
        }
        /// <summary>
        /// Same request as ShowPrivilegeStore, but hands the parameter to an already open store
        /// through an event instead of opening a dialog.
        /// </summary>
        public void RefreshPrivilegeStore(int roomId, int roleType) {
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetLuxurySaijiAwardWarehouse, roomId), "", (data) => {
                Debugger.Log("RefreshPrivilegeStore response:" + data);
                var rsp = JsonConvert.DeserializeObject<LuxuryRoomSaijiAwardWarehouseResponse>(data);
                if (rsp != null) {
                    if (rsp.code != 0) {
                        CommonUIUtils.ShowToast(rsp.message);
                        return;
                    }
                    var param = new DlgWkPrivilegeRewardStoreParam();
                    param.res = rsp;
                    param.roleType = roleType;
                    param.roomId = roomId;
                    LE_Event_Mgr.Get().DispatchEvent(LuxuryRoomMod_Event.LuxuryRoomStoreDataRefresh, param);
                }
            }, null, false, false);
        }
        /// <summary>
        /// 特权赏赐-派发历史
        /// </summary>
        /// <param name="roomId"></param>
        public void ShowPrivilegeHistory(int roomId) {
            // Opens the history dialog with only the room id; pages are loaded through
            // GetPrivilegeDispatchHistoryPage.
            DlgWkPrivilegeRewardDispatchHistory._ins.Open(null, null, roomId);
        }
        public void GetPrivilegeDispatchHistoryPage(int roomId, int page) {
            // Page number and room id go into the URL, and the returned page is sent to the open
            // history dialog through an event.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetLuxurySaijiAwardRecord, roomId, page), "", (data) => {
                Debugger.Log("ShowPrivilegeStore response:" + data);
                var rsp = JsonConvert.DeserializeObject<LuxuryRoomSaijiAwardRecordResponse>(data);
                if (rsp != null) {
                    if (rsp.code != 0) {
                        CommonUIUtils.ShowToast(rsp.message);
                        return;
                    }
                    // 刷新UI
                    LE_Event_Mgr.Get().DispatchEvent(LuxuryRoomMod_Event.LuxuryRoomDispatchHistoryRefresh, rsp.data);
                }
            }, null, false, false);
        }
        /// <summary>
        /// 特权赏赐-派发
        /// </summary>
        /// <param name="roomId"></param>
        public void ShowPrivilegeDispatch(int roomId, int roleType, int clickAwardSn) {
            var param = new DlgWKPrivilegeRewardDispatchOpenParam();
            param.roomId = roomId;
            param.roleType = roleType;
            param.clickAwardSn = clickAwardSn;
            DlgWKPrivilegeRewardDispatch._ins.Open(null, null, param);
        }
        /// <summary>
        /// async void, so callers cannot await it. It first POSTs for the permanent members and
        /// only if that succeeds GETs the warehouse, then sends both lists in one event.
        /// </summary>
        public async void GetAwardDispatchUIData(int roomId) {
            string result = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.PermanentMembersGet, roomId), string.Empty);
            // An empty reply ends the sequence with no toast, and the warehouse is never
            // requested.
            if (string.IsNullOrEmpty(result)) {
                return;
            }
            Debugger.Log("LuxuryRoomDispatchDataRefresh Members response:" + result);
            var rsp = JsonConvert.DeserializeObject<PermanentMembersGetResponse>(result);
            // A null parse ends silently; a non-zero code shows the server message and also skips
            // the warehouse request.
            if (rsp == null || rsp.code != 0) {
                if (rsp != null) {
                    CommonUIUtils.ShowToast(rsp.message);
                }
                return;
            }
            // Stored before the second request, so it stays updated even if the warehouse call
            // fails.
            this.PermanentMembersGetData = rsp.data;

            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetLuxurySaijiAwardWarehouse, roomId), "", (data) => {
                Debugger.Log("LuxuryRoomDispatchDataRefresh warehouse response:" + data);
                var warehouseRsp = JsonConvert.DeserializeObject<LuxuryRoomSaijiAwardWarehouseResponse>(data);
                if (warehouseRsp != null) {
                    if (warehouseRsp.code != 0) {
                        CommonUIUtils.ShowToast(warehouseRsp.message);
                        return;
                    }
                    // The event parameter is built from the two fields, so listeners get the
                    // members from this run together with the warehouse just received.
                    this.LuxuryRoomSaijiWarehouseItemDatas= warehouseRsp.data;

                    var param = new DlgWKPrivilegeRewardDispatchParam();
                    param.membersData = this.PermanentMembersGetData;
                    param.itemDataList = LuxuryRoomSaijiWarehouseItemDatas;
                    LE_Event_Mgr.Get().DispatchEvent(LuxuryRoomMod_Event.LuxuryRoomDispatchDataRefresh, param);
                }
            }, null, false, false);
        }
        public void SendAward(int roomId, int targetUid, int awardId, string awardType, int num) {
            // awardType is formatted into the URL as given. On success a toast from the string
            // table is shown and GetAwardDispatchUIData reloads members and warehouse so the
            // dispatch screen reflects the sent award.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetLuxurySaijiAwardSend, roomId, targetUid, awardId, awardType, num), "", (data) => {
                Debugger.Log("SendAward response:" + data);
                var rsp = JsonConvert.DeserializeObject<LuxuryRoomSaijiAwardSendResponse>(data);
                if (rsp != null) {
                    if (rsp.code != 0) {
                        CommonUIUtils.ShowToast(rsp.message);
                        return;
                    }
                    //派发成功
                    CommonUIUtils.ShowToast(WkStrHelper.GetSafeStr(10190214));
                    // 刷新UI
                    GetAwardDispatchUIData(roomId);
                }
            }, null, false, false);
        }
        /// <summary>
        /// 特权贡献入口:从点图片墙战队升级按钮进入
        /// </summary>
        /// <param name="roomId"></param>
        public void OpenContributeByRoomId(int roomId) {
            // Fetches the room's base info by the passed id and opens the upgrade dialog with it;
            // a successful reply with null data does nothing.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.BaseInfo, roomId), "", delegate (string data) {
                GetBaseInfoResponse getBaseInfoResponse = JsonConvert.DeserializeObject<GetBaseInfoResponse>(data);
                if(getBaseInfoResponse == null) {
                    return;
                }
                if(getBaseInfoResponse.code == 0) {
                    if(getBaseInfoResponse.data == null) {
                        return;
                    }
                    DlgDeluxeUpgrade._ins.Open(null, null, getBaseInfoResponse.data);
                } else {
                    CommonUIUtils.ShowToast(getBaseInfoResponse.message);
                }
            }, null, false, false);
        }
        /// <summary>
        /// 特殊道具赠送
        /// </summary>
        public void OpenSpShowItem(LuxuryRoomSaijiAwardData awardData) {
            // Looks up the logged-in user's own profile, not another player's, to show name and
            // avatar beside the award.
            int uid = Const.Store.userData.uid;
            string param = string.Format("&uids={0}&requestfrom=showUserFloatInfo", uid);

            HttpRequestUtil.AsyncGet(LE_API_WolfKill.GET_USER_INFO, param, (json) => {
                WKUserInfoResponse http = JsonConvert.DeserializeObject<WKUserInfoResponse>(json);
                // This reply reports status in an error field instead of code; a non-zero error or
                // a null parse does nothing.
                if (http != null && http.error == 0) {
                    var userList = http.data;
                    // Only the first user entry is used; an empty list logs an error and opens
                    // nothing.
                    if (userList.Count > 0) {
                        var user = userList[0];
                        string name = user.nickname;
                        string headUrl = user.avatar;

                        var itemParam = new DlgWKPrivilegeSpShowItemParam();
                        itemParam.awardData = awardData;
                        itemParam.headUrl = headUrl;
                        itemParam.userName = name;
                        itemParam.uid = user.uid;
                        DlgWKPrivilegeSpShowItem._ins.Open(null, null, itemParam);
                    } else {
                        Debugger.LogError("用户信息错误");
                    }
                }
            }, null, false, false);
        }

        /// <summary>
        /// Static and async void. It nests reward info inside room info inside the request
        /// parameters, POSTs them as JSON, and on success closes the create dialog and, if enter is
        /// true, switches the client into the new room.
        /// </summary>
        public static async void CreateRoom(int buildTypeId, int cid, string roomName, int roomType, int roomBgImg, int money, int costType, bool pushTeacher, bool enter) {
            CreateWKRoomRewardInfo rewardInfo = new CreateWKRoomRewardInfo();
            rewardInfo.money = money;
            rewardInfo.costType = costType;

            CreateWKRoomInfo roomInfo = new CreateWKRoomInfo();
            roomInfo.cid = cid;
            roomInfo.roomName = roomName;
            roomInfo.roomType = roomType;
            roomInfo.roomBgImg = roomBgImg;
            roomInfo.rewardInfo = rewardInfo;
            roomInfo.pushTeacher = pushTeacher;

            CreateWKRoomParams roomParams = new CreateWKRoomParams();
            roomParams.buildTypeId = buildTypeId;
            roomParams.roomInfo = roomInfo;

            Debugger.Log($"CreateRoom request: {LE_API_WolfKill.Create_Room} params:{JsonConvert.SerializeObject(roomParams)}");
            // The request is logged before sending, serialized the same way as the body.
            string data = await HttpRequestUtil.POSTAsync(LE_API_WolfKill.Create_Room, roomParams, "application/json");
            Debugger.Log($"CreateRoom response: {data}");
            // An empty reply shows a fixed network error toast and leaves the create dialog open.
            if (string.IsNullOrEmpty(data)) {
                CommonUIUtils.ShowToast("网络错误");
                return;
            }
            var rsp = JsonConvert.DeserializeObject<CreateRoomInfo_Return>(data);
            // A server rejection keeps the dialog open so the user can change input and retry.
            if (rsp.code != 0) {
                CommonUIUtils.ShowToast(rsp.message);
                return;
            }
            CommonUIUtils.ShowToast("创建成功");
            // The dialog closes before the optional room switch, whether or not enter is set.
            DlgWkLuxuryCreateRoom.Ins.Close();
            if (enter) {
                // data is turned back into a string and parsed a second time to read the new room
                // id; an empty string skips the switch.
                string retData = rsp.data.ToString();
                if (!string.IsNullOrEmpty(retData)) {
                    CreateRoomInfo_Data createRoomInfo_Data = JsonConvert.DeserializeObject<CreateRoomInfo_Data>(retData);
                    // Order matters: the current luxury room is stopped, then RoomID is set, so
                    // ConnectGame and later roomId reads in this module use the new room.
                    IxsaRa.Singleton<LuxuryGameMod>.Inst.StopLuxuryRoom();
                    IxsaRa.Singleton<RoomMod>.Inst.RoomID = createRoomInfo_Data.roomId;
                    IxsaRa.Singleton<NetMod>.Inst.ConnectGame();
                }
            }
        }
        
        public void GetMatchRoomInfo() {
            // On success the match room data goes to listeners through an event; on failure the
            // server message is shown.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.LuxurySaiji_GetMatchRooms), "", delegate (string data) {
                var rsp = JsonConvert.DeserializeObject<LuxuryRoomSaishiResponse>(data);
                if(rsp == null) {
                    return;
                }
                if (rsp.code == 0) {
                    LE_Event_Mgr.Get().DispatchEvent(LuxuryRoomMod_Event.LuxurySaiji_RefreshSaishiInfo, rsp.data);
                } else {
                    CommonUIUtils.ShowToast(rsp.message);
                }
            }, null, false, false);
        }
    }
}
