/*
 * Runs one answer-challenge session for a course module. Questions come from
 * WkAnswerMod.Inst.CourseQuestionData and are shown one at a time by index, and each option tap is
 * sent through WkAnswerMod.SubmitOneQt. Results arrive as events that are registered in OnShow and
 * removed in OnHide, so the dialog must be shown before anything is submitted. A correct answer
 * locks the four option buttons and reveals the next button, while a wrong one keeps them enabled
 * and later opens a help dialog. On the last question the next button submits completion, and the
 * completion event shows the end popup.
 */
using System;
using IxsaRa;
using UnityEngine;
using Random = System.Random;

namespace WolfKill
{
    public class DlgWkAnswerNew : DlgBase
    {
        /// <summary>
        /// Option letters indexed by option position 0 to 3. The loops below and ShowNextInfo use
        /// the same position, so every question is read as having four options.
        /// </summary>
        private static string[] SubTitle = new[] { "A", "B", "C", "D" };

        public static DlgWkAnswerNew _ins = new DlgWkAnswerNew();

        private GameObject _centerObj;
        private UIText _questionText;
        private UIText _autoTipText;
        private GameObject _showNextObj;
        private UIText _rightText;

        private UISlider _progressSlider; //进度条
        private UIText _sliderText; //进度条文字

        private UIText _nextText; //下一题
        
        public override void Open(Action closeF, Transform trs, object param) {
            // Param must be the module type as a boxed int. Without it no prefab is loaded and the
            // dialog stays closed.
            if (param == null)
                return;
            
            // Later passed to AnswerComplete, and as the second array element to DlgWkAnswerVideo
            // after a wrong answer.
            _moduleType = (int)param;
            LoadPrefab("DlgWkAnswerNew", closeF, trs);
        }

        public override void Clear() {
            base.Clear();
        }

        public override void Close() {
            base.Close();
        }

        public override void OnInit(GameObject Go) {
            // Slots of relatedGameObject are positional: 0 to 3 are the option items and 4 to 11
            // the widgets below, so the prefab order must match.
            var obj = ((UIMod)m_Dlg).relatedGameObject;
            m_Cmp["answer0"] = obj[0];
            m_Cmp["answer1"] = obj[1];
            m_Cmp["answer2"] = obj[2];
            m_Cmp["answer3"] = obj[3];
            _centerObj = obj[4];
            _questionText = obj[5].GetComponent<UIText>();
            _autoTipText = obj[6].GetComponent<UIText>();
            _showNextObj = obj[7];
            _rightText = obj[8].GetComponent<UIText>();
            _progressSlider = obj[9].GetComponent<UISlider>();
            _sliderText = obj[10].GetComponent<UIText>();
            _nextText = obj[11].GetComponent<UIText>();
            // Button ids are 1 for close, 200 for next and 800 for the option buttons. The option
            // buttons' payload is the option position read in OnClickAnswerBtnClick.
            SetEvent(10, 1, OnCloseBtnClick);
            SetEvent(10, 200, OnNextBtnClick);
            SetEvent(10, 800, OnClickAnswerBtnClick);
        }

        private int _moduleType;
        /// <summary>
        /// Number of questions counted as done; it drives the progress bar and the exit tip.
        /// </summary>
        private int _currIndex;
        /// <summary>
        /// Zero-based position of the shown question in courseQuestions.
        /// </summary>
        private int _testIndex;
        private int _totalTestNum;
        private int _currShowType;

        public override void OnShow() {
            base.OnShow();
            LE_Single<LE_Event_Mgr>.Get().AddEvent("AnswerSubmitOneQtSuccess", RefreshSubmitOneQt);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("AnswerGiveUpSuccess", RefreshGiveUp);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("AnswerCompleteSuccess", RefreshComplete);

            // Resumes at the last question already reached: answerQtCount 3 gives index 2, and 0
            // is clamped to index 0 instead of -1.
            _testIndex = Mathf.Max(0, WkAnswerMod.Inst.CourseQuestionData.answerQtCount - 1);
            _currShowType = 0;
            _totalTestNum = WkAnswerMod.Inst.CourseQuestionData.totalQtCount;
            ShowNormalTestInfo();
        }

        public override void OnHide(int Code) {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("AnswerSubmitOneQtSuccess", RefreshSubmitOneQt);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("AnswerGiveUpSuccess", RefreshGiveUp);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("AnswerCompleteSuccess", RefreshComplete);
            base.OnHide(Code);
        }

