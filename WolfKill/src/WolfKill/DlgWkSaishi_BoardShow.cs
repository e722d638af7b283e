/*
 * Shows a short board dialog that names a room type, then closes itself. Open stores the optional
 * integer parameter as the room type before loading the prefab. OnShow writes the name that
 * RoomMod returns for that type and starts a delay timer whose callback is Close. Clear cancels
 * that timer through RemoveTimerPipei. The single static instance keeps roomType between openings,
 * so opening with a null parameter shows the previous type again.
 */
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkSaishi_BoardShow : DlgBase
    {
        public static readonly DlgWkSaishi_BoardShow _ins = new DlgWkSaishi_BoardShow();
        #region UI
        const string UIName = "DlgWkSaishi_BoardShow";
        private UIText textName;
        private Animator rootAnim;
        #endregion

        private GmTimer timerAutoClose;
        private int roomType;
        
        
        public override void Open(Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                // The parameter must be a boxed int, because this unboxing cast throws for any
                // other type.
                roomType = (int) param;
            }
            LoadPrefab(UIName, closeF, trs);
        }
        
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);

            InitUIObjs();
        }

        void InitUIObjs()
        {
            var objs = m_Dlg.relatedGameObject;
            // The prefab's related objects must hold the animated root at index 0 and the name
            // text at index 1.
            this.rootAnim = objs[0].GetComponent<Animator>();
            this.textName = objs[1].GetComponent<UIText>();
        }

        public override void OnShow()
        {
            base.OnShow();
            this.textName.SetText(IxsaRa.Singleton<RoomMod>.Inst.GetRoomType(roomType));
            // The handle is kept so RemoveTimerPipei can cancel it. Without that, the delayed
            // Close would still run after the dialog had been cleared.
            timerAutoClose = TimerManager.Instance.CreateTimer(TimerType.DelayExecution, false, 2, this.Close);
        }

        public void RemoveTimerPipei()
        {
            // Nulling the field after removal makes repeated calls, and calls before any OnShow,
            // do nothing.
            if (timerAutoClose != null)
            {
                TimerManager.Instance.RemoveTimer(timerAutoClose);
                timerAutoClose = null;
            }
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            // The pending auto-close is cancelled before the base teardown runs.
            RemoveTimerPipei();
            base.Clear();
        }
    }
}
