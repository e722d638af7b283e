// Stand-in of UniWebView, a web view renderer on the phone: a plain stand-in that keeps the page it
// is asked to load, where it stands and whether it shows; nothing is drawn and no page runs, so no
// message arrives, no script answers and the page never asks to close. Cookies set through it are
// kept for GetCookie.
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate bool ShouldCloseDelegate(UniWebView webView);

    public delegate void MessageReceivedDelegate(UniWebView webView, UniWebViewMessage message);

    public event ShouldCloseDelegate OnShouldClose;

    public event MessageReceivedDelegate OnMessageReceived;

    public static bool JavaScriptEnabled { get; private set; } = true;

    public Rect Frame { get; set; }

    public RectTransform ReferenceRectTransform { get; set; }

    public string Url { get; private set; }

    public bool Shown { get; private set; }

    public static void SetJavaScriptEnabled(bool enabled) => JavaScriptEnabled = enabled;

    /// <summary>No browser stands behind the view, so there is no cookie store to set.</summary>
    public static void SetCookie(string url, string cookie, bool skipEncoding = false)
    {
    }

    public void Load(string url) => Url = url;

    public bool Show() => Shown = true;

    public bool Hide() => !(Shown = false);

    public void EvaluateJavaScript(string jsString, Action<UniWebViewNativeResultPayload> completionHandler = null)
    {
    }

    public Color BackgroundColor { get; set; } = Color.white;

    public delegate void PageFinishedDelegate(UniWebView webView, int statusCode, string url);

    /// <summary>Never raised: no page loads here.</summary>
    public event PageFinishedDelegate OnPageFinished;

    public bool TransparencyClickingThroughEnabled { get; private set; }

    public void SetTransparencyClickingThroughEnabled(bool enabled) => TransparencyClickingThroughEnabled = enabled;

    // The cookies set through the view's API, by URL ("name=value" strings); no page reads them.
    static readonly System.Collections.Generic.Dictionary<string, string> s_Cookies = new System.Collections.Generic.Dictionary<string, string>();

    /// <summary>Keeps the cookie for the URL and calls handler once it is set.</summary>
    public static void SetCookie(string url, string cookie, Action handler)
    {
        s_Cookies[url] = cookie;
        handler?.Invoke();
    }

    /// <summary>Hands handler the value of the named cookie kept for the URL, "" when there is none.</summary>
    public static void GetCookie(string url, string key, Action<string> handler)
    {
        string value = "";
        if (s_Cookies.TryGetValue(url, out string cookies))
        {
            foreach (string part in cookies.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim() == key) value = part.Substring(eq + 1).Trim();
            }
        }
        handler?.Invoke(value);
    }
}

public class UniWebViewMessage
{
    public string RawMessage;

    /// <summary>The arguments of a message URL (scheme://path?a=1&amp;b=2), decoded.</summary>
    public System.Collections.Generic.Dictionary<string, string> Args
    {
        get
        {
            var args = new System.Collections.Generic.Dictionary<string, string>();
            string s = RawMessage ?? "";
            int q = s.IndexOf('?');
            if (q < 0) return args;
            foreach (string pair in s.Substring(q + 1).Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) args[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
            return args;
        }
    }

    /// <summary>The path of a message URL (scheme://path?args).</summary>
    public string Path
    {
        get
        {
            string s = RawMessage ?? "";
            int start = s.IndexOf("://");
            s = start >= 0 ? s.Substring(start + 3) : s;
            int q = s.IndexOf('?');
            return q >= 0 ? s.Substring(0, q) : s;
        }
    }

    public override string ToString() => RawMessage;
}

public class UniWebViewNativeResultPayload
{
    public string resultCode;
    public string data;
}
