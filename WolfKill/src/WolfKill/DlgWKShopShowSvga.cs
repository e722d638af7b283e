/*
 * Plays a one-off SVGA animation for the shop item whose id is given to Open, then closes the
 * panel. OnShow subscribes to "GetCarSvgaDataSuccess", asks WKShopMod for the SVGA data of that id
 * and starts a global timer that calls Close. The data callback clones the svgaGiveItem template
 * under showSvga and plays the resolved path. When playback finishes, the clone is destroyed and
 * the panel closes. The close button does nothing until canClose is set, which happens on a null
 * reply, an empty svga_app path or the end of playback.
 */
using System;
using Newtonsoft.Json;
using LitJson;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// 面板 礼物详情信息面板
    /// </summary>
    public class DlgWKShopShowSvga : DlgBase
    {
        public static readonly DlgWKShopShowSvga _ins = new DlgWKShopShowSvga();

        private const string UIName = "DlgWKShopShowSvga";
        private GameObject svgaGiveItem;
        private GameObject showSvga;

        /// <summary>
        /// Set only when Open gets a non-null param, so a null param reuses the id from the
        /// previous Open.
        /// </summary>
        private int id;
        /// <summary>
        /// Gate for the close button: reset to false on each show and set true only by the three
        /// outcomes of the SVGA request.
        /// </summary>
        private bool canClose;
        private GmTimer timerClose;
        private GameObject svgaObj;
        private WKShopSvgaData svgaData;

        public override void Open(System.Action closeF, Transform trs, object param)
        {
            if (null != param)
            {
                id = Convert.ToInt32(param);
            }
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);

            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIEvent()
        {
            SetEvent((int)CtlType.Button, (int)BtnId.Close, OnClickBtnClose);
        }

        private void InitUIObjs()
        {
            GameObject[] objs = ((UIMod)m_Dlg).relatedGameObject;

            svgaGiveItem = objs[0];
            showSvga = objs[1];
        }

        public override void OnShow()
        {
            base.OnShow();

            LE_Single<LE_Event_Mgr>.Get().AddEvent("GetCarSvgaDataSuccess", GetSvgaDataSucc);

            canClose = false;
            Singleton<WKShopMod>.Inst.GetSvgaInfo(id);
            RemoveTimer();
            // Any timer left from an earlier show is removed first, so only one auto-close is
            // pending; this one calls Close with a value of 6 whether or not the animation has
            // loaded.
            timerClose = TimerManager.Instance.CreateTimer(TimerType.TIMER_GLOBAL, true, 6, Close);
        }

        public override void OnHide(int Code)
        {
            // The handler is removed on hide, so a reply that arrives after the panel is hidden is
            // not handled.
            LE_Single<LE_Event_Mgr>.Get().DelEvent("GetCarSvgaDataSuccess", GetSvgaDataSucc);
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            if (null != svgaData)
            {
                UnityEngine.Object.DestroyImmediate(svgaObj);
                svgaData = null;
            }
            base.OnDestroy();
        }

        public override void Clear()
        {
            RemoveTimer();
            base.Clear();
        }

        private void RemoveTimer()
        {
            if (null != timerClose)
            {
                TimerManager.Instance.RemoveTimer(timerClose);
                timerClose = null;
            }
        }

        /// <summary>
        /// Handler for "GetCarSvgaDataSuccess". A null payload means there is nothing to play, so
        /// the close button is unlocked and the panel stays until it is closed or the timer fires.
        /// </summary>
        private void GetSvgaDataSucc(object obj)
        {
            if (null == obj)
            {
                canClose = true;
                return;
            }
            svgaData = obj as WKShopSvgaData;
            ShowSvga();
        }

        private void ShowSvga()
        {
            // An empty svga_app means there is no animation, so no object is created and the close
            // button is unlocked.
            if (string.IsNullOrEmpty(svgaData.svga_app))
            {
                canClose = true;
                return;
            }

            // The template is cloned rather than played directly, so each play gets a fresh
            // instance that the completion callback can destroy.
            svgaObj = UnityEngine.Object.Instantiate(svgaGiveItem);
            svgaObj.transform.parent = showSvga.transform;
            svgaObj.transform.localScale = Vector3.one;
            svgaObj.transform.localPosition = Vector3.zero;

            string svgaPath = HttpMgr.ReplacePath(svgaData.svga_app);

            Debugger.LogError("GetSvgaDataSucc===" + JsonConvert.SerializeObject(svgaData));

            // Completion callback: the clone is destroyed and the field cleared before Close, and
            // canClose is set along the way.
            svgaObj.GetComponent<SvgaComponent>().PlaySvga(svgaPath, svgaData.attr, 1, () =>
            {
                UnityEngine.Object.DestroyImmediate(svgaObj);
                svgaObj = null;
                canClose = true;
                Close();
            });
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            // Presses made while the data request or the animation is still pending are ignored.
            if (canClose == false)
            {
                return;
            }
            Close();
        }
    }
}
