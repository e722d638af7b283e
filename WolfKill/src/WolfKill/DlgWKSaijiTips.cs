/*
 * Shows a small tip image loaded from a URL, with a mask that closes the dialog and a button that
 * closes it and jumps to the season main page. Open stores the URL, and OnShow loads it into the
 * image each time the dialog is shown.
 */
using System;
using IxsaRa;
using UnityEngine;

namespace WolfKill
{
    /// <summary>
    /// 小提示界面
    /// </summary>
    public class DlgWkSaiJiTips : DlgBase
    {
        public static DlgWkSaiJiTips _ins = new DlgWkSaiJiTips();

        private UIImage tip_image;
        private string image_url = "";

        public override void Open(Action closeF, Transform trs, object param)
        {
            // The payload's string form is used as the image URL.
            this.image_url = param.ToString();
            base.LoadPrefab("DlgWkSaiJiTips", closeF, trs);
        }

        public override void OnInit(GameObject Go)
        {
            base.OnInit(Go);
            var objs = m_Dlg.relatedGameObject;
            tip_image = objs[0].GetComponent<UIImage>();

            SetEvent((int)PlayerRoomUIEvent.BtnCloseClick, (int)UIWidgetID.CommonUIMask, OnBtnClick_close);
            SetEvent((int)PlayerRoomUIEvent.BtnClick, (int)WkUIWidgetID.Btn_game, OnBtnClick_Saiji);
        }

        public override void OnShow()
        {
            base.OnShow();
            //这个是图片
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(image_url, tip_image);
        }

        private void OnBtnClick_close(int a, object b)
        {
            Close();
        }

        private void OnBtnClick_Saiji(int a, object b)
        {
            // Closes this dialog first, then asks LuxuryRoomMod to jump to the season main page.
            Close();
            LuxuryRoomMod roomMod = IxsaRa.Singleton<LuxuryRoomMod>.Inst;
            roomMod.LuxuryRoomJump(WKJumpType.SaijiMain);
        }


        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void Clear()
        {
            base.Clear();
        }
    }
}
