/*
 * Shows the surrender vote dialog, reading every stage, end time, result and the surrendering camp
 * from the SurrenderMod singleton. OnInit binds the buttons, caches the prefab's children by index
 * (including two camp text lines), fills the camp text and records the panel's home position. Each
 * OnShow refreshes the camp text, shows the area for CurUIStage, restarts that stage's server-time
 * timer and countdown, and slides the panel in. Votes go out only through
 * SurrenderMod.SendSelfVote, and the timer fields are cleared by their own callbacks or in
 * OnDestroy.
 */
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkGamingSurrender : DlgBase
    {
        private const string UIName = "DlgWkGamingSurrender";
        /// <summary>
        /// A static single instance, so its timers, recorded position and cached objects persist
        /// across opens.
        /// </summary>
        public static readonly DlgWkGamingSurrender _ins = new DlgWkGamingSurrender();
        public override void Open(Action closeF, Transform trs, object param)
        {
            // param is unused; all vote state is read from SurrenderMod at show time.
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            // Must come before RecordOriPos, because it assigns the _PanelRt that RecordOriPos
            // reads.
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
        /// Written once in RecordOriPos; both panel moves compute their positions from it.
        /// </summary>
        private Vector2 _panelOriPos;
        private float _panelWidth;                                  // 透视窗口固定宽度
        private float _panelOffX;                                   // 窗口锚点X
        /// <summary>
        /// One timer per stage countdown; each field returns to null when its timer fires or the
        /// dialog is destroyed.
        /// </summary>
        private GmTimer mTimerVote;
        private GmTimer mTimerSelfVoteResult;
        private GmTimer mTimerVoteResult;
        private Action<float> m_audioAction = null;
        private void InitUIObjs()
        {
            // Indexes 0 to 8 follow the prefab's related-object order, and indexes 9 and 10 are
            // read by RefreshCampText.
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
            // Fills the camp text before the first show; it reads m_Dlg directly rather than the
            // fields cached above.
            RefreshCampText();
        }

        private void RefreshCampText()
        {
            GameObject[] objs = m_Dlg.relatedGameObject;
            // The camp text is filled in on every show. An unmapped camp gives an
            // empty string, which leaves the camp part of both lines blank.
            string campStr = GetSurrenderCampStr();
            UIText text = objs[9].GetComponent<UIText>();
            // Both lines insert the same camp string into their own format strings at placeholder
            // {0}.
            text.text = string.Format(WkStrHelper.GetSafeStr(10180125), campStr);
            UIText text2 = objs[10].GetComponent<UIText>();
            text2.text = string.Format(WkStrHelper.GetSafeStr(10180126), campStr);
            
        }
        private void InitUIEvent()
        {   
            // Ids -1, 100, 200, 300 and 400 bind close, confirm, reject and the two panel toggles;
            // they must match the prefab.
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
            // Both listener methods are empty, so nothing is registered on show or removed on
            // hide.
            InitEventListener();

            // OpenPanel moves the panel back to the position recorded once in OnInit.
            RefreshCampText();
            // RefreshUIStyle is called only here, so the shown area matches the stage as it was at
            // this show.
            RefreshUIStyle();   // 根据当前状态刷新界面样式
            OpenPanel();        // 打开判定窗口
        }

        private void InitEventListener()
        {
        }

        public override void OnHide(int Code)
        {
            // The timers survive hiding; only OnDestroy or their own callbacks remove them.
            base.OnHide(Code);
            DelEventListener();
        }

        private void DelEventListener()
        {
        }


        public override void OnDestroy()
        {
            Debugger.Log("Surrender UI Destroy");
            // Each field is checked because the timer's callback may already have removed it and
            // set the field to null.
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
            base.OnDestroy();
        }
        public override void Clear()
        {
            base.Clear();
        }
        #endregion

        private void OnClickBtnClose(int conId, object obj)
        {
            // Closes without sending a vote.
            Close();
        }

        private void OnClickBtnConfirm(int conId, object obj)
        {
            // Only sends the vote; the area shown changes on the next OnShow, the only caller of
            // RefreshUIStyle.
            IxsaRa.Singleton<SurrenderMod>.Inst.SendSelfVote(SurrenderMod.SelfVoteResult.CONFIRM);
        }

        private void OnClickBtnReject(int conId, object obj)
        {
            IxsaRa.Singleton<SurrenderMod>.Inst.SendSelfVote(SurrenderMod.SelfVoteResult.REJECT);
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
        /// Given to the result countdown as its callback, so that countdown can close the dialog.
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
            // This anchored X is subtracted together with the width when the panel slides out.
            _panelOffX = _PanelRt.anchoredPosition.x;
        }

        public void ClosePanel()
        {
            _BtnOpenPanelGo.SetActive(true);
            _BtnClosePanelGo.SetActive(false);
            // For example a home X of 50, a width of 300 and an anchored X of 10 give X = 50 - 300
            // - 10 = -260, with Y unchanged.
            _PanelRt.localPosition = new Vector2(_panelOriPos.x - _panelWidth - _panelOffX, _panelOriPos.y);
        }

        public void OpenPanel()
        {
            _BtnOpenPanelGo.SetActive(false);
            _BtnClosePanelGo.SetActive(true);
            _PanelRt.localPosition = new Vector2(_panelOriPos.x, _panelOriPos.y);
            // The background is activated on open but never deactivated by ClosePanel.
            Utils.SafeActive(_PanelBgGo, true);
        }
        #endregion

        #region UI样式
        private void RefreshUIStyle()
        {
            SurrenderMod.UIStage curStage = IxsaRa.Singleton<SurrenderMod>.Inst.CurUIStage;

            // For VOTE, SELF_VOTE_RESULT or VOTE_RESULT exactly one area is active; any other
            // stage hides all three and refreshes none.
            _VoteAreaGo.SetActive(curStage == SurrenderMod.UIStage.VOTE);
            _SelfVoteResultAreaGo.SetActive(curStage == SurrenderMod.UIStage.SELF_VOTE_RESULT);
            _VoteResultAreaGo.SetActive(curStage == SurrenderMod.UIStage.VOTE_RESULT);
            switch (curStage)
            {
                case SurrenderMod.UIStage.VOTE:
                    RefreshVoteArea();
                    break;
                case SurrenderMod.UIStage.SELF_VOTE_RESULT:
                    RefreshSelfVoteResultArea();
                    break;
                case SurrenderMod.UIStage.VOTE_RESULT:
                    RefreshVoteResultArea();
                    break;
            }
        }

        private void SetVoteTime(long endTime, WkTimeSecondCountDown countDown)
        {
            // A non-positive end time skips the whole setup and leaves any earlier timer running.
            if (endTime > 0L)
            {
                // Removing the old timer first keeps repeated shows from stacking timers for this
                // stage.
                TimerManager.Instance.RemoveTimer(mTimerVote);
                var tulp = IxsaRa.Singleton<RoomMod>.Inst.CreateTimerByTimeStampUseServerTime(false, endTime, () =>
                {
                    TimerManager.Instance.RemoveTimer(mTimerVote);
                    mTimerVote = null;
                });
                // The countdown is set up only when Item2 is positive and a timer came back;
                // otherwise its active state is left as it is.
                mTimerVote = tulp.Item1;
                if (tulp.Item2 > 0 && mTimerVote != null)
                {
                    countDown.gameObject.SetActive(true);
                    m_audioAction = null;
                    m_audioAction = IxsaRa.Singleton<WkAudioMod>.Inst.CheckCountDownAudioAction;
                    // Passes "倒计时：" as the label, where the restart dialog passes an empty string.
                    countDown.SetTimer(mTimerVote.GetLeaveTimee(), "倒计时：", null, null, m_audioAction);
                }
            }
        }

        private void RefreshVoteArea()
        {
            bool isPlayer = false;
            TablePlayer tPlayer = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            // Only a non-null self that is neither audience nor dead gets the choice area and the
            // buttons.
            if (tPlayer != null && !tPlayer.IsAudience() && !tPlayer.IsDead)
            {
                isPlayer = true;
            }
            GameObject selfSelectArea = _VoteAreaUIItem.relatedGameObject[1];
            GameObject btnArea = _VoteAreaUIItem.relatedGameObject[2];
            Utils.SafeActive(selfSelectArea, isPlayer);
            Utils.SafeActive(btnArea, isPlayer);

            // Indexes 1 to 3 of the vote area's UIItem are the choice area, the buttons and the
            // countdown.
            WkTimeSecondCountDown countDown = _VoteAreaUIItem.relatedGameObject[3].GetComponent<WkTimeSecondCountDown>();
            long voteEndTime = IxsaRa.Singleton<SurrenderMod>.Inst.VoteEndServerTime;
            SetVoteTime(voteEndTime, countDown);
        }

        private void SetSelfVoteResultTime(long endTime, WkTimeSecondCountDown countDown)
        {
            if (endTime > 0L)
            {
                // Works on mTimerSelfVoteResult, so it never replaces the vote-stage timer.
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
                    countDown.SetTimer(mTimerSelfVoteResult.GetLeaveTimee(), "倒计时：", null, null, m_audioAction);
                }
            }
        }

        private void RefreshSelfVoteResultArea()
        {
            WkTimeSecondCountDown countDown = _SelfVoteResultAreaUIItem.relatedGameObject[3].GetComponent<WkTimeSecondCountDown>();
            // Uses the same VoteEndServerTime as the vote stage, so this countdown ends when
            // voting ends.
            long voteEndTime = IxsaRa.Singleton<SurrenderMod>.Inst.VoteEndServerTime;
            SetSelfVoteResultTime(voteEndTime, countDown);

            GameObject confirmHintGo = _SelfVoteResultAreaUIItem.relatedGameObject[1];
            GameObject rejectHintGo = _SelfVoteResultAreaUIItem.relatedGameObject[2];
            // Shows at most one hint; a choice that is neither CONFIRM nor REJECT shows neither.
            Utils.SafeActive(confirmHintGo, IxsaRa.Singleton<SurrenderMod>.Inst.CurSelfVoteResult == SurrenderMod.SelfVoteResult.CONFIRM);
            Utils.SafeActive(rejectHintGo, IxsaRa.Singleton<SurrenderMod>.Inst.CurSelfVoteResult == SurrenderMod.SelfVoteResult.REJECT);
        }

        /// <summary>
        /// This is the only countdown given an end string, CloseUI and a showText flag.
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
            long voteResultEndTime = IxsaRa.Singleton<SurrenderMod>.Inst.VoteResultEndServerTime;
            // A zero end time is replaced with ServerTime + 10000; for example a ServerTime of
            // 200000 gives 210000.
            if (voteResultEndTime == 0L)
            {
                voteResultEndTime = TimerManager.ServerTime + 10000L;
            }
            // The countdown text is shown only for a SUCCESS result.
            SetVoteResultTime(voteResultEndTime, countDown, IxsaRa.Singleton<SurrenderMod>.Inst.CurVoteResult == SurrenderMod.VoteResult.SUCCESS);

            // Indexes 0 and 1 are the hints and index 2 the countdown; a result that is neither
            // SUCCESS nor FAIL shows neither hint.
            GameObject successHintGo = _VoteResultAreaUIItem.relatedGameObject[0];
            GameObject failHintGo = _VoteResultAreaUIItem.relatedGameObject[1];
            Utils.SafeActive(successHintGo, IxsaRa.Singleton<SurrenderMod>.Inst.CurVoteResult == SurrenderMod.VoteResult.SUCCESS);
            Utils.SafeActive(failHintGo, IxsaRa.Singleton<SurrenderMod>.Inst.CurVoteResult == SurrenderMod.VoteResult.FAIL);
        }

        /// <summary>
        /// Only WC_GOOD and WC_BAD look up a string, each by its own id.
        /// </summary>
        private string GetSurrenderCampStr()
        {
            string surrenderCampStr = string.Empty;
            int goodCampStrId = 10190003;
            int badCampStrId = 10190004;
            switch (IxsaRa.Singleton<SurrenderMod>.Inst.SurrenderCamp)
            {
                case WksCamp.WC_GOOD:
                    surrenderCampStr = WkStrHelper.GetSafeStr(goodCampStrId);
                    break;
                case WksCamp.WC_BAD:
                    surrenderCampStr = WkStrHelper.GetSafeStr(badCampStrId);
                    break;
            }

            return surrenderCampStr;
        }
        #endregion
    }
}
