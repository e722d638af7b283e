/*
 * Shows a popup whose body text comes from the caller and whose title is a localized string;
 * confirming sends RoomMod's interrupt-reward request. Open stores the string param, OnInit binds
 * four prefab slots and registers the close, cancel and confirm buttons, and OnShow writes both
 * texts. Close and cancel play the close animation and close the dialog, while confirm leaves it
 * open.
 */
using System;
using Common;
using DG.Tweening;
using Game;
using Random = UnityEngine.Random;
using GameCode.Scripts;
using IxsaRa;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using WolfKill;

namespace WolfKill
{
    public class DlgDeluxeOfferRewardStop : DlgBase
    {
        public static DlgDeluxeOfferRewardStop _ins = new DlgDeluxeOfferRewardStop();

        private GameObject _popWindow;
        private UIImage _blackBg;
        private UIText _contentText;
        private UIText _titleText;
        private string _message;
        
        public override void Open(Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                // param must be a string; a null param keeps the message from the last opening.
                _message = (string)param;
            }
            base.LoadPrefab("DlgDeluxeOfferRewardStop", closeF, trs);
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
            // The body shows whatever message Open last stored.
            _contentText.SetText(_message);
            _titleText.SetText(WkStrHelper.GetSafeStr(10180099));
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
            // Only the interrupt request is sent here; nothing in this handler closes the dialog.
            RoomMod.Inst.SendInterruptReward();
        }
    }
}
