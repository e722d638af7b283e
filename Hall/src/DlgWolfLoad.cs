/*
 * Loading screen shown before the game starts. It optionally runs a resource hot update, shows
 * progress and version text, and then launches the game. OnShow subscribes to the update events,
 * requests one randomly chosen loading animation and starts a network check timer. It then either
 * calls OnResUpdateOK directly when hot fixes are off, or dispatches ResUpdateBegin and starts the
 * update module. OnResUpdateOK schedules OnTimer half a second later, which blocks the back button
 * and starts the game coroutine. OnHide undoes the subscriptions and timers.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using Object = UnityEngine.Object;

public class DlgWolfLoad : DlgBase
{
    public static DlgWolfLoad _ins = new DlgWolfLoad();
    
    UIImage mSlider;
    UIText infoTxt;
    UIText versionTxt;
    UIText errText;
    /// <summary>
    /// Half-second delay from OnResUpdateOK to OnTimer. It is removed by the back button, by the
    /// close event and by hiding.
    /// </summary>
    GmTimer m_Tm;
    GmTimer m_Tm_Close;
    float mDtTime;

    UIImage bgImg;

    int mMaxCnt = 6;

    GmTimer m_NetCheckTm;
    /// <summary>
    /// Set false by OnTimer once game creation begins, after which OnBackClick does nothing. OnShow
    /// sets it true again.
    /// </summary>
    bool isCanRet = true;
    GameObject obj1;
    GameObject obj2;
    GameObject spine_wolf;

    bool startGame;
    
    /// <summary>
    /// Seconds the "new version detected" text stays before progress text may replace it.
    /// OnResUpdateBegin resets it and OnBeginTimer counts it down.
    /// </summary>
    float ShowBeginTime = 0.5f;
    GmTimer mBeginTimer;
    
    public override void Open(Action closeF, Transform trs, object param)
    {
        base.LoadPrefab("DlgWolfLoad", closeF, trs);
    }

    public override void Clear()
    {
        base.Clear();
        
    }

    //////////////////////////////   协议  start /////////////////////////////////
    public override void OnInit(GameObject Go)
    {
        // Slots 0 to 4 of the prefab's related objects are required. The toggle pair and the
        // animation slot are read only when the array is long enough.
        GameObject[] objs = m_Dlg.relatedGameObject;
        mSlider = objs[0].GetComponent<UIImage>();
        infoTxt = objs[1].GetComponent<UIText>();
        versionTxt = objs[2].GetComponent<UIText>();
        bgImg = objs[3].GetComponent<UIImage>();
        errText = objs[4].GetComponent<UIText>();
        
        // A length above 6 guarantees indices 5 and 6 exist. obj1 starts shown and obj2 hidden.
        if (objs.Length > 6)
        {
            obj1 = objs[5];
            obj2 = objs[6];
            if(obj1 != null && obj2 != null)
            {
                obj1.SetActive(true);
                obj2.SetActive(false);
            }
        }
        if (objs.Length > 7)
        {
            spine_wolf = objs[7];
        }
        
        // 关闭协议
        SetEvent(10, -1, OnBackClick);
        SetEvent(10, 100, OnQuitClick);

    }

    private void OnResLoaded(Object obj)
    {
        GameObject ins = obj as GameObject;
        if (ins == null)
        {
            return;
        }
        // A prefab without the animation's slot has nowhere to put the loaded copy, so it goes.
        if (spine_wolf == null)
        {
            Object.Destroy(ins);
            return;
        }
        // The loaded animation is parented under the slot with its scale reset. The static
        // background is then hidden because the animation takes its place.
        ins.transform.parent = spine_wolf.transform;
        ins.transform.localScale = Vector3.one;
        if (bgImg != null)
        {
            bgImg.gameObject.SetActive(false);
        }
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        FrameListener.inst.SetRegularFrame(true, 30);
        // Each subscription made in OnShow is removed here, so a hidden dialog no longer reacts to
        // update or close events.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("ResUpdate", OnResUpdate);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("ResUpdateBegin", OnResUpdateBegin);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("ResUpdateFinish", OnResUpdateOK);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CloseDlgWolfLoad", CloseDlgWolfLoad);

        if (m_Tm != null)
        {
            TimerManager.Instance.RemoveTimer(m_Tm);
            m_Tm = null;
        }
        
        if (mBeginTimer != null)
        {
            TimerManager.Instance.RemoveTimer(mBeginTimer);
            mBeginTimer = null;
        }

        if (m_NetCheckTm != null)
        {
            TimerManager.Instance.RemoveTimer(m_NetCheckTm);
            m_NetCheckTm = null;
        }

    }
    
    public override void OnShow()
    {
        LE_Single<LE_Event_Mgr>.Get().AddEvent("ResUpdate", OnResUpdate);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("ResUpdateBegin", OnResUpdateBegin);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("ResUpdateFinish", OnResUpdateOK);

        CameraAdjust.Instance.SetWolfKillSize();
        UIRoot.instance.ShowBg(false);
        if (obj1 != null && obj2 != null)
        {
            obj1.SetActive(true);
            obj2.SetActive(false);
        }
        
        mDtTime = 0f;
        startGame = false;

        LE_Single<LE_Event_Mgr>.Get().AddEvent("CloseDlgWolfLoad", CloseDlgWolfLoad);
        mDtTime = 0;
        if (m_Tm != null) TimerManager.Instance.RemoveTimer(m_Tm);
        if (m_NetCheckTm != null) TimerManager.Instance.RemoveTimer(m_NetCheckTm);
        // The name is RoleLoaingSpine followed by index + 1. OnResLoaded attaches the result when
        // loading completes.
        LE_Random rand = new LE_Random();
        rand.Start((int)Time.realtimeSinceStartup);
        int index = rand.Rand(0, 4, true);
        string resName = "RoleLoaingSpine" + (index + 1).ToString();
        ResourceManager.instance.CreateLoader(AssetType.GameObject, resName, resName, OnResLoaded);
        // The callback shows errText while the device reports no internet reachability and hides
        // it otherwise.
        m_NetCheckTm = TimerManager.Instance.CreateTimer(TimerType.FrameTime, true, 1f, OnCheckNet);
        string strVersion = PlayerPrefs.GetString("wkRemoteVersion", "");
        versionTxt.text = "当前版本：" + strVersion;
        mSlider.fillAmount = 0;
        // The percentage is truncated by integer division. A fill of 0.537 gives 537 / 10 = 53,
        // shown as 53%; here fill is 0, so it reads 0%.
        infoTxt.text = "正在加载中... " + ((int)(mSlider.fillAmount * 1000) / 10).ToString() + "%";
        isCanRet = true;
        // 不需要热更新的平台
        if (!AppConst.msHotFixOpen)
        {
            // Passing 0 makes OnResUpdateOK skip the bundle reload and go straight to the
            // half-second start timer.
            OnResUpdateOK(0);
        }
        else
        {
            // This dialog is already subscribed to ResUpdateBegin, so its own handler is among the
            // receivers of strVersion here.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ResUpdateBegin", strVersion);
            IxsaRa.Singleton<TW_GameUpdateMod>.Inst.StartUpdate("wolfkill".ToLower(), "wkhavedownloadres");
        }
    }

    private void OnCheckNet()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            errText.gameObject.SetActive(true);
        }
        else
        {
            errText.gameObject.SetActive(false);
        }
    }

    void OnTimer()
    {
        // Clearing isCanRet first means the back button can no longer cancel once game creation
        // has started.
        isCanRet = false;
        mSlider.fillAmount = 1;

        Boot.instance.StartCoroutine(ILCodeMain.CreateGame(Boot.instance.GameType));
    }

    void OnBackClick(int wndId, object param)
    {
        if (!isCanRet)
        {
            return;
        }
        // Pending start and begin-window timers are removed before closing, so OnTimer cannot
        // launch the game afterwards.
        if (m_Tm != null)
        {
            TimerManager.Instance.RemoveTimer(m_Tm);
            m_Tm = null;
        }
        if (mBeginTimer != null)
        {
            TimerManager.Instance.RemoveTimer(mBeginTimer);
            mBeginTimer = null;
        }
        Close();
        CameraAdjust.Instance.ResetSize();

        // The close message carries two empty strings and zero and is sent as JSON after the
        // update module is stopped.
        GameCloseMessage<string, string, int> data = new GameCloseMessage<string, string, int>("", "", 0);
        IxsaRa.Singleton<TW_GameUpdateMod>.Inst.Stop();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GAME_CLOSE", Newtonsoft.Json.JsonConvert.SerializeObject(data));
    }
    void OnQuitClick(int wndId, object param)
    {
        Application.Quit();
    }
    
    public void CloseDlgWolfLoad(object list)
    {
        // Removing the pending start timer keeps OnTimer from firing after this close. Full
        // progress is shown before the dialog closes.
        if (m_Tm != null)
        {
            TimerManager.Instance.RemoveTimer(m_Tm);
            m_Tm = null;
        }
        if (m_Tm_Close != null)
        {
            TimerManager.Instance.RemoveTimer(m_Tm_Close);
            m_Tm_Close = null;
        }
        mSlider.fillAmount = 1;
        infoTxt.text = "正在进入房间... ";
        Close();
    }
    
    //资源更新进度
    public  void OnResUpdate(object o)
    {
        // The payload must be a boxed float; unboxing any other type throws InvalidCastException.
        float val = (float)o;
        mSlider.fillAmount = val;

        // While the begin window is open, only the bar moves so the new-version text stays
        // readable. The first progress after it removes the countdown timer and switches to
        // percentage text.
        if(ShowBeginTime > 0) return;
        RemoveBeginTimer();
        infoTxt.text = "正在更新... " + ((int)(mSlider.fillAmount * 1000) / 10).ToString() + "%";
    }

    public void OnResUpdateOK(object o)
    {
        RemoveBeginTimer();
        
        mSlider.fillAmount = 1; infoTxt.text = "正在加载中... ";
        versionTxt.text = "当前版本：" + PlayerPrefs.GetString("wkversion", "");
        // The payload must be a boxed int; 0 comes from OnShow when hot fixes are off.
        int updateVersion = (int)o;
        // For an applied update in resource mode 1, an existing game adapter means only the toggle
        // pair is reset and no start timer is created. Otherwise the manifest and data bundles are
        // unloaded and ResourceManager is reinitialised before the game starts.
        if (updateVersion == 1 && AppConst.resourceMode == 1)
        {
            if(ILCodeMain._gameAdapter != null)
            {
                if (obj1 != null && obj2 != null)
                {
                    obj1.SetActive(true);
                    obj2.SetActive(false);
                }
                return;
            }

            ResourceManager.instance.UnloadAssetBundle("assetbundle", "manifest", true);
            ResourceManager.instance.UnloadAssetBundle("data_data", "data", true);
            ResourceManager.instance.OnInit();
            DaDianSystem.DaDian(new { key = "OnResUpdateOK", data = "OnResUpdateOK:" + versionTxt.text}, "wolf_game", "wolf_game");
        }
        
        m_Tm = TimerManager.Instance.CreateTimer(TimerType.FrameTime, false, 0.5f, OnTimer);
    }

    public void OnResUpdateBegin(object o)
    {
        string newV = (string)o;
        infoTxt.text = "检测到新版本，更新中... ";
        versionTxt.text = "即将更新到 " + newV + " 版本";

        // Restarting the window at 0.5 seconds holds this text that long; OnBeginTimer subtracts
        // each frame's delta from it.
        ShowBeginTime = 0.5f;
        mBeginTimer = TimerManager.Instance.CreateTimer(TimerType.FrameTime, true, 0.001f, OnBeginTimer);
        
        string oldVersion = PlayerPrefs.GetString("wkversion", "");
        DaDianSystem.DaDian(new { key = "OnResUpdateBegin", data = "OnResUpdateBegin:oldVersion===" + oldVersion + "newversion===" + newV }, "wolf_game", "wolf_game");
    }

    void OnBeginTimer()
    {
        ShowBeginTime -= Time.deltaTime;
    }

    void RemoveBeginTimer()
    {
        // The null check makes calls after the first do nothing.
        if (mBeginTimer != null)
        {
            TimerManager.Instance.RemoveTimer(mBeginTimer);
            mBeginTimer = null;
        }
    }
}
