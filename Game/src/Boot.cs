/*
 * Bootstraps the app. Awake keeps this object and UIRoot across scene loads, loads file tables,
 * and runs Step_Init, which attaches the manager components to this GameObject. Init, guarded to
 * run once, starts Bootstrap. Bootstrap waits for UpdateManager, runs the hot-update step when
 * enabled, and copies three data files from the package path into the resources path. Step_Load
 * then initialises resources, the IL code layer, networking and audio before calling DoInit. Each
 * frame, Update forwards OnUpdate to the IL layer and runs at most one action queued through
 * AddMainThreadAction under ms_lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GameCode.Scripts.Manager;
using LitJson;
using Selrevio.Mgr;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

/// <summary>
/// 初始化类
/// </summary>
public class Boot : MonoBehaviour {
    /// <summary>
    /// Unix epoch in UTC, the base that ToTimetag measures from.
    /// </summary>
    private static readonly DateTime StartedDateTime = new (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    /// <summary>
    /// Queued unit of work: an object callback and a string callback sharing one parameter.
    /// </summary>
    public class MTFunc
    {
        public Action<object> f;
        public Action<string> sf;
        public object param;

        public MTFunc(Action<object> ff, Action<string> sff, object p)
        {
            f = ff;
            sf = sff;
            param = p;
        }
        /// <summary>
        /// Calls each delegate that is set. The string one gets param cast with as, so a non-string
        /// param arrives as null.
        /// </summary>
        public void DoAction()
        {
            if (f != null)
            {
                f(param);
            }
            if (sf != null)
            {
                sf(param as string);
            }
        }
    }
    /// <summary>
    /// Update and AddMainThreadAction touch this list only while holding ms_lock.
    /// </summary>
    public static List<MTFunc> ms_MainThreadFuncLst = new List<MTFunc>();
    public static object ms_lock = new object();
    public static long ToTimetag(DateTime dateTime) {
        // Milliseconds since the epoch. Ticks are 100 ns, so dividing by 10000 gives ms; one
        // second after the epoch is 10,000,000 ticks, which gives 1000.
        return (dateTime.ToUniversalTime().Ticks - StartedDateTime.Ticks)/10000;
    }
    AssetsUpdate _assetsUpdate;

    /// <summary>
    /// 游戏类
    /// </summary>
    public EGameType GameType = EGameType.WolfKill;


    #region 初始化
    public static Boot instance;
    // 框架初始化
    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);  //防止销毁自己
        // UIRoot is kept alive alongside this object; Step_Init later looks up Layer_GM/Fps under
        // it.
        DontDestroyOnLoad(GameObject.Find("UIRoot"));
        Application.runInBackground = true;
      
        GraphicQuality.Init();
        FilePathName.Instance.LoadFilesDic(0);
        FilePathName.Instance.LoadFilesDic(1);
        FilePathName.Instance.LoadFilesDic(2);
        // 设置屏幕永不休眠
        Screen.sleepTimeout = SleepTimeout.NeverSleep;     
        // Manager components are attached here during Awake, before Init can start Bootstrap.
        InitBefore();
    }
    private void InitBefore()
    {
        float sT = Time.time;
        Step_Init();
        float eT = Time.time;
        Debugger.LogWarning("use time .Step_Init.............." + (eT - sT), LogChannel.Default);
    }

    private bool _IsInit = false;
    /// <summary>
    /// Only the first call starts Bootstrap; later calls return at once.
    /// </summary>
    public void Init()
    {

        if (_IsInit) return;
        _IsInit = true;
        StartCoroutine(Bootstrap());
    }
    private IEnumerator Bootstrap()
    {
       
        // Polls every 0.1 s until UpdateManager.instance is set. UpdateManager is added in
        // Step_Init.
        while (UpdateManager.instance == null)
        {
            yield return new WaitForSeconds(0.1f);

        }
        float sT = Time.time;
        // Hot update is skipped in Editor resource mode or when hot-fix is off.
        if (AppConst.resourceMode != ResourceMode.Editor && AppConst.msHotFixOpen)
            yield return Step_Update();
        float eT = Time.time;
        Debugger.LogWarning("use time .Step_Update.............." + (eT - sT), LogChannel.Default);
        
        if (!Directory.Exists(AppConst.resourcesPath))
        {

            Directory.CreateDirectory(AppConst.resourcesPath);
        }
        
        string fname = AppConst.packagePath + "HallData.bytes";
        string nfname = AppConst.resourcesPath + "HallData.bytes";

        // With hot-fix off, any existing copy is deleted so the packaged file is copied fresh.
        // With it on, an existing copy is kept.
        if (!AppConst.msHotFixOpen && File.Exists(nfname))
        {
            File.Delete(nfname);
        }
        if (!File.Exists(nfname))
        {
            WWW w3 = new WWW(fname);
            yield return w3;
            if (!string.IsNullOrEmpty(w3.error))
            {
                Debugger.LogError("ConfData copy error----" + w3.error);
            }
            Debugger.Log("copy database start HallData");
            if (w3.bytes == null)
            {
                File.Create(nfname);
            }
            else
            {
                File.WriteAllBytes(nfname, w3.bytes);
            }
            Debugger.Log("copy database ok HallData");
        }

        // Same copy rule as HallData, applied to CommonData.
        fname = AppConst.packagePath + "CommonData.bytes";
        nfname = AppConst.resourcesPath + "CommonData.bytes";
        if (!AppConst.msHotFixOpen && File.Exists(nfname))
        {
            File.Delete(nfname);
        }
        if (!File.Exists(nfname))
        {
            WWW w3 = new WWW(fname);
            yield return w3;
            if (!string.IsNullOrEmpty(w3.error))
            {
                Debugger.LogError("ConfData copy error----" + w3.error);
            }
            Debugger.Log("copy database start CommonData");
            if (w3.bytes == null)
            {
                File.Create(nfname);
            }
            else
            {
                File.WriteAllBytes(nfname, w3.bytes);
            }
            Debugger.Log("copy database ok CommonData");
        }

        // Same copy rule again, for WolfKillData.
        fname = AppConst.packagePath + "WolfKillData.bytes";
        nfname = AppConst.resourcesPath + "WolfKillData.bytes";
        if (!AppConst.msHotFixOpen && File.Exists(nfname))
        {
            File.Delete(nfname);
        }
        if (!File.Exists(nfname))
        {
            WWW w3 = new WWW(fname);
            yield return w3;
            if (!string.IsNullOrEmpty(w3.error))
            {
                Debugger.LogError("ConfData copy error----" + w3.error);
            }
            Debugger.Log("copy database start WolfKillData");
            if (w3.bytes == null)
            {
                File.Create(nfname);
            }
            else
            {
                File.WriteAllBytes(nfname, w3.bytes);
            }
            Debugger.Log("copy database ok WolfKillData");
        }

        sT = Time.time;
        yield return Step_Load();
        eT = Time.time;
        Debugger.LogWarning("use time .Step_Load.............." + (eT - sT), LogChannel.Default);
    }
    /// <summary>
    /// Yields each frame until UpdateManager reports isFinish. It then unloads the manifest and
    /// data bundles, destroys the UpdateManager component and stops ThreadManager.
    /// </summary>
    private IEnumerator Step_Update()
    {
        Debugger.Log("<Boot> 资源更新开始!");
        
        UpdateManager.instance.BeginUpdate();

        while (!UpdateManager.instance.isFinish)
        {
            yield return 0;
        }
        ResourceManager.instance.UnloadAssetBundle("assetbundle", "manifest", true);
        ResourceManager.instance.UnloadAssetBundle("data_data", "data", true);
        ResourceManager.instance.UnloadUnused();

        Debugger.Log("<Boot> 资源更新结束!");


        UnityEngine.Object.Destroy(UpdateManager.instance);
        ThreadManager.instance.Stop();
    }

    /// <summary>
    /// ResourceManager.OnInit runs again here, after any update. The IL layer's Init is awaited
    /// before networking and audio start, and DoInit hands control to that layer at the end.
    /// </summary>
    private IEnumerator Step_Load()
    {
        Debugger.Log("<Boot> 资源加载开始!");

        ResourceManager.instance.OnInit(); //初始化管理器
       
        yield return ILCodeHelper.Get().Init(GameType);

        NetworkManager.instance.Init();//网络初始化

        yield return null;
        AudioManager.instance.InitMixer();

        Debugger.Log("<Boot> 资源加载结束!");
        
        ILCodeHelper.Get().DoFunc("DoInit");
        
        Utils.Add<ClickEffect>(gameObject);
    }

    #endregion


    #region 共有函数
    /// <summary>
    /// 添加管理器
    /// </summary>
    void Step_Init()
    {
        // Name built from day, hour, minute and second with no padding, e.g. day 3 at 14:05:09
        // gives resourceIndex31459.txt.
        AppConst.ms_FileIndexName = string.Format("resourceIndex{0}{1}{2}{3}.txt", DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
        AppConst.Init();
        // Logging is created after AppConst.Init and before the first Log call below.
        Debugger.Create(AppConst.logPath, AppConst.EnableLog);
        Debugger.Log("<Boot> 初始化开始!");
        AppConst.lngType = 1;

        if (AppConst.devModel == 1)
        {
            Debugger.LoadIngameDebugConsole();
        }
        else
        {
            Debugger.DestroyIngameDebugConsole();
        }

        // ResourceManager is added and initialised before Localization and the QR code setup run.
        Utils.Add<ResourceManager>(gameObject);
        Utils.Add<TimerManager>(gameObject);
        Utils.Add<FrameListener>(gameObject);
        Utils.Add<HttpLoad>(gameObject);
        ResourceManager.instance.OnInit(); //初始化管理器
        Localization.Init();
        GameQRcode.Init();
        Utils.Add<NetworkManager>(gameObject);
        Utils.Add<UpdateManager>(gameObject);
        Utils.Add<ThreadManager>(gameObject);
        Utils.Add<SocketMgr>(gameObject);
        Utils.Add<StatusBarController>(gameObject);
        Utils.Add<TextureLoader>(gameObject);
        Utils.Add<AudioRecorder>(gameObject);
        // Adds CameraManager only when no instance exists yet.
        if (CameraManager.Inst == null)
        {
            Utils.Add<CameraManager>(gameObject);
        }
        Utils.Add<BuglyMgr>(gameObject);
        if (AppConst.devModel == 1)
        {
            // -1 leaves the frame rate at the platform default.
            Application.targetFrameRate = -1;
            GameObject.Find("UIRoot").transform.Find("Layer_GM/Fps").gameObject.SetActive(true);
        }
        Singleton<RALBETORListener>.GetInstance().Init();
        Debugger.Log("<Boot> 初始化结束!");
    }
    /// <summary>
    /// 测试
    /// </summary>
    public void SetUpdateBegin()
    {
        _assetsUpdate.UpdateBegin();
    }

    #endregion
    /// <summary>
    /// Takes at most one queued action per frame in FIFO order, so N queued actions need N frames.
    /// The action runs outside the lock, so it can queue more work without blocking itself.
    /// </summary>
    private void Update()
    {
        ILCodeHelper.Get().DoFunc("OnUpdate");
        MTFunc f = null;
        lock (ms_lock)
        {
            if (ms_MainThreadFuncLst != null && ms_MainThreadFuncLst.Count > 0)
            {
                f = ms_MainThreadFuncLst[0];
                ms_MainThreadFuncLst.RemoveAt(0);
            }
        }
        if(f != null)
        {
            f.DoAction();
        }
    }

    private void FixedUpdate()
    {
        ILCodeHelper.Get().DoFunc("OnFixedUpdate");
       
    }

    private void UpdateUI(string hintText, string hintText2, string hintText3, float perc)
    {
        _assetsUpdate.UpdateProgress(hintText, hintText2, hintText3, perc);
    }

    private void ErrorUI(string Str)
    {
        _assetsUpdate.SetErrorText(Str);
    }
    private void OnApplicationQuit()
    {
        Debugger.Close();
        ILCodeHelper.Get().DoFunc("OnApplicationQuit");
    }
    private void OnDestroy()
    {
        ILCodeHelper.Get().DoFunc("OnDestroy");
    }


    #region 辅助
    /// <summary>
    /// 重启游戏刷新用
    /// </summary>
    public static void ReBoot()
    {
        // Reloads the Game scene; objects marked DontDestroyOnLoad, this one included, survive it.
        SceneManager.LoadScene("Game");
    }
    /// <summary>
    /// Requests the server-list host with a 10-second timeout and logs an error on failure.
    /// </summary>
    public IEnumerator GetHost(string Uids)
    {
        var httpwww = UnityWebRequest.Get(AppConst.webServerListHost);
        httpwww.timeout = 10;
        yield return httpwww.SendWebRequest();
        if (httpwww.error != null)
        {
            Debugger.LogError("<Login> 获取服务器失败：" + AppConst.webServerListHost);
            yield break;
        }
        string ret = httpwww.downloadHandler.text;
    }
    /// <summary>
    /// Joins processor type, device name and device id with "..." and lower-cases the result.
    /// </summary>
    public string GetCpuInfo()
    {
        string sCpuInfo;
        sCpuInfo = SystemInfo.processorType;

        sCpuInfo += "..." + SystemInfo.deviceName;
        sCpuInfo += "..." + SystemInfo.deviceUniqueIdentifier;
        return sCpuInfo.ToLower();
    }
    /// <summary>
    /// Callable from any thread; the action runs later on the main thread from Update.
    /// </summary>
    public static void AddMainThreadAction(Action<object> f, Action<string> ff, object O)
    {
        lock (ms_lock)
        {
            ms_MainThreadFuncLst.Add(new MTFunc(f, ff, O));
        }
    }
    #endregion
}
