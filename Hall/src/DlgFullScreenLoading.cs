/*
 * Shows a full-screen loading view that changes to a failure view with a refresh button if loading
 * is not reported within 10 seconds. OnShow starts a one-shot timer; when it fires, or when the
 * caller invokes onLoaded(false), the spinner is hidden and the failure view shown. Refresh
 * restarts the timer, shows the spinner again, dispatches UI_FullScreenLoadFailClick and calls
 * onOperate(0). OnHide removes any timer and drops the caller's data.
 */
using System;
using UnityEngine;

public class FullLoadingData
{
    /// <summary>
    /// onLoaded 如果超时了，会返回false
    /// </summary>
    public Action<bool> onLoaded;
    /// <summary>
    /// Called with 0 when the player presses refresh on the failure view.
    /// </summary>
    public Action<int> onOperate;
}

public class DlgFullScreenLoading : DlgBase
{
    GameObject _loading;
    GameObject _loadFail;
    GmTimer _gmTimer;
    FullLoadingData _loadingData;
    
    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgFullScreenLoading", closeF, trs);

        // 全屏loading有可能会超时
        _loadingData = (FullLoadingData)param;
        if (_loadingData != null)
        {
            // The handler is added to the caller's own delegate, so it runs only when the caller
            // invokes onLoaded; a true value leaves the view unchanged.
            _loadingData.onLoaded += (bool b) =>
            {
                if (!b)
                {
                    _loadFail.SetActive(true);
                    _loading.SetActive(false);
                    if (_gmTimer != null)
                    {
                        TimerManager.Instance.RemoveTimer(_gmTimer);
                    }
                }
            };
        }
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] gameObjs = m_Dlg.relatedGameObject;
        _loading = gameObjs[0];
        _loadFail = gameObjs[1];
        
        SetEvent(UIEvent.BUTTON_CLICK, 100, OnRefreshClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        // If a timer is already held it is replaced here rather than removed, and the new one
        // switches to the failure view after 10 seconds.
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.Once, false, 10.0f, ShowTimeOutLoadFail);
        Debugger.Log("DlgFullScreenLoading OnShow");
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        if (_gmTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_gmTimer);
        }

        _loadingData = null;
    }

    void ShowTimeOutLoadFail()
    {
        _loading.SetActive(false);
        _loadFail.SetActive(true);
    }

    void OnRefreshClick(int a, object b)
    {
        // A new 10-second timeout begins for the retried load.
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.Once, false, 10.0f, ShowTimeOutLoadFail);
        _loading.SetActive(true);
        _loadFail.SetActive(false);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(DefineUIEvent.UI_FullScreenLoadFailClick);

        if (_loadingData != null)
        {
            _loadingData.onOperate?.Invoke(0);
        }
    }

    public static DlgFullScreenLoading _ins = new DlgFullScreenLoading();
}
