/*
 * A second confirmation before a permanent room is inherited, showing the room id and name and the
 * diamond cost. The cost comes from the Open parameter when it is positive, otherwise from
 * DeluxeRoomMod base info. The right button sends the inheritance request, and the dialog closes
 * only after InheritancePermanentRoomNotify arrives. That handler then shows a toast and requests
 * fresh base info.
 */
using System;
using DG.Tweening;

namespace WolfKill
{
    /// <summary>
    /// 二次确认传承弹窗
    /// </summary>
    public class DlgWkRoomInheritConfirm : DlgBase
    {
        public override void Open(System.Action closeF, UnityEngine.Transform trs, object param)
        {
            // The cost is reset on every open so a cost passed earlier does not carry over to an
            // open without a parameter.
            _heriConsume = 0;
            if (param != null)
            {
                // Convert.ToInt32 throws if param is not convertible to an int.
                _heriConsume = Convert.ToInt32(param);
            }
            base.LoadPrefab("DlgWkRoomInheritConfirm", closeF, trs);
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
            _mainText = relatedGameObject[2].GetComponent<UIText>();
            _consumeText = relatedGameObject[3].GetComponent<UIText>();

            SetEvent(10, 1, new System.Action<int, object>(OnCloseClick));
            SetEvent(10, 100, new System.Action<int, object>(OnLeftBtnClick));
            SetEvent(10, 200, new System.Action<int, object>(OnRightBtnClick));
        }

        public override void OnShow()
        {
            base.OnShow();
            LE_Single<LE_Event_Mgr>.Get().AddEvent("InheritancePermanentRoomNotify", OnInheritancePermanentRoom);
            // The format string receives the room id as argument 0 and the room name as argument
            // 1.
            _mainText.SetText(string.Format(WkStrHelper.GetSafeStr(10190215), DeluxeRoomMod.Inst.BaseInfo.roomId, DeluxeRoomMod.Inst.BaseInfo.roomName));
            // For example, param 50 shows "50", while a null param or 0 shows
            // BaseInfo.heirCostDiamond.
            _consumeText.SetText(_heriConsume > 0 ? _heriConsume.ToString() : DeluxeRoomMod.Inst.BaseInfo.heirCostDiamond.ToString());
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("InheritancePermanentRoomNotify", OnInheritancePermanentRoom);
        }

        private void OnCloseClick(int a, object b)
        {
            Close();
        }

        /// <summary>
        /// The left button cancels and behaves like the close button.
        /// </summary>
        private void OnLeftBtnClick(int a, object b)
        {
            Close();
        }

        private void OnRightBtnClick(int a, object b)
        {
            // The request uses the room id from the current base info, not a value passed to Open.
            DeluxeRoomMod.Inst.InheritancePermanentRoom(DeluxeRoomMod.Inst.BaseInfo.roomId);
        }

        private void OnInheritancePermanentRoom(object b = null)
        {
            CommonUIUtils.ShowToast(WkStrHelper.GetSafeStr(10190217));
            // The dialog closes before base info is refreshed with the true flag, so the updated
            // inheritance status is shown by other views.
            Close();
            //更新状态
            RoomMod.Inst.GetBaseInfo(true);
        }
        public static DlgWkRoomInheritConfirm _ins = new DlgWkRoomInheritConfirm();

        private UIText _mainText;
        private UIText _consumeText;
        
        // 钻石数
        private int _heriConsume;

        
    }
}
