/*
 * Shows a game notification banner with optional auto-close. Open takes a UIOpenParam holding the
 * text and the seconds to stay. OnShow registers two record-UI events, both of which close the
 * banner; it then refreshes the text and timer and dispatches GameNotifyMsgUIOpen. RefreshUI sets
 * the text, rebuilds the scroll view layout at once and, when time is positive, starts a close
 * timer that replaces any earlier one. OnHide removes the listeners and cancels that timer.
 */
using System;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkGameNotifyMsg : DlgBase
    {
        public static readonly DlgWkGameNotifyMsg _ins = new DlgWkGameNotifyMsg();
        public class UIOpenParam
        {
            public string text; // 通知文案
            public int time; // 显示时间 单位秒 为0则不会自动关闭，需要手动关闭【3s 为建议时间,不宜太长】
        }
	
        const string UIName = "DlgWkGameNotifyMsg";
        private UIText text;
        private Transform uIScrollView;
        private GameObject center;
        
        private UIOpenParam openParam;
        private GmTimer waitRemove;
        
        public override void Open(Action closeF = null, Transform trs = null, object param = null)
        {
            // Any param that is not a UIOpenParam gives null. The text is then left unchanged and
            // no timer starts, so only a manual close hides the banner.
            openParam = param as UIOpenParam;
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
            SetEvent((int)UIEventType.Click, (int)UIGOJumpName.close, OnClickBtnClose);
        }
	
        private void InitUIObjs()
        {
            var agos = m_Dlg.relatedGameObject;
            text = agos[0].GetComponent<UIText>();
            uIScrollView = agos[1].transform;
            center = agos[2];
        }
	
        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            RefreshUI();
            
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GameNotifyMsgUIOpen", null);
        }
	
        private void InitEventListener()
        {
            // Both record-UI events use the same handler, which closes this banner.
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RecordInfoUIOpen", OnRecordInfoUIOpen); 
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RecordAnimationUIOpen", OnRecordInfoUIOpen); 
        }

        public override void OnHide(int Code)
        {
            // Removes what InitEventListener added in OnShow, so adding and removing stay paired
            // for each show.
            DelEventListener();
            base.OnHide(Code);
            // Cancels a pending auto-close so it cannot call Close after the dialog has already
            // hidden.
            if (waitRemove!=null)
            {
                TimerManager.Instance.RemoveTimer(waitRemove);
                waitRemove = null;
            }
        }
        
        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RecordInfoUIOpen", OnRecordInfoUIOpen);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RecordAnimationUIOpen", OnRecordInfoUIOpen);
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        public override void Clear()
        {
            base.Clear();
        }
	
        private void RefreshUI()
        {
            if (openParam!=null)
            {
                text.SetText(openParam.text);
            }

            var layout = uIScrollView.GetComponent<RectTransform>();
            // Forces the layout to be rebuilt in this frame so the scroll view's size reflects the
            // new text right away.
            LayoutRebuilder.ForceRebuildLayoutImmediate(layout);
            if (openParam!=null && openParam.time>0)
            {
                float time = openParam.time;//计时器时间
                //清理计时器
                if (waitRemove!=null)
                {
                    // Drops an earlier timer so a close scheduled for a previous message does not
                    // cut this one short.
                    TimerManager.Instance.RemoveTimer(waitRemove);
                    waitRemove = null;
                }
                //添加新计时器
                waitRemove = TimerManager.Instance.CreateTimer(TimerType.TimerMgr,false,time, ()=>Close());
            }
        }

        private void OnRecordInfoUIOpen(object obj)
        {
            Close();
        }
        
        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }
    }
}
