/*
 * Singleton dialog that opens the create-room prefab and hands the CreateRoomInfo component the
 * response passed to Open. Open stores the response, OnInit binds the component's three buttons,
 * OnShow fills the UI from the stored response each time it is shown, and OnDestroy lets the
 * component tear its UI down.
 */
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWKCreateRoom : DlgBase
    {
        const string UIName = "DlgWKCreateRoom";

        public static readonly DlgWKCreateRoom Ins = new DlgWKCreateRoom();

        CreateRoomInfoResponse _response;
        public override void Open(Action closeF, Transform trs, object param)
        {
            _response = param as CreateRoomInfoResponse;
            LoadPrefab(UIName, closeF, trs, "");
        }

        CreateRoomInfo _info;
        public override void OnInit(GameObject go)
        {
            _info = go.GetComponent<CreateRoomInfo>();

            // Each button's control id is set before SetEvent, so the handlers are registered
            // under the ids the buttons carry.
            _info.btnBack.controlID = 100;
            _info.btnCreateRoom.controlID = 200;
            _info.btnCloseTips.controlID = 300;

            SetEvent(10, _info.btnBack.controlID, _info.OnClickBack);
            SetEvent(10, _info.btnCreateRoom.controlID, _info.OnClickCreateRoom);
            SetEvent(10, _info.btnCloseTips.controlID        , _info.OnClickCloseTips);
        }

        public override void OnShow()
        {
            base.OnShow();
            _info.InitUI(_response);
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
