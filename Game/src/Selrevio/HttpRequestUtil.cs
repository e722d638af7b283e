/*
 * Runs HTTP GET requests one at a time on a background thread and passes each response body to its
 * callback through a shared queue. Start adds a MhtpReqGet and, if no worker is running, starts a
 * thread that drains the request list with a 100 ms pause between requests. Each result is wrapped
 * in an ActInfo and added under a lock to the static msActLst. A static timer empties that list
 * one entry per tick and calls the callbacks there, not on the worker thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using System.IO;
using System.Security;
using System.Threading;
using Cysharp.Threading.Tasks;

namespace Selrevio
{
    /// <summary>
    /// 请求
    /// </summary>
    public class MhtpReqGet
    {
        /// <summary>
        /// 请求URL
        /// </summary>
        public string requestUrl = "";
        /// <summary>
        /// 请求参数
        /// </summary>
        public string paramData = "";
        /// <summary>
        /// 请求回调
        /// </summary>
        public Action<string> Func = null;
        /// <summary>
        /// Extra headers added after the preset headers; null adds an empty collection instead.
        /// </summary>
        public WebHeaderCollection headers = null;
        /// <summary>
        /// When true, the catch block of Get also queues Func with an empty string.
        /// </summary>
        public bool isCatch = false;
        /// <summary>
        /// When true, any clientmac header present after the shared header setup is removed.
        /// </summary>
        public bool noMac = false;
    }

    /// <summary>
    /// A callback paired with the string to pass to it, queued by the worker thread and consumed by
    /// the timer.
    /// </summary>
    public class ActInfo
    {
        public Action<string> f;
        public string m_Str;
    }
    public class HttpThread
    {
        private List<MhtpReqGet> mReqInfoLst = new List<MhtpReqGet>();
        /// <summary>
        /// True while a worker thread is draining mReqInfoLst; DoGet resets it once the list is
        /// empty, so the next Start spawns a new thread.
        /// </summary>
        private bool isStart = false;

        /// <summary>
        /// Static, so every HttpThread shares one timer and one result queue.
        /// </summary>
        private static GmTimer msTimer;
        private static List<ActInfo> msActLst = new List<ActInfo>();
        private Thread _Thread;

        public void Start(MhtpReqGet reg)
        {
            if (msTimer == null)
            {
                // Created only once, on the first Start of any instance.
                msTimer = TimerManager.Instance.CreateTimer(TimerType.LOCAL, true, 0, OnMainThread);
            }
            mReqInfoLst.Add(reg);
            if (!isStart)
            {
                if (_Thread != null) _Thread.Abort();
                isStart = true;
                _Thread = new Thread(OnRun);
                _Thread.Start();
            }
        }
        public void Stop()
        {
            isStart = false;
            if (_Thread != null) _Thread.Abort();
            mReqInfoLst.Clear();
        }
        /// <summary>
        /// Takes at most one queued result per call, so a backlog of N results needs N timer ticks;
        /// the callback runs outside the lock.
        /// </summary>
        private static void OnMainThread()
        {
            ActInfo info = null;
            // The request threads add to the list while this takes from it.
            lock (msActLst)
            {
                if (msActLst.Count > 0)
                {
                    info = msActLst[0];
                    msActLst.RemoveAt(0);
                }
            }
            if (info != null && info.f != null)
            {
                info.f(info.m_Str);
            }
        }
        private void OnRun()
        {
            DoGet();
        }
        private void DoGet()
        {
            while (mReqInfoLst.Count > 0)
            {
                MhtpReqGet info = mReqInfoLst[0];
                mReqInfoLst.RemoveAt(0);
                if (info != null)
                {
                    Get(info.requestUrl, info.paramData, info.Func, info.headers, info.isCatch, info.noMac);
                }

                Thread.Sleep(100);
            }

            isStart = false;
        }
        /// <summary>
        /// 发送GET请求
        /// </summary>
        /// <param name="requestUrl">请求接口DNS</param>
        /// <param name="paramData">请求参数</param>
        /// <param name="Func">回调函数</param>
        private void Get(string requestUrl, string paramData, Action<string> Func = null, WebHeaderCollection headers = null, bool isCatch = false, bool noMac = false)
        {
            string m_Str = string.Empty;
            try
            {
                string unionchar = "";
                if (!requestUrl.Contains("?") && paramData != "")
                {
                    unionchar = "?";
                }
                string realUrl = requestUrl + unionchar + paramData;

                HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(HttpRequestUtil.ToApiHost(new Uri(realUrl)));
                webReq.Method = "GET";
                webReq.Proxy = null;
                // Timeout is in milliseconds; a timeout raises an exception and so ends in the
                // catch path.
                webReq.Timeout = 5000;
                webReq.AllowAutoRedirect = true;
                webReq.Accept = "application/json";
                webReq.KeepAlive = true;
                webReq.CookieContainer = HttpRequestUtil.InitCookie(Selrevio.Const.Store.SELREVIO_COOKIES, new Uri(realUrl).Host);

                HttpRequestUtil.PreSetHeader(webReq);
                HttpRequestUtil.AddCookie(webReq);
                if (noMac)
                {
                    webReq.Headers.Remove("clientmac");
                }

                if (headers == null)
                    webReq.Headers.Add(new WebHeaderCollection());
                else
                    webReq.Headers.Add(headers);
                WebResponse wr = webReq.GetResponse();
                Stream receiveStream = wr.GetResponseStream();

                //读流
                StreamReader objReader = new StreamReader(receiveStream, Encoding.GetEncoding("utf-8"));
                m_Str = objReader.ReadToEnd();
                wr.Close();
                receiveStream.Close();
                objReader.Close();
            }
            catch (Exception e)
            {
                Debugger.LogWarning(requestUrl + " => " + e.Message, LogChannel.Default);
                // On any failure the callback gets an empty string, so callers cannot tell an
                // error from an empty body.
                m_Str = "";
                if (isCatch)
                {
                    if (Func != null)
                    {
                        ActInfo info = new ActInfo();
                        info.f = Func;
                        info.m_Str = m_Str;
                        lock (msActLst) msActLst.Add(info);
                    }
                }
            }

            // Runs after both success and failure, so Func is queued even when isCatch is false.
            if (Func != null)
            {
                ActInfo info = new ActInfo();
                info.f = Func;
                info.m_Str = m_Str;
                lock (msActLst) msActLst.Add(info);
            }
        }
    }
}
