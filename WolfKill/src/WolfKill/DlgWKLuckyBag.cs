/*
 * Opens the lucky bag dialog. Open keeps the response passed as param, and OnInit takes the
 * LuckyBagInfo component from the loaded prefab, gives its buttons control ids 100 to 600 and
 * binds each id to a LuckyBagInfo handler. The last id goes to the close handler of the nested
 * reward panel. OnShow passes the stored response to InitUI each time the dialog appears.
 */
using System;
using UnityEngine;
using Object = System.Object;

namespace WolfKill
{
    public class DlgWKLuckyBag : DlgBase
    {
        public static readonly DlgWKLuckyBag Ins = new DlgWKLuckyBag();
        private const string UIName = "DlgWKLuckyBag";

        private LuckyBagInfo _info;
        private LuckyBagResponseData _luckyBagResponse;
        public override void Open(Action closeF, Transform trs, object param = null)
        {
            // A param of any other type leaves the response null, and InitUI then receives that
            // null.
            _luckyBagResponse = param as LuckyBagResponseData;
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            _info = go.GetComponent<LuckyBagInfo>();
            // These ids must match the ids used in the SetEvent calls below, or the clicks reach
            // no handler.
            _info.btnBg.controlID = 100;
            _info.btnClose.controlID = 200;
            _info.btnTitle.controlID = 300;
            _info.btnOne.controlID = 400;
            _info.btnTen.controlID = 500;
            _info.luckyBagReward.btnClose.controlID = 600;

            SetEvent(10, 100, _info.OnClickBg);
            SetEvent(10, 200, _info.OnClickClose);
            SetEvent(10, 300, _info.OnClickTitle);
            SetEvent(10, 400, _info.OnClickOne);
            SetEvent(10, 500, _info.OnClickTen);
            SetEvent(10, 600, _info.luckyBagReward.OnClickClose);
        }

        public override void OnShow()
        {
            base.OnShow();
            _info.InitUI(_luckyBagResponse);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
