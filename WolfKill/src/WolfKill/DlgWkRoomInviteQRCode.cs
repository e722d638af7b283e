/*
 * A singleton room-invite dialog that shows a QR code for the current room, the room number and
 * type, and a switch for letting online players enter. OnShow subscribes three LE_Event_Mgr
 * events, which OnHide removes. It builds a JSON payload with the room ID for the QR listeners,
 * decides from seat ownership whether the switch is editable, and asks RoomMod for the current
 * online status. The reply arrives as RoomInvite_GetOnlineStatus and sets either the toggle or a
 * yes/no text. Both invite buttons act only while curOnlineStatus is 1. The friend invite checks
 * leader permission over HTTP and switches to the invite list dialog through the
 * Open_Invite_Friend_List event.
 */
using UnityEngine;
using WolfKill;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using DG.Tweening;
using Newtonsoft.Json;
using Selrevio;

namespace WolfKill
{
    public class DlgWkRoomInviteQRCode : DlgBase
    {
        public static readonly DlgWkRoomInviteQRCode _ins = new DlgWkRoomInviteQRCode();

        private const string UIName = "DlgWkRoomInviteQRCode";

        UIText txtTitle;
        UIRawImage imgQRCode;
        UIText txtDesc;

        UIText lblRoomName;
        UIText txtRoomName;

        UIText txtType;
        GameObject toggleGroup;

        UIText txtToggle;
        UIToggle switchToggle;

        UIText txtRoomType;
        UIText txtSwitch;

        /// <summary>
        /// This is reset to false on every show and set again by SetSwitchInfo. RefreshSwitchInfo
        /// relies on it to choose between updating the toggle and the text.
        /// </summary>
        bool isOwner = false;

        public override void Open(System.Action closeF, Transform trs, object param)
        {
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }


        void InitUIObjs()
        {
            var item = m_Dlg.relatedGameObject;
            txtTitle = item[0].GetComponent<UIText>();
            imgQRCode = item[1].GetComponent<UIRawImage>();
            txtDesc = item[2].GetComponent<UIText>();

            lblRoomName = item[3].GetComponent<UIText>();
            txtRoomName = item[4].GetComponent<UIText>();

            txtType = item[5].GetComponent<UIText>();
            toggleGroup = item[6];
            txtToggle = item[7].GetComponent<UIText>();
            switchToggle = item[8].GetComponent<UIToggle>();

            txtRoomType = item[9].GetComponent<UIText>();
            txtSwitch = item[10].GetComponent<UIText>();
        }

        void InitUIEvent()
        {
            // Close uses ID -1, the toggle uses control type 22 and the two invite buttons use IDs
            // 200 and 300.
            SetEvent(10, -1, OnClickBtnClose);
            SetEvent(22, 100, OnClickSwitchToggle);
            SetEvent(10, 200, OnClickBtnInvite_WX);
            SetEvent(10, 300, OnClickBtnInvite_HY);
        }


        public override void OnShow()
        {
            base.OnShow();
            // The handlers are subscribed on each show and removed in OnHide, so they only run
            // while the dialog is visible.
            LE_Event_Mgr.Get().AddEvent("Open_Invite_Friend_List", OpenInviteViewFunc);
            LE_Event_Mgr.Get().AddEvent("Refresh_QR_Code_Switch", ResetSwitch);
            LE_Event_Mgr.Get().AddEvent("RoomInvite_GetOnlineStatus", RefreshSwitchInfo);

            isOwner = false;

            txtRoomName.SetText(IxsaRa.Singleton<RoomMod>.Inst.RoomID.ToString());
            var roomType = IxsaRa.Singleton<RoomMod>.Inst.GetRoomType();
            // An empty room type falls back to a fixed six-player label.
            txtRoomType.text = string.IsNullOrEmpty(roomType) ? "6人狼人杀" : roomType;
            GetQRcode();
            SetViewTextInfo();
            // SetSwitchInfo runs last because it sends the status request. The reply event needs
            // the subscriptions above and the isOwner value.
            SetSwitchInfo();
        }

