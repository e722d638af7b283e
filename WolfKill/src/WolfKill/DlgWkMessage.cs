/*
 * Shows short notices as stacked clones of one of two template objects, at most three at a time,
 * each removed by its own timer. Open turns its parameter into a DlgMsg and queues it. If the
 * dialog is already open, the message is shown at once; otherwise it waits until OnShow drains the
 * queue. Each new notice goes in at the base position while older ones shift by _upValue, and the
 * dialog closes once its last notice is removed. OnHide destroys every visible notice, cancels its
 * timer and drops pending messages.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace WolfKill
{
    public class DlgWkMessage : DlgBase
    {
        public static DlgWkMessage _ins = new DlgWkMessage();

        /// <summary>
        /// Offset added to the y position of every visible notice when a new notice arrives.
        /// </summary>
        private float _upValue = -130;
        private int _maxShowCount = 3;
        /// <summary>
        /// Maps each visible clone to its removal timer. A missing entry means the clone was
        /// already removed, which lets OnNoticeTimerCountDown ignore late or repeated calls.
        /// </summary>
        private Dictionary<GameObject, GmTimer> _allTimers = new Dictionary<GameObject, GmTimer>();
        /// <summary>
        /// Visible clones, oldest first; evictions take from the front.
        /// </summary>
        private Queue<GameObject> _showMessageQueue = new Queue<GameObject>();
        /// <summary>
        /// Messages waiting for OnShow: filled by Open, drained by OnShow, emptied by Clear and
        /// OnHide.
        /// </summary>
        private Queue<DlgMsg> _allNeedShowMessage = new Queue<DlgMsg>();
        /// <summary>
        /// location and _everyShowTime are read when ShowOneText runs, not stored per message.
        /// Messages queued by several Open calls before OnShow therefore all use the values from
        /// the last call.
        /// </summary>
        private int location = 0;
        private float _everyShowTime = 2f;
        private GameObject bg_Normal;
        private UIText text_Normal;
        private GameObject bg_Special;
        private UIText text_Speciall;
        public override void Open(Action closeF, Transform trs, object param)
        {
            // location resets on every call, so only a four-element parameter gives a non-zero
            // position.
            location = 0;
            DlgMsg dm = new DlgMsg();
            if(param.GetType()==typeof(string))
            {
                string str = param.ToString();
                dm.type = DlgMsgType.Normal;
                dm.content = str;
                _everyShowTime = 2;
            }
            else
            {
                // Otherwise param must be an object[] holding content and a DlgMsgType, optionally
                // followed by a duration in seconds and a location. For example, {text, type}
                // shows for 3 seconds, and {text, type, 5, 3} shows for 5 seconds at y -600.
                object[] msg = (object[])param;
                dm.content = msg[0].ToString();
                dm.type = (DlgMsgType)msg[1];
                if (msg.Length == 3)
                {
                    _everyShowTime = Convert.ToInt32(msg[2]);
                }
                else if (msg.Length == 4)
                {
                    _everyShowTime = Convert.ToInt32(msg[2]);
                    location = Convert.ToInt32(msg[3]);
                }
                else
                {
                    _everyShowTime = 3;
                }
            }

            _allNeedShowMessage.Enqueue(dm);
            // When already open, the new message is shown immediately; otherwise it stays queued
            // for OnShow.
            if (m_OnOpen)
            {
                OnShow();
                return;
            }
            LoadPrefab("DlgWkMessage", closeF, trs,"");
        }

        public override void Clear()
        {
            base.Clear();
            location = 0;
            _everyShowTime = 2;
            _allNeedShowMessage.Clear();
        }

        public override void OnInit(GameObject Go)
        {
            // The prefab's related objects must be ordered: normal background, normal text,
            // special background, special text.
            GameObject[] msgObj = (m_Dlg as UIMod).relatedGameObject;
            bg_Normal = msgObj[0];
            text_Normal = msgObj[1].GetComponent<UIText>();

            bg_Special = msgObj[2];
            text_Speciall = msgObj[3].GetComponent<UIText>();
        }

        public override void SetShowDefault()
        {
            base.SetShowDefault();
        }

        public override void OnHide(int Code = 0)
        {
            // Each timer is cancelled before its clone is destroyed, so no callback later runs for
            // a destroyed notice.
            while (_showMessageQueue.Count > 0)
            {
                GameObject obj;
                if (_showMessageQueue.TryDequeue(out obj))
                {
                    GmTimer t;
                    if (_allTimers.Remove(obj, out t))
                    {
                        TimerManager.Instance.RemoveTimer(t);
                    }
                    GameObject.Destroy(obj);
                }
            }
            _allNeedShowMessage.Clear();
            base.OnHide(Code);
        }

        public override void OnShow()
        {
            base.OnShow();

            // Shows every message queued before the dialog opened, in arrival order.
            while (_allNeedShowMessage.Count > 0)
            {
                DlgMsg tempMsg = _allNeedShowMessage.Dequeue();
                ShowOneText(tempMsg);
            }
        }

        public void ShowOneText(DlgMsg dm)
        {
            // Makes room and shifts the older notices before the new clone is placed at its base
            // position.
            HandleBeforeMessage();

            GameObject go = null;
            // The timer is created before the clone exists. The lambda captures the variable go,
            // which is assigned below, so when the timer fires it receives the finished clone.
            GmTimer t = TimerManager.Instance.CreateTimer(TimerType.Sec, false, _everyShowTime, () => OnNoticeTimerCountDown(go));
            GameObject prefab;
            UIText uiText;
            if (dm.type == DlgMsgType.Normal)
            {
                prefab = bg_Normal;
                uiText = text_Normal;
            }
            else
            {
                // Only non-Normal messages play this sound.
                WkAudioMod.Inst.CheckAndPlayWkAudio(WkAudioConst.Wf3d_ui_prophesy);
                prefab = bg_Special;
                uiText = text_Speciall;
            }
            
            // The text is set on the template before cloning, so the clone carries it.
            uiText.text = dm.content;
            
            go = UnityEngine.Object.Instantiate(prefab, prefab.transform.parent);
            go.SafeActive(true);
            // Location 3 places the notice at y -600; any other value places it at y 0.
            if (location == 3)
            {
                go.transform.rectTransform().anchoredPosition = new Vector3(0, -600, 0);
            }
            else
            {
                go.transform.rectTransform().anchoredPosition = new Vector3(0, 0, 0);
            }
            
            // The queue and the timer map are updated together, because OnNoticeTimerCountDown
            // needs an entry in both.
            _showMessageQueue.Enqueue(go);
            _allTimers.Add(go, t);
        }

        // 检查已有的消息的位置信息
        private void HandleBeforeMessage()
        {
            // With three notices already visible, the oldest is removed first, so at most three
            // remain after the new one is added.
            if (_showMessageQueue.Count >= _maxShowCount)
            {
                OnNewTimerCountDown();
            }
            
            // Trace: notices at 0 and -130 move to -130 and -260, and the new one then goes in at
            // 0.
            foreach (var item in _showMessageQueue)
            {
                var upValue = item.transform.rectTransform().anchoredPosition.y;
                item.transform.rectTransform().anchoredPosition = new Vector3(0, upValue + _upValue, 0);
            }
        }

        /// <summary>
        /// Always removes the oldest notice. Its own timer is cancelled, so
        /// a notice evicted early cannot later remove a newer one.
        /// </summary>
        private void OnNewTimerCountDown()
        {
            if (_showMessageQueue.Count > 0)
            {
                OnNoticeTimerCountDown(_showMessageQueue.Peek());
            }
        }

        // Removes the notice whose own timer fired. Timers that fire after the dialog hides do
        // nothing.
        private void OnNoticeTimerCountDown(GameObject target)
        {
            GmTimer t;
            if (!m_OnOpen || target == null || !_allTimers.Remove(target, out t))
            {
                return;
            }
            TimerManager.Instance.RemoveTimer(t);
            // Rotates the queue once and re-enqueues every clone except the target, so the
            // remaining notices keep their order.
            int count = _showMessageQueue.Count;
            for (int i = 0; i < count; i++)
            {
                GameObject obj = _showMessageQueue.Dequeue();
                if (obj != target)
                {
                    _showMessageQueue.Enqueue(obj);
                }
            }
            GameObject.Destroy(target);
            if (_showMessageQueue.Count <= 0)
            {
                Close();
            }
        }
    }
}
