/*
 * Singleton dialog for gifting a month card to another player. Open stores the payload and loads
 * the prefab. OnInit wires background and close (100, 200) to closing and ok (300) to the gift
 * purchase. It also wires the clear-input button (400) to resetting the search and the search
 * field (500) to the search handler. OnShow passes the payload to MonthPresentInfo.InitUI.
 */
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWKMonthPresent : DlgBase
    {
        public static readonly DlgWKMonthPresent Ins = new DlgWKMonthPresent();
        private const string UIName = "DlgWKMonthPresent";
        private object _data;
        private MonthPresentInfo _info;

        public override void Open(Action closeF, Transform trs, object param)
        {
            _data = param;
            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            _info = go.GetComponent<MonthPresentInfo>();
            _info.backgroundButton.controlID = 100;
            _info.closeButton.controlID = 200;
            _info.okButton.controlID = 300;
            _info.closeInputButton.controlID = 400;
            _info.inputSearch.controlID = 500;
            _info.inputSearch.enableValueChangeEvent = true;
            SetEvent(EventDefineCls.EventControlId.UIButtonClick, 100, _info.OnCloseButtonClicked);
            SetEvent(EventDefineCls.EventControlId.UIButtonClick, 200, _info.OnCloseButtonClicked);
            SetEvent(EventDefineCls.EventControlId.UIButtonClick, 300, _info.OkButtonClicked);
            SetEvent(EventDefineCls.EventControlId.UIButtonClick, 400, _info.OnCloseInputClicked);
            SetEvent(EventDefineCls.EventControlId.UIInputEditEndListen, 500, _info.OnInputSearchValueChanged);
        }

        public override void OnShow()
        {
            base.OnShow();
            _info.InitUI(_data);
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
