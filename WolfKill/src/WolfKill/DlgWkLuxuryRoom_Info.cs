/*
 * Shows one luxury room's details inside a parent screen. It starts with an empty placeholder. On
 * show it subscribes to event-manager messages and asks several modules for room data, members,
 * daily task rewards and the extended selection. Each result that arrives by event is drawn
 * through the LuxuryRoomInfo component. Button handlers either open other dialogs with the cached
 * room data or call module actions whose outcome comes back as further events. Listeners are added
 * in OnShow and removed in OnHide, so each show must be paired with a hide.
 */
using Store = Selrevio.Const.Store;
using System;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;


namespace WolfKill
{
    //豪华包 信息
    public class DlgWkLuxuryRoom_Info : DlgBase
    {
        private const string UIName = "DlgWkLuxuryRoom_Info";

        /// <summary>
        /// Component taken from relatedGameObject[0] that does all the drawing for this panel.
        /// </summary>
        private LuxuryRoomInfo roomInfo;

        private GameObject panelInfo;
        private GameObject panelEmpty;

        /// <summary>
        /// Last follow state received by event; it starts at 0, so the follow button does nothing
        /// until a state of 1 or 2 arrives.
        /// </summary>
        private int _followRoomState;
        /// <summary>
        /// Cached room data set by two different events; it stays null until the first arrives, and
        /// the contribute button ignores clicks until then.
        /// </summary>
        private BaseInfo baseInfo;
        public static readonly DlgWkLuxuryRoom_Info _ins = new DlgWkLuxuryRoom_Info();

        public int curSelectRoomIdx = default;
        /// <summary>
        /// Recomputed on every member-list refresh; false until the first one, so the edit button
        /// is inert before member data loads.
        /// </summary>
        private bool canEditJzxy;
        public override void Open(Action closeF, Transform trs, object param)
        {
            LoadPrefab(UIName, closeF, trs);
        }
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);

            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIObjs()
        {
            // The order of relatedGameObject is fixed by the prefab: 0 holds the info component, 1
            // the info panel, 2 the empty panel.
            var objs = m_Dlg.relatedGameObject;

            roomInfo = objs[0].GetComponent<LuxuryRoomInfo>();

            panelInfo = objs[1];
            panelEmpty = objs[2];
            panelInfo.SetActive(false);
            panelEmpty.SetActive(true);
        }

