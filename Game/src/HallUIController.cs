/*
 * Tracks which UI windows are open, stacked and shown, and parents each one under a layer of the
 * UI root. Opening and closing by name go through DoOpen and DoClose. While
 * AppConst.msIsUIDealCatche is set, they are instead queued in a static list that Update replays
 * in order. A newly loaded window reaches OnDealUiSys through the OnDlgLoad callback, and an
 * already loaded one reaches it directly. There the stack is updated, a layer is chosen and the
 * window is shown. Closing hides the window, then OnClose2 pops the stack, re-shows what lies
 * beneath and destroys DESTROYONCLOSE windows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HallUIController :IUIController
{
    /// <summary>
    /// Copy of the UI root layer transforms. Index 0 holds FULL windows, the last five hold the
    /// FIXED levels, and popups use indexes 1 up to Length - 4.
    /// </summary>
    private Transform[] _UILayerAry;
    /// <summary>
    /// Navigation stack, bottom first. Once a FirstBase opens it sits at index 0, with Base and
    /// Dress windows pushed above it.
    /// </summary>
    private List<UISystem> UIStack_New = new List<UISystem>();
    /// <summary>
    /// Shown popups in order; the popup at position i is placed on layer i + 1.
    /// </summary>
    private List<UISystem> _OnShowPopList = new List<UISystem>();
    /// <summary>
    /// Keyed by the int value of autoManageLevel, 2 to 6. OnClose2 removes a closed window from its
    /// list and shows the last one left.
    /// </summary>
    private Dictionary<int, List<UISystem>> _UIFixedDic = new Dictionary<int, List<UISystem>>();
    /// <summary>
    /// Windows currently shown; GetShowUINum, IsUIOpen and GetCurrentEscUI read from it.
    /// </summary>
    public HashSet<UISystem> showUIHashSet = new HashSet<UISystem>();
    /// <summary>
    /// Static, so every controller instance shares the queued entries. An openOrClose of 0 means
    /// open, and anything else means close.
    /// </summary>
    private static List<OpenParamC> ms_OnOpen2CloseUILst = new List<OpenParamC>();
    
    private UIManager manager;
    
    public void Init(UIManager manager)
    {
        this.manager = manager;
        _UILayerAry = new Transform[UIRoot.instance.m_LayerTrs.Length];
        for (int i = 0; i < UIRoot.instance.m_LayerTrs.Length; i++)
        {
            _UILayerAry[i] = UIRoot.instance.m_LayerTrs[i];
        }
    }
    
    public void Update()
    {
        if (AppConst.msIsUIDealCatche && (ms_OnOpen2CloseUILst != null && ms_OnOpen2CloseUILst.Count > 0))
        {
            // Count is re-read on each pass, so entries queued by callbacks during the replay also
            // run before Clear empties the list.
            for (int num = 0; num < ms_OnOpen2CloseUILst.Count; num++)
            {
                OpenParamC openCloseParam = ms_OnOpen2CloseUILst[num];
                if(openCloseParam == null) continue;
                if (openCloseParam.openOrClose == 0)
                {
                    DoOpen(openCloseParam.mzName, openCloseParam.onAwake, openCloseParam.m_Act, openCloseParam.m_Trs, openCloseParam.tp);
                }
                else
                {
                    // A queued close does not record opPeek, so it replays with the default of
                    // true.
                    DoClose(openCloseParam.mzName);
                }
            }
            ms_OnOpen2CloseUILst.Clear();
        }
    }
    
    public void Open(string uiName, Action<UISystem> onAwake, Action<UISystem> act, Transform trs = null,string tp = "")
    {
        if (ms_OnOpen2CloseUILst != null && AppConst.msIsUIDealCatche)
        {
            OpenParamC openCloseParam = new OpenParamC(false, 0, uiName, onAwake, act, trs, tp);
            ms_OnOpen2CloseUILst.Add(openCloseParam);
        }
        else
        {
            DoOpen(uiName, onAwake, act, trs, tp);
        }
    }
    
    /// <summary>
    /// 清除UIStack栈
    /// </summary>
    public void ClearStack()
    {
        // Closes from the top down with opPeek false, so no lower window is re-shown while the
        // stack is torn down.
        for (int i = UIStack_New.Count - 1; i >= 0; i--)
        {
            Close(UIStack_New[i],false);
        }
        UIStack_New.Clear();
    }
    
    public void Close(UISystem uiSystem, bool opPeek = true)
    {
        if (uiSystem == null) return;
        // The order matters: the window leaves the popup list, is hidden with code 1, closes its
        // children, and only then does OnClose2 update the stack and possibly destroy it.
        if (uiSystem.autoManageLevel == AutoManageLevel.POP)
        {
            _OnShowPopList.Remove(uiSystem);
        }
    
        OnHideUI(uiSystem, 1);
        uiSystem.OpChild(OpChildType.Close);
        OnClose2(uiSystem, opPeek);
    }
    
    public void Close(string uiName, bool opPeek = true)
    {
        if (ms_OnOpen2CloseUILst != null && AppConst.msIsUIDealCatche)
        {
            OpenParamC openCloseParam = new OpenParamC(false, 1, uiName, null, null, null, "");
            ms_OnOpen2CloseUILst.Add(openCloseParam);
        }
        else
        {
            DoClose(uiName, opPeek);
        }
    }
    
    private void OnHideUI(UISystem uiSystem, int Code = 0)
    {
        if (uiSystem == null) return;
        // Close passes code 1 while plain hides pass 0, so OnHide can tell a close from a hide.
        uiSystem.OnHide(Code);
        showUIHashSet.Remove(uiSystem);
    }
    
    private void OnShowUI(UISystem uiSystem)
    {
        if (uiSystem == null) return;
        uiSystem.OnShow();
        showUIHashSet.Add(uiSystem);
    }
    
    /// <summary>
    /// 隐藏当前显示的UI对象
    /// 备注：
    /// 1.针对所有类型的UI对象，需要将所有UI对象都隐藏掉
    /// </summary>
    public void HideAll()
    {
        // Copied to an array because OnHideUI removes entries from showUIHashSet, and changing a
        // HashSet while enumerating it throws.
        var arr = showUIHashSet.ToArray();
        foreach (var uiSystem in arr)
        {
            if (uiSystem == null)
            {
                continue;
            }
            Debugger.Log("HideAll--:" + uiSystem.uiName);
            OnHideUI(uiSystem);
        }
    }
    
    /// <summary>
    /// 隐藏当前显示的UI对象
    /// 备注：
    /// 1.针对所有类型的UI对象，需要将所有UI对象都隐藏掉
    /// </summary>
    public void HideAllStack()
    {
        // Only hides; the windows stay in UIStack_New so OpenPeek2 can show them again.
        foreach (var uiSystem in UIStack_New)
        {
            if (uiSystem == null)
            {
                continue;
            }
    
            OnHideUI(uiSystem);
        }
    }
    
    /// <summary>
    /// Clears the bookkeeping only; no window is hidden or destroyed.
    /// </summary>
    public void CloseAllUI()
    {
        _OnShowPopList.Clear();
    
        UIStack_New.Clear();
    
        showUIHashSet.Clear();
    
        _UIFixedDic.Clear();
    }
    
    /// <summary>
    /// 获取当前显示的UI数量
    /// </summary>
    /// <returns>返回当前显示的UI数量</returns>
    public int GetShowUINum()
    {
        return showUIHashSet.Count;
    }
    
    /// <summary>
    /// 是否已经打开界面
    /// </summary>
    /// <param name="uiName">界面名字</param>
    public bool IsUIOpen(string uiName)
    {
        // Matches by uiName among shown windows only, so a window that is loaded but hidden
        // returns false.
        foreach (var item in showUIHashSet)
        {
            if (item.uiName == uiName)
                return true;
        }
        return false;
    }
    
    /// 所有玩法通用销毁方法
    /// <param name="tp">玩法前缀名</param>
    public void CloseGameUI(string tp)
    {
    }
    
    /// <summary>
    /// 主动销毁所有UI窗口
    /// </summary>
    public void UnloadAllUI(bool cacheBlur = true)
    {
        // Same clearing as CloseAllUI; any exception thrown while clearing is caught and dropped.
        try
        {
            _OnShowPopList.Clear();
            UIStack_New.Clear();
            _UIFixedDic.Clear();
            showUIHashSet.Clear();
        }
        catch (Exception)
        {
        }
    }
    
    public void OnDestroy()
    {
        UnloadAllUI(true);
        Debugger.Log("<UIManager> OnDestroy!");
    }
    
    public int GetStackCount()
    {
        if (UIStack_New == null)
            return 0;
    
        return UIStack_New.Count;
    }
    
    public int GetPopCount()
    {
        if (_OnShowPopList == null)
            return 0;
    
        return _OnShowPopList.Count;
    }
    
    #region IUIProvider
    
    /// <summary>
    /// Handles three cases. With no registered DlgSystem, one is created with OnDlgLoad as its load
    /// callback. If one is registered but holds no UISystem, it is reloaded. If the window is
    /// already loaded, it is handled at once, but with null for act, so act runs only when a load
    /// completes.
    /// </summary>
    private void DoOpen(string uiName, Action<UISystem> onAwake, Action<UISystem> act, Transform trs = null,string tp = "")
    {
        DlgSystem dlg = null;
        if (!manager.TryGetDlgSystem(uiName, out dlg))
        {
            dlg = new DlgSystem(uiName, new OnDlgLoadFunc(OnDlgLoad), onAwake, act, trs);
            manager.SetDlgSystem(uiName, dlg);
        }
        else if (dlg.m_System == null)
        {
            dlg.Reload(uiName,new OnDlgLoadFunc(OnDlgLoad),act,trs);
        }
        else//如果是销毁的,可能会调用多次Create,导致节点重复的
            OnDealUiSys(dlg.m_System, uiName, trs, onAwake, null);
    }
    
    /// <summary>
    /// Unknown names are ignored. A registered null entry is reset, and a loaded window is closed.
    /// An unloaded one is cleared and unregistered, so the next open starts fresh.
    /// </summary>
    private void DoClose(string uiName, bool opPeek = true)
    {
        DlgSystem dlg;
        if (manager.TryGetDlgSystem(uiName, out dlg))
        {
            if (dlg == null)
            {
                manager.SetDlgSystem(uiName, null);
                return;
            }
    
            if (dlg.m_System != null)
                Close(dlg.m_System, opPeek);
            else
            {
                dlg.Clear();
                manager.SetDlgSystem(uiName, null);
            }
        }
    }
    
    private void OnDealUiSys(UISystem uiSystem, string uiName, Transform trs, Action<UISystem> onAwake, Action<UISystem> act)
    {
        // A window opened under a given transform becomes a CHILD that is destroyed when closed.
        if (trs != null)
        {
            uiSystem.autoManageLevel = AutoManageLevel.CHILD;
            uiSystem.uiState = UIState.DESTROYONCLOSE;
        }
    
        uiSystem.gameObject.name = uiName;
        // onAwake runs before stack and layer handling, so any autoManageLevel it sets is the one
        // they see.
        onAwake?.Invoke(uiSystem);
    
        OnOpen2(uiSystem);
    
        if (uiSystem.autoManageLevel == AutoManageLevel.POP)
        {
            // Existing popups are re-parented before the new one joins the list, so Count + 1 in
            // GetLayer gives the new popup the next layer. Example: with two popups shown, they go
            // to layers 1 and 2 and the new one goes to 3.
            ResetPopListLayerInfo();
        }
    
        int index = GetLayer(uiSystem);
        if (uiSystem.autoManageLevel == AutoManageLevel.POP)
        {
            _OnShowPopList.Add(uiSystem);
        }
        // GetLayer returns -1 only for CHILD, which is parented under trs when one was given.
        if (index >= 0)
            SetUIParent(uiSystem, _UILayerAry[index]);
        else if (trs != null && uiSystem.autoManageLevel == AutoManageLevel.CHILD)
            SetUIParent(uiSystem, trs);
    
        showUIHashSet.Add(uiSystem);
    
        act?.Invoke(uiSystem);
    
        // Errors from OnShow or UpdateSorting are logged, not rethrown, and the window stays in
        // showUIHashSet.
        try
        {
            OnShowUI(uiSystem);
            uiSystem.UpdateSorting();
        }
        catch (System.Exception e)
        {
            Debugger.LogError(uiName + "===" + e.Message);
        }
    }
    
    private void ResetPopListLayerInfo()
    {
        for (int i = 0; i < _OnShowPopList.Count; i++)
        {
            int index = i + 1;
            // Popups past the cap share the Length - 4 layer. Example: with 8 layers the cap is 4,
            // so six popups go to layers 1, 2, 3, 4, 4 and 4.
            if (index > _UILayerAry.Length - 4)
                index = _UILayerAry.Length - 4;
            SetUIParent(_OnShowPopList[i], _UILayerAry[index]);
            _OnShowPopList[i].UpdateSorting();
        }
    }
    
    private void OnDlgLoad(DlgSystem dlg)
    {
        GameObject go = dlg.m_GameObj;
    
        dlg.m_System = go.GetComponent<UISystem>();//获取UISystem有的没有UISystem
        // A prefab without a UISystem stops here and is neither shown nor tracked.
        if (dlg.m_System == null)
            return;
    
        if (!dlg.mz_UIName.Equals(dlg.m_System.uiName))
        {
            UnityEngine.Object.Destroy(go);
            Debugger.LogError("<UIManager> UI名称不一致，需要打开的是{0}，实际得到的是：{1}", LogChannel.Default, dlg.m_System.uiName, dlg.mz_UIName);
        }
    
        if(dlg.m_System.autoManageLevel == AutoManageLevel.FULL)
        {
            DlgSystem itemDlgs;
            // Looked up by the GameObject name, before OnDealUiSys renames the object to the UI
            // name.
            if (manager.TryGetDlgSystem(dlg.m_System.name, out itemDlgs))
            {
                itemDlgs.isFull = true;
            }
        }
    
        OnDealUiSys(dlg.m_System, dlg.mz_UIName, dlg.m_Trs, dlg.onAwake, dlg.m_Act);
    }
    
    private void OnOpen2(UISystem uiSystem)
    {
        UISystemFlag flag = uiSystem.flag;
        switch (flag.uiType)
        {
            // FirstBase starts over. It hides the stacked windows, clears the stack, popup and
            // shown bookkeeping, and becomes the only entry at index 0.
            case UIType.FirstBase:
                HideAllStack();
                UIStack_New.Clear();
                _OnShowPopList.Clear();
                showUIHashSet.Clear();
                UIStack_New.Add(uiSystem);
                break;
            case UIType.Base:
                // A FULL Base first hides the current full-screen window and whatever is above it.
                // Reopening the current base does not push it a second time.
                if(uiSystem.autoManageLevel == AutoManageLevel.FULL)
                {
                    HideCurrentFull();
                }
    
                if (GetCurrentBase() != uiSystem)
                {
                    UIStack_New.Add(uiSystem);
                }
                break;
            case UIType.Dress:
                UIStack_New.Add(uiSystem);
                break;
            // Other types, such as Ignore, are never stacked.
            default:
                return;
        }
    }
    
    private void OnClose2(UISystem uiSystem, bool opPeek = true)
    {
        UISystemFlag flag = uiSystem.flag;
        switch (flag.uiType)
        {
            case UIType.FirstBase:
                // Only the bottom FirstBase acts here. Windows above it are closed top-down
                // without peek, and the stack is rebuilt with the FirstBase alone, so it stays on
                // the stack after closing. The stack must not be empty, or the index throws.
                if (uiSystem == UIStack_New[0])
                {
                    for (int i = UIStack_New.Count - 1; i >= 0; i--)
                    {
                        if (i != 0)
                        {
                            Close(UIStack_New[i],false);
                        }
                    }
                    UIStack_New.Clear();
                    _OnShowPopList.Clear();
                    UIStack_New.Add(uiSystem);
                }
                break;
            case UIType.Base:
                // Pops the window and everything above it, closing the others without peek.
                // Example: with a stack of A (FirstBase), B (Base), C (Dress) and D (Dress),
                // closing B removes D, C and B, leaving only A. A is shown again when opPeek is
                // true.
                int index = UIStack_New.IndexOf(uiSystem);
                if (index == -1)
                    break;
                    
                for (int i = UIStack_New.Count - 1; i >= index; i--)
                {
                    UISystem item = UIStack_New[i];
                    UIStack_New.Remove(item);
                    if (item != uiSystem)
                    {
                        if (item.autoManageLevel == AutoManageLevel.POP)
                        {
                            _OnShowPopList.Remove(item);
                        }
                        Close(item,false);
                    }
                }
                if (opPeek) OpenPeek2();
                break;
            case UIType.Dress:
                if (uiSystem.autoManageLevel == AutoManageLevel.POP)
                {
                    _OnShowPopList.Remove(uiSystem);
                }
    
                UIStack_New.Remove(uiSystem);
                break;
            default:
                break;
        }
    
        // Applies to autoManageLevel values 2 to 6. A missing list is created first so that Remove
        // and Count work.
        if((int)uiSystem.autoManageLevel>=2 && (int)uiSystem.autoManageLevel<=6)
        {
            AutoManageLevel ty = uiSystem.autoManageLevel;
            if (!_UIFixedDic.ContainsKey((int)ty) || _UIFixedDic[(int)ty] == null)
            {
                _UIFixedDic[(int)ty] = new List<UISystem>();
            }
            _UIFixedDic[(int)ty].Remove(uiSystem);
            if (_UIFixedDic[(int)ty].Count > 0)
            {
                UISystem anotherFixedSys = _UIFixedDic[(int)ty][_UIFixedDic[(int)ty].Count - 1];
                OnShowUI(anotherFixedSys);
            }
        }
    
    
        // Runs last, after the stack has been updated, because UnloadUI destroys the GameObject.
        if (uiSystem.uiState == UIState.DESTROYONCLOSE)
            UnloadUI(uiSystem);
    }
    
    /// <summary>
    /// 恢复上一界面
    /// </summary>
    public void OpenPeek2()
    {
        if (UIStack_New.Count == 0)
            return;
           
        // Walks down from the top, showing each window until a Base or FirstBase has been shown.
        // Null entries are dropped, and POP windows passed on the way rejoin the popup list.
        // Example: with a stack of A (Base) and B (Dress), this shows B, then A, then stops.
        for (int i = UIStack_New.Count - 1; i >= 0; --i)
        {
            UISystem uiSystem = UIStack_New[i];
            if (uiSystem == null)
            {
                UIStack_New.RemoveAt(i);
                continue;
            }
    
            OnShowUI(uiSystem);
    
            if (uiSystem.flag.uiType == UIType.Base || uiSystem.flag.uiType == UIType.FirstBase)
            {
                return;
            }
            else if (uiSystem.autoManageLevel == AutoManageLevel.POP && !_OnShowPopList.Contains(uiSystem))
            {
                _OnShowPopList.Add(UIStack_New[i]);
            }
        }
    }
    
    /// <summary>
    /// Example with 8 layers: FULL gets 0, FIXED5 7, FIXED4 6, FIXED3 5, FIXED2 4 and FIXED1 3. A
    /// popup gets min(count + 1, 4), sharing the FIXED2 layer once capped.
    /// </summary>
    private int GetLayer(UISystem uis)
    {
        if (uis.autoManageLevel == AutoManageLevel.CHILD) //需要自己设置父级
            return -1;
        if (uis.autoManageLevel == AutoManageLevel.FULL)
            return 0;
        if (uis.autoManageLevel == AutoManageLevel.FIXED5)
            return _UILayerAry.Length - 1;
        if (uis.autoManageLevel == AutoManageLevel.FIXED4)
            return _UILayerAry.Length - 2;
        if (uis.autoManageLevel == AutoManageLevel.FIXED3)
            return _UILayerAry.Length - 3;
            
        if (uis.autoManageLevel == AutoManageLevel.FIXED2)
            return _UILayerAry.Length - 4;
        if (uis.autoManageLevel == AutoManageLevel.FIXED1)
            return _UILayerAry.Length - 5;
        //pop
        return Math.Min(_OnShowPopList.Count + 1, _UILayerAry.Length - 4); //1 是FULL 界面优先级，永远为0,弹窗界面放在后面_OnShowPopList.Count-1位置
    }
    
    private void SetUIParent(UISystem uis, Transform trs)
    {
        if (uis == null || uis.transform == null)
            return;
    
        // worldPositionStays is false and scale and position are reset, so the window sits at its
        // layer's origin at unit scale.
        uis.transform.SetParent(trs, false);
        uis.transform.localScale = Vector3.one;
        uis.transform.localPosition = Vector3.zero;
    }
    
    /// <summary>
    /// 主动销毁UISystem udi 动态实例出来的
    /// </summary>
    private void UnloadUI(UISystem uiSystem)
    {
        if (uiSystem == null)
            return;
    
        showUIHashSet.Remove(uiSystem);
    
        // The name is read before DestroyImmediate removes the object. Unregistering the DlgSystem
        // makes the next open create a new one.
        string uiName = uiSystem.uiName;
    
        uiSystem.transform.SetParent(null);//取消与父节点的关系
    
        GameObject.DestroyImmediate(uiSystem.gameObject);
    
        DlgSystem dlg;
        if (manager.TryGetDlgSystem(uiName, out dlg))
        {
            dlg.Clear();
            manager.SetDlgSystem(uiName, null);
        }
    }
    
    private void HideCurrentFull()
    {
        if (UIStack_New.Count == 0)
            return;
    
        // Walks down from the top to the first FULL window, which is hidden before stopping. Dress
        // windows above it are closed, which removes them from the stack, and the others are only
        // hidden. Walking downward keeps lower indexes valid after a removal.
        for (int i = UIStack_New.Count - 1; i >= 0; --i)
        {
            UISystem uiSystem = UIStack_New[i];
            if (!uiSystem)
                continue;
    
            if(uiSystem.autoManageLevel == AutoManageLevel.FULL)
            {
                OnHideUI(uiSystem);
                return;
            }
            else if(uiSystem.flag.uiType == UIType.Dress)
                Close(uiSystem, false);
            else
            {
                OnHideUI(uiSystem);
            }
        }
    }
    
    
    public UISystem GetCurrentBase()
    {
        if (UIStack_New.Count == 0)
            return null;
    
        for (int i = UIStack_New.Count - 1; i >= 0; --i)
        {
            UISystem uiSystem = UIStack_New[i];
            // Unity's bool conversion also skips destroyed windows.
            if (!uiSystem)
                continue;
            if (uiSystem.flag.uiType == UIType.Base || uiSystem.flag.uiType == UIType.FirstBase)
            {
                return uiSystem;
            }
        }
    
        return null;
    }
    
    public void CloseCurrentBase(bool opPeek = true)
    {
        // Dress windows above the base are closed first, then the base itself.
        CloseCurrentAllDress();
        UISystem csys = GetCurrentBase();
        if (csys)
        {
            Close(csys,opPeek);
        }
    }
    
    /// <summary>
    /// 获取当前最上层的Esc响应UI对象
    /// </summary>
    /// <returns></returns>
    public UISystem GetCurrentEscUI()
    {
        UISystem currentEscSys = null;
        foreach (var uisys in showUIHashSet)
        {
            if (uisys == null)
                continue;
    
            // Candidates are shown windows that either have forceEsc set or are of type Base or
            // FirstBase.
            if (uisys.forceEsc == null && (uisys.flag.uiType != UIType.Base) && (uisys.flag.uiType != UIType.FirstBase))
                continue;
    
            if (currentEscSys == null)
                currentEscSys = uisys;
            else if (!(currentEscSys.autoManageLevel == AutoManageLevel.CHILD))
            {
                if (currentEscSys.autoManageLevel == uisys.autoManageLevel)
                {
                    if (!(currentEscSys.autoManageLevel == AutoManageLevel.POP))
                    {
                        if (currentEscSys.transform.GetSiblingIndex() < uisys.transform.GetSiblingIndex())
                        {
                            currentEscSys = uisys;
                        }
                    }
                    else
                    {
                        if (currentEscSys.transform.parent.GetSiblingIndex() < uisys.transform.parent.GetSiblingIndex())
                        {
                            currentEscSys = uisys;
                        }
                    }
                }
                else
                {
                    if ((int)currentEscSys.autoManageLevel < (int)uisys.autoManageLevel)
                    {
                        currentEscSys = uisys;
                    }
                }
            }
        }
        return currentEscSys;
    }
    
    public void GoBack(bool closeCurrent = true)
    {
        UISystem current = GetCurrentEscUI();
        if (current == null)
            return;
        
        // Ignore and Dress windows are handled alone. With closeCurrent false they are only
        // removed from the stack and hidden.
        if (current.flag.uiType == UIType.Ignore ||
            current.flag.uiType == UIType.Dress)
        {
            if (closeCurrent)
            {
                Close(current);
            }
            else
            {
                UIStack_New.Remove(current);
                OnHideUI(current);
            }
            return;
        }
        CloseCurrentAllDress();
        UISystem csys = GetCurrentBase();
        if (csys)
        {
            // The bottom window of the stack is never closed by going back.
            if (UIStack_New.IndexOf(csys) == 0)
            {
                return;
            }

            if (closeCurrent)
            {
                Close(csys);
            }
            else
            {
                // Close is not called, so OnClose2 does not run and nothing is destroyed;
                // OpenPeek2 then shows the window beneath.
                UIStack_New.Remove(csys);
                OnHideUI(csys);
                OpenPeek2();
            }
            
        }
    }
    
    /// <summary>
    /// 关闭当前层级不为FULL的面板
    /// </summary>
    public void CloseCurrentAllDress()
    {
        if (UIStack_New.Count == 0)
            return;
        for (int i = UIStack_New.Count - 1; i >= 0; --i)
        {
            UISystem uiSystem = UIStack_New[i];
            if (!uiSystem)
                continue;   
            // Stops at the first Base or FirstBase, so only Dress windows above the current base
            // are closed.
            if (uiSystem.flag.uiType==UIType.Dress)
            {
                Close(uiSystem,false);
                _OnShowPopList.Remove(uiSystem);
            }
            else if (uiSystem.flag.uiType == UIType.FirstBase || uiSystem.flag.uiType == UIType.Base)
            {
                return;
            }
        }
    }
    
    /// <summary>
    /// 关闭当前层级最近不为FULL的面板
    /// </summary>
    /// <param name="opPeek"></param>
    public void CloseCurrentFull(bool opPeek = true)
    {
        if (UIStack_New.Count == 0)
            return;
        for (int i = UIStack_New.Count - 1; i >= 0; --i)
        {
            UISystem uiSystem = UIStack_New[i];
            if (!uiSystem)
                continue;
            // Every window from the top down to and including the first FULL one is closed, each
            // with the given opPeek.
            Close(uiSystem,opPeek);
            if (uiSystem.autoManageLevel == AutoManageLevel.FULL)
                return;
        }
    }
    #endregion
}
