/*
 * Shows "liked" notifications as a stack of sliding toasts. Open queues a result. If the dialog is
 * already open it calls OnShow directly to drain the queue; otherwise it loads the prefab, and the
 * later OnShow drains it. Each toast is a clone of bg_Normal that slides in from the right. Each
 * has a 2 second timer in _allTimers. When that timer ends, or when a fourth toast arrives, the
 * oldest toast floats up, fades, and is destroyed after 2 seconds. Once no toast is left, the
 * dialog closes. OnHide destroys any toasts still showing and cancels their timers.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkClickLikeMessage : DlgBase
    {
        public static DlgWkClickLikeMessage _ins = new DlgWkClickLikeMessage();
        private UnityEngine.GameObject bg_Normal;
        private UIText text_Normal;
        private GamePlayerUIData _uiData;

        /// <summary>
        /// Vertical distance every existing toast moves up each time a new one arrives.
        /// </summary>
        private float _upValue = 160;
        private int _maxShowCount = 3;
        /// <summary>
        /// Maps each toast on screen to its expiry timer, so removing a toast early can cancel its
        /// timer.
        /// </summary>
        private Dictionary<GameObject,GmTimer> _allTimers = new Dictionary<GameObject, GmTimer>();
        
        private Queue<GameObject> _showMessageQueue = new Queue<GameObject>();
        private Queue<SCWWBeLikedResult> _allNeedShowMessage = new Queue<SCWWBeLikedResult>();
        
        private float _everyShowTime = 2f;
        public void Open(SCWWBeLikedResult likedResultData)
        {
            _allNeedShowMessage.Enqueue(likedResultData);
            // When already open, OnShow is called again, base.OnShow included, just to show the
            // newly queued result.
            if (m_OnOpen)
            {
                OnShow();
                return;
            }
            LoadPrefab("DlgWkClickLikeMessage");
        }

        public override void OnInit(GameObject Go)
        {
            GameObject[] allObj = m_Dlg.relatedGameObject;
            bg_Normal = allObj[0];
            text_Normal = allObj[1].GetComponent<UIText>();
            _uiData = allObj[2].GetComponent<GamePlayerUIData>();
        }

        public override void OnHide(int Code)
        {
            while (_showMessageQueue.Count >0)
            {
                if (_showMessageQueue.TryDequeue(out GameObject ga))
                {
                    if (_allTimers.Remove(ga, out GmTimer timer))
                    {
                        TimerManager.Instance.RemoveTimer(timer);
                    }
                    GameObject.Destroy(ga);
                }
            }
            // Results still waiting to be shown are discarded when the dialog hides.
            _allNeedShowMessage.Clear();
            base.OnHide(Code);
        }

        public override void OnShow()
        {
            base.OnShow();
            while (_allNeedShowMessage.Count>0)
            {
                var serverResult = _allNeedShowMessage.Dequeue();
                ShowOneText(serverResult);
            }
        }

        public void ShowOneText(SCWWBeLikedResult dm)
        {
            HandleBeforeMessage();
            // The callback is not tied to this toast: OnNewTimerCountDown removes whichever toast
            // is oldest. Since every timer is 2 seconds long, that is usually the toast whose
            // timer fired.
            GmTimer timer = TimerManager.Instance.CreateTimer(TimerType.TimerMgr, false, _everyShowTime, OnNewTimerCountDown);
            var tempGameObject = bg_Normal;
            // The text is written into the template before cloning, so the clone carries it. The
            // clone's first child then gets its own seat and head image.
            text_Normal.text = dm.Toast;
            GameObject go = GameObject.Instantiate(tempGameObject, tempGameObject.transform.parent);
            Utils.SafeActive(go,true);
            var uiData = go.transform.GetChild(0).GetComponent<GamePlayerUIData>();
            uiData.SetSeatID(dm.BaseSeatInfo.SeatNo);
            uiData.SetIcon(dm.HeadImg,false,false);
            // Starts 500 to the right. DOMoveX then tweens the world x toward 0 over half a
            // second.
            go.transform.rectTransform().anchoredPosition = new Vector3(500, 0);
            _showMessageQueue.Enqueue(go);
            _allTimers.Add(go,timer);
            go.transform.DOMoveX(0,0.5f);
        }

        private void HandleBeforeMessage()
        {
            foreach (var go in _showMessageQueue)
            {
                var value = go.transform.rectTransform().anchoredPosition.y;
                go.transform.rectTransform().anchoredPosition = new Vector3(0, value+_upValue);
            }
            // Example: with A, B and C showing, a new D moves all three up by 160. The count of 3
            // reaches _maxShowCount, so A is removed at once, leaving B, C and D.
            if (_showMessageQueue.Count>=_maxShowCount)
            {
                OnNewTimerCountDown();
            }
        }

        private void OnNewTimerCountDown()
        {
            // Does nothing once the queue is empty or the dialog has closed, so timers that fire
            // late are harmless.
            if (_showMessageQueue.Count <=0 ||!m_OnOpen)
            {
                return;
            }
            
            OnDisappearViewShow();
        }

        private void OnDisappearViewShow()
        {
            if (_showMessageQueue.TryDequeue(out GameObject thisMessageGameObject))
            {
                if (_allTimers.Remove(thisMessageGameObject, out GmTimer timer))
                {
                    TimerManager.Instance.RemoveTimer(timer);
                }
                thisMessageGameObject.transform.DOBlendableMoveBy(new Vector3(0,1,0), 2f);
                thisMessageGameObject.GetComponent<CanvasGroup>().DOFade(0,2);
                // The destroy delay matches the 2 second move and fade. This timer is not stored
                // in _allTimers, so OnHide does not cancel it.
                TimerManager.Instance.CreateTimer(TimerType.TimerMgr, false, 2, () =>
                {
                    GameObject.Destroy(thisMessageGameObject);
                    CheckIfClose();
                });
                
            }
        }

        private void CheckIfClose()
        {
            if (_showMessageQueue.Count <= 0)
            {
                Close();
            }
        }
    }
}
