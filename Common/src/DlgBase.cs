/*
 * Base class for script-side dialogs: LoadUI or LoadPrefab registers the dialog by name in the
 * static m_DlgDic and asks UIManager to open the UI, with OnAwake and OnLoad as load callbacks.
 * The static OnDlgShow, OnDlgHide, OnDlgEvent and OnDlgDestroy methods look dialogs up by that
 * name and forward show, hide, control events and destruction to the instance. A static name stack
 * and TopUIName record which dialog is on top. The back button reaches NativeBackBtnEvent through
 * the event manager for as long as the dialog is shown.
 */
using System.Collections.Generic;
using Game.Common;
using Sirenix.Utilities;
using UnityEngine;

public class DlgBase
{
    /// <summary>
    /// Registry key and UI name for this dialog; set by LoadPrefab, and Close and CloseUI do
    /// nothing while it is null or empty.
    /// </summary>
    public string mz_Name;

    public UISystem m_Dlg;

    /// <summary>The dialog's loaded UISystem (m_Dlg), as some dialogs read it.</summary>
    public UISystem Dlg => m_Dlg;

    // The engine's object copies and removal, called by the room dialogs as a behaviour calls them.
    protected static T Instantiate<T>(T original) where T : Object => Object.Instantiate(original);
    protected static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object => Object.Instantiate(original, parent, worldPositionStays);
    protected static void Destroy(Object obj) => Object.Destroy(obj);
    protected static void DestroyImmediate(Object obj) => Object.DestroyImmediate(obj);

    /// <summary>
    /// Name-to-dialog registry shared by all dialogs; AddDlg keeps the first instance added for a
    /// name.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, DlgBase> m_DlgDic = new System.Collections.Generic.Dictionary<string, DlgBase>();

    public static string TopUIName;

    /// <summary>
    /// Names pushed by UINameToStack; TopUIName mirrors the top entry after each push or pop done
    /// here.
    /// </summary>
    public static System.Collections.Generic.Stack<string> UINameStack = new System.Collections.Generic.Stack<string>();

    public string mz_CurShowPanelName = "";

    /// <summary>
    /// True between OnShow and OnHide; OnDlgShow checks it so that OnShow is not run twice.
    /// </summary>
    public bool m_OnOpen = false;

    public System.Action m_CloseFunc;

    protected virtual bool autoEnterDaDianPos {
        get {
            return true;
        }
    }

    protected virtual string daDianName {
        get {
            return null;
        }
    }

    public string DaDianName => daDianName;

    /// <summary>
    /// Handlers keyed first by UI event id and then by control id.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, System.Action<int, object>>> m_EventDic =
        new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, System.Action<int, object>>>();

    public System.Collections.Generic.Dictionary<string, object> m_Cmp = new System.Collections.Generic.Dictionary<string, object>();

    /// <summary>
    /// Runs the handler for this event and control pair; it does nothing if either key has no
    /// entry.
    /// </summary>
    public void OnEvent(int uiEventID, int controlID, object value)
    {
        if (this.m_EventDic.ContainsKey(uiEventID) && this.m_EventDic[uiEventID].ContainsKey(controlID))
        {
            this.m_EventDic[uiEventID][controlID](controlID, value);
        }
    }

    /// <summary>
    /// Creates the inner table on first use; a second call for the same pair replaces the earlier
    /// handler.
    /// </summary>
    public void SetEvent(int uiEventID, int controlID, System.Action<int, object> f)
    {
        if (!this.m_EventDic.ContainsKey(uiEventID))
            this.m_EventDic[uiEventID] = new System.Collections.Generic.Dictionary<int, System.Action<int, object>>();
        this.m_EventDic[uiEventID][controlID] = f;
    }

    public void LoadUI(string Name, Transform trs, string tp = "")

    {
        // Registers under mz_Name, not under Name, so the static dispatchers find this instance by
        // mz_Name.
        DlgBase.AddDlg(this.mz_Name, this);
        // OnAwake is passed as the awake callback and OnLoad as the load callback.
        UIManager.instance.Open(Name, OnAwake, OnLoad, trs, tp);
        UIManager.instance.gameObject.GetOrAddComponent<NativeBackButtonListener>();
    }

    public void CloseUI(string Name, bool opPeek = true)
    {
        if (string.IsNullOrEmpty(Name)) return;
        UIManager.instance.Close(Name, opPeek);
    }