        private void OnCloseBtnClick(int a, object b) {
            // GetExitTip always returns text containing a slash, so this always leads to the
            // confirmation popup. Its confirm action sends give-up, and the dialog closes when
            // AnswerGiveUpSuccess arrives.
            var exitTip = GetExitTip();
            if (string.IsNullOrEmpty(exitTip))
            {
                Close();
            }
            else
            {
                //显示弹窗
                DlgWkAnswerConfirmCancel._ins.Open(null, null,
                    new AnswerPopTipParam(WkStrHelper.GetSafeStr(10180033),
                        WkStrHelper.GetSafeStr(10180034), WkStrHelper.GetSafeStr(10180035),
                        WkStrHelper.GetSafeStr(10180036), () => { AnswerGiveUp(); }, null,
                        string.Format(WkStrHelper.GetSafeStr(10180037), exitTip)));
            }
        }

        //下一题
        private void OnNextBtnClick(int a, object b) {
            // On the last question the button sends completion and waits for
            // AnswerCompleteSuccess. Otherwise it moves to the next index and redraws.
            if (CheckEnd())
            {
                SubmitComplete();
            }
            else
            {
                _testIndex++;
                ShowNormalTestInfo();
            }
        }

        //提交当前题
        private void OnClickAnswerBtnClick(int a, object b) {
            // Payload is the option position from the button event. The reply comes back through
            // AnswerSubmitOneQtSuccess into RefreshSubmitOneQt, which reads
            // WkAnswerMod.Inst.CurrCourseQuestion.
            if (b == null)
                return;

            var index = Convert.ToInt32(b);
            var currQuestion = WkAnswerMod.Inst.CourseQuestionData.courseQuestions[_testIndex];
            WkAnswerMod.Inst.SubmitOneQt(currQuestion.id, currQuestion.questionOptions[index].id);
        }

        //展示下一题按钮和文案
        private void ShowNextInfo(int index) {
            _showNextObj.SetActive(true);
            // Label switches to the finish text when CheckEnd reports the last question.
            _nextText.SetText(CheckEnd()? WkStrHelper.GetSafeStr(10180027):WkStrHelper.GetSafeStr(10180028));
            // index is the correct option's position, turned into its letter; for example, 2 gives
            // C.
            _rightText.SetText(string.Format(WkStrHelper.GetSafeStr(10180038), SubTitle[index]));
        }

        //显示正常题目
        private void ShowNormalTestInfo() {
            _currShowType = 0;
            var question = WkAnswerMod.Inst.CourseQuestionData.courseQuestions[_testIndex];
            //设置题目
            _questionText.SetText($"{_testIndex + 1}.{question.questionName}");
            var hadAnswerIndex = question.questionOptions.FindIndex(o => o.answerRight); //找到正确答案,判断这个题目是否有答案，有答案置灰问题
            if (hadAnswerIndex != -1)
            {
                ShowNextInfo(hadAnswerIndex);
                // An option flagged answerRight marks the question as solved, and a solved
                // question counts toward progress, so _currIndex is one past its index.
                _currIndex = _testIndex + 1;
            }
            else
            {
                // For an unsolved question, progress equals its index: index 3 of 10 gives 3/10
                // and a slider value of 30, since the slider runs from 0 to 100.
                _currIndex = _testIndex;
            }

            //设置进度条
            _progressSlider.value = (float)_currIndex / (float)_totalTestNum * 100;
            _sliderText.SetText($"{_currIndex}/{_totalTestNum}");
            //设置选项和灰色高亮对错
            for (var i = 0; i < 4; i++) {
                var parent = m_Cmp[$"answer{i}"];
                var items = Tp<GameObject>.Get(parent).GetComponent<UIItem>().relatedGameObject; //[0]:选中指示 [1]:答案 [2]:正对 [3]:错对
                // Options accept taps only while no correct answer is recorded for this question.
                Tp<GameObject>.Get(parent).GetComponent<UIButton>().enabled = hadAnswerIndex == -1;
                items[1].GetComponent<UIText>().SetText(SubTitle[i] + "." + question.questionOptions[i].showName);
                // Markers are selected, selected-and-right and selected-and-wrong; unselected
                // options show none.
                items[0].SetActive(question.questionOptions[i].answerSelect);
                items[2].SetActive(question.questionOptions[i].answerRight && question.questionOptions[i].answerSelect);
                items[3].SetActive(!question.questionOptions[i].answerRight && question.questionOptions[i].answerSelect);
            }

            _showNextObj.SetActive(hadAnswerIndex != -1);
        }

