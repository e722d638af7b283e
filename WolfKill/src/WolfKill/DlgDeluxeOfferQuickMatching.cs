/*
 * A singleton popup that offers a paid quick match. Open stores the DexuleQuickMatchingCost passed
 * as its parameter and loads the prefab. OnInit fills the fixed texts, wires the three buttons and
 * plays the pop-in animation. OnShow prints the coin cost. The speed button asks RoomMod to
 * quick-match for that cost, and the close button plays the pop-out animation before closing.
 */
using System;
using UnityEngine;
using WolfKill;

namespace WolfKill
{
    public class DlgDeluxeOfferQuickMatching : DlgBase
    {
        public static DlgDeluxeOfferQuickMatching _ins = new DlgDeluxeOfferQuickMatching();
        private DexuleQuickMatchingCost costData;
        
        private GameObject _popWindow;
        private UIImage _blackBg;
        private UIText _txtCount;
        
        

        public override void Open(System.Action closeF, Transform trs, object param)
        {
            // costData is read later by both OnShow and OnSpeedBtnClick for costCoins.
            costData = param as DexuleQuickMatchingCost;
            LoadPrefab("DlgDeluxeOfferQuickMatching", closeF, trs);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void OnInit(GameObject Go)
        {
            var objs = m_Dlg.relatedGameObject;
            _popWindow = objs[0];
            _blackBg = objs[1].GetComponent<UIImage>();
            objs[2].GetComponent<UIText>().text = WkStrHelper.GetSafeStr(10190270);
            objs[3].GetComponent<UIText>().text = WkStrHelper.GetSafeStr(10190269);
            objs[5].GetComponent<UIText>().text = WkStrHelper.GetSafeStr(10190308);
            // The count text is written in OnShow, after Open has stored costData.
            _txtCount = objs[4].GetComponent<UIText>();

            // Handlers are keyed by control type 10 with IDs 1, 100 and 200 for close, help and
            // speed.
            SetEvent(10,1, OnCloseBtnClick);
            SetEvent(10,100,OnHelpBtnClick);
            SetEvent(10,200,OnSpeedBtnClick);

            CommonUIUtils.DoPopShowAnimation(_popWindow, _blackBg);
            
        }

        public override void OnShow()
        {
            base.OnShow();
            _txtCount.text = costData.costCoins.ToString();
        }

        private void OnCloseBtnClick(int a, object b)
        {
            CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
        }

        private void OnHelpBtnClick(int a, object b)
        {
            DlgWkSimpleHelpParam param = new DlgWkSimpleHelpParam
            {
                titleText = WkStrHelper.GetSafeStr(10190272),
                infoText = WkStrHelper.GetSafeStr(10190273),
            };
            
            // The help dialog opens on its own, with no close callback or parent, and this popup
            // stays open.
            DlgWkSimpleHelp._ins.Open(null, null, param);
        }

        private void OnSpeedBtnClick(int a, object b)
        {
            // Close runs only from RoomMod's callback, so the popup stays on screen until the
            // match request calls back.
            IxsaRa.Singleton<RoomMod>.Inst.QuickMatching(costData.costCoins, () =>
            {
                CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
            });
        }
    }
}
