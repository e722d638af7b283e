// Stand-in of Vuplex 3D WebView: a browser renderer, which is not rebuilt. No page is fetched or
// drawn; a web view keeps its URL and, at the next frame after a load is asked for, reports it
// started and finished, so the caller's load flow runs. Messages posted to a page go nowhere; a
// page's messages can be handed in through EmitMessage.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Vuplex.WebView
{
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value) { Value = value; }
        public readonly T Value;
    }

    public enum ProgressChangeType
    {
        Started,
        Updated,
        Finished,
        Failed,
    }

    public class ProgressChangedEventArgs : EventArgs
    {
        public ProgressChangedEventArgs(ProgressChangeType type, float progress)
        {
            Type = type;
            Progress = progress;
        }

        public readonly ProgressChangeType Type;
        public readonly float Progress;
    }

    public class UrlChangedEventArgs : EventArgs
    {
        public UrlChangedEventArgs(string url) { Url = url; }
        public readonly string Url;
    }

    public enum ConsoleMessageLevel
    {
        Debug,
        Log,
        Warning,
        Error,
    }

    public class ConsoleMessageEventArgs : EventArgs
    {
        public readonly ConsoleMessageLevel Level;
        public readonly string Message;
    }

    public class Cookie
    {
        public string Domain;
        public string Path;
        public string Name;
        public string Value;
    }

    public interface ICookieManager
    {
        Task<bool> SetCookie(Cookie cookie);
    }

    /// <summary>Keeps the cookies it is given, one per domain, path and name.</summary>
    public class AndroidCookieManager : ICookieManager
    {
        public static readonly AndroidCookieManager Instance = new AndroidCookieManager();

        private readonly System.Collections.Generic.Dictionary<string, Cookie> _cookies = new System.Collections.Generic.Dictionary<string, Cookie>();

        public Task<bool> SetCookie(Cookie cookie)
        {
            if (cookie == null || string.IsNullOrEmpty(cookie.Name) || string.IsNullOrEmpty(cookie.Domain)) return Task.FromResult(false);
            lock (_cookies) _cookies[cookie.Domain + cookie.Path + ";" + cookie.Name] = cookie;
            return Task.FromResult(true);
        }
    }

    public static class Web
    {
        public static bool AutoplayEnabled { get; private set; }
        public static bool MobileUserAgent { get; private set; }

        public static void SetAutoplayEnabled(bool enabled) { AutoplayEnabled = enabled; }

        public static void SetUserAgent(bool mobile) { MobileUserAgent = mobile; }
    }

    public static class AndroidWebView
    {
        public static bool DrmEnabled { get; private set; }

        public static void SetDrmEnabled(bool enabled) { DrmEnabled = enabled; }
    }

    public interface IWebView
    {
        string Url { get; }
        event EventHandler<EventArgs<string>> MessageEmitted;
        event EventHandler<UrlChangedEventArgs> UrlChanged;
        event EventHandler<ProgressChangedEventArgs> LoadProgressChanged;
        event EventHandler<EventArgs<string>> TitleChanged;
        void LoadUrl(string url);
        void Reload();
        void PostMessage(string message);
        void SetDefaultBackgroundEnabled(bool enabled);
        void Scroll(int scrollDeltaX, int scrollDeltaY);
        Task WaitForNextPageLoadToFinish();
        void Dispose();
    }

    public class StandInWebView : IWebView
    {
        private TaskCompletionSource<bool> _load = new TaskCompletionSource<bool>();
        private readonly System.Collections.Concurrent.ConcurrentQueue<Action> _pending = new System.Collections.Concurrent.ConcurrentQueue<Action>();

        public string Url { get; private set; }
        public bool DefaultBackgroundEnabled { get; private set; } = true;
        public bool IsDisposed { get; private set; }

        public event EventHandler<EventArgs<string>> MessageEmitted;
        public event EventHandler<UrlChangedEventArgs> UrlChanged;
        public event EventHandler<ProgressChangedEventArgs> LoadProgressChanged;
        public event EventHandler<EventArgs<string>> TitleChanged;

        public void LoadUrl(string url)
        {
            if (IsDisposed) return;
            Url = url;
            if (_load.Task.IsCompleted) _load = new TaskCompletionSource<bool>();
            var load = _load;
            UrlChanged?.Invoke(this, new UrlChangedEventArgs(url));
            _pending.Enqueue(() =>
            {
                if (IsDisposed || Url != url) return;
                LoadProgressChanged?.Invoke(this, new ProgressChangedEventArgs(ProgressChangeType.Started, 0));
                TitleChanged?.Invoke(this, new EventArgs<string>(url));
                LoadProgressChanged?.Invoke(this, new ProgressChangedEventArgs(ProgressChangeType.Finished, 1));
                load.TrySetResult(true);
            });
        }

        public void Reload()
        {
            if (Url != null) LoadUrl(Url);
        }

        public void PostMessage(string message) { }

        /// <summary>Hands the caller a message as if the page had sent it.</summary>
        public void EmitMessage(string message)
        {
            MessageEmitted?.Invoke(this, new EventArgs<string>(message));
        }

        public void SetDefaultBackgroundEnabled(bool enabled) { DefaultBackgroundEnabled = enabled; }

        /// <summary>No page is drawn, so there is nothing to scroll.</summary>
        public void Scroll(int scrollDeltaX, int scrollDeltaY) { }

        /// <summary>Completes when the page load last asked for (or the next one) has finished.</summary>
        public Task WaitForNextPageLoadToFinish() { return _load.Task; }

        public void Dispose() { IsDisposed = true; }

        /// <summary>Reports the loads asked for since the last frame (the prefab calls it each frame).</summary>
        internal void RunPending()
        {
            while (_pending.TryDequeue(out Action action)) action();
        }
    }

    public class CanvasWebViewPrefab : MonoBehaviour
    {
        public float Resolution = 1;
        public bool Native2DModeEnabled;
        public string InitialUrl;
        public IWebView WebView { get; } = new StandInWebView();

        public Task WaitUntilInitialized() { return Task.CompletedTask; }

        /// <summary>Whether the page shows; the prefab's object stays active either way.</summary>
        public bool Visible { get; set; } = true;

        private void Update()
        {
            (WebView as StandInWebView)?.RunPending();
        }
    }
}
