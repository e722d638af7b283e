/*
 * Shows up to four course-module cards and routes each card to its study video or its answer
 * challenge. OnShow hides every card, subscribes to two module events and requests the module
 * list, and RefreshCourseModules then fills each card from WkAnswerMod.Inst.CourseModuleData. The
 * challenge button asks the module for questions, and the AnswerGetQRtsSuccess reply opens
 * DlgWkAnswerNew with the value it carries. The public lists are parallel, each indexed by card
 * slot 0 to 3.
 */
using System;
using System.Collections.Generic;
using IxsaRa;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkAnswerStudyMain : DlgBase
    {
        public static DlgWkAnswerStudyMain _ins = new DlgWkAnswerStudyMain();

        public override void Open(Action closeF, Transform trs, object param) {
            // Opening an already open dialog only reruns OnShow, which refreshes the module data
            // without reloading the prefab.
            if (m_OnOpen)
                OnShow();
            else
                LoadPrefab("DlgWkAnswerStudyMain", closeF, trs);
        }

        public List<GameObject> _selectedObjects = new List<GameObject>();
        public List<GameObject> _maskedObjects = new List<GameObject>();
        public List<UIImage> _labelTopImages = new List<UIImage>();
        public List<UIImage> _labelBottomImages = new List<UIImage>();
        public List<UIText> _labelBottomTexts = new List<UIText>();
        public List<UIButton> _challengeButtons = new List<UIButton>();
        public List<UIText> _labelTopTexts = new List<UIText>();
        public List<GameObject> _topDescObjects = new List<GameObject>();
        public List<UIButton> _studyButtons = new List<UIButton>();
        public int _currSelectIndex = -1;

        public override void Clear() {
            // Empties the card widget lists along with the dialog's own state.
            ClearContainer();
            base.Clear();
        }

        public override void OnInit(GameObject Go) {
            // Lists are emptied first so a reloaded prefab does not append a second set of entries
            // behind stale ones.
            ClearContainer();
            
            var obj = ((UIMod)m_Dlg).relatedGameObject;
            for (int i = 0; i < 4; i++)
            {
                // Each card item's relatedGameObject is read by position 0 to 8, so the prefab
                // order must match.
                _selectedObjects.Add(obj[i].GetComponent<UIItem>().relatedGameObject[0]);
                _maskedObjects.Add(obj[i].GetComponent<UIItem>().relatedGameObject[1]);
                _labelTopImages.Add(obj[i].GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIImage>());
                _labelBottomImages.Add(obj[i].GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIImage>());
                _labelBottomTexts.Add(obj[i].GetComponent<UIItem>().relatedGameObject[4].GetComponent<UIText>());
                _studyButtons.Add(obj[i].GetComponent<UIItem>().relatedGameObject[5].GetComponent<UIButton>());
                _labelTopTexts.Add(obj[i].GetComponent<UIItem>().relatedGameObject[6].GetComponent<UIText>());
                _topDescObjects.Add(obj[i].GetComponent<UIItem>().relatedGameObject[7]);
                _challengeButtons.Add(obj[i].GetComponent<UIItem>().relatedGameObject[8].GetComponent<UIButton>());
            }
                
            // Event ids are -1 for close, 100 for tutorial, 800 for the study video and 1000 for
            // the challenge; the last two carry the card index.
            SetEvent(10, -1, OnCloseBtnClick);
            SetEvent(10, 100, OnTutorialBtnClick);
            SetEvent(10, 800, OnModuleBtnClick);
            SetEvent(10, 1000, OnChallengeBtnClick);
        }

        public override void OnShow() {
            base.OnShow();
            _currSelectIndex = -1;
            var obj = ((UIMod)m_Dlg).relatedGameObject;
            for (int i = 0; i < 4; i++)
            {
                // Cards stay hidden until RefreshCourseModules shows those that have data.
                obj[i].SetActive(false);
            }

            LE_Single<LE_Event_Mgr>.Get().AddEvent("AnswerGetUserCourseModulesSuccess", RefreshCourseModules);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("AnswerGetQRtsSuccess", RefreshGetQRts);
            // The reply arrives through AnswerGetUserCourseModulesSuccess, so the listeners are
            // added before the request.
            WkAnswerMod.Inst.GetUserCourseModules();
        }

        public override void OnHide(int Code) {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("AnswerGetUserCourseModulesSuccess", RefreshCourseModules);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("AnswerGetQRtsSuccess", RefreshGetQRts);
            base.OnHide(Code);
        }

        private void ClearContainer() {
            _selectedObjects.Clear();
            _maskedObjects.Clear();
            _labelTopImages.Clear();
            _labelBottomImages.Clear();
            _labelBottomTexts.Clear();
            _challengeButtons.Clear();
            _labelTopTexts.Clear();
            _topDescObjects.Clear();
            _studyButtons.Clear();
        }

        private void OnCloseBtnClick(int a, object b) {
            Close();
        }

        //小学堂
        private void OnTutorialBtnClick(int a, object b) {
            // Opens the tutorial with a zero-filled three-element array, unlike the {1, 1, id} or
            // {2, 2, id} arrays sent from DlgWkAnswerNew.
            DlgWkTutorialMain._ins.Open(null, null, new int[3]);
        }

        //模块学习视频
        private void OnModuleBtnClick(int a, object b) {
            var index = Convert.ToInt32(b);
            Debugger.LogError("OnModuleBtnClick==" + index);
            // Source 1 makes the video dialog report the watch on close, which then refreshes this
            // list.
            DlgWkAnswerVideo._ins.Open(null, null, new int[2] { 1, index });
        }

        //答题挑战
        private void OnChallengeBtnClick(int a, object b) {
            var index = Convert.ToInt32(b);
            Debugger.LogError("OnStudyBtnClick==" + index);
            // The card index maps to that module's moduleType for the question request; the reply
            // arrives as AnswerGetQRtsSuccess.
            WkAnswerMod.Inst.GetAnswerQts(WkAnswerMod.Inst.CourseModuleData.courseModules[index].moduleType);
        }

        //接收可答题信息
        private void RefreshCourseModules(object obj) {
            var objs = ((UIMod)m_Dlg).relatedGameObject;
            for (int i = 0; i < 4; i++)
            {
                // Indexes courseModules 0 to 3, so the list needs at least four entries; a null
                // entry leaves that card hidden.
                if (WkAnswerMod.Inst.CourseModuleData.courseModules[i] != null)
                {
                    objs[i].SetActive(true);
                    if (string.IsNullOrEmpty(WkAnswerMod.Inst.CourseModuleData.courseModules[i].labelDesc))
                    {
                        _topDescObjects[i].SetActive(false);
                    }
                    else
                    {
                        _topDescObjects[i].SetActive(true);
                    }
                    _labelTopTexts[i].SetText(WkAnswerMod.Inst.CourseModuleData.courseModules[i].labelDesc);
                    // passResult 1 shows the pass badge and 2 the perfect badge; 0 or less hides
                    // the badge.
                    _labelTopImages[i].gameObject.SetActive(WkAnswerMod.Inst.CourseModuleData.courseModules[i].passResult > 0);
                    if (WkAnswerMod.Inst.CourseModuleData.courseModules[i].passResult == 1)
                    {
                        _labelTopImages[i].SetSprite("answer_study_pass");
                    }
                    else if (WkAnswerMod.Inst.CourseModuleData.courseModules[i].passResult == 2)
                    {
                        _labelTopImages[i].SetSprite("answer_study_perfect");
                    }

                    // canAnswer 0 means locked. The challenge button needs both unlocked and
                    // watched, and the label checks locked first, then unwatched, then challenge.
                    var unlock = WkAnswerMod.Inst.CourseModuleData.courseModules[i].canAnswer;
                    _maskedObjects[i].SetActive(unlock == 0);
                    var watch = WkAnswerMod.Inst.CourseModuleData.courseModules[i].watchState;
                    _challengeButtons[i].enabled = unlock != 0 && watch != 0;
                    if (unlock == 0)
                    {
                        _labelBottomImages[i].SetSprite("answer_study_label_locked");
                        _labelBottomTexts[i].SetText("尚未解锁");
                        
                    }else if (watch == 0)
                    {
                        _labelBottomImages[i].SetSprite("answer_study_label_to_study");
                        _labelBottomTexts[i].SetText("尚未学习");
                    }
                    else
                    {
                        _labelBottomImages[i].SetSprite("answer_study_label_challenge");
                        _labelBottomTexts[i].SetText("答题挑战");
                    }
                }
            }
        }

        //接收拿题目信息
        private void RefreshGetQRts(object obj) {
            // The payload is cast to int and becomes the answer dialog's module type.
            if (obj == null) return;
            var currMethod = (int)obj;
            DlgWkAnswerNew._ins.Open(null, null, currMethod);
        }
    }
}
