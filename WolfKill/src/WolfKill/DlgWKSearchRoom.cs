/*
 * Room search dialog. Open loads the prefab, subscribes to the follow-room search info event and
 * requests search data. OnInit hands all button and input handling to the prefab's SearchRoomInfo
 * component. Each search response received through the event is passed to SearchRoomInfo.InitUI.
 * OnDestroy unsubscribes before tearing the UI down.
 */
using UnityEngine;

namespace WolfKill
{
    public class DlgWKSearchRoom : DlgBase
    {
        private const string UIName = "DlgWKSearchRoom";
        private const int ClickEvent = 10;
        /// <summary>
        /// Event type for input value changes. It only fires once enableValueChangeEvent is set
        /// below.
        /// </summary>
        private const int ValueChangedEvent = 62;
        public static readonly DlgWKSearchRoom Ins = new DlgWKSearchRoom();
        private SearchRoomInfo _info;

        public override void Open(System.Action closeF, Transform trs, object param)
        {
            LoadPrefab(UIName, closeF, trs);
            // The listener is registered before the request is sent, so a response dispatched at
            // any point after the request is received. The matching DelEvent is in OnDestroy.
            LE_Event_Mgr.Get().AddEvent(EEventType.FollowRoomSearchInfo, OnFollowRoomSearchInfo);
            FollowRoomMod.GetSearchRoomInfo();
        }

        public override void OnInit(GameObject go)
        {
            _info = go.GetComponent<SearchRoomInfo>();
            // IDs from the enum let SetEvent route each control's events. The background button
            // and the back button share the same close handler.
            _info.btnBack.controlID = (int)EWKSearchRoomIdx.BtnBackClick;
            _info.btnBg.controlID = (int)EWKSearchRoomIdx.BtnBgClick;
            _info.btnEnterRoom.controlID = (int)EWKSearchRoomIdx.BtnEnterRoomClick;
            _info.inputSearch.controlID = (int)EWKSearchRoomIdx.InputSearchValueChanged;
            // Turns on value-changed events from the input; the ValueChangedEvent registration
            // below depends on them.
            _info.inputSearch.enableValueChangeEvent = true;
            
            SetEvent(ClickEvent, _info.btnBack.controlID, _info.OnBtnBackClick);
            SetEvent(ClickEvent, _info.btnBg.controlID, _info.OnBtnBackClick);
            SetEvent(ClickEvent, _info.btnEnterRoom.controlID, _info.OnBtnEnterRoomClick);
            SetEvent(ValueChangedEvent, _info.inputSearch.controlID, _info.OnInputSearchValueChanged);
            
        }

        public override void OnShow()
        {
            base.OnShow();
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {         
            // Unsubscribing first keeps a later response from reaching _info after DestroyUI.
            LE_Event_Mgr.Get().DelEvent(EEventType.FollowRoomSearchInfo, OnFollowRoomSearchInfo);
            base.OnDestroy();
            _info.DestroyUI();
        }
        
        private void OnFollowRoomSearchInfo(object obj)
        {
            // A null payload or one of another type is ignored.
            FollowRoomSearchResponse msg = obj as FollowRoomSearchResponse;
            if (msg == null)
            {
                return;
            }

            _info.InitUI(msg);
        }
    }
}
