/*
 * Shows a confirmation popup with a fixed localized text; confirming requests a stand-up for the
 * player and then stops the game. The close and cancel buttons only play the close animation and
 * close the dialog. OnInit binds four prefab slots and registers the buttons by control ID, and
 * OnShow refills the text each time.
 */
using System;
using DG.Tweening;
using GameCode.Scripts;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

namespace WolfKill
{
    public class DlgDeluxeOfferRewardLeave : DlgBase
    {
        public static DlgDeluxeOfferRewardLeave _ins = new DlgDeluxeOfferRewardLeave();
        
        private GameObject _popWindow;
        private UIImage _blackBg;
        private UIText _contentText;
        private UIText _titleText;
        
        public override void Open(Action closeF, Transform trs, object param)
        {
            // param is ignored, and every opening loads the same prefab.
            base.LoadPrefab("DlgDeluxeOfferRewardLeave", closeF, trs);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void OnInit(GameObject Go)
        {
            var relatedGo = m_Dlg.relatedGameObject;
            _popWindow = relatedGo[0];
            _blackBg = relatedGo[1].GetComponent<UIImage>();
            _contentText = relatedGo[2].GetComponent<UIText>();
            _titleText = relatedGo[3].GetComponent<UIText>();
            
            SetEvent(10, 1, OnCloseBtnClick);
            SetEvent(10, 200, OnCancelBtnClick);
            SetEvent(10, 300, OnConfirmBtnClick);
            
            CommonUIUtils.DoPopShowAnimation(_popWindow, _blackBg);
        }

        public override void OnShow()
        {
            base.OnShow();
            SetCommonText();
        }

        public void SetCommonText()
        {
            _contentText.SetText(WkStrHelper.GetSafeStr(10180096));
        }
        
        private void OnCloseBtnClick(int a, object b)
        {
            CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
        }
        
        private void OnCancelBtnClick(int a, object b)
        {
            CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
        }
        
        private void OnConfirmBtnClick(int a, object b)
        {
            // The stand-up is requested before the game is stopped, and nothing here closes the
            // dialog.
            RoomMod.Inst.RequestStandUp();
            WolfKillGame.Instance.StopGame();
        }
    }
}