    private void OnAwake(UISystem sys)
    {
        m_Dlg = sys;
        // A UISystemFlag attribute on the subclass wins; without one, a flag is built from the
        // UI's autoManageLevel.
        var systemFlag = GetType().GetAttribute<UISystemFlag>() ?? CreateDefaultFlag();
        sys.flag = systemFlag;
        if (string.IsNullOrEmpty(systemFlag.Name))
        {
            systemFlag.Name = GetType().FullName;
        }
        // Makes uiType agree with autoManageLevel, whichever way the flag was obtained.
        FixUISystemFlag(ref systemFlag);
        sys.forceEsc = GetType().GetAttribute<UIForceEsc>();
    }

    private void OnLoad(UISystem sys)
    {
        // Reads m_Dlg rather than sys, so it relies on OnAwake having stored it first.
        OnInit(m_Dlg.gameObject);
    }

    private UISystemFlag CreateDefaultFlag()
    {
        var systemFlag = new UISystemFlag();
        // Hide and PopHide map to Normal and the other listed levels map to None; any other level
        // leaves the new flag's default uiType.
        switch (m_Dlg.autoManageLevel)
        {
            case AutoManageLevel.Hide:
                systemFlag.uiType = UIType.Normal;
                break;
            case AutoManageLevel.PopHide:
                systemFlag.uiType = UIType.Normal;
                break;
            case AutoManageLevel.PopHideFixed:
            case AutoManageLevel.Closed:
            case AutoManageLevel.Root:
            case AutoManageLevel.RootButSleep:
            case AutoManageLevel.Keep:
                systemFlag.uiType = UIType.None;
                break;
            case AutoManageLevel.PopKeep:
                systemFlag.uiType = UIType.None;
                break;
        }

        return systemFlag;
    }

    private void FixUISystemFlag(ref UISystemFlag uiSystemFlag)
    {
        switch (m_Dlg.autoManageLevel)
        {
            case AutoManageLevel.Hide:
                // Hide accepts Normal or Wide; any other type is forced to Normal and a warning is
                // logged.
                if (uiSystemFlag.uiType != UIType.Normal && uiSystemFlag.uiType != UIType.Wide)
                {
                    uiSystemFlag.uiType = UIType.Normal;
                    Debugger.LogWarning($"修复{uiSystemFlag.Name}的UIType为：{UIType.Normal}");
                }

                break;
            case AutoManageLevel.PopKeep:
                // PopKeep only accepts None.
                if (uiSystemFlag.uiType != UIType.None)
                {
                    uiSystemFlag.uiType = UIType.None;
                    Debugger.LogWarning($"修复{uiSystemFlag.Name}的UIType为：{UIType.None}");
                }

                break;
        }
    }

   

