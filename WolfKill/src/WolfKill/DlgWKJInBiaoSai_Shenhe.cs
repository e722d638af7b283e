/*
 * Shows queued contest complaint reviews one at a time, each with a slider that counts down from
 * full to empty. PreOpen queues every incoming message and loads the dialog only when m_Dlg is
 * null, so later messages join the queue of a dialog that is already open. A looping timer made in
 * OnShow takes the next message whenever none is being processed, and closes the dialog once the
 * queue is empty and no review is active. Each review runs a self-rescheduling RefreshSlider loop
 * tagged with sliderRound, and bumping that counter cancels the loop. StopRefreshSlider is reached
 * on timeout or on a button click, and either moves to the next message or closes.
 */
using System.Collections.Generic;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWKJInBiaoSai_Shenhe : DlgBase
    {
        private const string UIName = "DlgWKJInBiaoSai_Shenhe";

        public static readonly DlgWKJInBiaoSai_Shenhe _ins = new DlgWKJInBiaoSai_Shenhe();
        private UIImage imgNum;
        private UIText txtDesc;
        private GameObject groupDesc;
        private UISlider slider;
        
        private Queue<SCContestComplaintResp> shenheList = new Queue<SCContestComplaintResp>();

        private bool isProcessing;
        
        /// <summary>
        /// Number of reviews shown and not yet finished: ShowShenheInfo adds one, StopRefreshSlider
        /// subtracts one, and closing waits until it reaches zero.
        /// </summary>
        private int msgCount;
        private float curDaojishi;
        private float remainTime;
        /// <summary>
        /// Generation counter for the countdown loop; a pending RefreshSlider call whose round no
        /// longer matches exits, which is how the loop is cancelled.
        /// </summary>
        private int sliderRound;
        
        private GmTimer m_Timer;
        
        private SCContestComplaintResp curMsg;

        public void PreOpen(System.Action closeF, Transform trs, object param)
        {
            // An argument that is not an SCContestComplaintResp enqueues null, which
            // ShowShenheInfo later skips without touching isProcessing or msgCount.
            shenheList.Enqueue(param as SCContestComplaintResp);
            if (m_Dlg == null)
            {
                Open(closeF, trs, param);
            }
        }

        public override void Open(System.Action closeF, Transform trs, object param)
        {
            LoadPrefab(UIName, closeF, trs);
        }
        
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            
            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIObjs()
        {
            var relatedObjs = m_Dlg.relatedGameObject;
            imgNum = relatedObjs[0].GetComponent<UIImage>();
            txtDesc = relatedObjs[1].GetComponent<UIText>();
            groupDesc = relatedObjs[2];
            slider = relatedObjs[3].GetComponent<UISlider>();
        }
        
        private void InitUIEvent()
        {
            SetEvent((int)WK_TableAttribute.ENUM_UIEventID.OnClick, (int)DlgWKJInBiaoSai_Shenhe_Event.BTN_LEFT, OnClickBtnLeft);
            SetEvent((int)WK_TableAttribute.ENUM_UIEventID.OnClick, (int)DlgWKJInBiaoSai_Shenhe_Event.BTN_RIGHT, OnClickBtnRight);
        }

        public override void OnShow()
        {
            base.OnShow();

            msgCount = 0;
            isProcessing = false;
            if (m_Timer == null)
            {
                m_Timer = TimerManager.Instance.CreateTimer(TimerType.Once, loop:true, 0.1f, UpdateTime);
            }
        }
        
        private void UpdateTime()
        {
            // Showing comes before the close check, so a freshly dequeued message raises msgCount
            // above zero before CheckClose runs on the same tick.
            if (!isProcessing && shenheList.Count > 0)
            {
                var msg = shenheList.Dequeue();  
                ShowShenheInfo(msg);
            }

            if (m_Timer != null && msgCount <= 0){
                CheckClose();
            }
        }
        
        private void ShowShenheInfo(SCContestComplaintResp msg)
        {
            if (msg == null)
            {
                return;
            }
            isProcessing = true;
            msgCount ++;
            
            curMsg = msg;
            remainTime = msg.RemainingTime;
            imgNum.SetSprite($"ticket_other_{msg.ReportedSeatNo}");

            txtDesc.SetText(string.Format("号玩家是否存在" + msg.ReportInfo));

            CommonUIUtils.ForceRebuildLayoutImmediate(groupDesc.transform);
            
            StartShenheDaojishi();
        }

        private void StartShenheDaojishi()
        {   
            slider.value = 1.0f;
            curDaojishi = 0.0f;
            sliderRound++;
            RefreshSlider(sliderRound);
        }

        private async void RefreshSlider(int round)
        {
            if (round != sliderRound)
            {
                return;
            }
            // Elapsed time is scaled by 1.6666666 on each pass, so with RemainingTime 10 the
            // countdown ends after about 6 seconds of frame time (10 / 1.6666666), and a
            // RemainingTime of 0 ends on the first pass with positive deltaTime.
            float time = Time.deltaTime;
            curDaojishi += time * 1.6666666f;
            if (curDaojishi > remainTime)
            {
                curDaojishi = 0;
                StopRefreshSlider();
                return;
            }
            float sliderValue = 1.0f - curDaojishi / remainTime;
            slider.value = sliderValue;
            
            // Waits the frame's deltaTime in whole milliseconds (0.016 s becomes 16) before the
            // next pass; the round check at the top stops the loop if the review ended meanwhile.
            await Delay((int)(time * 1000));
            RefreshSlider(round);
        }
        
        private void StopRefreshSlider()
        {
            // Bumping the round first stops a still-running countdown loop when this is reached
            // from a button click.
            sliderRound++;
            msgCount -- ;
            isProcessing = false;
            if (shenheList.Count > 0)
            {
                var msg = shenheList.Dequeue();
                ShowShenheInfo(msg);
            }
            else
            {
                CheckClose();
            }
            
        }

        private void CheckClose()
        {
            // Closes only when nothing is queued and no review is active; msgCount is reset to 0
            // because the check also accepts negative values.
            if (shenheList.Count == 0 && msgCount <= 0)
            {
                msgCount = 0;
                Close();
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
            base.Clear();
            
            curMsg = null;
            msgCount = 0;
            curDaojishi = 0;
            sliderRound++;
            shenheList.Clear();
            isProcessing = false;
            RemoveShenheTimer();
        }
        
        private void RemoveShenheTimer()
        {
            try
            {
                if (m_Timer != null)
                {
                    TimerManager.Instance.RemoveTimer(m_Timer);
                    m_Timer = null;
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError($"移除审核定时器时出错: {ex.Message}");
            }
        }
        
        
        private void OnClickBtnRight(int conId, object obj)
        {
            ClickFunc(0);
        }
        
        private void OnClickBtnLeft(int conId, object obj)
        {
            ClickFunc(1);
        }

        /// <summary>
        /// Sends the chosen opinion for the current message's RoomId (the right button sends 0, the
        /// left button 1), then ends this review and advances the queue.
        /// </summary>
        private void ClickFunc(int opinion)
        {
            CreditScoreMode.Inst.JinBiaoSaiRequestSureInfo(curMsg.RoomId, opinion);

            StopRefreshSlider();
        }
    }
}