        //更新当前题目答案
        private void RefreshSubmitOneQt(object obj) {
            _currShowType = 1;
            // Result of the last submission, with its option flags already updated, so the same
            // marker rules as ShowNormalTestInfo apply.
            var info = WkAnswerMod.Inst.CurrCourseQuestion;
            //正确
            if (info.answerRight)
            {
                // Correct: reveal the next button with the chosen option's letter and count the
                // question as done.
                ShowNextInfo(info.questionOptions.FindIndex(o => o.id == info.answerResult));
                _currIndex = _testIndex + 1;
            }

            //设置进度条
            _progressSlider.value = (float)_currIndex / (float)_totalTestNum * 100;
            _sliderText.SetText($"{_currIndex}/{_totalTestNum}");
            for (var i = 0; i < 4; i++) {
                var parent = m_Cmp[$"answer{i}"];
                var items = Tp<GameObject>.Get(parent).GetComponent<UIItem>().relatedGameObject; //[0]:选中指示 [1]:答案 [2]:正对 [3]:错对
                // A wrong answer leaves the buttons enabled so another option can be tried.
                Tp<GameObject>.Get(parent).GetComponent<UIButton>().enabled = !info.answerRight;
                items[0].SetActive(info.questionOptions[i].answerSelect);
                items[2].SetActive(info.questionOptions[i].answerRight && info.questionOptions[i].answerSelect);
                items[3].SetActive(!info.questionOptions[i].answerRight && info.questionOptions[i].answerSelect);
            }

            //判定小学堂类型，错误
            if (!info.answerRight)
            {
                // After the timer fires, questionOpenType picks the help: 1 opens the module video
                // with source 2, 2 opens a tutorial chosen by questionGuiceType, and 3 opens the
                // analysis text. Other values open nothing. The lambda uses the captured info, not
                // a later CurrCourseQuestion.
                TimerManager.Instance.CreateTimer(TimerType.GameTime, false, 1, () => {
                    if (info.questionOpenType == 1)
                    {
                        DlgWkAnswerVideo._ins.Open(null, null, new[] { 2, _moduleType });
                    }
                    else if (info.questionOpenType == 2) {
                        //1随身听，2夜视能力
                        if (info.questionGuiceType == 0)
                        {
                            DlgWkTutorialMain._ins.Open(null, null, new[] { 1, 1, info.questionGuiceId });
                        }else if (info.questionGuiceType == 1)
                        {
                            DlgWkTutorialMain._ins.Open(null, null, new[] { 2, 2, info.questionGuiceId });
                        }
                    }
                    else if (info.questionOpenType == 3)
                    {
                        DlgWkAnswerAnalysis._ins.Open(null, null, info.questionDesc);
                    }
                });
            }
        }

        //答题流程放弃
        public void RefreshGiveUp(object obj) {
            Close();
        }

        //答题流程完成
        public void RefreshComplete(object obj) {
            // Payloads that are not CourseCompleteData are ignored.
            if (!(obj is CourseCompleteData data)) return;
            ShowEndPop(data.result, data.resultDesc);
        }

        //选项乱序
        public void ShuffleAnswers() {
            // In-place Fisher–Yates shuffle of every answer list. rnd.Next(n--) picks k from 0 to
            // n-1 before n drops, then items n and k swap; with 4 answers the first pass swaps
            // index 3 with a random index from 0 to 3. Lists of 0 or 1 item are left unchanged.
            var rnd = new Random();
            foreach (var datum in WkAnswerMod.Inst.AnswerDatumLst) {
                var n = datum.answers.Count;
                while (n > 1) {
                    var k = rnd.Next(n--);
                    (datum.answers[n], datum.answers[k]) = (datum.answers[k], datum.answers[n]);
                }
            }
        }

        //检查是否已到最后一题
        private bool CheckEnd() {
            // True on the last question: index 9 with 10 questions gives 10 >= 10.
            return _testIndex + 1 >= _totalTestNum;
        }

        //发送放弃学习
        private void AnswerGiveUp() {
            WkAnswerMod.Inst.AnswerGiveUp();
        }

        //发送完成学习
        private void SubmitComplete() {
            WkAnswerMod.Inst.AnswerComplete(_moduleType);
        }

        private void ShowEndPop(int code, string str) {
            // Result 0 wires both popup buttons to Close; any other result gives only the confirm
            // button a Close action.
            if (code == 0) //0：完成流程正常结束，1：退出流程未完成
            {
                DlgWkAnswerConfirmCancel._ins.Open(null, null,
                    new AnswerPopTipParam(WkStrHelper.GetSafeStr(10180031), str, "返回", "确认", () => Close(),
                        Close));
            }
            else
            {
                DlgWkAnswerConfirmCancel._ins.Open(null, null,
                    new AnswerPopTipParam(WkStrHelper.GetSafeStr(10180029), str, "返回", "确认", () => Close()));
            }
        }

        //拿到当前暂停值
        private string GetExitTip() {
            // Progress text such as 3/10, inserted into the exit confirmation message.
            return $"{_currIndex}/{_totalTestNum}";
        }
    }
}
