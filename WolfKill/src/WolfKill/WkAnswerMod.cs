/*
 * Holds the answer-test and course-question state and wraps the server calls for them. Each call
 * builds a URL from a format string, sends it, parses a RootHttpResponse, and acts only on an
 * expected code. Answer-test calls are async and report through callbacks; course calls are
 * synchronous GETs that store the parsed data in a property and then dispatch a named event, so
 * listeners read the already-updated property.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.Config;
using SelveVia;
using Selrevio;
using UnityEngine;


namespace WolfKill
{
    public class WkAnswerMod : IxsaRa.ModuleBase<WkAnswerMod>
    {
        /// <summary>
        /// 答题数据容器
        /// </summary>
        public List<AnswerDatum> AnswerDatumLst { get; private set; }=new List<AnswerDatum>();

        public int CurrRoomNum { get; set; }
        public int CurrRoomType { get; set; }

        public CourseModuleData CourseModuleData { get; set; }=new CourseModuleData();

        public CourseQuestionData CourseQuestionData { get; set; }=new CourseQuestionData();

        public CourseQuestion CurrCourseQuestion;

        public override void Init()
        {
            base.Init();
        }

        public override void Dispose()
        {
            AnswerDatumLst.Clear();
            base.Dispose();
        }

        /// <summary>
        /// Opens a two-choice dialog. The first callback opens a web page; only the second stores
        /// the room number and type and opens the answer dialog.
        /// </summary>
        public void PopAnswerUI(int roomNum, int roomType)
        {
            DlgWkAnswerConfirmCancel._ins.Open(null, null, new AnswerPopTipParam(
                WkStrHelper.GetSafeStr(10180021),
                WkStrHelper.GetSafeStr(10180022),
                WkStrHelper.GetSafeStr(10180023),
                WkStrHelper.GetSafeStr(10180024),
                delegate
                {
                    RALBETOR.OpenWebView(LE_API_WolfKill.AnswerWebUrl);
                }, delegate
                {
                    this.CurrRoomNum = roomNum;
                    this.CurrRoomType = roomType;
                    DlgWkAnswer._ins.Open();
                })); 
        }
        
        /// <summary>
        /// async void: the caller cannot await it, and action runs only when a non-empty response
        /// has code 0.
        /// </summary>
        public async void GetAnswerTests(int roomNum, int roomType, Action action = null)
        {
            var rep = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.WKAnswerInfo,roomNum,roomType), string.Empty);
            Debugger.Log(rep);
            if (string.IsNullOrEmpty(rep)) return;
            RootHttpResponse tempData = Newtonsoft.Json.JsonConvert.DeserializeObject<RootHttpResponse>(rep);

            if (tempData is {code: 0})
            {
                // The list is cleared and then replaced by a new instance, so code still holding
                // the old reference sees it empty.
                AnswerDatumLst.Clear();
                AnswerDatumLst = Newtonsoft.Json.JsonConvert.DeserializeObject<List<AnswerDatum>>(tempData.data.ToString());
                action?.Invoke();
            }
        }

        /// <summary>
        /// The callback receives the code and message only for codes 0 and 1; empty responses and
        /// other codes end silently.
        /// </summary>
        public async void GetAnswerSubmit(string answers, Action<int, string> action)
        {
            var rep = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.WKAnswerSubmit,answers), string.Empty);
            Debugger.Log(rep);
            if (string.IsNullOrEmpty(rep)) return;
            RootHttpResponse tempData = Newtonsoft.Json.JsonConvert.DeserializeObject<RootHttpResponse>(rep);

            if (tempData != null)
            {
                if (tempData.code == 0 || tempData.code == 1)
                {
                    action?.Invoke(tempData.code,tempData.message);
                }
            }
        }

        public async void GetAnswerResult(string ispass, Action<int, string> action)
        {
            var rep = await HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.WKAnswerResult,ispass), string.Empty);
            Debugger.Log(rep);
            if (string.IsNullOrEmpty(rep)) return;
            RootHttpResponse tempData = Newtonsoft.Json.JsonConvert.DeserializeObject<RootHttpResponse>(rep);

            if (tempData != null)
            {
                if (tempData.code == 0 || tempData.code == 1)
                {
                    action?.Invoke(tempData.code,tempData.message);
                }
            }
        }

        /// <summary>
        /// On code 0, CourseModuleData is replaced before the success event is dispatched; failures
        /// dispatch nothing.
        /// </summary>
        public void GetUserCourseModules()
        {
            var rep = HttpRequestUtil.GET(string.Format(LE_API_WolfKill.AnswerGetCourseModules), string.Empty);
            if (string.IsNullOrEmpty(rep)) return;
            RootHttpResponse tempData = Newtonsoft.Json.JsonConvert.DeserializeObject<RootHttpResponse>(rep);
            if (tempData is {code: 0})
            {
                CourseModuleData = Newtonsoft.Json.JsonConvert.DeserializeObject<CourseModuleData>(tempData.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AnswerGetUserCourseModulesSuccess", null);
            }
        }

        public void WitchModuleVideo(int moduleType)
        {
            var rep = HttpRequestUtil.GET(string.Format(LE_API_WolfKill.AnswerWitchModuleVideo,moduleType), string.Empty);
            if (string.IsNullOrEmpty(rep)) return;
            RootHttpResponse tempData = Newtonsoft.Json.JsonConvert.DeserializeObject<RootHttpResponse>(rep);
            if (tempData is {code: 0})
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AnswerWitchModuleVideoSuccess", null);
            }
        }

        public void GetAnswerQts(int moduleType)
        {
            var rep = HttpRequestUtil.GET(string.Format(LE_API_WolfKill.AnswerGetQts,moduleType), string.Empty);
            if (string.IsNullOrEmpty(rep)) return;
            RootHttpResponse tempData = Newtonsoft.Json.JsonConvert.DeserializeObject<RootHttpResponse>(rep);
            if (tempData is {code: 0})
            {
                CourseQuestionData = Newtonsoft.Json.JsonConvert.DeserializeObject<CourseQuestionData>(tempData.data.ToString());
                // This event carries moduleType as its payload; the other success events here send
                // null, except AnswerComplete.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AnswerGetQRtsSuccess",moduleType);
            }
        }

        public void SubmitOneQt(int qtId, int answerId)
        {
            var rep = HttpRequestUtil.GET(string.Format(LE_API_WolfKill.AnswerSubmitOneQt,qtId,answerId), string.Empty);
            if (string.IsNullOrEmpty(rep)) return;
            RootHttpResponse tempData = Newtonsoft.Json.JsonConvert.DeserializeObject<RootHttpResponse>(rep);
            if (tempData is {code: 0})
            {
                // Stored before the event, so listeners read the server's reply for this question
                // from CurrCourseQuestion.
                CurrCourseQuestion = Newtonsoft.Json.JsonConvert.DeserializeObject<CourseQuestion>(tempData.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AnswerSubmitOneQtSuccess", null);
            }
        }

        public void AnswerGiveUp()
        {
            var rep = HttpRequestUtil.GET(string.Format(LE_API_WolfKill.AnswerGiveUp), string.Empty);
            if (string.IsNullOrEmpty(rep)) return;
            RootHttpResponse tempData = Newtonsoft.Json.JsonConvert.DeserializeObject<RootHttpResponse>(rep);
            if (tempData is { code: 0 })
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AnswerGiveUpSuccess", null);
            }
        }

        public void AnswerComplete(int moduleType)
        {
            var rep = HttpRequestUtil.GET(string.Format(LE_API_WolfKill.AnswerComplete,moduleType), string.Empty);
            if (string.IsNullOrEmpty(rep)) return;
            RootHttpResponse tempData = Newtonsoft.Json.JsonConvert.DeserializeObject<RootHttpResponse>(rep);
            if (tempData is { code: 0 })
            {
                var data=Newtonsoft.Json.JsonConvert.DeserializeObject<CourseCompleteData>(tempData.data.ToString());
                // The parsed completion data travels in the event payload and is not stored on the
                // module.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AnswerCompleteSuccess", data);
            }
        }
    }
}
