/*
 * Controls the bottom action bar: a tip line, a main button with its label, a cancel button and a
 * guide button. On each enable it caches the confirm and cancel images, then restyles them and
 * both labels with sprites and colours from RoomMod.Inst, so the current theme is applied whenever
 * the bar is shown. Callers then set the tip, the button label, the cancel text and which buttons
 * are visible.
 */
using System;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;
using WolfKill.Config;
using Object = UnityEngine.Object;

namespace WolfKill
{
    public class GameActionRoot : MonoBehaviour
    {
        public UIText UITips;
        public GameObject ButtonRoot;
        public UIText BtnText;

        public UIText CancelText;
        public GameObject CancelGameObject;

        public GameObject ConfirmGameObject;

        public GameObject Action;

        public GameObject GuideBtn;

        private UIImage imgCofirm;
        private UIImage imgCancel;

        void OnEnable()
        {
            imgCofirm = ConfirmGameObject.GetComponent<UIImage>();
            imgCancel = CancelGameObject.GetComponent<UIImage>();
            SetThemeImage();
        }

        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }

        /// <summary>
        /// The guide button appears only when RoomMod reports the Bct game type; otherwise it stays
        /// hidden whatever state is passed.
        /// </summary>
        public void SetGuideBtnState(bool state)
        {
            if (RoomMod.Inst.GetGameTypeIsBct()) 
                GuideBtn.SetActive(state);
            else
                GuideBtn.SetActive(false);
        }

        public void SetTips(string tips)
        {
            // A null or empty tip hides both the tip text and the Action object; non-empty text
            // shows both.
            if (string.IsNullOrEmpty(tips))
            {
                UITips.gameObject.SetActive(false);
                Action.gameObject.SetActive(false);
            }
            else
            {
                UITips.gameObject.SetActive(true);
                Action.gameObject.SetActive(true);
                UITips.text = tips;
                // Layout is recomputed right after the text changes so the fitter resizes to the
                // new tip; without a fitter no resize happens.
                ContentSizeFitter csfTips = UITips.GetComponent<ContentSizeFitter>();
                if (csfTips != null)
                {
                    csfTips.SetLayoutHorizontal();
                }
            }
        }

        /// <summary>
        /// Example: SetButtonRoot(true) shows the buttons, with cancel visible and the guide
        /// hidden.
        /// </summary>
        public void SetButtonRoot(bool isActive, bool cancelVisible = true, bool isShowGuide = false)
        {
            SetGuideBtnState(isShowGuide);
            ButtonRoot.SetActive(isActive);
            CancelGameObject?.SetActive(cancelVisible);

            var csfCancel = CancelGameObject.GetComponent<ContentSizeFitter>();
            if (csfCancel != null)
            {
                csfCancel.SetLayoutHorizontal();
            }
        }

        public void SetActionText(string tips)
        {
            BtnText.text = tips;
        }

        public void SetCancelText(int type = 0)
        {
            // type 0 selects string 10180003; any other value selects 10180002.
            CancelText.text =type==0? WkStrHelper.GetSafeStr(10180003): WkStrHelper.GetSafeStr(10180002);
        }

        /// <summary>
        /// Relies on OnEnable having cached imgCofirm and imgCancel just before this call.
        /// </summary>
        private void SetThemeImage()
        {
            var roomMod = RoomMod.Inst;
            imgCofirm.SetSprite(roomMod.GetSmallBtnImage());
            imgCancel.SetSprite(roomMod.GetLeftCancelBtnImage());
            BtnText.color = roomMod.GetThemeBtnColor();
            CancelText.color = roomMod.GetLeftBtn1Color();
        }
    }
}
