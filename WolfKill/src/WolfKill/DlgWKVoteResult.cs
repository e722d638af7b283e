/*
 * Shows the outcome of a vote in a singleton dialog, in one of two modes chosen by the int passed
 * to Open: 1 lists each player's vote ticket, 2 shows a trial verdict grouped by guilty, not
 * guilty and abstain. Open stores the mode and loads the prefab, OnInit caches the text, container
 * and row template, and OnShow fills rows from WkRecordMod data. Rows are clones of a template
 * that is hidden by a short timer after cloning. OnHide cancels that timer.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWKVoteResult : DlgBase
    {
        /// <summary>
        /// One shared instance; its fields carry the mode and timer between Open, OnShow and
        /// OnHide.
        /// </summary>
        public static DlgWKVoteResult Ins = new DlgWKVoteResult();

        private UIText txtResult;
        private GameObject objParent;
        private GameObject objItem;
        /// <summary>
        /// Pending timer that hides the row template; OnHide removes it so it does not fire after
        /// the dialog closes.
        /// </summary>
        private GmTimer _gmTimer;
        //1.投票结果 2.审判投票
        private int _type;

        public override void Open(Action closeF, Transform trs, object param)
        {
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct())
            {
                DlgWkMessage._ins.Close();
            }

            if (DlgWkRecord._ins.m_OnOpen)
            {
                return;
            }

            // The param is unboxed straight to int, so a non-int param throws here; only 1 and 2
            // are handled by OnShow.
            _type = (int)param;
            LoadPrefab("DlgWKVoteResult", closeF, trs);
        }

        public override void OnInit(GameObject Go)
        {
            // Slot order in the prefab: 0 is the result text, 1 the row container, 2 the row
            // template.
            GameObject[] gos = m_Dlg.relatedGameObject;
            txtResult = gos[0].GetComponent<UIText>();
            objParent = gos[1];
            objItem = gos[2];
            SetEvent(10, 100, OnBackBtnClick);
        }

        public override void OnShow()
        {
            base.OnShow();
            if (_type == 1)
            {
                InitUI();
            }
            else if (_type == 2)
            {
                InitTrialUi();
            }
            else
            {
                // Any mode other than 1 or 2 closes the dialog at once.
                Close();
            }
        }

        public override void OnHide(int Code)
        {
            if (_gmTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_gmTimer);
                _gmTimer = null;
            }
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        private void OnBackBtnClick(int arg1, object arg2)
        {
            Close();
        }

        #region Private
        private void InitUI()
        {
            var voteData = IxsaRa.Singleton<WkRecordMod>.Inst.GetVoteData();
            txtResult.text = voteData.Title;
            var list = voteData.Tickets;
            if (list != null && list.Count > 0)
            {
                foreach (var boardVoteTicket in voteData.Tickets)
                {
                    // In the game type checked by GetGameTypeIsBct every ticket gets a row;
                    // otherwise a ticket whose castSeatId list is empty is skipped.
                    if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct()||boardVoteTicket.castSeatId.Count!=0)
                    {
                        GameObject.Instantiate(objItem, objParent.transform).GetComponent<VoteItem>().Init(boardVoteTicket.seatId, 
                            boardVoteTicket.castSeatId, voteData.PoliceSeatId, voteData.bossSeat);
                    }
                }
            }

            // The template is still active while being cloned, so clones start active; after 0.1 s
            // of game time only the template is hidden.
            _gmTimer = TimerManager.Instance.CreateTimer(TimerType.GameTime, false, 0.1f, () =>
            {
                objItem.SetActive(false);
            });
        }

        private void InitTrialUi()
        {
            SCTrialVoteTicketTypeShow trialVoteData = IxsaRa.Singleton<WkRecordMod>.Inst.GetTrialVoteData();
            // With no trial data there is nothing to show, so the dialog closes without building
            // rows.
            if (trialVoteData == null)
            {
                Close();
                return;
            }
            int trialSeatID = trialVoteData.TrialSeatID;
            // For example seat 5 with Result true shows the guilty text prefixed by 5.
            txtResult.text = trialVoteData.Result ? $"{trialSeatID}号玩家有罪" : $"{trialSeatID}号玩家无罪";
            
            // At most three rows, in the order guilty (1), not guilty (2), abstain (0); a group
            // with no seats gets no row.
            if (trialVoteData.TrialYesSeatIds.Count > 0) 
            { 
                GameObject.Instantiate(objItem, objParent.transform).GetComponent<VoteItem>().InitTrialVote(1,//有罪 
                    trialVoteData.TrialYesSeatIds.ToList(), trialVoteData.WardenSeatID);  } 
            if (trialVoteData.TrialNoSeatIds.Count > 0) 
            { 
                GameObject.Instantiate(objItem, objParent.transform).GetComponent<VoteItem>().InitTrialVote(2,//无罪 
                    trialVoteData.TrialNoSeatIds.ToList(), trialVoteData.WardenSeatID);  
            } 
            if (trialVoteData.TrialAbandonSeatIds.Count > 0) 
            { 
                GameObject.Instantiate(objItem, objParent.transform).GetComponent<VoteItem>().InitTrialVote(0,//弃票 
                    trialVoteData.TrialAbandonSeatIds.ToList(), trialVoteData.WardenSeatID);  
             } 
            
            _gmTimer = TimerManager.Instance.CreateTimer(TimerType.GameTime, false, 0.1f, () =>
            {
                objItem.SetActive(false);
            });
        }

        #endregion

    }

}
