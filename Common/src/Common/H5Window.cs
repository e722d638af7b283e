/*
 * Wraps a CanvasWebViewPrefab to load one page, report success or failure, and pass JSON strings
 * between the game and page script. Init attaches the prefab. Load stores the URL and starts a
 * timeout that reports failure. OnLoad then registers with H5Mgr, hooks the webview events, clears
 * any old page through about:blank, and loads the URL. A Finished event sets isLoaded and hooks
 * MessageEmitted. Each incoming message is parsed, given to this window's msgHandler, then to
 * static handlers keyed by its "type" and shared by all windows. Close hides the window but keeps
 * it reusable; Destroy disposes the webview and must be the last call.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;
using SimpleJSON;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Vuplex.WebView;

namespace Common
{
    public class H5Window : ICallJS
    {
        protected const string cookieDomain = "selrevio.com";
        protected const string cookiePath = "/";

        /// <summary>
        /// Without an attached prefab, reads return 1 and writes are ignored.
        /// </summary>
        public float resolution
        {
            get
            {
                if (webPrefab == null) return 1;
                return webPrefab.Resolution;
            }
            set
            {
                if (webPrefab == null) return;
                webPrefab.Resolution = value;
            }
        }

        public string url { get; private set; }

        public bool isLoaded { get; private set; }
        public bool isTransParent { get; private set; }
        Vuplex.WebView.CanvasWebViewPrefab webPrefab;

        Action<Vuplex.WebView.ProgressChangedEventArgs> onLoadStateChanged;
        Action<string> onTitleChanged;
        IH5MsgHandler msgHandler;

        Action onClose;

        /// <summary>
        /// Set by Load, and cleared by load success, load failure, Close, or a new Load.
        /// </summary>
        GmTimer loadTimer = null;

        /// <summary>
        /// When false, messages reach only msgHandler and skip the shared msgEvents handlers.
        /// </summary>
        public bool enableGlobalMsg = true;

        /// <summary>
        /// Load reads this when it creates the timer, so change it before calling Load.
        /// </summary>
        public int timeout = 3;//秒

        ProgressChangedEventArgs failArgs = new ProgressChangedEventArgs(ProgressChangeType.Failed, 0);

        /// <summary>
        /// Static, so every window shares these handlers; each key is the integer "type" field of a
        /// page message.
        /// </summary>
        static Dictionary<int, List<Action<H5Window, JSONNode>>> msgEvents = new Dictionary<int, List<Action<H5Window, JSONNode>>>();

        public bool IsNative2D
        {
            get { return webPrefab != null && webPrefab.Native2DModeEnabled; }
        }

        #region static

        /// <summary>
        /// Call before any page loads: it turns on autoplay and Android DRM, and sets the desktop
        /// user agent, which takes effect only before loading.
        /// </summary>
        public static void Init()
        {
            Vuplex.WebView.Web.SetAutoplayEnabled(true);
            Vuplex.WebView.AndroidWebView.SetDrmEnabled(true);
            SetUserAgent(false);
        }

        /// <summary>
        /// 设置UA标识,该方法必须在h5加载之前调用才能生效
        /// </summary>
        public static void SetUserAgent(bool mobile)
        {
            Vuplex.WebView.Web.SetUserAgent(mobile);
        }

        public static H5Window OpenUrl(string url, Vuplex.WebView.CanvasWebViewPrefab webPrefab,
            bool isTransParent = false)
        {
            return new H5Window().Init(webPrefab).Load(url, isTransParent);
        }

        /// <summary>
        /// Removing before adding keeps each delegate at most once per type, so registering again
        /// does not make it fire twice.
        /// </summary>
        public static void AddMsgEvent(int type, Action<H5Window, JSONNode> act)
        {
            if (!msgEvents.ContainsKey(type))
            {
                msgEvents[type] = new List<Action<H5Window, JSONNode>>();
            }
            msgEvents[type].Remove(act);
            msgEvents[type].Add(act);
        }

        public static void DelMsgEvent(int type, Action<H5Window, JSONNode> act)
        {
            if (msgEvents.ContainsKey(type))
            {
                msgEvents[type].Remove(act);
            }
        }

        #endregion

        #region public
        /// <summary>
        /// Must come before Load, which logs an error and does nothing while webPrefab is null.
        /// </summary>
        public H5Window Init(Vuplex.WebView.CanvasWebViewPrefab webPrefab)
        {
            isLoaded = false;
            this.webPrefab = webPrefab;
            return this;
        }

        void OnLoadProgressChanged(object sender, Vuplex.WebView.ProgressChangedEventArgs args)
        {
            // An inactive prefab ignores events, including the failure the timeout sends, and
            // about:blank is skipped so the clearing step in OnLoad is not reported as a finished
            // load.
            if (webPrefab == null || !webPrefab.gameObject.activeSelf)
            {
                return;
            }
            if (webPrefab.WebView.Url == "about:blank")
            {
                return;
            }
            if (args.Type == Vuplex.WebView.ProgressChangeType.Finished)
            {
                OnLoadOk();
            }
            else if (args.Type == ProgressChangeType.Failed)
            {
                OnLoadFail();
            }

            // Subscribers get every event that passes the checks above, including intermediate
            // progress types.
            onLoadStateChanged?.Invoke(args);
        }

        void OnTitleChanged(object sender, Vuplex.WebView.EventArgs<string> args)
        {
            if (webPrefab == null || !webPrefab.gameObject.activeSelf)
            {
                return;
            }
            // A title is forwarded only while the webview shows exactly the requested url, so
            // titles of redirected pages are dropped.
            if (webPrefab.WebView.Url != url)
            {
                return;
            }
            onTitleChanged?.Invoke(args.Value);
        }

        public H5Window Load(string url, bool isTransParent = false)
        {
            if (webPrefab == null)
            {
                Debugger.LogError("H5Window Error: 请先调用Init");
                return this;
            }

            this.url = url;
            this.isTransParent = isTransParent;

            CloseLoadTimer();
            // After timeout seconds of unscaled time, failArgs goes through OnLoadProgressChanged
            // as if the webview had reported failure; OnLoadOk cancels this if the page finishes
            // first.
            loadTimer = TimerManager.Instance.CreateTimer(TimerType.UnscaledTime, false, timeout,
                () => { OnLoadProgressChanged(null, failArgs); });

            // Not awaited, so Load returns before the page loads; the result comes through
            // OnLoadStateChanged.
            OnLoad();
            return this;
        }

        public H5Window Reload()
        {
            // Works only after a successful load, and shows the prefab again if Close hid it.
            if (!isLoaded)
            {
                Debugger.LogError("H5Window Error: isLoaded is False");
                return this;
            }

            if (!webPrefab.gameObject.activeSelf)
            {
                webPrefab.gameObject.SetActive(true);
            }

            webPrefab.WebView.Reload();

            return this;
        }

        public void Close()
        {
            H5Mgr.RemoveActive(this);

            CloseLoadTimer();
            // Only MessageEmitted is detached; the URL, progress and title handlers stay attached,
            // so Load can reuse this window.
            webPrefab.WebView.MessageEmitted -= OnReceiveData;
            onClose?.Invoke();
            Utils.SafeActive(webPrefab, false);
        }

        /// <summary>
        /// The order matters: handlers are detached and Close runs while webPrefab still exists,
        /// then the webview is disposed and all references are cleared.
        /// </summary>
        public void Destroy()
        {
            onTitleChanged = null;
            onLoadStateChanged = null;
            webPrefab.WebView.UrlChanged -= OnUrlChanged;
            webPrefab.WebView.LoadProgressChanged -= OnLoadProgressChanged;
            webPrefab.WebView.TitleChanged -= OnTitleChanged;
            isLoaded = false;
            Close();
            webPrefab.WebView.Dispose();
            webPrefab = null;
            msgHandler = null;
            onClose = null;
            url = null;
        }

        public H5Window OnLoadStateChanged(Action<Vuplex.WebView.ProgressChangedEventArgs> onLoadStateChanged)
        {
            this.onLoadStateChanged = onLoadStateChanged;
            return this;
        }

        public H5Window OnTitleChanged(Action<string> onTitleChanged)
        {
            this.onTitleChanged = onTitleChanged;
            return this;
        }

        public H5Window SetMsgHandler(IH5MsgHandler msgHandler)
        {
            // The handler gets this window before it is stored, so it can reply through CallJs as
            // soon as messages arrive.
            msgHandler.Init(this);
            this.msgHandler = msgHandler;
            return this;
        }

        public H5Window OnClose(Action onClose)
        {
            this.onClose = onClose;
            return this;
        }

        public static async Task<bool> SetCookie(Cookie cookie)
        {
            return await GetCookieManager().SetCookie(cookie);
        }

        /// <summary>
        /// Store.CookieValue is read as "name=value; name=value". Each pair is set with the fixed
        /// domain and path, and the value is split at the first '=' only, so "b=x=y" gives b the
        /// value "x=y". A pair with no '=' throws; the exception is logged and the result so far is
        /// returned.
        /// </summary>
        public static async Task<bool> SetCookie()
        {
            bool success = true;
            if (!string.IsNullOrEmpty(Selrevio.Const.Store.CookieValue))
            {
                try
                {
                    var tagArr = Selrevio.Const.Store.CookieValue.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var v in tagArr)
                    {
                        var tmpArr = v.Trim().Split(new char[] {'='}, 2);
                        var result = await SetCookie(new Cookie()
                        {
                            Domain = cookieDomain,
                            Path = cookiePath,
                            Name = tmpArr[0],
                            Value = tmpArr[1]
                        });
                        // After the first failed set, the result stays false.
                        if (success)
                        {
                            success = result;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
            return success;
        }

        public void CallJs(string data)
        {
            // Messages sent before the page finishes loading are dropped with a warning.
            if (!isLoaded)
            {
                Debugger.LogWarning("H5Window CallJS Error: isLoaded is False !");
                return;
            }

            Debugger.Log("CallJS:" + data);

            webPrefab.WebView.PostMessage(data);
        }

        public void CallJs(JSONNode jsonNode)
        {
            CallJs(jsonNode.ToString());
        }

        #endregion

        #region protected

        protected async Task OnLoad()
        {
            H5Mgr.AddActive(this);

            isLoaded = false;
            webPrefab.InitialUrl = url;

            // The prefab must be active so it can initialize; the code awaits that before using
            // WebView.
            if (!webPrefab.gameObject.activeSelf)
            {
                webPrefab.gameObject.SetActive(true);
            }

            await webPrefab.WaitUntilInitialized();

            // Removing each handler before adding it keeps repeated loads from attaching duplicate
            // handlers.
            webPrefab.WebView.UrlChanged -= OnUrlChanged;
            webPrefab.WebView.UrlChanged += OnUrlChanged;

            webPrefab.WebView.LoadProgressChanged -= OnLoadProgressChanged;
            webPrefab.WebView.LoadProgressChanged += OnLoadProgressChanged;

            webPrefab.WebView.TitleChanged -= OnTitleChanged;
            webPrefab.WebView.TitleChanged += OnTitleChanged;


            webPrefab.WebView.SetDefaultBackgroundEnabled(!isTransParent);

            // If a page was shown before, the webview moves to about:blank and waits, so the new
            // load starts from an empty page.
            if (!string.IsNullOrEmpty(webPrefab.WebView.Url))
            {
                webPrefab.WebView.LoadUrl("about:blank");
                await webPrefab.WebView.WaitForNextPageLoadToFinish();
            }

            webPrefab.WebView.LoadUrl(webPrefab.InitialUrl);
            await webPrefab.WebView.WaitForNextPageLoadToFinish();
        }

        protected virtual void OnUrlChanged(object sender, UrlChangedEventArgs args)
        {
            // URLs that contain this marker are passed to the operating system through
            // Application.OpenURL; the webview's own navigation is not stopped here.
            if (args.Url.Contains("tencentmsdkYOUR_APP_ID"))
            {
                Debugger.Log("UrlChange发现Scheme:" + args.Url);
                Application.OpenURL(args.Url);
                return;
            }
        }

        protected virtual void OnLoadOk()
        {
            Debugger.Log("Load Ok:" + url);
            CloseLoadTimer();
            isLoaded = true;
            webPrefab.WebView.MessageEmitted -= OnReceiveData;
            // Messages are taken only after a successful load, and remove-then-add keeps reloads
            // from handling each message twice.
            webPrefab.WebView.MessageEmitted += OnReceiveData;
        }

        protected virtual void OnLoadFail()
        {
            Debugger.Log("Load Fail:" + url);
            // isLoaded stays false, so CallJs and Reload keep refusing until a later load
            // succeeds.
            CloseLoadTimer();
        }

        protected void CloseLoadTimer()
        {
            if (loadTimer != null)
            {
                TimerManager.Instance.RemoveTimer(loadTimer);
                loadTimer = null;
            }
        }

        protected virtual void OnConsoleInfo(object obj, ConsoleMessageEventArgs info)
        {
            // Debug and Log go to Debugger.Log, Warning to LogWarning, and Error to LogError, each
            // tagged with the current page URL.
            if (info.Level == ConsoleMessageLevel.Debug || info.Level == ConsoleMessageLevel.Log)
            {
                Debugger.Log($"[H5Console({webPrefab.WebView.Url})]:{info.Message}");
            }
            else if (info.Level == ConsoleMessageLevel.Warning)
            {
                Debugger.LogWarning($"[H5Console({webPrefab.WebView.Url})]:{info.Message}");
            }
            else if (info.Level == ConsoleMessageLevel.Error)
            {
                Debugger.LogError($"[H5Console({webPrefab.WebView.Url})]:{info.Message}");
            }
        }

        /// <summary>
        /// A virtual hook that subclasses can override to handle parsed messages before msgHandler
        /// sees them.
        /// </summary>
        protected virtual void OnReceiveData(JSONNode data)
        {
            Debugger.Log($"【H5:{url} Receive】:{data}");
            msgHandler?.OnReceive(data);
        }

        void OnReceiveData(object obj, Vuplex.WebView.EventArgs<string> h5Data)
        {
            // Null or empty messages are skipped; other messages are parsed into JSON, given to
            // the instance handler first, then to the shared handlers.
            if (h5Data == null || String.IsNullOrEmpty(h5Data.Value))
            {
                return;
            }

            JSONNode data = JSONNode.Parse(h5Data.Value);
            OnReceiveData(data);
            if (enableGlobalMsg)
            {
                DoMsgEvent(data);
            }
        }

        void DoMsgEvent(JSONNode data)
        {
            try
            {
                // Handlers run from last to first, so one can remove itself with DelMsgEvent
                // during the call without skipping the rest. An exception stops the remaining
                // handlers and is logged below. A type whose list is empty is reported as
                // unhandled.
                int type = data["type"];
                List<Action<H5Window, JSONNode>> msgList;
                bool isProcess = false;
                if (msgEvents.TryGetValue(type, out msgList))
                {
                    for (int i = msgList.Count - 1; i >= 0; i--)
                    {
                        msgList[i]?.Invoke(this, data);
                        isProcess = true;
                    }
                }

                if (!isProcess)
                {
                    Debugger.LogWarning($"H5Window 未处理消息：{type}");
                }
            }
            catch (System.Exception ex)
            {
                Debugger.LogError("H5Window DoMsgEvent Error:" + ex.ToString());
            }
        }

        #endregion

        static ICookieManager GetCookieManager()
        {
            // Cookies always go through the Android cookie manager.
            return AndroidCookieManager.Instance;
        }

        public bool IsViewArea()
        {
            if (webPrefab == null || !webPrefab.gameObject.activeInHierarchy)
            {
                return false;
            }

            // World corners 0, 1 and 2 are bottom-left, top-left and top-right. After projection
            // to viewport space, the window counts as visible if it overlaps the 0–1 range on both
            // axes, even in part: leftX 0.9 with rightX 1.4 passes.
            RectTransform rectTransform = webPrefab.transform as RectTransform;
            Vector3[] worldConers = new Vector3[4];
            rectTransform.GetWorldCorners(worldConers);
            Camera uiCamera = UIManager.instance._UICamera;

            float leftX = uiCamera.WorldToViewportPoint(worldConers[0]).x;
            float rightX = uiCamera.WorldToViewportPoint(worldConers[2]).x;
            float bottomY = uiCamera.WorldToViewportPoint(worldConers[0]).y;
            float topY = uiCamera.WorldToViewportPoint(worldConers[1]).y;

            if (rightX <= 0 || leftX >= 1)
            {
                return false;
            }

            if (topY <= 0 || bottomY >= 1)
            {
                return false;
            }

            return true;
        }
    }
}
