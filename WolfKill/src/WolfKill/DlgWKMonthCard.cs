/*
 * Singleton dialog for the month-card screen. Open keeps the MonthCardInfoData and loads the
 * prefab, and OnInit binds the close button to MonthCardInfo through control id 100. OnShow hands
 * the data stored by Open to InitUI, so Open must run first.
 */
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWKMonthCard : DlgBase
    {
        public static readonly DlgWKMonthCard Ins = new DlgWKMonthCard();
        private const string UIName = "DlgWKMonthCard";
        private MonthCardInfo _info;
        private MonthCardInfoData _msg;

        public override void Open(Action closeF, Transform trs, object param)
        {
            _msg = (MonthCardInfoData)param;
            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            _info = go.GetComponent<MonthCardInfo>();
            _info.closeButton.controlID = 100;
            SetEvent(EventDefineCls.EventControlId.UIButtonClick, 100, _info.OnCloseButtonClicked);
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
            _info.DestroyUI();
        }
    }
}