    public virtual void UINameToStack()
    {
        UINameStack.Push(this.mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public virtual void UINameStackPop()
    {
        UINameStack.Pop();
        // When the stack is left empty it is refilled with the UIManager's current base UI name,
        // so TopUIName is never taken from an empty stack.
        if (UINameStack == null || UINameStack.Count == 0)
        {
            UINameStack.Push(UIManager.instance.GetCurrentBase().uiName);
            TopUIName = UINameStack.Peek();
            return;
        }

        TopUIName = UINameStack.Peek();
    }

    /// <summary>The dialogs are opened with fewer arguments too; the rest are null.</summary>
    public void Open() => Open(null, null, null);

    public void Open(System.Action closeF) => Open(closeF, null, null);

    public void Open(System.Action closeF, Transform trs) => Open(closeF, trs, null);

    /// <summary>
    /// Does nothing here; subclasses override it, and the shorter overloads pass null for what they
    /// omit.
    /// </summary>
    public virtual void Open(System.Action closeF, Transform trs, object param)

    {
    }

    public void LoadPrefab(string Name, System.Action closeF = null, Transform trs = null, string tp = "")
    {
        this.mz_Name = Name;
        this.m_CloseFunc = closeF;
        this.LoadUI(this.mz_Name, trs, tp);
    }

    public virtual void Close() => Close(true);

    public void Close(bool opPeek)

    {
        if (string.IsNullOrEmpty(this.mz_Name)) return;
        // The close callback runs at most once, because it is cleared before the UI is closed.
        if (this.m_CloseFunc != null)
        {
            this.m_CloseFunc();
            this.m_CloseFunc = null;
        }

        this.CloseUI(this.mz_Name, opPeek);
    }

    public virtual void OnInit(GameObject Go)

    {
    }

    public virtual void SetShowDefault()
    {
        this.mz_CurShowPanelName = "";
    }

    public virtual void OnShow()
    {
        this.m_OnOpen = true;
        // Subscribes to the back-button event; OnHide removes the same handler.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("NativeBackBtnEvent", NativeBackBtnEvent);
        // The tracking point is entered only when a subclass gives a name and does not turn off
        // autoEnterDaDianPos.
        if (!string.IsNullOrEmpty(daDianName) && autoEnterDaDianPos)
        {
            DaDianMap.EnterPoint(daDianName, null);
        }

        Debugger.Log("OnHide_Show:" + this.mz_Name);
    }

    public virtual void OnHide(int Code)
    {
        // Unlike OnShow, this exit does not check autoEnterDaDianPos.
        if (!string.IsNullOrEmpty(daDianName))
        {
            DaDianMap.ExitPoint();
        }

        this.m_OnOpen = false;
        Debugger.Log("OnHide:" + this.mz_Name);
        // Only code 1 resets the current panel name to its default.
        if (Code == 1)
        {
            this.SetShowDefault();
        }

        LE_Single<LE_Event_Mgr>.Get().DelEvent("NativeBackBtnEvent", NativeBackBtnEvent);
    }

    public virtual void OnDestroy()
    {
        this.Clear();
        this.m_Dlg = null;
    }

    /// <summary>
    /// Drops the close callback, the event handlers and the m_Cmp entries, then resets the shown
    /// panel.
    /// </summary>
    public virtual void Clear()
    {
        this.m_CloseFunc = null;
        this.m_EventDic.Clear();
        this.m_Cmp.Clear();
        this.SetShowDefault();
    }

    public static void AddDlg(string Name, DlgBase dlg)
    {
        if (!DlgBase.m_DlgDic.ContainsKey(Name))
            DlgBase.m_DlgDic[Name] = dlg;
    }

    public static DlgBase GetDlgByName(string name)
    {
        return DlgBase.m_DlgDic.GetValueOrDefault(name);
    }

    public static void OnDlgShow(string uiName)
    {
        if (m_DlgDic.TryGetValue(uiName, out var dlgBase))
        {
            // An entry that holds null is removed instead of being shown.
            if (dlgBase == null)
            {
                m_DlgDic.Remove(uiName);
                return;
            }

            if (!dlgBase.m_OnOpen)
            {
                dlgBase.OnShow();
            }
        }
    }

    public static void OnDlgHide(string uiName, int code)
    {
        if (DlgBase.m_DlgDic.ContainsKey(uiName))

            DlgBase.m_DlgDic[uiName].OnHide(code);
    }

    public static void OnDlgEvent(string uiName, int uiEventID, int controlID, object value)
    {
        if (DlgBase.m_DlgDic.ContainsKey(uiName))

            DlgBase.m_DlgDic[uiName].OnEvent(uiEventID, controlID, value);
    }

    public static void OnDlgDestroy(string uiName)

    {
        // Destroys the instance and then removes it from the registry, so a later LoadUI under
        // that name registers a new instance.
        if (!DlgBase.m_DlgDic.ContainsKey(uiName)) return;
        DlgBase.m_DlgDic[uiName].OnDestroy();
        DlgBase.m_DlgDic.Remove(uiName);
    }

    public static System.Threading.Tasks.Task Delay(int millisecondsDelay)
    {
        return System.Threading.Tasks.Task.Delay(millisecondsDelay);
    }

    public virtual void NativeBackBtnEvent(object b)
    {
        if (AppConst.gameType == EGameType.Rank) return;
        // Every shown dialog receives the event; only the one whose UISystem matches the argument
        // reacts.
        if (b == m_Dlg)
        {
            // On a Wide dialog the first press opens the message dialog with a prompt, and a
            // second press while that dialog is still open quits the application.
            if (m_Dlg.flag.uiType == UIType.Wide)
            {
                if (DlgMessage._ins.m_OnOpen)
                {
                    Application.Quit();
                }
                else
                {
                    DlgMessage._ins.Open(null, null, "再按一次退出程序");
                }
            }
            else
            {
                OnEsc();
            }
        }
    }

    protected virtual void OnEsc()
    {
        // Pops this dialog's name only if it is on top, then lets UIManager go back.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }

        UIManager.instance.GoBack(true);
    }

    public void QuitAppConfirm()
    {
        // Follows the same two-press quit rule, but only for the dialog whose name is TopUIName.
        if (mz_Name == TopUIName)
        {
            if (DlgMessage._ins.m_OnOpen)
            {
                Application.Quit();
            }
            else
            {
                DlgMessage._ins.Open(null, null, "再按一次退出程序");
            }
        }
    }
}
