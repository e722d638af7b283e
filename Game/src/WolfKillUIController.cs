/*
 * Tracks which UI screens are shown and where they sit among the layer transforms taken from
 * UIRoot. Open and Close act at once or, while AppConst.msIsUIDealCatche is set, queue a request
 * that Update replays in order. Opening goes through DoOpen, which reuses or creates the manager's
 * DlgSystem; freshly loaded screens arrive in OnDlgLoad, and all paths meet in OnDealUiSys. Levels
 * up to POP share a stack in which a FULL screen hides what lies below it, FIXED1 to FIXED5 each
 * keep a list where only the newest is shown, and CHILD screens are parented to a caller-supplied
 * transform. Init must run before any other call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WolfKillUIController : IUIController
{
    private Transform[] _UILayerAry;
    /// <summary>
    /// Keyed by the int value of a FIXED level; the last entry of each list is the one currently
    /// shown.
    /// </summary>
    private Dictionary<int, List<UISystem>> _UIFixedDic;
    /// <summary>
    /// POP screens currently visible; their order decides each one's layer in
    /// ResetPopListLayerInfo.
    /// </summary>
    private List<UISystem> _OnShowPopList;
    /// <summary>
    /// Names of shown screens, kept free of duplicates by removing before adding; GetShowUINum
    /// returns its count.
    /// </summary>
    private List<string> _ShowUIList;
    /// <summary>
    /// Stack for levels up to POP, bottom first; the highest FULL entry is the screen covering the
    /// others.
    /// </summary>
    private List<UISystem> _UIStackList;
    private UISystem m_CurAutUISystem;
    private UIManager manager;
    private int m_CurIdlePopLayerIndex = 1;

    /// <summary>
    /// Static, so shared by every instance; filled by Open and Close while
    /// AppConst.msIsUIDealCatche is set and drained by Update.
    /// </summary>
    private static List<OpenParamC> ms_OnOpen2CloseUILst = new List<OpenParamC>();
    /// <summary>
    /// Maps a caller-supplied type string to the screen names opened with it, so CloseGameUI can
    /// close them as a group.
    /// </summary>
    private Dictionary<string, List<string>> _UIGameTypeDic = new Dictionary<string, List<string>>();
    public void Init(UIManager manager)
    {
        this.manager = manager;
        _UIStackList = new List<UISystem>();
        _ShowUIList = new List<string>();
        // One entry per layer transform; GetLayer and ResetPopListLayerInfo count FIXED and POP
        // slots back from its end.
        _UILayerAry = new Transform[UIRoot.instance.m_LayerTrs.Length];
        _UIFixedDic = new Dictionary<int, List<UISystem>>();
        _OnShowPopList = new List<UISystem>();
        for (int i = 0; i < UIRoot.instance.m_LayerTrs.Length; i++)
        {
            _UILayerAry[i] = UIRoot.instance.m_LayerTrs[i];
        }
    }

    public void Update() {
        // Requests replay in the order they were queued, then the queue is cleared; a queued close
        // runs DoClose with opPeek at its default true.
        if (AppConst.msIsUIDealCatche && ms_OnOpen2CloseUILst != null && ms_OnOpen2CloseUILst.Count > 0) {
            for (int i = 0; i < ms_OnOpen2CloseUILst.Count; ++i) {
                OpenParamC paramC = ms_OnOpen2CloseUILst[i];
                if(paramC != null) {
                    if(paramC.openOrClose == 0) {
                        this.DoOpen(paramC.mzName, paramC.onAwake, paramC.m_Act, paramC.m_Trs, paramC.tp);
                    } else {
                        this.DoClose(paramC.mzName);
                    }
                }

            }
            ms_OnOpen2CloseUILst.Clear();
        }
    }

    private void RemoveRepeatOpen(string uiname) {
        if (ms_OnOpen2CloseUILst == null) return;
        foreach (OpenParamC paramC in ms_OnOpen2CloseUILst) {
            if (paramC.mzName == uiname) {
                ms_OnOpen2CloseUILst.Remove(paramC);
                break;
            }
        }
    }
    public void Open(string uiName,Action<UISystem> onAwake, Action<UISystem> act,Transform trs = null, string tp = "")
    {
        if(ms_OnOpen2CloseUILst != null && AppConst.msIsUIDealCatche) {
            // Queued with 0, which Update treats as an open; nothing is loaded or shown until
            // then.
            OpenParamC paramc = new OpenParamC(false, 0, uiName, onAwake, act,trs,tp);
            ms_OnOpen2CloseUILst.Add(paramc);
        } else {
            DoOpen(uiName, onAwake, act, trs, tp);
        }
    }

    public int GetStackCount() {
        if (_UIStackList == null) return 0;
        return _UIStackList.Count;
    }

    public int GetPopCount() {
        if (_OnShowPopList == null) return 0;
        return _OnShowPopList.Count;
    }

    /// <summary>
    /// Resolves the screen through the manager's DlgSystem cache: no entry creates one whose load
    /// ends in OnDlgLoad, an entry without a UISystem is reloaded, and a loaded one goes straight
    /// to OnDealUiSys with no act callback.
    /// </summary>
    private void DoOpen(string uiName, Action<UISystem> onAwake, Action<UISystem> act, Transform trs = null, string tp = "") {
        if (!string.IsNullOrEmpty(tp)) {
            if (!_UIGameTypeDic.ContainsKey(tp)) {
                _UIGameTypeDic.Add(tp, new List<string>());
            }

            // Remove then Add moves the name to the end, so each type list holds it once.
            _UIGameTypeDic[tp].Remove(uiName);
            _UIGameTypeDic[tp].Add(uiName);
        }
        DlgSystem dlg = null;
        if (!manager.TryGetDlgSystem(uiName, out dlg))
        {
            dlg = new DlgSystem(uiName, OnDlgLoad, onAwake, act,trs);
            manager.SetDlgSystem(uiName, dlg);
        }
        else if(dlg.m_System == null)
        {
            dlg.Reload(uiName, OnDlgLoad, act,trs);
        }
        else
            OnDealUiSys(dlg.m_System, uiName, trs,onAwake, null);
    }

    /// <summary>
    /// Shared by fresh loads and reopens: runs onAwake, updates stack or fixed bookkeeping in
    /// OnOpen, parents the object to its layer, then calls act and OnShow.
    /// </summary>
    private void OnDealUiSys(UISystem uiSystem, string uiName, Transform trs, Action<UISystem> onAwake, Action<UISystem> act) {
        // A supplied parent forces CHILD level and destruction on close, so OnClose will unload
        // it.
        if (trs != null)
        {
            uiSystem.autoManageLevel = AutoManageLevel.CHILD;
            uiSystem.uiState = UIState.DESTROYONCLOSE;
        }

        if (onAwake == null)
        {
        }
        else
            onAwake(uiSystem);

        OnOpen(uiSystem);
        if (uiSystem.autoManageLevel == AutoManageLevel.POP)
        {
            // Pops already showing are laid out again on layers 1, 2 and so on before this one is
            // added, so GetLayer gives the new pop the next slot; with ten layers and three pops
            // showing, they take 1 to 3 and the new one gets 4.
            ResetPopListLayerInfo();
        }

        int uiLayer = GetLayer(uiSystem);
        //添加在PopUI列表中
        if (uiSystem.autoManageLevel == AutoManageLevel.POP)
        {
            _OnShowPopList.Add(uiSystem);
        }

        uiSystem.gameObject.name = uiName;
        // A negative layer means CHILD; without a supplied parent the object keeps its current
        // parent.
        if (uiLayer >= 0)
            SetUIParent(uiSystem, _UILayerAry[uiLayer]);
        else if (trs != null && uiSystem.autoManageLevel == AutoManageLevel.CHILD)
            SetUIParent(uiSystem, trs);

        _ShowUIList.Remove(uiName);
        _ShowUIList.Add(uiName);
        if (act != null) act(uiSystem);
        // Exceptions from the screen's own show or sorting code are logged with the UI name and
        // not passed on.
        try
        {
            uiSystem.OnShow();
            uiSystem.UpdateSorting();
        }
        catch (Exception ex)
        {
            Debugger.LogError(uiName + "===" + ex.Message);
        }
    }

    public void OnDlgLoad(DlgSystem dlg)
    {
        GameObject obj = dlg.m_GameObj;
        dlg.m_System = obj.GetComponent<UISystem>();
        // The loaded component must report the requested name; otherwise the object is destroyed
        // and an error logged.
        if (!dlg.mz_UIName.Equals(dlg.m_System.uiName))
        {
            UnityEngine.Object.Destroy(obj);
            Debugger.LogError("<UIManager> UI名称不一致，需要打开的是{0}，实际得到的是：{1}", LogChannel.Default, dlg.mz_UIName, dlg.m_System.uiName);
        }

        if (dlg.m_System.autoManageLevel == AutoManageLevel.FULL)
        {
            DlgSystem tempDlg;
            // Looked up by the GameObject name, not mz_UIName, to mark that cache entry as
            // full-screen.
            if (manager.TryGetDlgSystem(dlg.m_System.name, out tempDlg))
            {
                tempDlg.isFull = true;
            }
        }

        OnDealUiSys(dlg.m_System, dlg.mz_UIName, dlg.m_Trs, dlg.onAwake, dlg.m_Act);
    }

    //处理Parent
    private void SetUIParent(UISystem uis, Transform trs)
    {
        uis.transform.SetParent(trs, false);
        uis.transform.localScale = Vector3.one;
        uis.transform.localPosition = Vector3.zero;
    }

    private void OnOpen(UISystem uiSystem)
    {
        //堆栈式管理
        if (uiSystem.autoManageLevel <= AutoManageLevel.POP)
        {
            //堆栈管理中
            List<UISystem> tempList = new List<UISystem>();
            // If the screen is already on the stack, it and the non-FULL entries above it, up to
            // the next FULL one, are collected; a POP collects only itself.
            for (int i = 0; i < _UIStackList.Count; i++)
            {
                if (_UIStackList[i] == uiSystem)
                {
                    tempList.Add(uiSystem);
                    if (uiSystem.autoManageLevel == AutoManageLevel.POP)
                    {
                        break;
                    }
                }
                else if (tempList.Count > 0)
                {
                    if (_UIStackList[i].autoManageLevel != AutoManageLevel.FULL)//非全屏界面
                    {
                        tempList.Add(_UIStackList[i]);
                    }
                    else
                    {
                        break;
                    }
                }
            }

            if (tempList.Count > 0)
            {
                for (int i = 0; i < tempList.Count; i++)
                {
                    _UIStackList.Remove(tempList[i]);
                    _OnShowPopList.Remove(tempList[i]);
                    // Every collected entry is hidden, and those above the reopened screen are
                    // also closed through OnClose; the screen itself is pushed again below.
                    tempList[i].OnHide((int)CloseType.CLICK_CLOSE);
                    if (i > 0) OnClose(tempList[i], true);
                }
            }

            //处理全屏界面
            if (uiSystem.autoManageLevel == AutoManageLevel.FULL)
            {
                // A FULL screen covers everything, so no pop stays listed and each active stack
                // entry is hidden but not closed.
                _OnShowPopList.Clear();
                for (int i = _UIStackList.Count - 1; i >= 0; i--)
                {
                    if (_UIStackList[i].gameObject.activeSelf)
                    {
                        _UIStackList[i].OnHide((int)CloseType.NONE);
                    }
                }
            }
            _UIStackList.Add(uiSystem);
        }

        //固定层管理
        if (uiSystem.autoManageLevel >= AutoManageLevel.FIXED1 &&
            uiSystem.autoManageLevel <= AutoManageLevel.FIXED5)
        {
            AutoManageLevel uiLevel = uiSystem.autoManageLevel;
            if (!_UIFixedDic.ContainsKey((int)uiLevel)) {
                _UIFixedDic[(int)uiLevel] = new List<UISystem>();
            }
            // Reopening at a fixed level moves the screen to the end of its list and hides the
            // previous last one.
            _UIFixedDic[(int)uiLevel].Remove(uiSystem);
            if (_UIFixedDic[(int)uiLevel].Count > 0)
            {
                UISystem lastUISys = _UIFixedDic[(int)uiLevel][_UIFixedDic[(int)uiLevel].Count - 1];
                if (lastUISys.gameObject.activeSelf)
                    lastUISys.OnHide((int)CloseType.NONE);
            }
            _UIFixedDic[(int)uiLevel].Add(uiSystem);
        }
    }

    /// <summary>
    /// Shows stack entries from the top down to and including the first FULL one, listing the
    /// non-FULL ones above it as the visible pops, top first.
    /// </summary>
    public void OpenPeek()
    {
        if (_UIStackList.Count == 0)
            return;
        _OnShowPopList.Clear();
        for (int i = _UIStackList.Count - 1; i >= 0; i--)
        {
            _UIStackList[i].OnShow();
            if (_UIStackList[i].autoManageLevel == AutoManageLevel.FULL)
            {
                return;
            }
            else
            {
                _OnShowPopList.Add(_UIStackList[i]);
            }
        }
    }

    public void ClearStack()
    {
        for (int i = _UIStackList.Count - 1; i >= 0; i--)
        {
            // Walks from the top with opPeek false so lower screens are not reshown during the
            // sweep.
            Close(_UIStackList[i], false);
        }
        _UIStackList.Clear();
    }

    private void ResetPopListLayerInfo()
    {
        for (int i = 0; i < _OnShowPopList.Count; i++)
        {
            int layer = i + 1;
            // Pops are capped at the FIXED2 slot, Length - 4; with ten layers the sixth pop and
            // every later one sit on layer 6.
            if (layer > _UILayerAry.Length - 4)
                layer = _UILayerAry.Length - 4;
            SetUIParent(_OnShowPopList[i], _UILayerAry[layer]);
            _OnShowPopList[i].UpdateSorting();
        }
    }

    public void Close(UISystem uiSystem, bool opPeek = true)
    {
        if (uiSystem == null)
            return;
        if (uiSystem.autoManageLevel == AutoManageLevel.POP)
        {
            _OnShowPopList.Remove(uiSystem);
        }
        _ShowUIList.Remove(uiSystem.uiName);
        // Hides the screen and closes its children before OnClose updates the stack or fixed list
        // and possibly destroys it.
        uiSystem.OnHide((int)CloseType.CLICK_CLOSE);
        uiSystem.OpChild(OpChildType.Close);
        OnClose(uiSystem, opPeek);
    }

    public void Close(string uiName, bool opPeek = true) {
        if (ms_OnOpen2CloseUILst != null && AppConst.msIsUIDealCatche) {
            // Queued with 1, which Update replays as DoClose; opPeek is not stored.
            OpenParamC paramc = new OpenParamC(false, 1, uiName, null, null, null, "");
            ms_OnOpen2CloseUILst.Add(paramc);
        } else {
            this.DoClose(uiName, opPeek);
        }
    }

    //是否下一个界面也是全屏界面
    private bool CheckNextFullOpen(string uiName, bool old) {
        // Returns false when the queue, from the first full-screen entry with this name onward and
        // including it, holds a full-screen open, so OpenPeek is skipped while another full screen
        // is about to open; otherwise returns old unchanged.
        if (ms_OnOpen2CloseUILst != null && ms_OnOpen2CloseUILst.Count > 0) {
            bool isnext = false;
            for (int i = 0; i < ms_OnOpen2CloseUILst.Count; ++i) {
                OpenParamC paramC = ms_OnOpen2CloseUILst[i];
                if (paramC.mzName == uiName && paramC.isUIFull)
                {
                    isnext = true;
                }
                if (isnext)
                {
                    if (paramC.isUIFull && paramC.openOrClose == 0) {
                        return false;
                    }
                }
            }
        }

        return old;
    }

    private void DoClose(string uiName, bool opPeek = true) {
        DlgSystem dlg = null;
        if (manager.TryGetDlgSystem(uiName, out dlg))
        {
            // An entry without a loaded UISystem is cleared and removed from the manager instead
            // of being hidden.
            if (dlg.m_System != null) Close(dlg.m_System, opPeek);
            else { dlg.Clear(); manager.SetDlgSystem(uiName, null); }
        }
    }

    private void OnClose(UISystem uiSystem, bool opPeek = true) {
        //堆栈式管理
        if (uiSystem.autoManageLevel <= AutoManageLevel.POP)
        {
            //pop层 弹下一个设为全屏，force关闭下全屏下面的 && 如果不是全屏 force关闭后面几个
            if (uiSystem.autoManageLevel == AutoManageLevel.FULL)
            {
                // True only when the closed screen is the highest FULL entry, so closing a covered
                // full screen reshows nothing.
                bool isTopFull = false;
                for (int i = _UIStackList.Count - 1; i >= 0; i--)
                {
                    if (_UIStackList[i].autoManageLevel == AutoManageLevel.FULL)
                    {
                        if (_UIStackList[i] == uiSystem)
                        {
                            isTopFull = true;
                        }
                        break;
                    }
                }

                bool isFindfirstFull = false;
                // Removes the closed screen, then closes each entry above it up to the next FULL
                // one; i advances only before the match because removals shift later entries down.
                for (int i = 0; i < _UIStackList.Count;)
                {
                    UISystem tempUis = _UIStackList[i];
                    if (tempUis == uiSystem)
                    {
                        _UIStackList.Remove(tempUis);
                        isFindfirstFull = true;
                        continue;
                    }
                    else
                    {
                        if (isFindfirstFull)
                        {
                            if (tempUis.autoManageLevel == AutoManageLevel.FULL)
                            {
                                break;
                            }
                            _UIStackList.Remove(tempUis);
                            Close(tempUis);
                        }
                        else
                        {
                            i++;
                        }
                    }
                }
                // ClearStack and CloseGameUI pass false, so nothing below is reshown for them.
                if(opPeek == false) {
                    isTopFull = false;
                }
                if (isTopFull)
                {
                    isTopFull = CheckNextFullOpen(uiSystem.gameObject.name, isTopFull);
                    if (isTopFull) OpenPeek();
                }
            }
            else
            {
                _UIStackList.Remove(uiSystem);
            }
        }

        //固定层管理
        if (uiSystem.autoManageLevel >= AutoManageLevel.FIXED1 &&
            uiSystem.autoManageLevel <= AutoManageLevel.FIXED5)
        {
            AutoManageLevel uiLevel = uiSystem.autoManageLevel;
            // Creates a missing list so the removal below works; the new last entry of the level
            // is then shown again.
            if (_UIFixedDic.ContainsKey((int)uiLevel) == false || _UIFixedDic[(int)uiLevel] == null) {
                _UIFixedDic[(int)uiLevel] = new List<UISystem>();
            }
            _UIFixedDic[(int)uiLevel].Remove(uiSystem);
            if (_UIFixedDic[(int)uiLevel].Count > 0)
            {
                UISystem lastUISys = _UIFixedDic[(int)uiLevel][_UIFixedDic[(int)uiLevel].Count - 1];
                lastUISys.OnShow();
            }
        }
        
        // Screens marked DESTROYONCLOSE, including those opened with a parent transform, are
        // destroyed here.
        if (uiSystem.uiState == UIState.DESTROYONCLOSE)
            UnloadUI(uiSystem);
    }

    public bool IsUIOpen(string uiName)
    {
        DlgSystem dlg = null;
        if (manager.TryGetDlgSystem(uiName, out dlg))
        {
            // Open means loaded with its GameObject active; a hidden stack entry counts as not
            // open.
            return dlg != null && dlg.m_System != null && dlg.m_System.gameObject.activeSelf;
        }
        return false;
    }

    private void UnloadUI(UISystem uiSystem)
    {
        if (uiSystem == null)
            return;
        string uiName = uiSystem.uiName;
        // Detached before DestroyImmediate, then the cache entry is cleared so the next Open loads
        // it anew.
        uiSystem.transform.SetParent(null);
        UnityEngine.Object.DestroyImmediate(uiSystem.gameObject);
        DlgSystem dlg = null;
        if (manager.TryGetDlgSystem(uiName, out dlg))
        {
            dlg.Clear();
            manager.SetDlgSystem(uiName, null);
        }
    }

    public void UnloadAllUI(bool cacheBlur = true)
    {
        try
        {
            // Only the bookkeeping lists are cleared; no screen is hidden or destroyed, and
            // neither the manager's cache nor the type groups change.
            _OnShowPopList.Clear();
            _UIStackList.Clear();
            _ShowUIList.Clear();
            _UIFixedDic.Clear();
        }
        catch (Exception)
        {
        }
    }

    public void CloseAllUI() {
        _OnShowPopList.Clear();
        _UIStackList.Clear();
        _ShowUIList.Clear();
        _UIFixedDic.Clear();
    }

    public int GetLayer(UISystem uis)
    {
        // FIXED5 takes the last layer and each lower FIXED level the one below; with ten layers
        // FIXED1 to FIXED5 map to 5 to 9.
        if (uis.autoManageLevel == AutoManageLevel.CHILD)
            return -1;//用父节点
        else if (uis.autoManageLevel == AutoManageLevel.FULL)
            return (int)UILayer.UI_ROOT;
        else if (uis.autoManageLevel == AutoManageLevel.FIXED5)
            return _UILayerAry.Length - 1;
        else if (uis.autoManageLevel == AutoManageLevel.FIXED4)
            return _UILayerAry.Length - 2;
        else if (uis.autoManageLevel == AutoManageLevel.FIXED3)
            return _UILayerAry.Length - 3;
        else if (uis.autoManageLevel == AutoManageLevel.FIXED2)
            return _UILayerAry.Length - 4;
        else if (uis.autoManageLevel == AutoManageLevel.FIXED1)
            return _UILayerAry.Length - 5;
        // This is a POP: one above the pops already showing, capped at the FIXED2 slot.
        return Math.Min(_OnShowPopList.Count + 1, _UILayerAry.Length - 4);
    }

    //显示界面的数量(view画面数量统计)
    public int GetShowUINum()
    {
        return _ShowUIList.Count;
    }

    public void SetBg(bool enable)
    {
        UIRoot.instance.Objs[(int)UIFlag.BACKGROUND].SetActive(enable);
    }

    //Destroy
    public void OnDestroy()
    {
        UnloadAllUI();
        Debugger.Log("<UIManager> OnDestroy!");
    }

    public void CloseGameUI(string tp) {
        // Closes every screen opened with this type using opPeek false, then empties the group;
        // while queueing is on, the closes only run at the next Update.
        if (string.IsNullOrEmpty(tp)) return;
        if (_UIGameTypeDic.ContainsKey(tp)) {
            foreach(string uiname in _UIGameTypeDic[tp]) {
                this.Close(uiname, false);
            }
            _UIGameTypeDic[tp].Clear();
        }
    }
}
