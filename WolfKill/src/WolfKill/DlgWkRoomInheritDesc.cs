/*
 * Shows the requirements for inheriting a permanent room. OnShow requests the description data for
 * the room id passed to Open and subscribes to RefreshInheritDesc. When that event fires, the
 * middle section and main text are made visible and filled from
 * DeluxeRoomMod.Inst.InheritDescGetData. Both buttons simply close the dialog.
 */
namespace WolfKill
{
    /// <summary>
    /// 传承说明弹窗
    /// </summary>
    public class DlgWkRoomInheritDesc : DlgBase
    {
        public UnityEngine.GameObject MidGameObj;
        public UIText MainText;
        public UIText CoinText;
        public UIText PlusText;

        /// <summary>
        /// The room id is kept on the shared instance, so an open without a parameter reuses the
        /// previous id.
        /// </summary>
        public int _roomId;

        public override void Open(System.Action closeF, UnityEngine.Transform trs, object param)
        {
            if (param != null)
            {
                // Convert.ToInt32 throws when param cannot be converted to an int.
                _roomId = System.Convert.ToInt32(param);
            }
            
            
            base.LoadPrefab("DlgWkRoomInheritDesc", closeF, trs);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void OnInit(UnityEngine.GameObject Go)
        {
            UnityEngine.GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
            MidGameObj = relatedGameObject[0];
            MainText = relatedGameObject[1].GetComponent<UIText>();
            CoinText = relatedGameObject[2].GetComponent<UIText>();
            PlusText = relatedGameObject[3].GetComponent<UIText>();

            SetEvent(10, 1, new System.Action<int, object>(OnCloseClick));
            SetEvent(10, 100, new System.Action<int, object>(OnConfirmClick));
        }

        public override void OnShow()
        {
            base.OnShow();
            // The request is sent on every show, so the text always reflects the latest server
            // data rather than a cached copy.
            DeluxeRoomMod.Inst.GetPermanentRoomHeirDesc(_roomId);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshInheritDesc", RefreshInheritDesc);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshInheritDesc", RefreshInheritDesc);
        }

        private void RefreshInheritDesc(object b = null)
        {
            // These objects are made visible only here, so the description area appears only once
            // the data has arrived.
            MidGameObj.SetActive(true);
            MainText.gameObject.SetActive(true);
            // The format arguments are, in order, the room level, the gold needed, and the days of
            // membership needed.
            MainText.SetText(string.Format(WkStrHelper.GetSafeStr(10190208), DeluxeRoomMod.Inst.InheritDescGetData.roomLevel, DeluxeRoomMod.Inst.InheritDescGetData.needGold, DeluxeRoomMod.Inst.InheritDescGetData.needJoinDays));
            // The diamond cost is shown as a plain number.
            CoinText.SetText(DeluxeRoomMod.Inst.InheritDescGetData.costDiamond.ToString());
            PlusText.SetText(WkStrHelper.GetSafeStr(10190209));

        }

        private void OnCloseClick(int a, object b)
        {
            Close();
        }

        private void OnConfirmClick(int a, object b)
        {
            Close();
        }

        /// <summary>
        /// A single shared instance is used by callers such as the inherit member list.
        /// </summary>
        public static DlgWkRoomInheritDesc _ins = new DlgWkRoomInheritDesc();   
    }
}
