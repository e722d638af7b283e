/*
 * Floating progress indicator for a background resource update. It listens for BackResUpdate
 * progress and BackResUpdateFinish, and closes itself when the update finishes. A timer samples
 * the drag handle's position on each tick, and OnShow moves the handle back there, so the widget
 * reappears where it was left. The close button only hides the detail panel, which the other
 * button shows again.
 */
using System;
using IxsaRa;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkBackDload : DlgBase
    {
        /// <summary>
        /// Last sampled handle position. Vector3.zero counts as not yet recorded, so the first show
        /// keeps the prefab position.
        /// </summary>
        Vector3 pos = Vector3.zero;
        private GameObject infoObj = null;
        private UIImage mSlider = null;
        private UIImage perImg = null;
        private UIText perTxt2 = null;
        private GmTimer Tm = null;
        private GameObject DragObj = null;

        public static DlgWkBackDload _ins = new DlgWkBackDload();

        public override void Open(Action closeF, Transform trs, object param) {
            LoadPrefab("DlgWkBackDload", closeF, trs);
        }

        public override void OnInit(GameObject go) {
            Debug.LogError("DlgWkBackDload OnInit");
            GameObject[] objList = ((UIMod)m_Dlg).relatedGameObject;
            infoObj = objList[0];
            mSlider = objList[1].GetComponent<UIImage>();
            perImg = objList[2].GetComponent<UIImage>();
            perTxt2 = objList[3].GetComponent<UIText>();
            DragObj = objList[4];
            SetEvent(10, -1, OnCloseClick);
            SetEvent(10, 100, OnDClick);
        }

        public override void OnShow() {
            Debug.LogError("DlgWkBackDload OnShow");
            base.OnShow();
            LE_Single<LE_Event_Mgr>.Get().AddEvent("BackResUpdate", OnResUpdate);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("BackResUpdateFinish", OnResUpdateOK);
            // Any earlier timer is removed before a new one is created, so showing twice keeps a
            // single sampler.
            if (Tm != null)
            {
                TimerManager.Instance.RemoveTimer(Tm);
            }
            Tm = TimerManager.Instance.CreateTimer(TimerType.GameTime, true, 1, OnTm);
            if (pos != Vector3.zero)
            {
                DragObj.transform.position = pos;
                Debug.Log(pos.ToString());
            }
        }

        private void OnTm() {
            pos = DragObj.transform.position;
            Debug.Log(pos.ToString());
        }

        public override void OnHide(int Code) {
            // Sampling stops on hide, while pos keeps the last value for the next show.
            if (Tm != null)
            {
                TimerManager.Instance.RemoveTimer(Tm);
            }
            Tm = null;
            LE_Single<LE_Event_Mgr>.Get().DelEvent("BackResUpdate", OnResUpdate);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("BackResUpdateFinish", OnResUpdateOK);
            base.OnHide(Code);
        }

        public override void OnDestroy() {
            base.OnDestroy();
            Debug.LogError("OnDestroyOnDestroyOnDestroyOnDestroyOnDestroy" + pos.ToString());
        }

        public void OnCloseClick(int a, object O) {
            if (infoObj != null)
            {
                infoObj.SetActive(false);
            }
        }

        public void OnDClick(int a, object O) {
            infoObj.SetActive(true);
        }

        public void OnResUpdate(object o) {
            // Payload is a float array whose first element is the progress fraction; an empty
            // array shows 0.
            float[] rcL = o as float[];
            float value = 0;
            if (rcL.Length > 0)
            {
                value = rcL[0];
            }
            // Percent is cut to a whole number by integer division: 0.4567 gives 456, then 45,
            // shown as 45%.
            string perS = ((int)(value * 1000) / 10).ToString() + "%";
            perImg.fillAmount = value;
            // The small fill always updates, but the detail slider and text update only while the
            // detail panel is active.
            if (infoObj != null && infoObj.active)
            {
                mSlider.fillAmount = value;
                perTxt2.text = perS;
            }
        }

        public void OnResUpdateOK(object o) {
            Close();
        }

        public override void Close() {
            base.Close();
        }
    }
}
