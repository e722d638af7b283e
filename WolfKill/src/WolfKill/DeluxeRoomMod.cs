/*
 * Client-side module for a luxury room, covering membership, applications, managers, the
 * blacklist, daily tasks and rewards, hall changes, inheritance, join limits and rankings, plus
 * one WebSocket jump request. Each HTTP call builds its request from an LE_API_WolfKill constant,
 * often filling in RoomMod's current RoomID when no room id is passed. The reply is handled either
 * in the continuation after POSTAsync or in an AsyncGet callback. Fetch calls replace one of the
 * public data fields and then dispatch a named LE_Event_Mgr event, so listeners should read the
 * field only after that event. Many write calls report the outcome and then chain into a fetch
 * method to reload the affected list. Apart from the permission check, no method returns a result,
 * so callers see completion only through events, fields and dialogs.
 */
using Selrevio.Proto;
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Newtonsoft.Json;
using Sirenix.Utilities;
using Selrevio;
using Selrevio.Const;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// Keeps the last fetched room data between requests. A successful reply overwrites a field,
    /// and any failure leaves it as it was. The exceptions are that GetBlackListMore appends to
    /// BlackListData, and the two toggle-click methods zero flags inside BaseInfo.
    /// </summary>
    public class DeluxeRoomMod : IxsaRa.ModuleBase<DeluxeRoomMod>
    {
        
        /// <summary>
        /// Read by SendJumpToRoomReq for the room number and game type, and by the two red-dot
        /// toggle methods, which zero its dot flags. No method in this class assigns it, and
        /// SendJumpToRoomReq does nothing while it is null.
        /// </summary>
        public BaseInfo BaseInfo;
        
        /// <summary>
        /// 升星排行榜信息
        /// </summary>
        public StarRiseData starRiseRankData;
        
        /// <summary>
        /// 战力排行榜信息
        /// </summary>
        public DeluxeRankRoomPowerData RoomPowerData;
        
        /// <summary>
        /// 黑名单信息
        /// </summary>
        public GetBlackListData BlackListData;

        /// <summary>
        /// Replaced by GetPermanentRoomHeirDesc on a zero-code reply, just before the
        /// RefreshInheritDesc event is raised.
        /// </summary>
        public InheritDescGetData InheritDescGetData;

        /// <summary>
        /// Replaced by GetDailyTaskRewards. TakeTaskRewards and ChangeDailyTaskRewards refresh it
        /// by calling that method after their own success.
        /// </summary>
        public DailyTaskRewardsData DailyTaskRewardsData;

        /// <summary>
        /// Replaced by GetPermanentRoomHeirInfo before it raises either RefreshInheritMemberList or
        /// GetInheritMemberListData.
        /// </summary>
        public InheritMembersGetData InheritMembersGetData;

        /// <summary>
        /// Replaced by GetPermanentOwnerHomeData. TakeRankRewards re-fetches it after a successful
        /// claim.
        /// </summary>
        public PermanentOwnerHomeData PermanentOwnerHomeData;

        /// <summary>
        /// Cached by GetRoomJoinLimit, which also passes the same object as the
        /// GetDeluxeRoomJoinLimitSucc event argument. SetRoomJoinLimit does not touch it.
        /// </summary>
        public DeluxeRoomJoinLimitData deluxeRoomJoinLimitData;

        /// <summary>
        /// 成员管理列表
        /// </summary>
        public PermanentMembersGetData PermanentMembersGetData;
        /// <summary>
        /// 申请列表
        /// </summary>
        public PermanentMembersGetApplyListData PermanentMembersGetApplyListData;
        
        /// <summary>
        /// Applies to join the room held in RoomMod's RoomID. An empty reply ends silently, a
        /// nonzero code shows the server message, and only code 0 shows the success dialog. Unlike
        /// ApplyToPermanentMembersByRoomId, no event is raised.
        /// </summary>
        public async void ApplyToPermanentMembers()
        {
            string result = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.PermanentMembersApply, IxsaRa.Singleton<RoomMod>.Inst.RoomID), string.Empty);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            Debugger.Log(result);
            // Deserializing a body that reads "null" gives a null response. The response != null
            // tests keep both branches from reading fields of it, so such a reply ends with no
            // feedback at all.
            RootHttpResponse response = JsonConvert.DeserializeObject<RootHttpResponse>(result);
            if (response == null || response.code != 0)
            {
                if (response != null)
                    DlgWkMessage._ins.Open(null, null, response.message);
                return;
            }
            DlgWkMessage._ins.Open(null, null, "申请加入房间成功");
        }

        /// <summary>
        /// Same request and checks as ApplyToPermanentMembers but for an explicit room id. On
        /// success it also dispatches LuxuryRoomApplyJoinSuccess with that id as the event
        /// argument.
        /// </summary>
        public async void ApplyToPermanentMembersByRoomId(int roomId)
        {
            string result = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.PermanentMembersApply, roomId), string.Empty);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            Debugger.Log(result);
            RootHttpResponse response = JsonConvert.DeserializeObject<RootHttpResponse>(result);
            if (response == null || response.code != 0)
            {
                if (response != null)
                    DlgWkMessage._ins.Open(null, null, response.message);
                return;
            }
            DlgWkMessage._ins.Open(null, null, "申请加入房间成功");
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("LuxuryRoomApplyJoinSuccess", roomId);
        }
        
        /// <summary>
        /// 退出豪华房间
        /// </summary>
        public async void QuitFromPermanentMembers()
        {
            // Leaves the room in RoomMod's RoomID. Unlike the apply methods, both outcomes use
            // toasts: a failure prefixes the server message, and success raises
            // RefreshExitDeluxeRoomState with a null argument.
            string result = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.QuitPermanentMembers, IxsaRa.Singleton<RoomMod>.Inst.RoomID), string.Empty);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            Debugger.Log(result);
            RootHttpResponse response = JsonConvert.DeserializeObject<RootHttpResponse>(result);
            if (response == null || response.code != 0)
            {
                if (response != null)
                    CommonUIUtils.ShowToast("退出房间失败:" + response.message);
                return;
            }
            
            CommonUIUtils.ShowToast("退出房间成功");
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshExitDeluxeRoomState", null);
        }

        /// <summary>
        /// 关注房间或取消关注房间
        /// </summary>
        /// <param name="type">0:关注 1:取消关注</param>
        public void FollowTheRoom(int type)
        {
            // Room id and type fill the template's two slots in that order. On code 0 the type is
            // echoed as the UI_RefreshFollowRoomState argument; the server message is toasted on
            // both success and failure.
            string request = string.Format(LE_API_WolfKill.FollowTheRoom, IxsaRa.Singleton<RoomMod>.Inst.RoomID, type);
            Debugger.Log("FollowTheRoom request:" + request);
            HttpRequestUtil.AsyncGet(request, "", (data) =>
            {
                Debugger.Log("FollowTheRoom response:" + data);
                RootHttpResponse response = JsonConvert.DeserializeObject<RootHttpResponse>(data);
                if (response != null && response.code == 0)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshFollowRoomState", type);
                    CommonUIUtils.ShowToast(response.message);
                }
                else if (response != null)
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }

        /// <summary>
        /// Loads the member list for roomId into PermanentMembersGetData, which
        /// IsHavaRemoveAuthority later searches. It is also the refresh step after approval,
        /// removal and manager changes; the manager methods pass false so RefreshRoomManagerList
        /// fires instead of RefreshMemberList.
        /// </summary>
        public async void GetPermanentMembers(int roomId, bool isMember = true)
        {
            string result = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.PermanentMembersGet, roomId), string.Empty);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            Debugger.Log(result);
            PermanentMembersGetResponse response = JsonConvert.DeserializeObject<PermanentMembersGetResponse>(result);
            if (response == null || response.code != 0)
            {
                if (response != null)
                    DlgWkMessage._ins.Open(null, null, response.message);
                return;
            }
            PermanentMembersGetData = response.data;
            Debugger.Log("GetPermanentMembers:" + response.data.roomId);
            // isMember only chooses which event is raised. The same data field is
            // replaced either way.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent(isMember ? "RefreshMemberList" : "RefreshRoomManagerList", null);
        }

        /// <summary>
        /// Loads pending applications into PermanentMembersGetApplyListData and raises
        /// RefreshApplyList. Approve, reject and SetRoomJoinLimit call it after their own success
        /// so the list is re-read from the server.
        /// </summary>
        public async void GetApplyList(int roomId)
        {
            string result = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.PermanentMembersGetApplyList, roomId), string.Empty);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            Debugger.Log(result);
            PermanentMembersGetApplyListResponse response = JsonConvert.DeserializeObject<PermanentMembersGetApplyListResponse>(result);
            if (response == null || response.code != 0)
            {
                if (response != null)
                    DlgWkMessage._ins.Open(null, null, response.message);
                return;
            }
            Debugger.Log("GetPermanentMembers:" + response.data.roomId);
            PermanentMembersGetApplyListData = response.data;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshApplyList", null);
        }

        /// <summary>
        /// allApprove is formatted into the URL as its bool text, "True" or "False", after roomId
        /// and userId. On success GetApplyList and GetPermanentMembers start back to back without
        /// being awaited, since both are async void, so their events can arrive in either order.
        /// </summary>
        public async void ApproveToPermanentMembers(int userId, int roomId, bool allApprove)
        {
            string result = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.ApprovePermanentMember, roomId, userId, allApprove), string.Empty);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            Debugger.Log(result);
            RootHttpResponse response = JsonConvert.DeserializeObject<RootHttpResponse>(result);
            if (response == null || response.code != 0)
            {
                if (response != null)
                    DlgWkMessage._ins.Open(null, null, response.message);
                return;
            }
            DlgWkMessage._ins.Open(null, null, "同意加入");
            GetApplyList(roomId);
            GetPermanentMembers(roomId, true);
        }

        /// <summary>
        /// The parameter order is userId, allIgnore, roomId, while the URL still receives roomId,
        /// userId, allIgnore, the same slot order as approval. Success re-fetches only the apply
        /// list; the member list is not reloaded here.
        /// </summary>
        public async void RejectPermanentMembers(int userId, bool allIgnore, int roomId)
        {
            string result = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.RejectPermanentMember, roomId, userId, allIgnore), string.Empty);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            Debugger.Log(result);
            RootHttpResponse response = JsonConvert.DeserializeObject<RootHttpResponse>(result);
            if (response == null || response.code != 0)
            {
                if (response != null)
                    DlgWkMessage._ins.Open(null, null, response.message);
                return;
            }
            DlgWkMessage._ins.Open(null, null, "拒绝加入成功");
            GetApplyList(roomId);
        }

        /// <summary>
        /// 添加房间管理
        /// </summary>
        /// <param name="userId"></param>
        public async void AddRoomManager(int userId, int roomId, int roleType)
        {
            // roleType is sent as given. On code 0 three follow-ups run: the
            // RefreshRoomManagerNotify event, a member re-fetch that raises
            // RefreshRoomManagerList, and RoomMod's GetBaseInfo(false). The reply is logged before
            // the empty check, so an empty body is logged too.
            string result = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.AddRoomManager, roomId, userId, roleType), string.Empty);
            Debugger.Log(result);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            RootHttpResponse response = JsonConvert.DeserializeObject<RootHttpResponse>(result);
            if (response != null && response.code == 0)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshRoomManagerNotify", null);
                GetPermanentMembers(roomId, false);
                IxsaRa.Singleton<RoomMod>.Inst.GetBaseInfo(false);
                return;
            }

            // A null parse ends quietly. Any other failure is shown as a toast of the server
            // message rather than a dialog.
            if (response == null)
                return;
            CommonUIUtils.ShowToast(response.message);
        }
        
        /// <summary>
        /// 移除房间管理
        /// </summary>
        /// <param name="userId"></param>
        public async void RemoveRoomManager(int userId, int roomId)
        {
            // Same success path as AddRoomManager, a member re-fetch with false plus RoomMod's
            // GetBaseInfo(false), but without the RefreshRoomManagerNotify event.
            string result = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.RemoveRoomManager, roomId, userId), string.Empty);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            Debugger.Log(result);
            RootHttpResponse response = JsonConvert.DeserializeObject<RootHttpResponse>(result);
            if (response != null && response.code == 0)
            {
                GetPermanentMembers(roomId, false);
                IxsaRa.Singleton<RoomMod>.Inst.GetBaseInfo(false);
                return;
            }

            if (response == null)
                return;
            CommonUIUtils.ShowToast(response.message);
        }

        public async void InviteMember(int userId, int roleType)
        {
            // Invites into RoomMod's current room with the given roleType. Success shows only a
            // dialog, and no list is re-fetched, so an open member view stays as it was until
            // another fetch.
            string result = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.InviteMember, IxsaRa.Singleton<RoomMod>.Inst.RoomID, userId, roleType), string.Empty);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            Debugger.Log(result);
            RootHttpResponse response = JsonConvert.DeserializeObject<RootHttpResponse>(result);
            if (response == null || response.code != 0)
            {
                if (response != null)
                    DlgWkMessage._ins.Open(null, null, response.message);
                return;
            }
            DlgWkMessage._ins.Open(null, null, "邀请成功");
        }

        public async void AgreeInvitation(string roomId)
        {
            // roomId is a string here and goes into the URL unchanged. Success produces no dialog
            // or event; only failures with a parsed body are shown.
            string result = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.AgreeInvitation, roomId), string.Empty);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            Debugger.Log(result);
            RootHttpResponse response = JsonConvert.DeserializeObject<RootHttpResponse>(result);
            if (response == null || response.code != 0)
            {
                if (response != null)
                    DlgWkMessage._ins.Open(null, null, response.message);
                return;
            }
        }
        
        public async void GetBlackList(int roomId)
        {
            // Always requests page 0 and replaces BlackListData, discarding any pages
            // GetBlackListMore appended. AddBlackUid and RemoveBlackUid call it to reload from the
            // first page.
            string result = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.GetBlackList, roomId, 0), string.Empty);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            Debugger.Log(result);
            GetBlackListResponse response = JsonConvert.DeserializeObject<GetBlackListResponse>(result);
            if (response == null || response.code != 0)
            {
                if (response != null)
                    DlgWkMessage._ins.Open(null, null, response.message);
                return;
            }

            BlackListData = response.data;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshBlackList", null);
            Debugger.Log("GetBlackList:" + response.data.roomId);
        }

        public async void GetBlackListMore(int page)
        {
            // Fetches a later page for RoomMod's current room rather than for a passed id. It
            // expects BlackListData to be already loaded by GetBlackList, because it appends to
            // that object's members.
            string request = string.Format(LE_API_WolfKill.GetBlackList, IxsaRa.Singleton<RoomMod>.Inst.RoomID, page);
            Debugger.Log("GetBlackListMore request:" + request);
            string result = await HttpRequestUtil.POSTAsync(request, string.Empty);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            Debugger.Log("GetBlackListMore response:" + result);
            GetBlackListResponse response = JsonConvert.DeserializeObject<GetBlackListResponse>(result);
            if (response == null || response.code != 0)
            {
                if (response != null)
                    DlgWkMessage._ins.Open(null, null, response.message);
                return;
            }

            // An empty page raises RefreshHasNorMoreState and leaves the list as is. Otherwise the
            // entries are appended: if page 0 gave 20 members and this page gives 20 more, members
            // holds 40 before RefreshMoreBlackList fires.
            if (response.data.members.Count == 0)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshHasNorMoreState", null);
            }
            else
            {
                BlackListData.members.AddRange(response.data.members);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshMoreBlackList", null);
            }
        }

        public async void AddBlackUid(int userId, int roomId)
        {
            // On success the blacklist is reloaded from page 0 for the same roomId, so a view that
            // had loaded extra pages drops back to the first page.
            string result = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.AddBlackUid, roomId, userId), string.Empty);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            Debugger.Log(result);
            RootHttpResponse response = JsonConvert.DeserializeObject<RootHttpResponse>(result);
            if (response == null || response.code != 0)
            {
                if (response != null)
                    DlgWkMessage._ins.Open(null, null, response.message);
                return;
            }
            DlgWkMessage._ins.Open(null, null, "添加成功");
            GetBlackList(roomId);
        }

        public async void RemoveBlackUid(int userId, int roomId)
        {
            // Mirrors AddBlackUid with a different endpoint and success text. The full reload
            // after success also discards pages loaded by GetBlackListMore.
            string result = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.RemoveBlackUid, roomId, userId), string.Empty);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            Debugger.Log(result);
            RootHttpResponse response = JsonConvert.DeserializeObject<RootHttpResponse>(result);
            if (response == null || response.code != 0)
            {
                if (response != null)
                    DlgWkMessage._ins.Open(null, null, response.message);
                return;
            }
            DlgWkMessage._ins.Open(null, null, "操作成功");
            GetBlackList(roomId);
        }
        
        /// <summary>
        /// 获取豪华房间荣耀榜和年度排名
        /// </summary>
        public void GetPermanentOwnerHomeData()
        {
            // Uses RoomMod's current room. Only code 0 replaces PermanentOwnerHomeData and raises
            // RefreshRoomActivityRank; TakeRankRewards calls this after a claim so the rank data
            // is re-read.
            string request = string.Format(LE_API_WolfKill.GetPermanentOwnerHomeData, IxsaRa.Singleton<RoomMod>.Inst.RoomID);
            Debugger.Log("GetPermanentOwnerHomeData request:" + request);
            HttpRequestUtil.AsyncGet(request, "", (data) =>
            {
                Debugger.Log("GetPermanentOwnerHomeData response:" + data);
                GetPermanentOwnerHomeDataResponse response = JsonConvert.DeserializeObject<GetPermanentOwnerHomeDataResponse>(data);
                if (response != null && response.code == 0)
                {
                    Debugger.Log("GetPermanentOwnerHomeData:" + response.data.activityId);
                    PermanentOwnerHomeData = response.data;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshRoomActivityRank", null);
                }
                else if (response != null)
                {
                    DlgWkMessage._ins.Open(null, null, response.message);
                }
            });
        }
        
        /// <summary>
        /// 获取每日任务和排行榜奖励
        /// </summary>
        public void GetDailyTaskRewards(int roomId = -1)
        {
            // -1 is the default and means the current RoomMod room, which is how TakeTaskRewards
            // and ChangeDailyTaskRewards call it. For example, with RoomID 8,
            // GetDailyTaskRewards() requests room 8, while GetDailyTaskRewards(3) requests room 3.
            if (roomId == -1)
            {
                roomId = IxsaRa.Singleton<RoomMod>.Inst.RoomID;
            }
            string request = string.Format(LE_API_WolfKill.GetDailyTaskRewards, roomId);
            Debugger.Log("GetDailyTaskRewards request:" + request);
            HttpRequestUtil.AsyncGet(request, "", (data) =>
            {
                Debugger.Log("GetDailyTaskRewards response:" + data);
                GetDailyTaskRewardsResponse response = JsonConvert.DeserializeObject<GetDailyTaskRewardsResponse>(data);
                // A nonzero code or a null parse leaves DailyTaskRewardsData unchanged and shows
                // nothing to the user.
                if (response != null && response.code == 0)
                {
                    DailyTaskRewardsData = response.data;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshDailyTaskRewards", null);
                }
                
            });
        }

        /// <summary>
        /// 移除豪华房间成员
        /// </summary>
        public async void RemovePermanentMembers(int uid, int roomId)
        {
            // A failure prefixes the server message in the dialog. Success re-fetches with
            // isMember true so RefreshMemberList fires, whereas RemoveRoomManager refreshes with
            // false.
            string result = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.RemovePermanentMember, roomId, uid), string.Empty);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            Debugger.Log(result);
            RootHttpResponse response = JsonConvert.DeserializeObject<RootHttpResponse>(result);
            if (response == null || response.code != 0)
            {
                if (response != null)
                    DlgWkMessage._ins.Open(null, null, "移除成员失败:" + response.message);
                return;
            }
            DlgWkMessage._ins.Open(null, null, "移除成功");
            GetPermanentMembers(roomId, true);
        }

        /// <summary>
        /// 根据UID搜索黑名单
        /// </summary>
        public async void SearchBlackUid(int uid, int roomId)
        {
            // The search does not touch BlackListData. Its one result is delivered only through
            // the RefreshSearchBlackList event.
            string request = string.Format(LE_API_WolfKill.SearchBlackUid, roomId, uid);
            Debugger.Log("SearchBlackUid Request:" + request);
            string result = await HttpRequestUtil.POSTAsync(request, string.Empty);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            Debugger.Log("SearchBlackUid Response" + result);
            RootHttpResponse response = JsonConvert.DeserializeObject<RootHttpResponse>(result);
            if (response == null || response.code != 0)
            {
                if (response != null)
                    DlgWkMessage._ins.Open(null, null, "搜索成员失败:" + response.message);
                return;
            }

            // The found entry comes back in the generic data field. It is turned back into JSON
            // text with ToString and parsed again as a BlackListMember.
            BlackListMember blackListData = JsonConvert.DeserializeObject<BlackListMember>(response.data.ToString());
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshSearchBlackList", blackListData);
        }

        /// <summary>
        /// 领取任务奖励
        /// </summary>
        public void TakeTaskRewards(int taskId)
        {
            // One TakeRewards template serves both task and rank claims. Here the second slot is
            // the task id and the third is false, while TakeRankRewards passes 0 and true.
            string request = string.Format(LE_API_WolfKill.TakeRewards, IxsaRa.Singleton<RoomMod>.Inst.RoomID, taskId, false);
            Debugger.Log("TakeTaskRewards request:" + request);
            HttpRequestUtil.AsyncGet(request, "", (data) =>
            {
                Debugger.Log("TakeTaskRewards response:" + data);
                RewardCongratulationsResponse response = JsonConvert.DeserializeObject<RewardCongratulationsResponse>(data);
                if (response != null && response.code == 0)
                {
                    // Each reward becomes a display item from its small icon and count, so two
                    // rewards give a two-item list for DlgRewardCongratulations. The task list is
                    // then re-fetched through GetDailyTaskRewards.
                    List<RewardCongratulationsItemData> itemDatas = response.data.rewards.Select(item => new RewardCongratulationsItemData() { Url = item.minIcon, Num = item.num } ).ToList();
                    DlgRewardCongratulations._ins.Open(null, null, itemDatas);
                    GetDailyTaskRewards();
                }
                else if (response != null)
                {
                    DlgWkMessage._ins.Open(null, null, response.message);
                }
            });
        }

        /// <summary>
        /// 领取万人迷排行榜奖励
        /// </summary>
        public void TakeRankRewards()
        {
            // The task-id slot is 0 and the flag is true. Success shows the same reward dialog,
            // then re-fetches the owner home data instead of the task list.
            string request = string.Format(LE_API_WolfKill.TakeRewards, IxsaRa.Singleton<RoomMod>.Inst.RoomID, 0, true);
            Debugger.Log("TakeRankRewards request:" + request);
            HttpRequestUtil.AsyncGet(request, "", (data) =>
            {
                Debugger.Log("TakeRankRewards response:" + data);
                RewardCongratulationsResponse response = JsonConvert.DeserializeObject<RewardCongratulationsResponse>(data);
                if (response != null && response.code == 0)
                {
                    List<RewardCongratulationsItemData> itemDatas = response.data.rewards.Select(item => new RewardCongratulationsItemData() { Url = item.minIcon, Num = item.num } ).ToList();
                    DlgRewardCongratulations._ins.Open(null, null, itemDatas);
                    GetPermanentOwnerHomeData();
                }
                else if (response != null)
                {
                    DlgWkMessage._ins.Open(null, null, response.message);
                }
            });
            
        }

        /// <summary>
        /// 换一批任务
        /// </summary>
        public void ChangeDailyTaskRewards()
        {
            // The reply carries no task data itself. On code 0 the new batch is obtained through
            // GetDailyTaskRewards, and its RefreshDailyTaskRewards event is what listeners
            // receive.
            string request = string.Format(LE_API_WolfKill.ChangeDailyTaskRewards, IxsaRa.Singleton<RoomMod>.Inst.RoomID);
            Debugger.Log("ChangeDailyTaskRewards request:" + request);
            HttpRequestUtil.AsyncGet(request, "", (data) =>
            {
                Debugger.Log("ChangeDailyTaskRewards response:" + data);
                RootHttpResponse response = JsonConvert.DeserializeObject<RootHttpResponse>(data);
                if (response != null && response.code == 0)
                {
                    GetDailyTaskRewards();
                }
                else if (response != null)
                {
                    DlgWkMessage._ins.Open(null, null, response.message);
                }
            });
        }

        /// <summary>
        /// 获取 换厅 房间数据
        /// </summary>
        public void GetChangeHallList_all()
        {
            Debugger.Log($"请求 换厅 房间数据   ");
            // The parsed reply is passed straight to DlgChangeHall.Open without checking its code,
            // so the dialog gets whatever the server returned.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.ChangeHall_all), "", (data) =>
            {
                Debugger.Log("服务器 换厅 房间数据 response:" + data);
                ChangeHallRepsonse response = JsonConvert.DeserializeObject<ChangeHallRepsonse>(data);
                DlgChangeHall._ins.Open(null, null, response);
            });
        }
        /// <summary>
        /// 获取 换厅 搜索 房间数据
        /// </summary>
        public void GetChangeHallList_search(string kw = "")
        {
            Debugger.Log($"请求 搜索 房间数据   kw {kw}");
            var api = "";
            // Blank or whitespace-only keywords fall back to the unfiltered list: kw "  " requests
            // ChangeHall_all, while kw "12" fills ChangeHall_search. Unlike GetChangeHallList_all,
            // the result goes out as the ChangeHall_search event instead of opening the dialog.
            if (kw.IsNullOrWhitespace())
            {
                api = string.Format(LE_API_WolfKill.ChangeHall_all);
            }
            else
            {
                api = string.Format(LE_API_WolfKill.ChangeHall_search, kw);
            }
            HttpRequestUtil.AsyncGet(api, "", (data) =>
            {
                Debugger.Log("服务器 搜索 房间数据 response:" + data);
                ChangeHallRepsonse response = JsonConvert.DeserializeObject<ChangeHallRepsonse>(data);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ChangeHall_search", response);
            });
        }

        /// <summary>
        /// 换厅 费用
        /// </summary>
        public void ChangeHall_changeRoom_getPrice()
        {
            // The price is read for RoomMod's current room. Only response.data is dispatched as
            // ChangeHall_price, and the code field is not inspected.
            string request = string.Format(LE_API_WolfKill.ChangeHall_changeRoom_getPrice, IxsaRa.Singleton<RoomMod>.Inst.RoomID);
            Debugger.Log($"请求  费用  {request}");
            HttpRequestUtil.AsyncGet(request, "", (data) =>
            {
                Debugger.Log("服务器 费用 response:" + data);
                ChangeHallPriceResponse response = JsonConvert.DeserializeObject<ChangeHallPriceResponse>(data);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ChangeHall_price", response.data);
            });
        }

        /// <summary>
        /// 换厅
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="cid"> 厅id</param>
        public void ChangeHall(int roomId, int cid)
        {
            // Parses the reply with the price response type and branches on its code: 0 raises
            // NotifyChangeHall with no argument, and anything else toasts the server message.
            string request = string.Format(LE_API_WolfKill.ChangeHall_change, roomId, cid);
            Debugger.Log($"请求 换厅   {request}");
            HttpRequestUtil.AsyncGet(request, "", (data) =>
            {
                Debugger.Log("服务器 换厅 response:" + data);
                ChangeHallPriceResponse response = JsonConvert.DeserializeObject<ChangeHallPriceResponse>(data);
                if (response.code == 0)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("NotifyChangeHall", null);
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }
        
        public void SendJumpToRoomReq(int roomId)
        {
            // Goes over the WebSocket rather than HTTP. Without BaseInfo the request is dropped,
            // since the room number and game type come from it. The target RoomId is the
            // parameter, while RoomNum is the current BaseInfo.roomId as text.
            if (this.BaseInfo == null)
            {
                return;
            }
            var req = new CSWWJumpToRoom()
            {
                RoomId = roomId,
                UserId = Store.userData.uid,
                RoomNum = this.BaseInfo.roomId.ToString(),
                GameType = this.BaseInfo.gameInfo.gameType,
            };
            // The protobuf message is serialized with ToByteArray and sent under the
            // MsgId.CswwjumpToRoom id. No reply is handled in this class.
            IxsaRa.Singleton<WebSocketManager>.Inst.Send((int)MsgId.CswwjumpToRoom, req.ToByteArray(), -100);
        }
        
        /// <summary>
        /// 获取豪华房间继承名单
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="isFresh"></param>
        public void GetPermanentRoomHeirInfo(int roomId, bool isFresh = true)
        {
            // The inheritance callbacks wrap parsing and event dispatch in try/catch, so an
            // exception from either is logged as an error instead of leaving the callback. isFresh
            // true raises RefreshInheritMemberList and false raises GetInheritMemberListData, both
            // after InheritMembersGetData is replaced.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetPermanentRoomHeirInfo, roomId), string.Empty, (data) =>
            {
                if (string.IsNullOrEmpty(data))
                {
                    return;
                }
                Debugger.Log(data);
                try
                {
                    InheritMembersGetResponse response = JsonConvert.DeserializeObject<InheritMembersGetResponse>(data);
                    if (response == null || response.code != 0)
                    {
                        if (response != null)
                            DlgWkMessage._ins.Open(null, null, response.message);
                        return;
                    }

                    InheritMembersGetData = response.data;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent(isFresh ? "RefreshInheritMemberList" : "GetInheritMemberListData", null);
                }
                catch (Exception e)
                {
                    Debugger.LogError(e.ToString());
                }
            });
        }
        
        public void GetPermanentRoomHeirDesc(int roomId)
        {
            // Uses the same guard chain as the heir list: an empty body is ignored, a failure
            // shows the server message, and otherwise InheritDescGetData is replaced and
            // RefreshInheritDesc is raised.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetPermanentRoomHeirDesc, roomId), string.Empty, (data) =>
            {
                if (string.IsNullOrEmpty(data))
                {
                    return;
                }
                Debugger.Log(data);
                try
                {
                    InheritDescGetResponse response = JsonConvert.DeserializeObject<InheritDescGetResponse>(data);
                    if (response == null || response.code != 0)
                    {
                        if (response != null)
                            DlgWkMessage._ins.Open(null, null,response.message);
                        return;
                    }

                    InheritDescGetData = response.data;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshInheritDesc", null);
                }
                catch (Exception e)
                {
                    Debugger.LogError(e.ToString());
                }
            });
        }
        
        /// <summary>
        /// 设置继承人
        /// </summary>
        /// <param name="heirId"></param>
        /// <param name="roomId"></param>
        public void SetPermanentRoomHeir(int heirId, int roomId)
        {
            // The template receives heirId first and roomId second. response.data is forwarded as
            // the SetInheritPersonNotify argument and is not cached in any field.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.SetPermanentRoomHeir, heirId, roomId), string.Empty, (data) =>
            {
                if (string.IsNullOrEmpty(data))
                {
                    return;
                }
                Debugger.Log(data);
                try
                {
                    SetInheritGetResponse response = JsonConvert.DeserializeObject<SetInheritGetResponse>(data);
                    if (response == null || response.code != 0)
                    {
                        if (response != null)
                        {
                            DlgWkMessage._ins.Open(null, null,response.message);
                        }
                        
                        return;
                    }
                    
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SetInheritPersonNotify", response.data);
                }
                catch (Exception e)
                {
                    Debugger.LogError(e.ToString());
                }
            });
        }
        
        /// <summary>
        ///  判断是否可以继承该房
        /// </summary>
        /// <param name="roomId"></param>
        public void CheckCanHeir(int roomId)
        {
            // The check result is not stored. Listeners of RefreshCheckCanHeir get response.data
            // directly, and a nonzero code shows the message without raising that event.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.CheckCanHeir, roomId), string.Empty, (data) =>
            {
                if (string.IsNullOrEmpty(data))
                {
                    return;
                }
                Debugger.Log(data);
                try
                {
                    CheckCanInheritGetResponse response = JsonConvert.DeserializeObject<CheckCanInheritGetResponse>(data);
                    if (response == null || response.code != 0)
                    {
                        if (response != null)
                            DlgWkMessage._ins.Open(null, null,response.message);
                        return;
                    }
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshCheckCanHeir", response.data);
                }
                catch (Exception e)
                {
                    Debugger.LogError(e.ToString());
                }
            });
        }
        
        /// <summary>
        /// 继承豪华房
        /// </summary>
        /// <param name="roomId"></param>
        public void InheritancePermanentRoom(int roomId)
        {
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.InheritancePermanentRoom, roomId), string.Empty, (data) =>
            {
                if (string.IsNullOrEmpty(data))
                {
                    return;
                }
                Debugger.Log(data);
                try
                {
                    InheritPermanentRoomGetResponse response = JsonConvert.DeserializeObject<InheritPermanentRoomGetResponse>(data);
                    // Code -2 is handled apart from the other failures and opens DlgWKIosRecharge
                    // instead of a message dialog. Every other nonzero code shows the server
                    // message, and only code 0 raises InheritancePermanentRoomNotify.
                    if (response == null || response.code != 0)
                    {
                        if (response != null && response.code == -2)
                        {
                            DlgWKIosRecharge._ins.Open(null, null, null);
                        }
                        else
                        {
                            if (response != null)
                                DlgWkMessage._ins.Open(null, null, response.message);
                        }
                        
                        
                        return;
                    }
                    
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("InheritancePermanentRoomNotify", null);
                }
                catch (Exception e)
                {
                    Debugger.LogError(e.ToString());
                }
            });
        }
        
        /// <summary>
        /// 设置30级成就房房间
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="achievementId"> -1，设置非成就，1,设置成就房</param>
        public void SetRoomAchievementRoom(int roomId, int achievementId)
        {
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.SetRoomAchievement, roomId, achievementId), string.Empty, (data) =>
            {
                if (string.IsNullOrEmpty(data))
                {
                    return;
                }
                Debugger.Log(data);
                try
                {
                    // The reply is parsed with the inheritance response type, and only its code
                    // and message are used. Success raises SetRoomAchievementNotify with no
                    // payload.
                    InheritPermanentRoomGetResponse response = JsonConvert.DeserializeObject<InheritPermanentRoomGetResponse>(data);
                    if (response == null || response.code != 0)
                    {
                        if (response != null)
                            DlgWkMessage._ins.Open(null, null, response.message);
                        return;
                    }
                    
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SetRoomAchievementNotify", null);
                }
                catch (Exception e)
                {
                    Debugger.LogError(e.ToString());
                }
            });
        }

        public void SetRoomJoinLimit(int expNum,int dwLevel)
        {
            expNum = 0;
            // The room id comes from RoomMod, and dwLevel is passed through as given. An empty
            // body shows toast 10191037; on code 0 the apply list is re-fetched before
            // SetDeluxeRoomJoinLimitSucc is raised.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.SetDeluxeRoomJoinLimit,IxsaRa.Singleton<RoomMod>.Inst.RoomID,expNum,dwLevel), "", (data) =>
            {
                if (string.IsNullOrEmpty(data))
                {
                    CommonUIUtils.ShowToast(10191037);
                    return;
                }
                Debugger.Log("SetRoomJoinLimit response:" + data);
                WKCommonResponse response = JsonConvert.DeserializeObject<WKCommonResponse>(data);
                if (response != null && response.code == 0)
                {
                    GetApplyList(IxsaRa.Singleton<RoomMod>.Inst.RoomID);
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SetDeluxeRoomJoinLimitSucc", null);
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }

        public void GetRoomJoinLimit()
        {
            // Reads the limits for RoomMod's current room. SetRoomJoinLimit does not update
            // deluxeRoomJoinLimitData, so calling this again is what refreshes the cache after a
            // change.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetDeluxeRoomJoinLimit,IxsaRa.Singleton<RoomMod>.Inst.RoomID), "", (data) =>
            {
                if (string.IsNullOrEmpty(data))
                {
                    CommonUIUtils.ShowToast(10191037);
                    return;
                }
                Debugger.Log("GetDailyTaskRewards response:" + data);
                DeluxeRoomJoinLimitRoot response = JsonConvert.DeserializeObject<DeluxeRoomJoinLimitRoot>(data);
                if (response != null && response.code == 0)
                {
                    deluxeRoomJoinLimitData = response.data;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GetDeluxeRoomJoinLimitSucc",response.data);
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }

        /// <summary>
        /// 获取战力排行榜列表
        /// </summary>
        public void GetDeluxeRoomPowerList(int roomId,int type)
        {
            // The endpoint constant is used unformatted, and the parameters travel as a query
            // fragment in the second AsyncGet argument: roomId 12 with type 2 gives
            // "&roomId=12&type=2". Failures are silent, and RoomPowerData keeps its last value.
            string requestContent = $"&roomId={roomId}&type={type}";
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.GetDeluxeRoomPowerList, requestContent, (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    return;
                }
                DeluxeRankRoomPowerResponse response = JsonConvert.DeserializeObject<DeluxeRankRoomPowerResponse>(json);
                if (response != null && response.code == 0)
                {
                    RoomPowerData = response.data;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshDeluxeRoomPowerList", RoomPowerData);
                }
            }, null, true);
        }

        public void SendRoomPowerToggleClick()
        {
            // Sends no parameters. On code 0, BaseInfo.powerRankDotType is cleared to 0 locally
            // without re-fetching BaseInfo, and that 0 is dispatched with
            // RefreshDeluxeRoomPowerRed.
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.SendDeluxeRoomPowerRed, "", (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    return;
                }
                WKCommonResponse response = JsonConvert.DeserializeObject<WKCommonResponse>(json);
                if (response != null && response.code == 0)
                {
                    BaseInfo.powerRankDotType = 0;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshDeluxeRoomPowerRed", BaseInfo.powerRankDotType);
                }
            }, null, true);
        }

        /// <summary>
        /// 获取升星排行榜列表
        /// </summary>
        public void GetDeluxeStarRiseList(int roomId,int type)
        {
            // Follows the same query-fragment pattern as GetDeluxeRoomPowerList, caching into
            // starRiseRankData and passing it with RefreshDeluxeStarRiseRank.
            string requestContent = $"&roomId={roomId}&type={type}";
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.GetDeluxeUpStar, requestContent, (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    return;
                }
                StarRiseDataRoot response = JsonConvert.DeserializeObject<StarRiseDataRoot>(json);
                if (response != null && response.code == 0)
                {
                    starRiseRankData = response.data;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshDeluxeStarRiseRank", starRiseRankData);
                }
            }, null, true);
        }
        
        public void SendStarRiseToggleClick()
        {
            // Counterpart of SendRoomPowerToggleClick for the star-rise flag. On success
            // upStarRedDotType is zeroed locally and the 0 is dispatched.
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.SendDeluxeUpStar, "", (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    return;
                }
                WKCommonResponse response = JsonConvert.DeserializeObject<WKCommonResponse>(json);
                if (response != null && response.code == 0)
                {
                    BaseInfo.upStarRedDotType = 0;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshDeluxeStarRiseRed", BaseInfo.upStarRedDotType);
                }
            }, null, true);
        }

        /// <summary>
        /// 获取精选女宾
        /// </summary>
        public void GetDeluxeStarRankList(int roomId)
        {
            // This endpoint is checked through RootMessageResponse.error rather than code. The
            // data node is turned back into JSON text and parsed as DeluxeStarRankResponse, which
            // is dispatched but not cached.
            string requestContent = $"&roomId={roomId}";
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.GetDeluxeStarRank, requestContent, (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    return;
                }
                RootMessageResponse response = JsonConvert.DeserializeObject<RootMessageResponse>(json);
                if (response != null && response.error == 0)
                {
                    DeluxeStarRankResponse rankResponse =JsonConvert.DeserializeObject<DeluxeStarRankResponse>(response.data.ToString()) ;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshDeluxeStarRank", rankResponse);
                }
            }, null, true);
        }

        public void GetDeluxeRoomRankList(int roomId,bool seasonRank = true)
        {
            // The bool is interpolated as its .NET text, so roomId 7 with the default gives
            // "&roomId=7&seasonRank=True", and false gives "False". Parsing follows the same
            // error-field and re-parse steps as GetDeluxeStarRankList.
            string requestContent = $"&roomId={roomId}&seasonRank={seasonRank}";
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.GetDeluxeGivesRank, requestContent, (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    return;
                }
                RootMessageResponse response = JsonConvert.DeserializeObject<RootMessageResponse>(json);
                if (response != null && response.error == 0)
                {
                    DeluxeRoomRankResponse rankResponse =JsonConvert.DeserializeObject<DeluxeRoomRankResponse>(response.data.ToString()) ;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshDeluxeRoomRank", rankResponse);
                }
            }, null, true);
        }

        public void GetDeluxeRoomMemberPowerList(int roomId)
        {
            // type is fixed at 1 in the query. The member power data is only dispatched and is not
            // stored in any field.
            string requestContent = $"&roomId={roomId}&type={1}";//	1.真爱战力
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.GetDeluxeMemberPowerList, requestContent, (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    return;
                }
                DeluxeRankMemberPowerResponse response = JsonConvert.DeserializeObject<DeluxeRankMemberPowerResponse>(json);
                if (response != null && response.code == 0)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshDeluxeMemberPowerList", response.data);
                }
            }, null, true);
        }
        
        /// <summary>
        /// 判断是否有移除权限
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public bool IsHavaRemoveAuthority(int uid)
        {
            // Needs PermanentMembersGetData from GetPermanentMembers, since both the local user
            // and the target uid are looked up in its members. The rules apply in order: a caller
            // missing from the list, or with roleType 4, cannot remove. A PermanentMemberType.管理
            // caller can remove anyone except a 房主 or another 管理. A 管理 target can be removed only
            // by a 房主. Otherwise the smaller roleType outranks the larger.
            var myUserId = WolfKill.WolfKillGame.Instance.GetUserID();
            var member = PermanentMembersGetData.members.Find(a => a.uid == myUserId);
            var opMember = PermanentMembersGetData.members.Find(a => a.uid == uid);

            if (member == null)
                return false;

            if (member.roleType == 4)
                return false;

            if (member.roleType == (int)WolfKill.PermanentMemberType.管理)
            {
                if (opMember.roleType == (int)WolfKill.PermanentMemberType.房主 || opMember.roleType == (int)WolfKill.PermanentMemberType.管理)
                    return false;
                else
                    return true;
            }

            if (opMember.roleType == (int)WolfKill.PermanentMemberType.管理)
            {
                if (member.roleType == (int)WolfKill.PermanentMemberType.房主)
                    return true;
                else
                    return false;
            }

            // The comparison is strict, so equal roleType values give false. For example, roleType
            // 2 removing roleType 3 returns true, while 3 removing 2, or 3 removing 3, returns
            // false.
            if (member.roleType < opMember.roleType)
                return true;
            else
                return false;
        }
    }
}
