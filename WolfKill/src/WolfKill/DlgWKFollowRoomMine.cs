/*
 * Sub-panel for the user's own followed rooms. It binds the FollowRoomInfoMine component's create
 * and enter buttons, and while shown listens for "FollowRoomDataMine" and forwards each payload to
 * that component unchanged. Each OnShow requests page 1 of data for the toggle's item type with no
 * condition, after the listener is in place.
 */
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWKFollowRoomMine : DlgBase
    {
        const string UIName = "DlgWKFollowRoomMine";

        public static readonly DlgWKFollowRoomMine _ins = new DlgWKFollowRoomMine();

        FollowRoomInfoMine mine;

        FollowRoomToggle toggleData;

        public override void Open(Action closeF, Transform trs, object param)
        {
            toggleData = param as FollowRoomToggle;
            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIObjs();
            InitUIEvent();
        }

        void InitUIObjs()
        {
            GameObject[] gos = m_Dlg.relatedGameObject;
            mine = gos[0].GetComponent<FollowRoomInfoMine>();
        }

        void InitUIEvent()
        {
            // The ids 301 and 302 are put on the buttons before SetEvent registers handlers under
            // the same ids, so the two values must stay in step.
            mine.btnCreateRoom.controlID = 301;
            mine.btnEnterRoom.controlID = 302;
            SetEvent(10, 301, mine.OnClickCreateRoom);
            SetEvent(10, 302, mine.OnClickEnterRoom);
        }

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();

            FollowRoomMod.GetFollowRoomDataByType(toggleData.itemType, 1, "", 0);
        }

        void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("FollowRoomDataMine", RefreshMine);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            // Pairs with InitEventListener in OnShow so the handler is attached only while the
            // panel is shown.
            DelEventListener();
        }

        void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("FollowRoomDataMine", RefreshMine);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        void RefreshMine(object arg)
        {
            mine.OnFollowRoomInfo(arg);
        }
    }
}
