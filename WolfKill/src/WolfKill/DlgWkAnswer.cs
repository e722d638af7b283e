/*
 * Runs a three-option quiz over WkAnswerMod.Inst.AnswerDatumLst, recording each chosen answer id
 * by question id in _currAnsweredDic. The room number picks the mode. Below 12, each choice
 * reveals the correct answer and a Next button advances; the final Next sends only a locally
 * computed pass/fail flag (Submit9). From 12 up, choices advance automatically and the last one
 * sends every chosen answer (Submit12). _currShowType tracks the phase (0 choosing, 1 answer
 * revealed, 2 result received) and gates clicks and the exit prompt. Both submits end in a
 * DlgWkAnswerConfirmCancel popup that either refreshes player info and closes, or restarts the
 * quiz.
 */
using IxsaRa;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkAnswer : DlgBase
    {
        public static DlgWkAnswer _ins = new DlgWkAnswer();
        private GameObject _centerObj;
        private UIText _questionText;
        private UIText _autoTipText;
        private GameObject _showNextObj;
        private UIText _rightText;
        private UISlider _progressSlider;
        private UIText _sliderText;
        private UIText _nextText;
        private Dictionary<int, int> _currAnsweredDic = new Dictionary<int, int>();
        private int _testIndex;
        private int _currTestType;
        private int _qualifiedNum;
        private int _totalTestNum;
        private int _currShowType;
        private static string[] SubTitle = new[] { "A", "B", "C" };

        public override void Open(Action closeF, Transform trs, object param)
        {
            // With no questions the dialog does not open at all.
            if (WkAnswerMod.Inst.AnswerDatumLst.Count <= 0)
            {
                return;
            }
            // If the dialog is already open, OnShow reruns and restarts the quiz in place without
            // reloading the prefab; the retry path in ShowEndPop relies on this.
            if (m_OnOpen)
            {
                OnShow();
                return;
            }
            LoadPrefab("DlgWkAnswer", closeF, trs);
        }

        public override void Clear()
        {
            _currAnsweredDic.Clear();
            base.Clear();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void OnInit(GameObject Go)
        {
            GameObject[] objs = m_Dlg.relatedGameObject;
            // The three answer slots are stored under "answer0".."answer2", which the display
            // methods look up by formatted name.
            m_Cmp["answer0"] = objs[0];
            m_Cmp["answer1"] = objs[1];
            m_Cmp["answer2"] = objs[2];
            _centerObj = objs[3];
            _questionText = objs[4].GetComponent<UIText>();
            _autoTipText = objs[5].GetComponent<UIText>();
            _showNextObj = objs[6];
            _rightText = objs[7].GetComponent<UIText>();
            _progressSlider = objs[8].GetComponent<UISlider>();
            _sliderText = objs[9].GetComponent<UIText>();
            _nextText = objs[10].GetComponent<UIText>();

            SetEvent((int)EMType.eTypeUIButton, 1, OnCloseBtnClick);
            SetEvent((int)EMType.eTypeUIButton, 200, OnNextBtnClick);
            // Button 800 is an answer slot and carries that slot's index (0 to 2) as its payload.
            SetEvent((int)EMType.eTypeUIButton, 800, OnClickAnswerBtnClick);
        }

        public override void OnShow()
        {
            base.OnShow();
            // Shuffling reorders the shared question data in place, so option order changes on
            // every show.
            ShuffleAnswers();
            _currAnsweredDic.Clear();
            _testIndex = 0;
            _currShowType = 0;
            _totalTestNum = WkAnswerMod.Inst.AnswerDatumLst.Count;
            // Below 12 is reveal mode with a pass mark of 3; 12 or more is auto mode with a pass
            // mark of 4. For example, CurrRoomNum 9 gives type 0 and needs 3 correct answers.
            _currTestType = WkAnswerMod.Inst.CurrRoomNum < 12 ? 0 : 1;
            _qualifiedNum = WkAnswerMod.Inst.CurrRoomNum >= 12 ? 4 : 3;
            _progressSlider.value = 0f;
            _sliderText.SetText(string.Format("{0}/{1}", _testIndex, _totalTestNum));
            ShowNormalTestInfo();
        }

        //点击关闭回答界面时弹窗
        private void OnCloseBtnClick(int a, object b)
        {
            // The tip is empty only once a result has arrived (phase 2), so the dialog closes at
            // once; otherwise a confirm popup shows the progress.
            string progress = GetExitTip();
            if (string.IsNullOrEmpty(progress))
            {
                Close();
            }
            else
            {
                // In this constructor the right button's action is Close, which ends the quiz; the
                // left button has no action and only dismisses the popup.
                DlgWkAnswerConfirmCancel._ins.Open(null, null,
                    new AnswerPopTipParam(WkStrHelper.GetSafeStr(10180033),
                        WkStrHelper.GetSafeStr(10180034),
                        WkStrHelper.GetSafeStr(10180035),
                        WkStrHelper.GetSafeStr(10180036),
                        Close, null, string.Format(WkStrHelper.GetSafeStr(10180037), progress)));
            }
        }

        /// <summary>
        /// Success action: asks RoomMod to reload player info, then closes the quiz.
        /// </summary>
        private void OnCloseAndRefresh()
        {
            RoomMod.Inst.GetPlayerInfo();
            Close();
        }

        private void ShowEndPop(int code, string str)
        {
            if (code == 0)
            {
                DlgWkAnswerConfirmCancel._ins.Open(null, null,
                    new AnswerPopTipParam(WkStrHelper.GetSafeStr(10180029),
                        WkStrHelper.GetSafeStr(10180030),
                        WkStrHelper.GetSafeStr(10180001), OnCloseAndRefresh));
            }
            else
            {
                // On failure the server text becomes the content. The right button reopens this
                // dialog, which restarts the quiz through the already-open branch of Open, and the
                // left button closes it.
                DlgWkAnswerConfirmCancel._ins.Open(null, null,
                    new AnswerPopTipParam(WkStrHelper.GetSafeStr(10180031), str,
                        WkStrHelper.GetSafeStr(10180032),
                        WkStrHelper.GetSafeStr(10180024),
                        () => { _ins.Open(null, null, null); }, Close));
            }
        }

        /// <summary>
        /// Next is only visible after an answer is revealed, so this runs in reveal mode only; on
        /// the last question it submits instead of advancing.
        /// </summary>
        private void OnNextBtnClick(int a, object b)
        {
            if (CheckEnd())
            {
                Submit9();
            }
            else
            {
                _testIndex++;
                ShowNormalTestInfo();
            }
        }

        //点击答案按钮时
        private void OnClickAnswerBtnClick(int a, object b)
        {
            // Ignores clicks while the correct answer is shown or after the result has arrived.
            if (_currShowType != 0)
            {
                return;
            }

            if (b == null)
            {
                return;
            }

            int answerIndex = Convert.ToInt32(b);
            int questionId = WkAnswerMod.Inst.AnswerDatumLst[_testIndex].id;
            // Stores the answer's id rather than its slot index, so the shuffle does not affect
            // scoring; clicking again for the same question overwrites the entry.
            _currAnsweredDic[questionId] = WkAnswerMod.Inst.AnswerDatumLst[_testIndex].answers[answerIndex].id;
            // Progress is a percentage, e.g. answering the 2nd of 5 questions gives 2 / 5 * 100 =
            // 40 and the text "2/5".
            _progressSlider.value = (_testIndex + 1) / (float)_totalTestNum * 100;
            _sliderText.SetText(string.Format("{0}/{1}", _testIndex + 1, _totalTestNum));
            if (_currTestType == 0) //点击后展示正确答案
            {
                ShowRightTestInfo();
                return;
            }

            // Auto mode: move straight to the next question, or submit every answer after the last
            // one.
            if (CheckEnd())
            {
                Submit12();
            }
            else
            {
                _testIndex++;
                ShowNormalTestInfo();
            }
        }

        private void ShowNormalTestInfo()
        {
            _currShowType = 0;
            AnswerDatum answerDatum = WkAnswerMod.Inst.AnswerDatumLst[_testIndex];

            _questionText.SetText(string.Format("{0}.{1}", _testIndex + 1, answerDatum.subject));
            // Exactly three slots are filled, so every question needs at least three answers.
            // Marks 0, 2 and 3 are cleared from the previous question.
            for (int i = 0; i < 3; i++)
            {
                GameObject[] objs = Tp<GameObject>.Get(m_Cmp[string.Format("answer{0}", i)]).GetComponent<UIItem>().relatedGameObject;
                objs[0].SetActive(false);
                objs[1].GetComponent<UIText>().SetText(SubTitle[i] + "." + answerDatum.answers[i].answer);
                objs[2].SetActive(false);
                objs[3].SetActive(false);
            }

            // The auto-advance tip appears only in mode 1, and its wording differs on the last
            // question.
            _autoTipText.gameObject.SetActive(_currTestType == 1);
            _autoTipText.SetText(CheckEnd()
                ? WkStrHelper.GetSafeStr(10180025)
                : WkStrHelper.GetSafeStr(10180026));
            _showNextObj.SetActive(false);
        }

        private void ShowRightTestInfo()
        {
            _currShowType = 1;
            AnswerDatum info = WkAnswerMod.Inst.AnswerDatumLst[_testIndex];
            // Finds where the right answer landed after shuffling, to pick its A/B/C letter.
            int trueAnswerIndex = info.answers.FindIndex(o => o.id == info.rightAnswerId);
            _showNextObj.SetActive(true);
            _nextText.SetText(CheckEnd()
                ? WkStrHelper.GetSafeStr(10180027)
                : WkStrHelper.GetSafeStr(10180028));
            _rightText.SetText(string.Format(WkStrHelper.GetSafeStr(10180038),
                SubTitle[trueAnswerIndex]));
            _questionText.SetText(string.Format("{0}.{1}", _testIndex + 1, info.subject));
            for (int i = 0; i < 3; i++)
            {
                GameObject[] objs = Tp<GameObject>.Get(m_Cmp[string.Format("answer{0}", i)]).GetComponent<UIItem>().relatedGameObject;
                objs[1].GetComponent<UIText>().SetText(SubTitle[i] + "." + info.answers[i].answer);
                bool trueAnswer = info.answers[i].id == info.rightAnswerId;
                // The indexer requires the current question to be answered; OnClickAnswerBtnClick
                // records the answer before calling this method.
                bool selfAnswer = _currAnsweredDic[info.id] == info.answers[i].id;
                // Mark 0 shows on the chosen or correct option, mark 2 on the correct one, and
                // mark 3 only on a chosen wrong one.
                objs[0].SetActive(selfAnswer || trueAnswer);
                objs[2].SetActive(trueAnswer);
                objs[3].SetActive(selfAnswer && (!trueAnswer));
            }
        }

        //答案乱序
        public void ShuffleAnswers()
        {
            // Fisher–Yates shuffle applied in place to each question's answer list.
            System.Random ran = new System.Random();
            foreach (var o in WkAnswerMod.Inst.AnswerDatumLst)
            {
                int count = o.answers.Count;
                while (count > 1)
                {
                    // Next(count--) picks from 0..count-1 and then decrements count, so the swap
                    // target is the last unshuffled slot. For three answers, slot 2 swaps with a
                    // random 0..2, then slot 1 with a random 0..1.
                    int idx = ran.Next(count--);
                    (o.answers[count], o.answers[idx]) = (o.answers[idx], o.answers[count]);
                }
            }
        }

        private bool CheckEnd()
        {
            // True on the last question, e.g. with 5 questions at _testIndex 4, since 5 >= 5.
            return _testIndex + 1 >= _totalTestNum;
        }

        /// <summary>
        /// 当前答对题数
        /// </summary>
        private int CheckQualifiedNum()
        {
            // Unanswered questions count as wrong.
            int num = 0;
            for (int i = 0; i < WkAnswerMod.Inst.AnswerDatumLst.Count; i++)
            {
                if (_currAnsweredDic.TryGetValue(WkAnswerMod.Inst.AnswerDatumLst[i].id, out int answer))
                {
                    if (answer == WkAnswerMod.Inst.AnswerDatumLst[i].rightAnswerId)
                    {
                        num++;
                    }
                }
            }
            return num;
        }

        private void Submit9()
        {
            // Only the pass/fail flag is sent, judged against the mode's pass mark.
            bool qualified = CheckQualifiedNum() >= _qualifiedNum;
            WkAnswerMod.Inst.GetAnswerResult(qualified ? "1" : "0", (code, str) =>
            {
                _currShowType = 2;
                ShowEndPop(code, str);
            });
        }

        /// <summary>
        /// Builds a JSON-style object of question id to chosen answer id, e.g. answers 31 and 34
        /// for questions 11 and 12 give {"11":31,"12":34}.
        /// </summary>
        private string GetAnswers()
        {
            StringBuilder result = new StringBuilder();
            result.Append("{");
            for (int i = 0; i < WkAnswerMod.Inst.AnswerDatumLst.Count; i++)
            {
                int id = WkAnswerMod.Inst.AnswerDatumLst[i].id;
                if (_currAnsweredDic.TryGetValue(id, out int answer))
                {
                    result.Append(string.Format("\"{0}\":{1}", id, answer));
                }
                // A comma follows an answered entry unless it is the last question in the list.
                if (i < WkAnswerMod.Inst.AnswerDatumLst.Count - 1 && _currAnsweredDic.ContainsKey(id))
                {
                    result.Append(",");
                }
            }
            result.Append("}");

            return result.ToString();
        }

        private void Submit12()
        {
            string answers = GetAnswers();
            WkAnswerMod.Inst.GetAnswerSubmit(answers, (code, str) =>
            {
                _currShowType = 2;
                ShowEndPop(code, str);
            });
        }

        private string GetExitTip()
        {
            // While choosing, completed questions equal _testIndex; once the answer is revealed,
            // the current one counts too.
            if (_currShowType == 0)
            {
                return string.Format("{0}/{1}", _testIndex, _totalTestNum);
            }
            if (_currShowType == 1)
            {
                return string.Format("{0}/{1}", _testIndex + 1, _totalTestNum);
            }
            return string.Empty;
        }
    }
}
