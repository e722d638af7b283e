/*
 * Singleton dialog for picking a month-card reward. Open stores the raw click payload and loads
 * the prefab. OnInit wires the background and close buttons (ids 100, 200) to closing and the ok
 * button (300) to confirming in MonthCardRewardChoseInfo. OnShow passes the stored payload to
 * InitUI.
 */
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWKMonthCardRewardChose : DlgBase
    {
        public static readonly DlgWKMonthCardRewardChose Ins = new DlgWKMonthCardRewardChose();
        private const string UIName = "DlgWKMonthCardRewardChose";
        private object _data;
        private MonthCardRewardChoseInfo _info;

        public override void Open(Action closeF, Transform trs, object param)
        {
            _data = param;
            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            _info = go.GetComponent<MonthCardRewardChoseInfo>();
            // Each controlID assigned here is the key SetEvent uses to route that button's clicks
            // to the handler registered below.
            _info.backgroundButton.controlID = 100;
            _info.closeButton.controlID = 200;
            _info.okButton.controlID = 300;
            SetEvent(EventDefineCls.EventControlId.UIButtonClick, 100, _info.OnCloseButtonClicked);
            SetEvent(EventDefineCls.EventControlId.UIButtonClick, 200, _info.OnCloseButtonClicked);
            SetEvent(EventDefineCls.EventControlId.UIButtonClick, 300, _info.OkButtonClicked);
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
