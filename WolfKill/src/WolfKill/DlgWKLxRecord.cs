/*
 * Shows a read-only record view for a council result. Open keeps the payload it is given, and
 * OnShow hands RecordInfo whichever data is newest, forces the scroll background opaque white and
 * hides the close button. OnHide lets RecordInfo dispose of what it built.
 */
using UnityEngine;
using System;
using Spine.Unity;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWKLxRecord : DlgBase
    {

        private RecordInfo _info;
        /// <summary>
        /// Data that RecordInfo draws. It is set by Open and may be overwritten in OnShow by data
        /// queued through SetInfo.
        /// </summary>
        private SCCouncilInfo _scCouncil;
        //最后一回合数据
        private SCCouncilInfo _scCouncilBk;

        public override void Open(Action closeF, Transform trs, System.Object param)
        {
            _scCouncil = param as SCCouncilInfo;
            LoadPrefab("DlgWKLxRecord", closeF, trs);
        }

        public override void OnInit(GameObject Go)
        {
             _info = Go.GetComponent<RecordInfo>();
        }

        public override void OnShow()
        {
            base.OnShow();
            // Data queued with SetInfo while the dialog was hidden takes priority over the Open
            // payload. It is consumed once: it is cleared right after use, so the next show falls
            // back to the last shown data.
            if(_scCouncilBk!=null)
            {
                _scCouncil= _scCouncilBk;
            }
            _scCouncilBk = null;
            _info.mIsFullFirst = false;

            _info.InitUI(_scCouncil);
            UIImage img = _info.scrollRect.GetComponent<UIImage>();
            if(img!=null)
            {
                img.color = new Color(1.0f, 1.0f,1.0f,1.0f);
            }
            _info.btnClose.gameObject.SetActive(false);
        }

        public override void OnHide(Int32 Code)
        {
            base.OnHide(Code);
            _info.OnCloseToDleOld();
        }
      

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Only queues the data; nothing is redrawn until the next OnShow.
        /// </summary>
        public void SetInfo(SCCouncilInfo msg)
        {
            _scCouncilBk = msg;
        }

        public static DlgWKLxRecord _ins = new DlgWKLxRecord();

    }
}
