/*
 * Runs the hall side of the app: DoFunc takes a handler name from ILParams.msz_FuncName and routes
 * it to lifecycle, network message and dialog handlers, which read their arguments from the
 * ILParams lists the caller fills beforehand. DoInit sets the resolution and, inside
 * SkRoot.Start's callback, loads the hall scene, registers and initialises modules, opens the
 * common and hall SQLite databases, starts the modules and then quick-starts the game type chosen
 * by Boot. A game is loaded from a "<gameType>.dll.bytes" assembly, and the first concrete
 * IGameAdapter class in it is instantiated, wired to hall callbacks, started, then updated each
 * frame and stopped on destroy or quit.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Common;
using DG.Tweening;
using Hall;
using ILCode.Common;
using NIMAudio;
using SelveVia;
using IxsaRa;
using SqliteDriver;
using Selrevio;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class ILCodeMain : LE_Single<ILCodeMain>
{
    #region Public Fields

    /// <summary>
    /// Once set, later CreateGame calls reuse this adapter instead of loading the assembly again;
    /// StopGame does not clear it.
    /// </summary>
    public static IGameAdapter _gameAdapter;

    /// <summary>
    /// Set to 1 by CreateGame; nothing here resets it.
    /// </summary>
    public static int msInGameIndex;
    private static ModuleManager _moduleManager;
    private static SQLiteHelper _commonSqLiteHelper;
    private static SQLiteHelper _sqLiteHelper;

    #endregion


    /// <summary>
    /// Created on first access, so InitMod, StartMod, ClearMod, OnUpdate and OnFixedUpdate all work
    /// on the same instance.
    /// </summary>
    public static ModuleManager ModuleManager
    {
        get
        {
            if (_moduleManager == null)
            {
                _moduleManager = new ModuleManager();
            }

            return _moduleManager;
        }
    }

    #region Main Functions


    /// <summary>
    /// An exception thrown by any handler is caught here, dispatched as "OnILCodeMainException"
    /// with its text and logged, so it does not reach the host; an unknown name does nothing.
    /// </summary>
    public static void DoFunc()
    {
        try
        {
            switch (ILParams.msz_FuncName)
            {
                case "DoInit":
                    DoInit();
                    break;
                case "OnDestroy":
                    OnDestroy();
                    break;
                case "OnUpdate":
                    OnUpdate();
                    break;
                case "OnFixedUpdate":
                    OnFixedUpdate();
                    break;
                case "DoMsg":
                    DoMsg();
                    break;

                case "UIOnShow":
                    UIOnShow();
                    break;
                case "UIOnHide":
                    UIOnHide();
                    break;
                case "UIOnEvent":
                    UIOnEvent();
                    break;
                case "UIOnDestroy":
                    UIOnDestroy();
                    break;

                case "DoEvent":
                    DoEvent();
                    break;
                case "OnApplicationQuit":
                    DoOnApplicationQuit();
                    break;
                case "OnFocusOn":
                    DoOnFocusOn();
                    break;
            }
        }
        catch (Exception e)
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnILCodeMainException", e.ToString());
            Debugger.LogError(e.ToString());
        }
    }

    public static void DoEvent()
    {
        
    }

    /// <summary>
    /// Stops the running game first, then disconnects both socket managers, calls NimSdkClean on
    /// the TW_NimMod singleton and uninitialises AudioAPI.
    /// </summary>
    public static void DoOnApplicationQuit()
    {
        if (_gameAdapter != null)
        {
            _gameAdapter.StopGame();
        }

        NetManager.Inst.DisConnect();
        CommonSocketMgr.instance.DisConnect();
        IxsaRa.Singleton<TW_NimMod>.Inst.NimSdkClean();
        AudioAPI.UninitModule();
    }

    public static void DoOnFocusOn()
    {
        // The unboxing cast needs the first system parameter to be a boxed int; anything else
        // throws, and DoFunc catches it.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnFocusOn", (int)ILParams.ms_SysParamList[0]);
    }


    public static void DoInit()
    {
        ResourceUtils.SetResolution();
        // Inside the callback, modules are added and initialised before the databases open, and
        // StartMod runs only after both databases and the handlers are set up, followed by the
        // quick start.
        SkRoot.Start(Boot.instance.gameObject, () =>
        {
            SkRoot.Scene.LoadScene("Hall");
            var basePath = Application.dataPath + "/../Config/";
            basePath = AppConst.resourcesPath;
            LE_Single<ILCodeMain>.Get().InitMod();
            _commonSqLiteHelper = SqliteManager.Initialize(EDataTableType.TB_COMMON, basePath + "CommonData.bytes", Debugger.Log,
                Debugger.LogError);
            _sqLiteHelper = SqliteManager.Initialize(EDataTableType.TB_HALL, basePath + "HallData.bytes", Debugger.Log,
                Debugger.LogError);
            H5MsgHandler.Init();
            AndroidDataHandler.instance.UploadAndroidData(false);
            LE_Single<ILCodeMain>.Get().StartMod();
            QuickStartGame(Boot.instance.GameType);
        });
        // Removed again by OnDestroy.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CloseDlgWolfLoad", CloseDlgWolfLoad);
    }

    private static void CloseDlgWolfLoad(object a)
    {
        UIManager.instance.HideAllHall();
    }

    /// <summary>
    /// Coroutine that prepares the hall UI for the game, waits for the end of the frame, then
    /// either restarts the stored adapter or loads the game assembly and creates one.
    /// </summary>
    public static IEnumerator CreateGame(EGameType gameType)
    {
        Debugger.Log($"-----ILCodeMain::CreateGame {gameType}");
        DlgFloat._ins.RealClose();
        AppConst.gameType = gameType;
        msInGameIndex = 1;
        UIRoot.instance.ShowBg();
        StatusBarController.Inst.Hide();
        // The check keeps repeated game entries from adding a second ScreenClickEffect.
        if (UIRoot.instance.Objs[0].GetComponent<ScreenClickEffect>() == null)
        {
            UIRoot.instance.Objs[0].AddComponent<ScreenClickEffect>();
        }


        yield return new WaitForEndOfFrame();


        if (_gameAdapter != null)
        {
            RegisterGameEvent(gameType);
            _gameAdapter.StartGame();
            yield break;
        }

        var dllPath = AppConst.resourcesPath + gameType + ".dll.bytes";
        if (!File.Exists(dllPath))
        {
            dllPath = AppConst.packagePath + gameType + ".dll.bytes";
        }
        else
        {
            dllPath = "file://" + AppConst.resourcesPath + gameType + ".dll.bytes";
        }

        Debugger.LogError("wolf dll +" + dllPath);

        WWW w33 = new WWW(dllPath);
        yield return w33;

        // On a load error the coroutine ends with _gameAdapter still null, so the next call tries
        // to load again.
        if (!string.IsNullOrEmpty(w33.error))
        {
            Debugger.LogError("dll load error----" + w33.error);
            yield break;
        }

        Assembly assem = Assembly.Load(w33.bytes);

        // First throws if no concrete class implements IGameAdapter; the exception surfaces from
        // the coroutine, outside DoFunc's try block.
        Type type = assem.GetTypes().First(t => t.GetInterfaces().Contains(typeof(IGameAdapter)) && t.IsClass);
        Debugger.Log("WolfKill TYPE:" + type?.ToString());
        // Activator.CreateInstance needs a public parameterless constructor on the adapter type.
        _gameAdapter = (IGameAdapter)Activator.CreateInstance(type);

        if (_gameAdapter != null)
        {
            RegisterGameEvent(gameType);
            _gameAdapter.StartGame();
        }
        else
        {
            Debugger.LogError("adapter is null");
        }

        yield return null;
    }

    public static void StartGame(EGameType gameType)
    {
        Debugger.Log($"-----ILCodeMain::StartGame {gameType}");
        // The coroutine runs on Boot's MonoBehaviour, so it stops if that object is disabled or
        // destroyed.
        Boot.instance.StartCoroutine(CreateGame(gameType));
    }

    /// <summary>
    /// Three paths: with quick start off, the login dialog opens and no game starts; with hot fix
    /// on and an update needed, the game starts from the update dialog's callback; otherwise it
    /// starts at once. Each path adds AgoraManager via GetOrAddComponent, so it exists only once.
    /// </summary>
    private static void QuickStartGame(EGameType gameType)
    {
        Debugger.Log($"-----ILCodeMain::QuickStartGame {gameType} {AppConst.isQuickStartGame}");

        if (!AppConst.isQuickStartGame)
        {
            // The result is only logged on this path.
            bool updateFlag = DlgMainUpdate.QuickCheckNeedUpdate();
            Debugger.Log($"-----ILCodeMain::QuickStartGame {gameType} {AppConst.isQuickStartGame} {AppConst.msHotFixOpen} {updateFlag}");
            Debugger.LogError("-----ILCodeMain::QuickStartGame 未执行热更新流程");
            DlgLogin._ins.Open(null);
            Boot.instance.gameObject.GetOrAddComponent<AgoraManager>();
            return;
        }

        if (AppConst.msHotFixOpen && DlgMainUpdate.QuickCheckNeedUpdate())
        {
            Action call = () =>
            {
                UIRoot.instance.ShowBg();
                Boot.instance.StartCoroutine(CreateGame(gameType));
                Boot.instance.gameObject.GetOrAddComponent<AgoraManager>();
            };
            Debug.LogError("----DlgMainUpdate._ins.Open");
            DlgMainUpdate._ins.Open(call);
        }
        else
        {
            UIRoot.instance.ShowBg();
            Boot.instance.StartCoroutine(CreateGame(gameType));
            Boot.instance.gameObject.GetOrAddComponent<AgoraManager>();
        }
    }


    /// <summary>
    /// Only WolfKill is handled; any other type throws ArgumentOutOfRangeException, which inside
    /// CreateGame ends the coroutine before StartGame runs.
    /// </summary>
    private static void RegisterGameEvent(EGameType gameType)
    {
        switch (gameType)
        {
            case EGameType.WolfKill:
                _gameAdapter.RegisterEvent(
                    Singleton<HallActionBinder>.Instance.BackToHallAct,
                    Singleton<HallActionBinder>.Instance.GetUserIDFunc,
                    Singleton<HallActionBinder>.Instance.GetUserGoldFunc,
                    Singleton<HallActionBinder>.Instance.GetDiamondFunc,
                    Singleton<HallActionBinder>.Instance.GetAmethystFunc,
                    Singleton<HallActionBinder>.Instance.GetCurrencyFunc,
                    Singleton<HallActionBinder>.Instance.GetCoinFunc,
                    Singleton<HallActionBinder>.Instance.GetUserCaptainFunc);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(gameType), gameType, null);
        }
    }

    /// <summary>
    /// Undoes DoInit: removes the event handler, closes both databases and stops the game, but
    /// keeps the adapter reference.
    /// </summary>
    private static void OnDestroy()
    {
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CloseDlgWolfLoad", CloseDlgWolfLoad);
        SqliteManager.CloseSql(EDataTableType.TB_HALL);
        SqliteManager.CloseSql(EDataTableType.TB_COMMON);
        _sqLiteHelper = null;
        _commonSqLiteHelper = null;
        if (_gameAdapter != null)
        {
            _gameAdapter.StopGame();
        }
    }

    /// <summary>
    /// Modules are updated before the game adapter each frame; the adapter is skipped while none is
    /// loaded.
    /// </summary>
    private static void OnUpdate()
    {
        ModuleManager.Update();
        _gameAdapter?.Update();
    }


    private static void OnFixedUpdate()
    {
        ModuleManager.FixedUpdate();
    }

    /// <summary>
    /// Modules are registered in this order, and ModuleManager.Init runs only after all of them are
    /// added.
    /// </summary>
    private void InitMod()
    {
        ModuleManager.AddModule(IxsaRa.Singleton<TW_LoginMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_GameMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_RoomMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_PlayerMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_HallMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_AcitivityMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_UserMessageMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_NimMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_ShopMode>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<RalbeTorMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_MidPageMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_GameUpdateMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_MusicPlayerMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_MemMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_PetMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_SquareMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_SongStageMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_KTVStageMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_KTVMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_MainUpdateMod>.Inst);
        ModuleManager.AddModule(IxsaRa.Singleton<TW_ChorusMod>.Inst);
        ModuleManager.Init();
    }

    private void StartMod()
    {
        ModuleManager.Start();
    }

    public void ClearMod()
    {
        ModuleManager.Clear();
    }


    public static void DoMsg()
    {
        // With `as`, a parameter that is not a RecvMsg gives null, and the next line then throws,
        // which DoFunc catches.
        RecvMsg read = ILParams.ms_SysParamList[0] as RecvMsg;
        // Precedence: m_Data when present, else a non-empty Data string, else the raw m_Bts bytes.
        if (read.m_Data != null)
        {
            AMessageProcess.DoMessageNet(read.ID, read.m_Data);
            return;
        }

        if (!string.IsNullOrEmpty(read.Data))
        {
            AMessageProcess.DoMessageStr(read.ID, read.Data);
            return;
        }

        AMessageProcess.DoMessageTcp(read.ID, read.m_Bts);
    }

    public static void Do2Back()
    {
    }

    public static void DoSDK()
    {
    }

    public static void UIOnShow()
    {
        DlgBase.OnDlgShow(ILParams.ms_SysParamList[0] as string);
    }

    public static void UIOnHide()
    {
        // The dialog name comes from the first system parameter and the extra values from the int
        // list, so the caller must fill both lists.
        DlgBase.OnDlgHide(ILParams.ms_SysParamList[0] as string, ILParams.ms_IntParamList[0]);
    }

    public static void UIOnEvent()
    {
        DlgBase.OnDlgEvent(ILParams.ms_SysParamList[0] as string, ILParams.ms_IntParamList[0], ILParams.ms_IntParamList[1],
            ILParams.ms_SysParamList[1]);
    }

    public static void UIOnDestroy()
    {
        DlgBase.OnDlgDestroy(ILParams.ms_SysParamList[0] as string);
    }

    #endregion
}
