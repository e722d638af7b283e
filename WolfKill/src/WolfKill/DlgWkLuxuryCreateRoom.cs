/*
 * A room-creation dialog: it keeps the CreateRoomInfoResponse passed to Open and hands it to the
 * LuxuryRoomCreateRoomInfo component on the loaded prefab, which owns the UI and the click
 * handlers.
 */
using System;
using LitJson;
using Selrevio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using IxsaRa;

namespace WolfKill
{
    public class DlgWkLuxuryCreateRoom : DlgBase
    {
        private LuxuryRoomCreateRoomInfo _info;
        private CreateRoomInfoResponse _response;

        public static readonly DlgWkLuxuryCreateRoom Ins = new DlgWkLuxuryCreateRoom();
        private const string UIName = "DlgWkLuxuryCreateRoom";

        public override void Open(Action closeF, Transform trs, System.Object param)
        {
            // A param of any other type leaves _response null.
            _response = param as CreateRoomInfoResponse;
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            _info = go.GetComponent<LuxuryRoomCreateRoomInfo>();
            // Control IDs 100, 200 and 300 must match the SetEvent calls below, which route those
            // clicks to the component's back, create and close-tips handlers.
            _info.btnBack.controlID = 100;
            _info.btnCreateRoom.controlID = 200;
            _info.btnCloseTips.controlID = 300;
            SetEvent(10, 100, _info.OnClickBack);
            SetEvent(10, 200 ,_info.OnClickCreateRoom);
            SetEvent(10, 300, _info.OnClickCloseTips);
        }

        public override void OnShow()
        {
            base.OnShow();
            // After the UI is filled, CreateRoomTabSelect is dispatched with tab index 3.
            _info.InitUI(_response,Ins);
            var index = 3;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CreateRoomTabSelect", index);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _info.DestroyUI();
        }
    }
}
