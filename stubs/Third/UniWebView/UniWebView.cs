// Stand-in of UniWebView, a web view renderer on the phone: a plain stand-in that keeps the page it
// is asked to load, where it stands and whether it shows; nothing is drawn and no page runs, so no
// message arrives, no script answers and the page never asks to close.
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
}

public class UniWebViewMessage
{
    public string RawMessage;

    public override string ToString() => RawMessage;
}

public class UniWebViewNativeResultPayload
{
    public string resultCode;
    public string data;
}
