/*
 * Shows a web page in a UniWebView inside a dialog. Open expects an object array with the URL at
 * index 0 and the title at index 1. OnInit takes the title text and the reference rect from the
 * prefab, and OnShow creates the web view if needed, loads the URL over that rect and shows it.
 * The page's own close request and the close button both destroy the web view object and close the
 * dialog.
 */
using System;
using GameCode.Scripts.Manager;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperScrollView;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DlgWebView : DlgBase
{
    private GameObject _selectLayout;

    public static DlgWebView _ins = new DlgWebView();
    private string m_Cookie;

    private UIInputField u_Phone;
    private UIInputField u_Yzm;
    private GmTimer m_Timer;
    private int m_YzmTime = 60;
    private UIText u_Time;
    private UIImage u_BtnYzm;
    private UIToggle u_Toggle;

    private UIText _title;
    private RectTransform _rectTransform;

    private UniWebView webView;

    private string _titleContent;
    private string _webViewUrl;

    //UiWebView 创建的GameObject
    private GameObject _webViewGameObject;

    public override void Open(Action closeF, Transform trs, object param)
    {
        // If param is not an object array, ps is null and the indexing below throws.
        object[] ps = param as object[];
        _titleContent = (string)ps[1];
        _webViewUrl = (string)ps[0];
        
        Debugger.Log("DlgWebView url:" + _webViewUrl + "  title:" + _titleContent);
        LoadPrefab("DlgWebView", closeF, trs);
    }

    public override void Clear()
    {
        base.Clear();
    }


    public override void OnInit(GameObject Go)
    {
        var Gos = m_Dlg.relatedGameObject;
        SetEvent(10, -1, OnCloseButtonClick);

        _title = Gos[0].GetComponent<UIText>();
        _rectTransform = Gos[1].GetComponent<RectTransform>();
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        
        TimerManager.Instance.RemoveTimer(m_Timer);
    }

    public override void OnShow()
    {
        UniWebView.SetJavaScriptEnabled(true);

        // The cookie is set only when the store has a value, and before Load below.
        if(!String.IsNullOrEmpty(Store.CookieValue))
        {
            UniWebView.SetCookie(".app.example", Store.CookieValue, false);
        }
        
        // After Destroy, Unity's overloaded null check reports the object as null, so the next
        // show builds a new game object and component.
        if (_webViewGameObject == null)
        {
            _webViewGameObject = new GameObject("UniWebView");
            webView = _webViewGameObject.AddComponent<UniWebView>();
        }

        webView.Frame = new Rect(0, 0, Screen.width, Screen.height);
        webView.ReferenceRectTransform = _rectTransform;
        webView.Load(_webViewUrl);
        webView.Show();

        // Returning true lets the web view close; the handler also destroys its game object and
        // closes this dialog.
        webView.OnShouldClose += (view) => 
        {
            webView = null;

            if (_webViewGameObject != null)
            {
                UnityEngine.Object.Destroy(_webViewGameObject);
            }

            Close();

            return true;
        };

        webView.OnMessageReceived += (view, message) => 
        {
            Debugger.Log("ui webview:" + message.ToString());
        };


        _title.text = _titleContent;
    }


    void CallCocos()
    {
        var data = new WebPageCode<int>(1);
        string json = JsonConvert.SerializeObject(data);

        webView.EvaluateJavaScript("javaCallJs('" + json + "')", payload =>
        {
        });
    }


    void OnCloseButtonClick(int index, object data)
    {
        webView.Hide();

        if (_webViewGameObject != null)
        {
            UnityEngine.Object.Destroy(_webViewGameObject);
        }

        // webView is cleared after Destroy so it no longer refers to the destroyed component.
        webView = null;

        Close();
    }
}
