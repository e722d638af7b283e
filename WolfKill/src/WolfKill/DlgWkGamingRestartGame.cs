/*
 * Drives a three-stage restart-game vote dialog from the state held by the RestartGameMod
 * singleton. OnInit binds the buttons, caches the prefab's child objects by index and records the
 * slide-out panel's home position. OnShow then picks the active area from CurUIStage, refreshes it
 * and slides the panel back in. Each stage's refresh starts a server-time timer toward an end
 * stamp and feeds its remaining time to a countdown widget. Every timer field is cleared by its
 * own callback or in OnDestroy. Confirm and reject clicks only send the local vote to
 * RestartGameMod, and this class never changes the stage itself.
 */
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkGamingRestartGame : DlgBase
    {
        private const string UIName = "DlgWkGamingRestartGame";
        /// <summary>
        /// A single static instance, so the cached objects, the recorded panel position and the
        /// timer fields live as long as it does, not once per open.
        /// </summary>
        public static readonly DlgWkGamingRestartGame _ins = new DlgWkGamingRestartGame();
        public override void Open(Action closeF, Transform trs, object param)
        {
            // Only loads the prefab and ignores param, since all stage data is read from
            // RestartGameMod when the dialog is shown.
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            // Must run before RecordOriPos, which reads the _PanelRt that this call assigns.
            InitUIObjs();
            RecordOriPos();     // 记录审判窗口位置
        }

        #region  UI组件
        private GameObject _BaseAreaGo, _BgGo;
        private GameObject _PanelBgGo;
        private RectTransform _PanelRt;
        private GameObject _VoteAreaGo;
        private UIItem _VoteAreaUIItem;                              // 投票区
        private GameObject _SelfVoteResultAreaGo;
        private UIItem _SelfVoteResultAreaUIItem;                    // 个人投票区
        private GameObject _VoteResultAreaGo;
        private UIItem _VoteResultAreaUIItem;                        // 投票结果区
        private GameObject _BtnOpenPanelGo, _BtnClosePanelGo;
        /// <summary>
        /// Home position of the panel, written once by RecordOriPos and read by both OpenPanel and
        /// ClosePanel.
        /// </summary>
        private Vector2 _panelOriPos;
        private float _panelWidth;                                  // 透视窗口固定宽度
        private float _panelOffX;                                   // 窗口锚点X
        /// <summary>
        /// Each of the three timers belongs to one stage's countdown; a field goes back to null
        /// once its timer fires or the dialog is destroyed.
        /// </summary>
        private GmTimer mTimerVote;
        private GmTimer mTimerSelfVoteResult;
        private GmTimer mTimerVoteResult;
        /// <summary>
        /// Holds the audio callback handed to whichever countdown was set up most recently, because
        /// each Set method overwrites it.
        /// </summary>
        private Action<float> m_audioAction = null;
        private void InitUIObjs()
        {
            // Indexes 0 to 8 must follow the prefab's related-object order, and a shorter array
            // throws here; the three area objects need a UIItem, because the later refreshes index
            // into their lists.
            GameObject[] objs = m_Dlg.relatedGameObject;
            _BaseAreaGo = objs[0];
            _BgGo = objs[1];
            _PanelBgGo = objs[2];
            _PanelRt = objs[3].GetComponent<RectTransform>();
            _VoteAreaGo = objs[4];
            _VoteAreaUIItem = _VoteAreaGo.GetComponent<UIItem>();
            _SelfVoteResultAreaGo = objs[5];
            _SelfVoteResultAreaUIItem = _SelfVoteResultAreaGo.GetComponent<UIItem>();
            _VoteResultAreaGo = objs[6];
            _VoteResultAreaUIItem = _VoteResultAreaGo.GetComponent<UIItem>();
            _BtnOpenPanelGo = objs[7];
            _BtnClosePanelGo = objs[8];
        }
        /// <summary>
        /// Binds the close button (-1), confirm (100), reject (200) and the panel open (300) and
        /// close (400) toggles; these ids must match the ones set on the prefab.
        /// </summary>
        private void InitUIEvent()
        {
            SetEvent(10, -1, OnClickBtnClose);
            SetEvent(10, 100, OnClickBtnConfirm);
            SetEvent(10, 200, OnClickBtnReject);
            SetEvent(10, 300, OnClickBtnOpenPanel);
            SetEvent(10, 400, OnClickBtnClosePanel);
        }
        #endregion

        #region 生命周期

        public override void OnShow()
        {
            base.OnShow();
            // InitEventListener and DelEventListener are empty, so showing and hiding register
            // nothing.
            InitEventListener();

            // OpenPanel moves the panel back to the position recorded once in OnInit.
            RefreshUIStyle();   // 根据当前状态刷新界面样式
            // Also resets the two toggle buttons, so each show starts with the close toggle
            // visible and the open toggle hidden.
            OpenPanel();        // 打开判定窗口
        }

        private void InitEventListener()
        {
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            // Hiding does not stop the stage timers; they keep running until they fire or
            // OnDestroy removes them.
            DelEventListener();
        }

        private void DelEventListener()
        {
        }

        public override void OnDestroy()
        {
            Debugger.Log("Surrender UI Destroy");
            // Each removal is null-checked because a timer's own callback may already have removed
            // it and nulled the field.
            if (mTimerVote != null)
            {
                TimerManager.Instance.RemoveTimer(mTimerVote);
                mTimerVote = null;
            }
            if (mTimerSelfVoteResult != null)
            {
                TimerManager.Instance.RemoveTimer(mTimerSelfVoteResult);
                mTimerSelfVoteResult = null;
            }
            if (mTimerVoteResult != null)
            {
                TimerManager.Instance.RemoveTimer(mTimerVoteResult);
                mTimerVoteResult = null;
            }
            // The base destroy runs last, after the timers whose callbacks touch this object are
            // gone.
            base.OnDestroy();
        }
        public override void Clear()
        {
            base.Clear();
        }
        #endregion

        private void OnClickBtnClose(int conId, object obj)
        {
            // Closes the dialog without sending any vote.
            Close();
        }

        private void OnClickBtnConfirm(int conId, object obj)
        {
            // Only sends the vote and leaves the UI as it is; RefreshUIStyle is private and runs
            // only from OnShow, so the shown area changes on the next show.
            IxsaRa.Singleton<RestartGameMod>.Inst.SendSelfVote(RestartGameMod.SelfVoteResult.CONFIRM);
        }

        private void OnClickBtnReject(int conId, object obj)
        {
            IxsaRa.Singleton<RestartGameMod>.Inst.SendSelfVote(RestartGameMod.SelfVoteResult.REJECT);
        }

        private void OnClickBtnOpenPanel(int conId, object obj)
        {
            OpenPanel();
        }

        private void OnClickBtnClosePanel(int conId, object obj)
        {
            ClosePanel();
        }
        #region 透视进场和退场功能
        /// <summary>
        /// Handed to the result countdown as its callback, which lets that countdown close the
        /// dialog.
        /// </summary>
        private void CloseUI()
        {
            Close();
        }
        private void RecordOriPos()
        {
            // This is recorded once at init, so ClosePanel and OpenPanel both work from the
            // panel's original position.
            _panelOriPos = _PanelRt.localPosition;
            _panelWidth = _PanelRt.sizeDelta.x;
            // Subtracted together with the width in ClosePanel, so the slid-out position takes the
            // anchor offset into account.
            _panelOffX = _PanelRt.anchoredPosition.x;
        }

        public void ClosePanel()
        {
            _BtnOpenPanelGo.SetActive(true);
            _BtnClosePanelGo.SetActive(false);
            // Slides the panel left by its width plus its anchored X, with Y unchanged; for
            // example a home X of 0, a width of 400 and an anchored X of 20 give X = 0 - 400 - 20
            // = -420.
            _PanelRt.localPosition = new Vector2(_panelOriPos.x - _panelWidth - _panelOffX, _panelOriPos.y);
        }

        public void OpenPanel()
        {
            _BtnOpenPanelGo.SetActive(false);
            _BtnClosePanelGo.SetActive(true);
            _PanelRt.localPosition = new Vector2(_panelOriPos.x, _panelOriPos.y);
            // The panel background is switched on here, and ClosePanel never switches it off.
            Utils.SafeActive(_PanelBgGo, true);
        }
        #endregion

        #region UI样式
        private void RefreshUIStyle()
        {
            RestartGameMod.UIStage curStage = IxsaRa.Singleton<RestartGameMod>.Inst.CurUIStage;

            // For VOTE, SELF_VOTE_RESULT or VOTE_RESULT exactly one area is active; any other
            // stage value hides all three, and the switch below then refreshes none of them.
            _VoteAreaGo.SetActive(curStage == RestartGameMod.UIStage.VOTE);
            _SelfVoteResultAreaGo.SetActive(curStage == RestartGameMod.UIStage.SELF_VOTE_RESULT);
            _VoteResultAreaGo.SetActive(curStage == RestartGameMod.UIStage.VOTE_RESULT);
            switch (curStage)
            {
                case RestartGameMod.UIStage.VOTE:
                    RefreshVoteArea();
                    break;
                case RestartGameMod.UIStage.SELF_VOTE_RESULT:
                    RefreshSelfVoteResultArea();
                    break;
                case RestartGameMod.UIStage.VOTE_RESULT:
                    RefreshVoteResultArea();
                    break;
            }
        }

        /// <summary>
        /// Starts the vote-stage timer from a server-time stamp; an endTime of zero or less skips
        /// everything and leaves any earlier timer and the countdown as they were.
        /// </summary>
        private void SetVoteTime(long endTime, WkTimeSecondCountDown countDown)
        {
            if (endTime > 0L)
            {
                // Drops any previous vote timer first, so showing the dialog again does not leave
                // two timers for one stage.
                TimerManager.Instance.RemoveTimer(mTimerVote);
                var tulp = IxsaRa.Singleton<RoomMod>.Inst.CreateTimerByTimeStampUseServerTime(false, endTime, () =>
                {
                    TimerManager.Instance.RemoveTimer(mTimerVote);
                    mTimerVote = null;
                });
                // Item1 is the timer kept for cleanup; the countdown is set up only when Item2 is
                // positive and a timer came back, and otherwise its active state is not changed
                // here.
                mTimerVote = tulp.Item1;
                if (tulp.Item2 > 0 && mTimerVote != null)
                {
                    countDown.gameObject.SetActive(true);
                    m_audioAction = null;
                    m_audioAction = IxsaRa.Singleton<WkAudioMod>.Inst.CheckCountDownAudioAction;
                    // Seeds the countdown with the timer's remaining time, an empty label and no
                    // end text or end callback.
                    countDown.SetTimer(mTimerVote.GetLeaveTimee(), "", null, null, m_audioAction);
                }
            }
        }

        private void RefreshVoteArea()
        {
            bool isPlayer = false;
            TablePlayer tPlayer = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            // Only a non-null self that is neither audience nor dead gets the choice area and the
            // buttons; audience members and dead players see the timer alone.
            if (tPlayer != null && !tPlayer.IsAudience() && !tPlayer.IsDead)
            {
                isPlayer = true;
            }
            // Indexes 1 to 3 of the vote area's UIItem are the choice area, the buttons and the
            // countdown; index 0 is not read here.
            GameObject selfSelectArea = _VoteAreaUIItem.relatedGameObject[1];
            GameObject btnArea = _VoteAreaUIItem.relatedGameObject[2];
            Utils.SafeActive(selfSelectArea, isPlayer);
            Utils.SafeActive(btnArea, isPlayer);

            WkTimeSecondCountDown countDown = _VoteAreaUIItem.relatedGameObject[3].GetComponent<WkTimeSecondCountDown>();
            long voteEndTime = IxsaRa.Singleton<RestartGameMod>.Inst.VoteEndServerTime;
            SetVoteTime(voteEndTime, countDown);
        }

        /// <summary>
        /// Uses the same timer pattern as SetVoteTime but on mTimerSelfVoteResult, so the timers of
        /// the two stages never replace each other.
        /// </summary>
        private void SetSelfVoteResultTime(long endTime, WkTimeSecondCountDown countDown)
        {
            if (endTime > 0L)
            {
                TimerManager.Instance.RemoveTimer(mTimerSelfVoteResult);
                var tulp = IxsaRa.Singleton<RoomMod>.Inst.CreateTimerByTimeStampUseServerTime(false, endTime, () =>
                {
                    TimerManager.Instance.RemoveTimer(mTimerSelfVoteResult);
                    mTimerSelfVoteResult = null;
                });
                mTimerSelfVoteResult = tulp.Item1;
                if (tulp.Item2 > 0 && mTimerSelfVoteResult != null)
                {
                    countDown.gameObject.SetActive(true);
                    m_audioAction = null;
                    m_audioAction = IxsaRa.Singleton<WkAudioMod>.Inst.CheckCountDownAudioAction;
                    countDown.SetTimer(mTimerSelfVoteResult.GetLeaveTimee(), "", null, null, m_audioAction);
                }
            }
        }

        private void RefreshSelfVoteResultArea()
        {
            WkTimeSecondCountDown countDown = _SelfVoteResultAreaUIItem.relatedGameObject[3].GetComponent<WkTimeSecondCountDown>();
            // Counts down to the same VoteEndServerTime as the vote stage, so after voting the
            // player still waits for the vote to close.
            long voteEndTime = IxsaRa.Singleton<RestartGameMod>.Inst.VoteEndServerTime;
            SetSelfVoteResultTime(voteEndTime, countDown);

            // Shows at most one hint, matching the player's recorded choice; a choice that is
            // neither CONFIRM nor REJECT shows neither hint.
            GameObject confirmHintGo = _SelfVoteResultAreaUIItem.relatedGameObject[1];
            GameObject rejectHintGo = _SelfVoteResultAreaUIItem.relatedGameObject[2];
            Utils.SafeActive(confirmHintGo, IxsaRa.Singleton<RestartGameMod>.Inst.CurSelfVoteResult == RestartGameMod.SelfVoteResult.CONFIRM);
            Utils.SafeActive(rejectHintGo, IxsaRa.Singleton<RestartGameMod>.Inst.CurSelfVoteResult == RestartGameMod.SelfVoteResult.REJECT);
        }

        /// <summary>
        /// Unlike the other two stages, this countdown gets an end string and CloseUI, and its text
        /// display follows showText.
        /// </summary>
        private void SetVoteResultTime(long endTime, WkTimeSecondCountDown countDown, bool showText)
        {
            if (endTime > 0L)
            {
                TimerManager.Instance.RemoveTimer(mTimerVoteResult);
                var tulp = IxsaRa.Singleton<RoomMod>.Inst.CreateTimerByTimeStampUseServerTime(false, endTime, () =>
                {
                    TimerManager.Instance.RemoveTimer(mTimerVoteResult);
                    mTimerVoteResult = null;
                });
                mTimerVoteResult = tulp.Item1;
                if (tulp.Item2 > 0 && mTimerVoteResult != null)
                {
                    countDown.gameObject.SetActive(true);
                    countDown.isShowText = showText;
                    m_audioAction = null;
                    m_audioAction = IxsaRa.Singleton<WkAudioMod>.Inst.CheckCountDownAudioAction;
                    countDown.SetTimer(mTimerVoteResult.GetLeaveTimee(), "", WkStrHelper.GetSafeStr(10180127), CloseUI, m_audioAction);
                }
            }
        }

        private void RefreshVoteResultArea()
        {
            WkTimeSecondCountDown countDown = _VoteResultAreaUIItem.relatedGameObject[2].GetComponent<WkTimeSecondCountDown>();
            long voteResultEndTime = IxsaRa.Singleton<RestartGameMod>.Inst.VoteResultEndServerTime;
            // A missing result end time (zero) becomes a deadline 10000 ServerTime units ahead, so
            // the result countdown still gets an end stamp; for example a ServerTime of 500000
            // gives 510000.
            if (voteResultEndTime == 0L)
            {
                voteResultEndTime = TimerManager.ServerTime + 10000L;
            }
            // The countdown text is shown only when the result is SUCCESS.
            SetVoteResultTime(voteResultEndTime, countDown, IxsaRa.Singleton<RestartGameMod>.Inst.CurVoteResult == RestartGameMod.VoteResult.SUCCESS);

            // Indexes 0 and 1 hold the success and fail hints and index 2 the countdown; a result
            // other than SUCCESS or FAIL shows neither hint.
            GameObject successHintGo = _VoteResultAreaUIItem.relatedGameObject[0];
            GameObject failHintGo = _VoteResultAreaUIItem.relatedGameObject[1];
            Utils.SafeActive(successHintGo, IxsaRa.Singleton<RestartGameMod>.Inst.CurVoteResult == RestartGameMod.VoteResult.SUCCESS);
            Utils.SafeActive(failHintGo, IxsaRa.Singleton<RestartGameMod>.Inst.CurVoteResult == RestartGameMod.VoteResult.FAIL);
        }

        #endregion
    }
}
