/*
 * Component that embeds a web page in a fixed part of a layout, wrapping an H5Window around its
 * web view. The H5Window is built lazily by Init on the first Load or SetMsgHandler. Until then,
 * enableGlobalMsg and resolution live in backing fields and are copied into the window when it is
 * built. Load activates the object, picks the loading indicator, tags the URL and starts loading,
 * after which load progress drives the page image and the indicator. Closing the window
 * deactivates the GameObject, and deactivation removes the window from H5Mgr's active list.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Vuplex.WebView;
using DG.Tweening;
using SimpleJSON;
using Common;

/// <summary>
/// 界面布局固定的H5页
/// </summary>
public class FixedH5Window : MonoBehaviour
{
    #region InspectorFields
    [SerializeField]
    private CanvasWebViewPrefab webPrefab;
    [SerializeField]
    private GameObject defaultLoading;
    #endregion
    #region InspectorFiedlds
    private H5Window h5;
    private RawImage webRawImg;
    /// <summary>
    /// 是否能接受透视全局事件
    /// </summary>
    public bool enableGlobalMsg
    {
        get
        {
            // Before the window exists, the value is kept in tempEnableGlobalMsg and applied by
            // Init.
            return h5 == null ? tempEnableGlobalMsg : h5.enableGlobalMsg;
        }
        set
        {
            if (h5 == null)
            {
                tempEnableGlobalMsg = value;
            }
            else
            {
                h5.enableGlobalMsg = value;
            }
        }
    }
    private bool tempEnableGlobalMsg = true;
    /// <summary>
    /// False until the window exists and reports its page loaded.
    /// </summary>
    public bool isLoaded { get { return h5 != null && h5.isLoaded; } }
    [SerializeField]
    private float defaultResolution = 1;
    public float resolution
    {
        get
        {
            // Same deferral as enableGlobalMsg: defaultResolution holds the value until Init
            // applies it.
            return h5 == null ? defaultResolution : h5.resolution;
        }
        set
        {
            if (h5 == null)
            {
                defaultResolution = value;
            }
            else
            {
                h5.resolution = value;
            }
        }
    }
    IH5Loading h5Loading;
    [SerializeField][Header("加载失败自动关闭")]
    bool loadFailClose = true;
    private System.Action<bool> onCompleted;
    #endregion

    /// <summary>
    /// Built on first use around the serialized defaultLoading object and reused afterwards.
    /// </summary>
    private IH5Loading default_loading
    {
        get
        {
            if (m_default_loading == null)
            {
                m_default_loading = new DefaultH5Loading(defaultLoading);
            }
            return m_default_loading;
        }
    }
    IH5Loading m_default_loading;

    /// <summary>
    /// Falls back to a child web view when none is assigned, then copies the deferred settings into
    /// the new window.
    /// </summary>
    private void Init()
    {
        if (webPrefab == null)
        {
            webPrefab = GetComponentInChildren<CanvasWebViewPrefab>();
        }
        webRawImg = webPrefab.transform.Find("CanvasWebViewPrefabView").GetComponent<RawImage>();
        h5 = new H5Window().Init(webPrefab);
        h5.enableGlobalMsg = tempEnableGlobalMsg;
        h5.resolution = defaultResolution;
        h5.OnLoadStateChanged(OnLoadStateChanged);
        h5.OnClose(OnH5Close);
    }

    public void Load(string url, bool isTransParent = false, IH5Loading h5Loading = null, bool appendSelrevio = true)
    {
        gameObject.SetActive(true);
        // A loader passed here replaces any from an earlier Load; null selects the default one.
        this.h5Loading = h5Loading == null ? default_loading : h5Loading;
        if (h5 == null)
        {
            Init();
        }
        webRawImg.color = Color.clear;
        // With appendSelrevio the URL gets ?selrevio=1, or &selrevio=1 if it already has a query;
        // false leaves the URL as given.
        if (appendSelrevio)
        {
            if (!url.Contains("?"))
            {
                url += "?selrevio=1";
            }
            else
            {
                url += "&selrevio=1";
            }
        }
        this.h5Loading?.Open();
        h5.Load(url, isTransParent);
    }

    /// <summary>
    /// 重新加载当前页面
    /// </summary>
    public void Reload()
    {
        // Does nothing before the window has been created.
        h5?.Reload();
    }

    public void SetMsgHandler(IH5MsgHandler msgHandler)
    {
        if (h5 == null)
        {
            Init();
        }
        h5.SetMsgHandler(msgHandler);
    }

    /// <summary>
    /// Without a window there is nothing to close, so the object is hidden directly; otherwise the
    /// window's OnClose callback hides it.
    /// </summary>
    public void Close()
    {
        if (h5 == null)
        {
            OnH5Close();
            return;
        }
        h5.Close();
    }

    #region CallJs
    public void CallJs(String data)
    {
        if (h5 != null)
        {
            h5.CallJs(data);
        }
    }

    public void CallJs(SimpleJSON.JSONNode jsonNode)
    {
        if (h5 != null)
        {
            h5.CallJs(jsonNode);
        }
    }

    public void OnCompleted(Action<bool> onCompleted)
    {
        this.onCompleted = onCompleted;
    }
    #endregion

    /// <summary>
    /// 获取内部的H5
    /// </summary>
    /// <returns></returns>
    public H5Window GetH5Window()
    {
        return h5;
    }

    #region Register

    protected virtual void OnLoadStateChanged(ProgressChangedEventArgs args)
    {
        // Unity's null check guards against progress events arriving after the object has been
        // destroyed.
        if (gameObject == null)
        {
            return;
        }
        if (args.Type == ProgressChangeType.Started)
        {
            webRawImg.color = Color.clear;
            h5Loading?.Open();
        }
        else if (args.Type == ProgressChangeType.Finished)
        {
            webRawImg.color = Color.white;
            h5Loading?.Close();
        }
        else if (args.Type == ProgressChangeType.Failed)
        {
            h5Loading?.Close();
            // With loadFailClose off, a failed page stays open and only the indicator is hidden.
            if (loadFailClose)
            {
                h5.Close();
            }
        }
    }

    private void OnDisable()
    {
        // Runs whenever the object is deactivated, including after OnH5Close.
        H5Mgr.RemoveActive(h5);
    }

    private void OnH5Close()
    {
        if (gameObject == null)
        {
            return;
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Loading indicator that just toggles the given object; a null object makes both calls do
    /// nothing.
    /// </summary>
    private class DefaultH5Loading : IH5Loading
    {
        GameObject loadingObj;

        public DefaultH5Loading(GameObject loadingObj)
        {
            this.loadingObj = loadingObj;
        }

        public void Open()
        {
            loadingObj?.SetActive(true);
        }

        public void Close()
        {
            loadingObj?.SetActive(false);
        }
    }
    #endregion
}