        void SetSwitchInfo()
        {
            // Only a seat marked RoomOwner makes the switch editable. A null seat info counts as
            // not owner.
            if (IxsaRa.Singleton<RoomMod>.Inst.MySelfSeatInfo != null && IxsaRa.Singleton<RoomMod>.Inst.MySelfSeatInfo.RoomOwner)
            {
                isOwner = true;
            }

            if (isOwner)
            {

                switchToggle.interactable = true;
                toggleGroup.SetActive(true);
                txtSwitch.gameObject.SetActive(false);
                // Both branches request the status, and the result is applied later in
                // RefreshSwitchInfo.
                IxsaRa.Singleton<RoomMod>.Inst.GetSelectRoomExtend_OnlineStatus();
            }
            else
            {
                txtSwitch.gameObject.SetActive(true);
                toggleGroup.SetActive(false);
                IxsaRa.Singleton<RoomMod>.Inst.GetSelectRoomExtend_OnlineStatus();

            }

        }
        void RefreshSwitchInfo(object obj)
        {
            if (isOwner)
            {
                SetDefaultSwitch(IxsaRa.Singleton<RoomMod>.Inst.curOnlineStatus);
            }
            else
            {
                // Non-owners see 是 for status 1 and 否 for any other status.
                string sSwitch = IxsaRa.Singleton<RoomMod>.Inst.curOnlineStatus == 1 ? "是" : "否";
                txtSwitch.SetText(sSwitch);
            }
        }

        void GetQRcode()
        {
            string urlString = GetQRCodeStr();
            // The QR image is not drawn here. Each callback registered under TCP key 99999
            // receives an object array holding the raw image and the JSON string. If nothing is
            // registered, nothing happens.
            if (AMessageEvent.m_FuncDicTcp.TryGetValue(99999, out List<System.Action<object>> funcList))
            {
                if (funcList != null)
                {
                    foreach (var func in funcList)
                    {
                        var objs = new object[] { imgQRCode, urlString };
                        func.Invoke(objs);
                    }
                }
            }
        }

        string GetQRCodeStr()
        {
            // Builds a JSON object whose type is enter_game and whose data carries the current
            // room ID with gameType 1.
            RootObject rootObject = new RootObject
            {
                type = "enter_game",
                data = new Data
                {
                    roomId = IxsaRa.Singleton<RoomMod>.Inst.RoomID,
                    gameType = 1
                }
            };
            string json = JsonUtility.ToJson(rootObject);
            return json;
        }

        void SetViewTextInfo()
        {
            txtTitle.SetText(WkStrHelper.GetSafeStr(10180082));
            txtDesc.SetText(WkStrHelper.GetSafeStr(10180083));
            lblRoomName.SetText(WkStrHelper.GetSafeStr(10180084));
            txtType.SetText(WkStrHelper.GetSafeStr(10180085));
            txtToggle.SetText(WkStrHelper.GetSafeStr(10180086));
        }

        void ResetSwitch(object obj)
        {
            // The event payload must be a boxed int, because a cast from any other type throws.
            SetDefaultSwitch((int)obj);
        }

        /// <summary>
        /// Status 1 turns the toggle on with value 1. Any other status turns it off with value 0.
        /// </summary>
        void SetDefaultSwitch(int defaultStatus)
        {
            if (defaultStatus == 1)
            {
                switchToggle.isOn = true;
                switchToggle.value = 1;
            }
            else
            {
                switchToggle.isOn = false;
                switchToggle.value = 0;
            }
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);

            // These are the same three subscriptions made in OnShow, with the same handlers.
            LE_Event_Mgr.Get().DelEvent("Open_Invite_Friend_List", OpenInviteViewFunc);
            LE_Event_Mgr.Get().DelEvent("Refresh_QR_Code_Switch", ResetSwitch);
            LE_Event_Mgr.Get().DelEvent("RoomInvite_GetOnlineStatus", RefreshSwitchInfo);

        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();

        }

