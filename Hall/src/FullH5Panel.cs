/*
 * Full-screen panel opened through DlgRoot that shows a web page via an H5Window. OnInit finds its
 * parts by child path and wires the back button and window callbacks. Each OnShow reads the URL
 * and options from param, tags the URL with selrevio=1, lays out the title bar and starts the load
 * with the web view hidden. Load progress shows the page and hides the indicator, a failed load
 * closes the window, and the window's close closes the panel. OnHide removes the window from
 * H5Mgr's active list.
 */
using Common;
using DalnoRa.Core;
using SimpleJSON;
using System;
using UnityEngine;
using Vuplex.WebView;

public class FullH5Panel : DlgRoot.IPanel
{
    private H5Window h5Window;
    private CanvasWebViewPrefab webPrefab;
    private RectTransform h5View;
    private GameObject loadingObj;
    private GameObject title;
    private UIText titleText;
    private UIButton backBtn;
    private String url;
    bool isTransParent = false;
    bool isNative2D = false;
    bool showTitle = false;

    public override string panelName => "FullH5Panel";

    protected override void OnInit()
    {
        h5View = GetComponent<RectTransform>("H5View");
        webPrefab = GetComponent<CanvasWebViewPrefab>("H5View/CanvasWebViewPrefab");
        loadingObj = GetGameObject("loading");
        title = GetGameObject("Title");
        titleText = GetComponent<UIText>("Title/UIText");
        backBtn = GetComponent<UIButton>("Title/BackBtn");
        backBtn.onClick.AddListener(OnBackBtnClick);

        h5Window = new H5Window().Init(webPrefab);
        h5Window.OnLoadStateChanged(OnLoadStateChanged);
        h5Window.OnClose(Close);
        h5Window.OnTitleChanged(OnTitleChanged);
    }

    protected override void OnShow()
    {
        // An array gives the url and transparency. The title and native 2D flags are set only when
        // present, so a shorter array leaves them as they were after the previous show.
        if (param is Array)
        {
            object[] arr = param as object[];
            url = (String)arr[0];
            isTransParent = (Boolean)arr[1];
            if (arr.Length >= 3) showTitle = (Boolean)arr[2];
            if (arr.Length >= 4) isNative2D = (Boolean)arr[3];
        }
        else
        {
            // A bare URL string resets the options to transparent, no title and no native 2D.
            url = (String)param;
            isNative2D = false;
            isTransParent = true;
            showTitle = false;
        }
        if (!url.Contains("?"))
        {
            url += "?selrevio=1";
        }
        else 
        {
            url += "&selrevio=1";
        }
        // A visible title bar takes 120 units off the top of the web view.
        if (!showTitle)
        {
            h5View.offsetMax = Vector2.zero;
            Utils.SafeActive(title, false);
        }
        else
        {

            h5View.offsetMax = new Vector2(0, -120);
            Utils.SafeActive(title, true);
        }
        loadingObj.SetActive(true);
        webPrefab.Native2DModeEnabled = isNative2D;
        webPrefab.InitialUrl = url;
        // Kept hidden until OnLoadStateChanged reports Finished.
        webPrefab.Visible = false;
        h5Window.Load(url, isTransParent);
    }

    protected override void OnHide()
    {
        base.OnHide();
        H5Mgr.RemoveActive(h5Window);
    }

    /// <summary>
    /// Back goes through the window so that its close callback closes the panel.
    /// </summary>
    protected virtual void OnBackBtnClick()
    {
        if (h5Window == null)
        {
            Close();
            return;
        }
        h5Window.Close();
    }

    #region Register
    /// <summary>
    /// Uses the web view's Visible flag, rather than an image colour, to hide the page while it
    /// loads.
    /// </summary>
    protected virtual void OnLoadStateChanged(ProgressChangedEventArgs args)
    {
        if (args.Type == ProgressChangeType.Started)
        {
            webPrefab.Visible = false;
            loadingObj.SetActive(true);
        }
        else if (args.Type == ProgressChangeType.Finished)
        {
            webPrefab.Visible = true;
            loadingObj.SetActive(false);
        }
        else if (args.Type == ProgressChangeType.Failed)
        {
            loadingObj.SetActive(false);
            h5Window.Close();
        }
    }

    protected virtual void OnTitleChanged(string titleInfo)
    {
        titleText.text = titleInfo;
    }

    public void CallJs(String data)
    {
        if (h5Window != null)
        {
            h5Window.CallJs(data);
        }
    }

    public void CallJs(SimpleJSON.JSONNode jsonNode)
    {
        if (h5Window != null)
        {
            h5Window.CallJs(jsonNode);
        }
    }

    /// <summary>
    /// Logs an error and returns if called before OnInit has created the window.
    /// </summary>
    public void SetMsgHandler(Common.IH5MsgHandler msgHandler)
    {
        if (h5Window == null)
        {
            Debugger.LogError("FullH5Panel SetMsgHandler Error: h5Window is null");
            return;
        }
        h5Window.SetMsgHandler(msgHandler);
    }

    #endregion
}
