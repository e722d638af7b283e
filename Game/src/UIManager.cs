/*
 * Front end for the game's UI windows. UIManager is a scene singleton that owns a HallUIController
 * and a WolfKillUIController, and it forwards open, close and query calls to whichever one matches
 * AppConst.gameType. DlgSystem records one window being loaded through ResourceManager and calls
 * back when its prefab arrives. UIManager keeps these records by name in a dictionary that callers
 * fill and query. OpenParamC only carries the arguments for opening a window. Both controllers are
 * created in Start, so the forwarding calls depend on Start having run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;

/// <summary>
/// UI窗口打开参数
/// </summary>
public class OpenParamC
{
    /// <summary>
    /// UI窗体是否开启
    /// </summary>
    public int openOrClose;

    /// <summary>
    /// 窗口显示轴
    /// </summary>
    public UnityEngine.Transform m_Trs;

    /// <summary>
    /// 打开窗口后想要处理的事件
    /// </summary>
    public Action<UISystem> m_Act;
    /// <summary>
    /// 组件初始化后处理事件，用于win处理自己对应的UIView
    /// </summary>
    public Action<UISystem> onAwake;

    /// <summary>
    /// 是否是界面全屏UI,全屏UI打开时会把上一个UI移除
    /// </summary>
    public bool isUIFull = false;

    /// <summary>
    /// 窗口名
    /// </summary>
    public string mzName = "";

    /// <summary>
    /// 动画类型
    /// </summary>
    public string tp = "";

    /// <summary>
    /// UI窗口打开参数构造函数
    /// </summary>
    /// <param name="isFull">是否是界面全屏UI,全屏UI打开时会把上一个UI移除</param>
    /// <param name="Oc">UI窗体是否开启</param>
    /// <param name="Name">窗口名</param>
    /// <param name="onAwake">打开窗口后想要处理的事件</param>
    /// <param name="act">组件初始化后处理事件，用于win处理自己对应的UIView</param>
    /// <param name="tr">窗口显示轴</param>
    /// <param name="t">动画类型</param>
    public OpenParamC(bool isFull, int Oc, string Name, System.Action<UISystem> onAwake, System.Action<UISystem> act, UnityEngine.Transform tr, string t)
    {
        isUIFull = isFull;
        openOrClose = Oc;
        mzName = Name;
        this.onAwake = onAwake;
        m_Act = act;
        m_Trs = tr;
        tp = t;
    }
}

/// <summary>
/// Per-window record: construction starts loading the prefab named by the window name, and OnLoad
/// hands the loaded object to the stored callback.
/// </summary>
public class DlgSystem
{
    /// <summary>
    /// 窗体名
    /// </summary>
    public string mz_UIName;

    /// <summary>
    /// 窗体相对的系统
    /// </summary>
    public UISystem m_System;

    /// <summary>
    /// 窗口显示轴
    /// </summary>
    public Transform m_Trs;

    /// <summary>
    /// 窗口实例对象
    /// </summary>
    public GameObject m_GameObj;

    /// <summary>
    /// 窗口加载器
    /// </summary>
    public ResLoader m_Loader;

    private OnDlgLoadFunc m_F;

    /// <summary>
    /// 打开窗口后想要处理的事件
    /// </summary>
    public Action<UISystem> m_Act;
    /// <summary>
    /// 组件初始化后处理事件，用于win处理自己对应的UIView
    /// </summary>
    public Action<UISystem> onAwake;

    /// <summary>
    /// 是否是界面全屏UI,全屏UI打开时会把上一个UI移除
    /// </summary>
    public bool isFull;

    /// <summary>
    /// isFull always starts false here. The window name is passed as both names to CreateLoader,
    /// and OnLoad is registered as the completion callback with an extra argument of false.
    /// </summary>
    public DlgSystem(string Name, OnDlgLoadFunc F, System.Action<UISystem> onAwake, System.Action<UISystem> act, Transform tr)
    {
        isFull = false;
        mz_UIName = Name;
        m_F = F;
        this.onAwake = onAwake;
        m_Act = act;
        m_Trs = tr;
        //获取窗口加载器
        m_Loader = ResourceManager.instance.CreateLoader(AssetType.GameObject, mz_UIName, mz_UIName, OnLoad, new object[] { false });
    }

    /// <summary>
    /// 窗口加载
    /// </summary>
    /// <param name="obj">加载资源</param>
    public void OnLoad(UnityEngine.Object obj)
    {
         // A loaded object that is not a GameObject leaves m_GameObj null, yet the callback still
         // runs.
         m_GameObj = obj as GameObject;
        if (m_F != null)
        {
            //创建窗口预制体
            m_F(this);
        }
    }

    /// <summary>
    /// Clears the previous loader before starting a new one; onAwake, isFull and m_System keep
    /// their current values.
    /// </summary>
    public void Reload(string Name, OnDlgLoadFunc F, System.Action<UISystem> act, UnityEngine.Transform tr)
    {
        if (m_Loader != null)
            m_Loader.Clear();

        mz_UIName = Name;
        m_F = F;
        m_Act = act;
        m_Trs = tr;
        m_Loader = ResourceManager.instance.CreateLoader(AssetType.GameObject, mz_UIName, mz_UIName, OnLoad, new object[] { false });
    }

    /// <summary>
    /// Resets the record for reuse; onAwake and isFull are left unchanged.
    /// </summary>
    public void Clear()
    {
        mz_UIName = "";
        m_System = null;
        m_Trs = null;
        m_GameObj = null;
        if (m_Loader != null)
            m_Loader.Clear();
        m_Loader = null;
        m_F = null;
        m_Act = null;
    }

}

/// <summary>
/// 绝杀UI管理
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    /// <summary>
    /// UI绘制父节点
    /// </summary>
    private UnityEngine.Transform _UIRoot;

    //获取当前摄像头
    public UnityEngine.Camera _UICamera { get; private set; }
    //UI事件
    private EventSystem _eventSystem;

    private UISystem m_CurAutUISystem;

    private WolfKillUIController wolfKillController;
    private HallUIController hallController;
    /// <summary>
    /// Picks WolfKillUIController only when gameType is WolfKill; every other value routes to
    /// HallUIController.
    /// </summary>
    private IUIController uiController => AppConst.gameType != EGameType.WolfKill ? hallController : wolfKillController;
    private Dictionary<string, DlgSystem> _UIListByName;
    /// <summary>
    /// 获取EventSystem
    /// </summary>
    public EventSystem eventSystem
    {
        get
        {
            // Looked up from EventSystem.current on first use, and looked up again on later reads
            // while it is still null.
            if (_eventSystem == null)
            {
                _eventSystem = EventSystem.current;
            }
            return _eventSystem;
        }
    }
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Sets the UI root to this object's transform and builds and initialises both controllers.
        // The camera comes from a child named UICamera under UIRoot.instance, which is required
        // here.
        _UIRoot = transform;
        _UIListByName = new Dictionary<string, DlgSystem>();
        hallController = new HallUIController();
        wolfKillController = new WolfKillUIController();
        hallController.Init(this);
        wolfKillController.Init(this);
        UnityEngine.Transform tr = UIRoot.instance.transform.Find("UICamera");
        _UICamera = tr.GetComponent<UnityEngine.Camera>();
        _UICamera.allowHDR = false;
    }

    public void SetDlgSystem(string uiName, DlgSystem dlgSystem)
    {
        if (dlgSystem == null)
        {
            // Passing null unregisters the name instead of storing a null entry.
            _UIListByName.Remove(uiName);
        }
        else
        {
            _UIListByName[uiName] = dlgSystem;
        }
    }

    public bool TryGetDlgSystem(string uiName, out DlgSystem dlgSystem)
    {
        // Null entries found on lookup are pruned and reported as absent.
        if (_UIListByName.TryGetValue(uiName, out dlgSystem))
        {
            if (dlgSystem == null)
            {
                _UIListByName.Remove(uiName);
            }
            return dlgSystem != null;
        }
        return false;
    }

    void Update()
    {
        // Both controllers are updated every frame, regardless of which one is active.
        hallController?.Update();
        wolfKillController?.Update();
    }

    public IUIController GetHallUIController()
    {
        return  hallController;
    }

    public WolfKillUIController GetWolfKillUIController()
    {
        return wolfKillController;
    }
    #region UI窗口相关

    public void Open(string uiName, Action<UISystem> onAwake, Action<UISystem> act, Transform trs = null, string tp = "")
    {
        // Does nothing when the active controller is null, for example before Start.
        uiController?.Open(uiName, onAwake, act, trs, tp);
    }

    public void ClearStack()
    {
        uiController.ClearStack();
    }

    public void Close(UISystem uiSystem, bool opPeek = true)
    {
        if (uiSystem != null)
        {
            // Only logs an extra trace for the window named DlgWkWait; closing proceeds the same
            // way for every window.
            if (uiSystem.uiName == "DlgWkWait")
            {
                Debugger.Log("DlgWKWait TimerStart BeginClose_001");
            }
        }
        uiController.Close(uiSystem, opPeek);
    }

    public void Close(string uiName, bool opPeek = true)
    {
        uiController.Close(uiName, opPeek);
    }

    public bool IsUIOpen(string uiName)
    {
        return uiController.IsUIOpen(uiName);
    }

    public void UnloadAllUI(bool cacheBlur = true)
    {
        try
        {
            // Unloads both controllers, then handles every window registered by name. Each one is
            // detached from its parent, runs OnHide(1) if active, is destroyed at once, and has
            // its record cleared. Exceptions are caught and discarded, so a failure partway leaves
            // the remaining steps undone.
            wolfKillController.UnloadAllUI(cacheBlur);
            hallController.UnloadAllUI(cacheBlur);

            foreach (var item in _UIListByName)
            {
                var uiSystem = item.Value.m_System;
                if (uiSystem != null)
                {
                    uiSystem.transform.SetParent(null);
                    if (uiSystem.gameObject.activeSelf)
                        uiSystem.OnHide(1);
                    Debugger.LogWarning("ClearUI___" + uiSystem.gameObject.name);
                    DestroyImmediate(uiSystem.gameObject);
                }
                item.Value.Clear();
            }
            _UIListByName.Clear();

        }
        catch (System.Exception)
        {
        }
    }

    public void CloseAllUI()
    {
        wolfKillController.CloseAllUI();
        hallController.CloseAllUI();
        // After both controllers close their own windows, the registered windows are closed
        // through the active controller only.
        foreach (var item in _UIListByName)
        {
            var uiSystem = item.Value;
            if (uiSystem != null)
            {
                Close(uiSystem.m_System);
            }
        }
    }

    public UnityEngine.Transform GetUIRoot()
    {
        return _UIRoot;
    }

    public UnityEngine.Camera GetUICamera()
    {
        return _UICamera;
    }

    public UnityEngine.Canvas GetCanvas()
    {
        return _UIRoot.GetComponent<UnityEngine.Canvas>();
    }

    public int GetShowUINum()
    {
        return uiController.GetShowUINum();
    }

    /// <summary>
    /// 设置UIBG
    /// </summary>
    /// <param name="enable"></param>
    public void SetBg(bool enable)
    {
        // Toggles the second entry of UIRoot.instance.Objs.
        UIRoot.instance.Objs[1].SetActive(enable);

    }

    private void OnDestroy()
    {
        // Only the controller active at destruction time is notified.
        uiController.OnDestroy();
    }

    public void CloseGameUI(string tp)
    {
        // Ignored unless the WolfKill game type is active.
        if (AppConst.gameType == EGameType.WolfKill)
            uiController.CloseGameUI(tp);
    }
    #endregion


    /// <summary>
    /// 获取当前窗口
    /// </summary>
    /// <returns></returns>
    public UISystem GetCurrentBase()
    {
        // Hall-only queries: these return null or do nothing while the WolfKill controller is
        // active.
        if (uiController is HallUIController hall)
        {
            return hall.GetCurrentBase();
        }
        return null;
    }

    public void GoBack(bool closeCurrent = true)
    {
        if (uiController is HallUIController hall)
        {
            hall.GoBack(closeCurrent);
        }
    }

    public UISystem GetCurrentEscUI()
    {
        if (uiController is HallUIController hall)
        {
            return hall.GetCurrentEscUI();
        }
        return null;
    }

    public void HideAllHall()
    {
        hallController.HideAll();
    }

    public void CloseCurrentBase()
    {
        if (uiController is HallUIController hall)
        {
            hall.CloseCurrentBase(true);
        }
    }

    public int GetStackCount()
    {
        // Zero when no controller is available.
        return uiController == null ? 0 : uiController.GetStackCount();
    }

    public int GetPopCount()
    {
        return uiController == null ? 0 : uiController.GetPopCount();
    }
}
