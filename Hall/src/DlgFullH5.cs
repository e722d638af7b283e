/*
 * Full-screen dialog that shows a web page through an H5Window, reached as one shared instance
 * through Ins. Open reads the page URL and display options from its parameter, tags the URL with
 * selrevio=1, loads the dialog prefab and pushes the dialog onto the UI name stack. OnInit then
 * binds the prefab's related objects and the H5Window callbacks, and OnShow applies the layout and
 * starts the load. Load progress swaps between the loading indicator and the page image, a failed
 * load closes the window, and the window's close closes the dialog. OnHide takes the window off
 * H5Mgr's active list and pops the name stack.
 */
using Spine.Unity;
using DalnoRa.Core;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuplex.WebView;

public class DlgFullH5 : DlgBase
{
    private static DlgFullH5 ins;
    /// <summary>
    /// Created on first access and reused for every later open.
    /// </summary>
    public static DlgFullH5 Ins
    {
        get
        {
            if (ins == null)
            {
                ins = new DlgFullH5();
            }
            return ins;
        }
    }

    #region InspectorFields
    private GameObject title;
    private GameObject loadingObj;
    private CanvasWebViewPrefab webPrefab;
    private UIText titleText;
    private RectTransform h5View;
    private RawImage webRawImg;
    private String url;
    private Common.H5Window h5Window;
    bool isTransParent = false;
    bool isNative2D = false;
    bool showTitle = false;
    string fixedTitle;
    bool usesafeArea;
    private SafeArea safeArea;
    #endregion

    /// <summary>
    /// Options are reset to their defaults on every call, so nothing carries over from a previous
    /// open.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        url = null;
        isTransParent = true;
        isNative2D = false;
        showTitle = false;
        fixedTitle = null;
        usesafeArea = true;
        // An array parameter must hold the url and transparency. The title flag, native 2D flag,
        // fixed title and safe-area flag are read only when the array is long enough. Example: {
        // "page?a=1", false } yields url "page?a=1&selrevio=1", opaque, no title, safe area on.
        if (param is Array)
        {
            object[] arr = param as object[];
            url = (String)arr[0];
            isTransParent = (Boolean)arr[1];
            if (arr.Length >= 3) showTitle = (Boolean)arr[2];
            if (arr.Length >= 4) isNative2D = (Boolean)arr[3];
            if (arr.Length >= 5) fixedTitle = (string)arr[4];
            if (arr.Length >= 6) usesafeArea = (bool)arr[5];
        }
        else
        {
            // A plain string is taken as the URL and keeps the defaults above: transparent, no
            // title.
            url = (String)param;
        }
        if (!url.Contains("?"))
        {
            url += "?selrevio=1";
        }
        else
        {
            url += "&selrevio=1";
        }
        LoadPrefab("DlgFullH5", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);
        // Related objects are read by fixed index: 0 view area, 1 web view, 2 loading indicator, 3
        // title bar, 4 title text, 5 safe area.
        h5View = m_Dlg.relatedGameObject[0].transform as RectTransform;
        webPrefab = m_Dlg.relatedGameObject[1].GetComponent<CanvasWebViewPrefab>();
        webRawImg = webPrefab.transform.Find("CanvasWebViewPrefabView").GetComponent<RawImage>();
        loadingObj = m_Dlg.relatedGameObject[2];
        title = m_Dlg.relatedGameObject[3];
        titleText = m_Dlg.relatedGameObject[4].GetComponent<UIText>();
        safeArea = m_Dlg.relatedGameObject[5].GetComponent<SafeArea>();
        h5Window = new Common.H5Window().Init(webPrefab);
        h5Window.OnLoadStateChanged(OnLoadStateChanged);
        // Closing the page closes the whole dialog.
        h5Window.OnClose(Close);
        h5Window.OnTitleChanged(OnTitleChanged);

        SetEvent(10, -1, OnBackBtnClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        Debugger.Log($"OnShow url:{url}  isTransParent:{isTransParent}");
        // With the safe area off, its insets are zeroed so the view fills the screen.
        safeArea.enabled = usesafeArea;
        if (usesafeArea)
        {
            safeArea.RefreshSafeArea();
        }
        else
        {
            safeArea.rectTransform().offsetMin = Vector2.zero;
            safeArea.rectTransform().offsetMax = Vector2.zero;
        }
        if (string.IsNullOrEmpty(fixedTitle))
        {
            titleText.text = "";
        }
        else
        {
            titleText.text = fixedTitle;
        }
        // A visible title bar takes 120 units off the top of the web view area.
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
        webPrefab.Native2DModeEnabled = isNative2D;
        loadingObj.SetActive(true);
        webPrefab.InitialUrl = url;
        // The page image stays invisible until OnLoadStateChanged reports Finished.
        webRawImg.color = Color.clear;
        h5Window.Load(url, isTransParent);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        Common.H5Mgr.RemoveActive(h5Window);
        UINameStackPop();
    }

    /// <summary>
    /// Works only after OnInit has created the window; earlier calls log an error and are ignored.
    /// </summary>
    public void SetMsgHandler(Common.IH5MsgHandler msgHandler)
    {
        if (h5Window == null)
        {
            Debugger.LogError("DlgFullH5 SetMsgHandler Error: h5Window is null");
            return;
        }
        h5Window.SetMsgHandler(msgHandler);
    }

    #region CallJs
    /// <summary>
    /// Calls made before OnInit has created the window are dropped.
    /// </summary>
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
    #endregion

    #region Register
    /// <summary>
    /// Started hides the page behind the loading indicator, Finished reveals it, and Failed closes
    /// the window, which in turn closes the dialog.
    /// </summary>
    protected virtual void OnLoadStateChanged(ProgressChangedEventArgs args)
    {
        if (args.Type == ProgressChangeType.Started)
        {
            webRawImg.color = Color.clear;
            loadingObj.SetActive(true);
        }
        else if (args.Type == ProgressChangeType.Finished)
        {
            webRawImg.color = Color.white;
            loadingObj.SetActive(false);
        }
        else if (args.Type == ProgressChangeType.Failed)
        {
            loadingObj.SetActive(false);
            h5Window.Close();
        }
    }
    /// <summary>
    /// Page titles are shown only when no fixed title was given.
    /// </summary>
    protected virtual void OnTitleChanged(string titleInfo)
    {
        if (!string.IsNullOrEmpty(fixedTitle))
        {
            return;
        }
        titleText.text = titleInfo;
    }
    protected override void OnEsc()
    {
        OnBackBtnClick(0, null);
    }
    /// <summary>
    /// Closes through the window when there is one, so its OnClose path runs; otherwise it closes
    /// the dialog directly.
    /// </summary>
    protected virtual void OnBackBtnClick(int a, object b)
    {
        if (h5Window == null)
        {
            Close();
            return;
        }
        h5Window.Close();
    }
    #endregion
}