        private void InitUIEvent()
        {
            SetEvent(10, 100, OnClickBtnContribute); //贡献值
            SetEvent(10, 200, OnClickBtnRankMore); //荣誉榜 查看更多
            SetEvent(10, 300, OnClickBtnReward); //豪华包奖励
            SetEvent(10, 400, OnClickBtnMemberList); //豪华包成员列表

            SetEvent(10, 500, OnClickBtnFollowRoom); //关注
            SetEvent(10, 600, OnClickBtnApplyRoom); //加入
            SetEvent(10, 700, OnClickBtnEnterRoom); //进入
            SetEvent(10, 800, OnClickBtnExitRoom); //退出
            SetEvent(10, 1000, OnClickBtnEditJZXY);//编辑
        }
        public override void OnShow()
        {
            base.OnShow();
            // Listeners go in before the requests are sent, so any result event raised in response
            // reaches this dialog.
            InitEventListener();

            roomInfo.SetLuxuryRoomTextInfo();
            RequestGetRoomTotalInfo();
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshDeluxeRoomInfo", RefreshDeluxeRoomInfo);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshFollowRoomState", RefreshFollowRoomState);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshMemberList", RefreshMemberList);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshDailyTaskRewards", RefreshDailyTaskRewards);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ResetLuxuryRoomClaim", ResetLuxuryRoomClaim);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshExitDeluxeRoomState", RefreshExitDeluxeRoomState);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshBaseRoomInfo", RefreshBaseRoomInfo);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("OpenDeluxuRoomInfo", OpenDeluxuRoomInfo);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            // DelEvent is given the same method groups as AddEvent, so both lists must be kept in
            // step when an event is added.
            DelEventListener();
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshDeluxeRoomInfo", RefreshDeluxeRoomInfo);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshFollowRoomState", RefreshFollowRoomState);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshMemberList", RefreshMemberList);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshDailyTaskRewards", RefreshDailyTaskRewards);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ResetLuxuryRoomClaim", ResetLuxuryRoomClaim);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshExitDeluxeRoomState", RefreshExitDeluxeRoomState);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshBaseRoomInfo", RefreshBaseRoomInfo);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("OpenDeluxuRoomInfo", OpenDeluxuRoomInfo);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        private void RequestGetRoomTotalInfo()
        {
            // Every request uses the current RoomMod room id; nothing is returned here, and the
            // view changes only when the matching events arrive.
            int roomId = RoomMod.Inst.RoomID;
            RoomMod.Inst.RequestGetDeluxeRoomInfo(roomId, true);
            DeluxeRoomMod.Inst.GetPermanentMembers(roomId, true);
            DeluxeRoomMod.Inst.GetDailyTaskRewards(roomId);
            RoomMod.Inst.GetSelectRoomExtend();
        }

        private void RefreshDeluxeRoomInfo(object b = null)
        {
            // A null payload is ignored and leaves the empty panel showing; the first non-null one
            // swaps to the info panel.
            if (b == null)
                return;
            panelInfo.SetActive(true);
            panelEmpty.SetActive(false);
            baseInfo = (BaseInfo)b;
            roomInfo.SetLuxuryRoomInfo(baseInfo);
        }

        private void RefreshFollowRoomState(object b = null)
        {
            if (b == null)
                return;
            // Convert.ToInt32 accepts a boxed number or numeric string; it throws on a non-numeric
            // payload.
            _followRoomState = Convert.ToInt32(b);
            roomInfo.SetBtnFollowText(_followRoomState);
            Debugger.Log("RefreshFollowRoomState:" + _followRoomState);
        }

        private void RefreshMemberList(object b = null)
        {
            // Without member data this returns early, so canEditJzxy keeps its previous value.
            if (DeluxeRoomMod.Inst.PermanentMembersGetData == null)
                return;
            roomInfo.SetMemberNum();
            SetCanEditJzxy();
        }

        private void RefreshDailyTaskRewards(object b = null)
        {
            roomInfo.SetActiveInfo();
        }

        private void SetCanEditJzxy()
        {
            // Looks up the current user by uid; a non-member gets false, and only roleType 0 or 5
            // may edit, e.g. roleType 1 gives false.
            var self = DeluxeRoomMod.Inst.PermanentMembersGetData.members.Find((a) => a.uid == Store.userData.uid);
            if (self == null)
            {
                canEditJzxy = false;
                return;
            }

            canEditJzxy = self.roleType == 0 || self.roleType == 5;
        }

        private void ResetLuxuryRoomClaim(object b = null)
        {
            if (b == null)
                return;
            // The payload is passed on as its string form, whatever its type.
            roomInfo.SetClaimInfo(b.ToString());
        }

        private void RefreshExitDeluxeRoomState(object b = null)
        {
            // After an exit the whole room state is requested again instead of being patched
            // locally.
            RequestGetRoomTotalInfo();
        }

        private void RefreshBaseRoomInfo(object b = null)
        {
            if (b == null)
                return;
            // Replaces the cached data but redraws only the honor section, and it does not swap
            // the empty and info panels.
            baseInfo = (BaseInfo)b;
            roomInfo.SetHonorInfo(baseInfo);
        }

        private void OpenDeluxuRoomInfo(object obj)
        {
            if (obj == null)
                return;
            // Wrapped as {false, payload}, the shape passed to DlgWKDeluxeRoomInfo as its open
            // parameter.
            object[] p = { false, obj };
            DlgWKDeluxeRoomInfo._ins.Open(null, null, p);
        }

        private void OnClickBtnContribute(int conId, object obj)
        {
            if (baseInfo == null)
                return;
            DlgDeluxeUpgrade._ins.Open(null, null, baseInfo);
        }

        private void OnClickBtnRankMore(int conId, object obj)
        {
            // Matches on userId in permanentRoomRoles; roleType 0 or 1 sends [roomId, 1], and
            // anything else or no match sends [roomId, 0].
            var permanentRoomRole = baseInfo.permanentRoomRoles.Find(a => a.userId == Store.userData.uid);
            var isGranted = permanentRoomRole != null && (permanentRoomRole.roleType == 0 || permanentRoomRole.roleType == 1);
            DlgWkRoomHonor._ins.Open(null, null, new int[] { baseInfo.roomId, isGranted ? 1 : 0 });
        }

        private void OnClickBtnReward(int conId, object obj)
        {
            if (obj == null)
                return;
            // Clears the reward red dot before opening, and only when the click carries a non-null
            // object.
            roomInfo.imgRewardRed.SetActive(false);
            DlgRoomActivity._ins.Open(null, null);
        }

        private void OnClickBtnMemberList(int conId, object obj)
        {
            // Uses RoomMod's current room id, not baseInfo, so this works before room data has
            // loaded.
            EnterMemerPageData d = new EnterMemerPageData()
            {
                IsShowTopInfoOnExit = false,
                RoomId = RoomMod.Inst.RoomID
            };
            roomInfo.memberRed.SetActive(false);
            DlgMember._ins.Open(null, null, d);
        }

        private void OnClickBtnFollowRoom(int conId, object obj)
        {
            // State 1 sends 2 and state 2 sends 1; any other value does nothing. The local state
            // is not changed here, so it waits for the follow-state event.
            switch (_followRoomState)
            {
                case 1:
                    DeluxeRoomMod.Inst.FollowTheRoom(2);
                    break;
                case 2:
                    DeluxeRoomMod.Inst.FollowTheRoom(1);
                    break;
            }
        }
        private void OnClickBtnApplyRoom(int conId, object obj)
        {
            DeluxeRoomMod.Inst.ApplyToPermanentMembers();
        }
        private void OnClickBtnEnterRoom(int conId, object obj)
        {
            LuxuryRoomMod.Inst.EnterRoom();
        }

        private void OnClickBtnExitRoom(int conId, object obj)
        {
            // The quit request runs only from the confirm callback; the null argument means cancel
            // does nothing.
            CommonUIUtils.ShowDialogCommon("是否确认退出房间？", 10180002, 10180001, () =>
            {
                DeluxeRoomMod.Inst.QuitFromPermanentMembers();
            }, null);
        }

        private void OnClickBtnEditJZXY(int conId, object obj)
        {
            // A silent no-op unless the member refresh granted edit rights.
            if (!canEditJzxy)
                return;
            DlgWkLuxuryRoomClaim._ins.Open(null, null);
        }
    }
}
