/*
 * Shows a popup about a received reward, built from an SCWWBossCreateDeskReward message: a VIP
 * icon from its UserInfo, a formatted line with the RewardInfo user name, and the coin amount.
 * Open stores the message, OnInit binds six prefab slots and registers the close and confirm
 * buttons, and OnShow loads the icon and fills the texts. Both registered buttons only close the
 * dialog with its animation.
 */
using System;
using DG.Tweening;
using GameCode.Scripts;
using GameCode.Scripts.Manager;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

namespace WolfKill
{
    public class DlgDeluxeOfferRewardReceive : DlgBase
    {
        public static DlgDeluxeOfferRewardReceive _ins = new DlgDeluxeOfferRewardReceive();

        private SCWWBossCreateDeskReward _bossCreateDeskReward;
        private GameObject _popWindow;
        private UIImage _blackBg;
        private UIImage _rankTitleImg;
        private UIText _contentText;
        private UIText _coinText;
        private UIText _titleText;
        
        public override void Open(Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                // A null param keeps the previous message. OnShow dereferences it, so the first
                // opening needs a non-null param.
                _bossCreateDeskReward = (SCWWBossCreateDeskReward)param;
            }
            
            base.LoadPrefab("DlgDeluxeOfferRewardReceive", closeF, trs);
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
            _rankTitleImg = relatedGo[2].GetComponent<UIImage>();
            _contentText = relatedGo[3].GetComponent<UIText>();
            _coinText = relatedGo[4].GetComponent<UIText>();
            _titleText = relatedGo[5].GetComponent<UIText>();
            
            SetEvent(10, 1, OnCloseBtnClick);
            SetEvent(10, 300, OnConfirmBtnClick);
            
            CommonUIUtils.DoPopShowAnimation(_popWindow, _blackBg);
        }

        public override void OnShow()
        {
            base.OnShow();
            // UserInfo.VipIcon is loaded through HttpLoad as a GIF into the rank title image.
            HttpLoad.inst.LoadGif(_bossCreateDeskReward.UserInfo.VipIcon, _rankTitleImg);
            SetCommonText();
        }

        public void SetCommonText()
        {
            // The localized text is a format string, and RewardInfo.UserName fills its first
            // placeholder.
            _contentText.SetText(string.Format(WkStrHelper.GetSafeStr(10180098), _bossCreateDeskReward.RewardInfo.UserName));
            _titleText.SetText(WkStrHelper.GetSafeStr(10180097));
            _coinText.SetText(_bossCreateDeskReward.RewardInfo.Money.ToString());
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
            CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
        }
    }
}