        //转换按钮
        void OnClickSwitchToggle(int a, object b)
        {
            // b is the toggle's reported value, and a null value is ignored.
            if (b == null)
                return;

            if (!switchToggle.interactable)
                return;

            switchToggle.interactable = false;

            //防止快速点击，1秒后允许再转换点击状态。
            DelayChangeSwitchValue();
            // v is the state before the click. 0 flips the toggle to 1 and requests status 1,
            // which allows online players. 1 flips it to 0. Any other value only locks the toggle
            // for a second.
            int v = Convert.ToInt32(b);
            if (v == 0)
            {
                switchToggle.value = 1;
                IxsaRa.Singleton<RoomMod>.Inst.SetOnlineStatus(1);
                Debugger.LogError("==========允许线上玩家进入=============");
            }
            else if (v == 1)
            {
                switchToggle.value = 0;
                IxsaRa.Singleton<RoomMod>.Inst.SetOnlineStatus(0);
                Debugger.LogError("==========禁止线上玩家进入=============");
            }
        }

        /// <summary>
        /// This is async void, so the caller does not wait. The status request goes out at once,
        /// and the toggle unlocks after the delay.
        /// </summary>
        async void DelayChangeSwitchValue()
        {
            await Delay(1000);
            switchToggle.interactable = true;
        }

        //分享微信
        void OnClickBtnInvite_WX(int a, object b)
        {

            // The share is sent only while online entry is allowed. Both invite buttons use toast
            // 10180107 otherwise.
            if (IxsaRa.Singleton<RoomMod>.Inst.curOnlineStatus == 1)
            {
                IxsaRa.Singleton<RoomMod>.Inst.SendInviteWX();
            }
            else
            {
                CommonUIUtils.ShowToast(10180107);
            }
        }

        void OpenInviteViewFunc(object obj)
        {
            // obj is the leader-permission flag: true loads the leader invite list and false the
            // normal one. Either way the invite dialog opens and this dialog closes.
            if ((bool)obj)
            {
                DlgWkRoomInvite._ins.Open(null);
                IxsaRa.Singleton<RoomMod>.Inst.GetLeaderInviteFriendList();
            }
            else
            {
                DlgWkRoomInvite._ins.Open(null);
                IxsaRa.Singleton<RoomMod>.Inst.GetInviteFriendList();
            }
            Close();

        }


        //分享给好友
        void OnClickBtnInvite_HY(int a, object b)
        {
            if (IxsaRa.Singleton<RoomMod>.Inst.curOnlineStatus != 1)
            {
                CommonUIUtils.ShowToast(10180107);
                return;
            }
            //局长权限判断
            string getLeaderInviteUrl = string.Format(LE_API_WolfKill.ShowLeaderInvite, Selrevio.Const.Store.userData.uid);
            //读取列表
            Selrevio.HttpRequestUtil.AsyncGet(getLeaderInviteUrl, "", (string json) =>
            {
                // The HTTP reply can arrive after the dialog has closed, and m_OnOpen drops it
                // then. An empty body does nothing.
                if (!m_OnOpen)
                    return;
                if (string.IsNullOrEmpty(json))
                {
                    return;
                }
                // A response with error 0 opens the leader list only when data.invite is 1. A null
                // response or a non-zero error falls back to the normal list.
                WKRoomLeaderInviteResponse response = JsonConvert.DeserializeObject<WKRoomLeaderInviteResponse>(json);
                if (null != response && response.error == 0)
                {
                    LE_Event_Mgr.Get().DispatchEvent("Open_Invite_Friend_List", response.data.invite == 1);
                }
                else
                {
                    LE_Event_Mgr.Get().DispatchEvent("Open_Invite_Friend_List", false);
                }

            }, null, true);
        }
    }

}
