/*
 * Singleton dialog controller for the battle-record screen. Open(object) stores the response and
 * then either loads the prefab, whose OnShow passes the response to InitUI, or, if the dialog
 * already exists, hands it to UpdateUI to append another page. OnInit binds button control IDs to
 * handlers, and the top info bar is hidden on open and shown again on destroy.
 */
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkBattleRecord : DlgBase
    {
        private const string UIName = "DlgWKBattleRecord";
        public static readonly DlgWkBattleRecord Ins = new DlgWkBattleRecord();
        private BattleRecordInfo _info;
        private BattleRecordResponse _msg;

        public void Open(object param)
        {
            // Stored first because both the OnShow path and the UpdateUI path read _msg.
            _msg = param as BattleRecordResponse;
            if (GetDlgByName(UIName) == null)
                Open(null, null, null);
            else UpdateUI();
        }

        public override void Open(Action closeF, Transform trs, object param)
        {
            LoadPrefab(UIName, closeF, trs);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("HideTopInfo", null);
        }

        public override void OnInit(GameObject go)
        {
            _info = go.GetComponent<BattleRecordInfo>();
            _info.btnBack.controlID = 100;
            // All events use group 10. Control ID 100 is assigned to the back button here, while
            // 110 and 120 are bound to the help and view-switch handlers.
            SetEvent(10, _info.btnBack.controlID, _info.OnBtnBackClick);
            SetEvent(10, 110, _info.OnBtnHelpClick);
            SetEvent(10, 120, _info.OnBtnAllorSeasonClick);
        }

        public override void OnShow()
        {
            base.OnShow();
            _info.InitUI(_msg);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Pairs with the HideTopInfo event sent when the dialog opens.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShowTopInfo", null);
        }

        private void UpdateUI()
        {
            _info.UpdateUI(_msg);
        }
    }
}
