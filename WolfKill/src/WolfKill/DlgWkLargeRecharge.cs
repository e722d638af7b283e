/*
 * Shows a large recharge confirmation dialog with a user agreement check mark. OnInit reads three
 * texts and the check mark from the prefab's related objects and binds ids 100 to 400 to close,
 * confirm, toggle agreement and open the agreement page. Confirming sends the open request through
 * WKPayMod and closes the dialog, but only while the agreement is checked.
 */
using System;
using Game;
using GameCode.Scripts.Manager;
using UnityEngine;
using IxsaRa;
using Object = System.Object;

namespace WolfKill
{
    
    public class DlgWkLargeRecharge : DlgBase
    {
        public static DlgWkLargeRecharge _ins = new DlgWkLargeRecharge();
       
        private UIText title;
        private UIText content;
        private UIText tips;
        private bool isSlt = false;
        private GameObject image_slt;
     

        public override void Open(Action closeF, Transform trs, Object param = null)
        {
            LoadPrefab("DlgWkLargeRecharge", closeF, trs);
        }

        public override void OnInit(GameObject Go)
        {
            base.OnInit(Go);
            var go = m_Dlg.relatedGameObject;
            title = go[0].transform.GetComponent<UIText>();
            content = go[1].transform.GetComponent<UIText>();
            tips =  go[2].transform.GetComponent<UIText>();
            image_slt = go[3].transform.gameObject;

            SetEvent(10, 100, OnBtnClick_close);
            SetEvent(10, 200, OnBtnClick_sure);
            SetEvent(10, 300, OnBtnClick_slect);
            SetEvent(10, 400, OnBtnClick_xieyi);
        }

        public override void OnShow()
        {
            base.OnShow();
            // The agreement is checked again on every show, so an unchecked state lasts only until
            // the dialog is shown next.
            isSlt = true;
            image_slt.SetActive(isSlt);
        }

        

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        void OnBtnClick_close(int a, object b)
        {
            Close();
        }

        void OnBtnClick_sure(int a, object b)
        {
            // With the agreement unchecked, a toast is shown and no request is sent.
            if (!isSlt)
            {
                CommonUIUtils.ShowToast("请先同意用户协议");
                return;
            }

            WKPayMod.Inst.RequestOpenLargerRecharge();
            Close();
        }

        void OnBtnClick_slect(int a, object b)
        {
            // The visibility of the check mark follows this flag.
            isSlt = !isSlt;
          
            image_slt.SetActive(isSlt);
           
          
        }

        void OnBtnClick_xieyi(int a, object b)
        {
            // The agreement page address carries the current platform as a query value.
            string endApi = "https://portal.example/userrules1?platform=" + AppConst.platform;
            
            RALBETOR.OpenWebView(endApi, $"");
        }
        
        public override void Close()
        {
            base.Close();
        }
    }
 }
