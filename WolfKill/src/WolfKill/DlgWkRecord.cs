/*
 * Shows the record dialog and fills its RecordInfo component from a council info message. Open
 * keeps the message and loads the prefab, and OnInit fetches the RecordInfo from the loaded
 * object. OnShow announces itself with "RecordInfoUIOpen", prefers a message parked by SetInfo
 * over the one given to Open, then builds the list. OnHide removes the rows that the list
 * generated.
 */
using UnityEngine;

namespace WolfKill
{
    public class DlgWkRecord : DlgBase
    {
        private RecordInfo _info;
        private SCCouncilInfo _scCouncil;
        /// <summary>
        /// Message stored by SetInfo; the next OnShow uses it instead of the Open parameter and
        /// then clears it.
        /// </summary>
        private SCCouncilInfo _scCouncilBk;
        public static DlgWkRecord _ins = new DlgWkRecord();

        public override void Open(System.Action closeF, Transform trs, object param)
        {
            _scCouncil = param as SCCouncilInfo;
            LoadPrefab("DlgWKRecord", closeF, trs);
        }


        public override void OnInit(GameObject Go)
        {
            _info = Go.GetComponent<RecordInfo>();
        }

        public override void OnShow()
        {
            base.OnShow();

            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RecordInfoUIOpen", null);

            if (_scCouncilBk != null)
            {
                _scCouncil = _scCouncilBk;
            }
            _scCouncilBk = null;
            // Cleared so that the first time the list fills the viewport, RecordInfo jumps to the
            // bottom again.
            _info.mIsFullFirst = false;
            _info.InitUI(_scCouncil);
            
            UIImage img = _info.scrollRect.GetComponent<UIImage>();

            // Both branches apply the same opaque white; they differ only in that low-memory mode
            // hides the close button.
            if (AppConst.isLowMemMode)
            {
                if (img != null)
                    img.color = new Color(1f, 1f, 1f, 1f);
                _info.btnClose.gameObject.SetActive(false);
            }
            else
            {
                if (img != null)
                    img.color = new Color(1f, 1f, 1f, 1f);
                _info.btnClose.gameObject.SetActive(true);
            }
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            _info.OnCloseToDleOld();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public void SetInfo(SCCouncilInfo msg)
        {
            _scCouncilBk = msg;
        }
    }
}
