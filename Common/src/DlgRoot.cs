/*
 * A singleton dialog hosts a stack of panels and loads each requested panel's prefab one at a time
 * through a queue. OpenPanel opens the root if needed and queues a request. Once the root is
 * shown, a per-frame coroutine drives Update: it starts the front request, retries it after a
 * failed load, and pushes it onto the stack when loaded, calling LeaveTop on the old top and
 * EnterTop on the new one. CloseTopPanel pops a panel, gives EnterTop to the one now on top, and
 * closes the root when the stack empties. Panels are driven through a private interface that
 * IPanel implements explicitly.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using S;
using S.Utility;
using UnityEngine;

public class DlgRoot : DlgBase
{
    private static         DlgRoot           _instance;
    public static DlgRoot instance
    {
        get
        {
            if (_instance == null) {
                _instance = new DlgRoot();
            }
            return _instance;
        }
    }

    public int panelCount => panels?.Count ?? 0;
    
    private Stack<IPrivatePanel> panels = new Stack<IPrivatePanel>();

    private enum LoadState
    {
        None,
        Loading,
        Loaded,
        LoadError,
    }

    /// <summary>
    /// None until Open, Loading while the root prefab loads, Loaded from OnShow, and back to None
    /// in OnHide; OpenPanel uses None to decide whether the root must be opened first.
    /// </summary>
    private LoadState dlgLoadState = LoadState.None;

    /// <summary>
    /// Any leftover panels and queued requests are closed before the root prefab loads, so each
    /// open starts with an empty stack and queue; the name pushed here is what NativeBackBtnEvent
    /// compares against.
    /// </summary>
    public override void Open(System.Action closeF, Transform trs, object param)
    {
        if (m_OnOpen)
        {
            return;
        }
        dlgLoadState = LoadState.Loading;
        
        CloseAllPanel();
        LoadPrefab("DlgRoot", closeF, trs, "");
        
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }
    
    private Queue<PanelLoadInfo> loadInfos = new Queue<PanelLoadInfo>();

    /// <summary>
    /// Requests are only queued here; nothing loads until OnShow starts the updater. Calls made
    /// while the root is still Loading don't reopen it and keep their order in the queue.
    /// </summary>
    public virtual void OpenPanel<T>(object param = null) where T : IPanel, new()
    {
        if (dlgLoadState == LoadState.None) {
            Open(null, null, null);
        }
        loadInfos.Enqueue(new PanelLoadInfo<T>(param));
    }

    /// <summary>
    /// The non-generic base lets one queue hold requests for any panel type.
    /// </summary>
    private abstract class PanelLoadInfo
    {
        protected int tryCount;
        public    int maxTryCount = 3;

        public IPrivatePanel panel;
        protected object param;
        public abstract LoadState loadState { get; }

        public abstract void StartLoad(DlgRoot dlgRoot);

        /// <summary>
        /// True once the request is finished: loaded, or failed with every attempt used; with
        /// maxTryCount 3 a request is dropped after its third failed load.
        /// </summary>
        public virtual bool CanNext()
        {
            if (loadState == LoadState.Loaded) {
                return true;
            }
            if (loadState == LoadState.LoadError && tryCount >= maxTryCount) {
                return true;
            }
            return false;
        }

        public void Clear()
        {
            // Run after the request leaves the queue, so it keeps no reference to the panel it
            // handed over.
            maxTryCount = tryCount = 0;
            panel      = null;
            param      = null;
        }
    }

    private class PanelLoadInfo<T> : PanelLoadInfo where T : IPanel, new()
    {
        public PanelLoadInfo(object param)
        {
            this.param = param;
        }

        /// <summary>
        /// Stays None until StartLoad creates the panel, and Update uses that None to start the
        /// first attempt.
        /// </summary>
        public override LoadState loadState {
            get {
                return panel?.loadState ?? LoadState.None;
            }
        }

        /// <summary>
        /// A retry reuses the panel built by the first attempt, and each call counts as one attempt
        /// toward maxTryCount.
        /// </summary>
        public override void StartLoad(DlgRoot dlgRoot)
        {
            tryCount++;
            if (panel == null) {
                panel = new T();
            }
            panel.Open(dlgRoot, param);
        }
    }
    /// <summary>
    /// Code outside DlgRoot cannot name this interface, so only DlgRoot can drive a panel's open,
    /// close and top-of-stack events.
    /// </summary>
    private interface IPrivatePanel
    {
        LoadState loadState { get; }
        void      Open(DlgRoot dlgRoot, object param);
        void      Close();
        void      EnterTop();
        void      LeaveTop();
    }
    /// <summary>
    /// Concrete panels supply panelName, which is also the prefab to load, and override the On*
    /// hooks.
    /// </summary>
    public abstract class IPanel : IPrivatePanel
    {
        public GameObject gameObject { get; protected set; }
        public RectTransform transform { get; protected set; }

        protected DlgRoot dlgRoot;
        protected object param { get; private set; }
        LoadState IPrivatePanel.loadState {
            get { return m_loadState; }
        }
        private LoadState m_loadState = LoadState.None;
        /// <summary>
        /// The first open loads the prefab asynchronously and finishes in OnLoad; a panel whose
        /// gameObject already exists is reactivated and shown at once.
        /// </summary>
        void IPrivatePanel.Open(DlgRoot dlgRoot, object param)
        {
            this.param = param;
            m_loadState = LoadState.Loading;
            this.dlgRoot     = dlgRoot;
            if (gameObject == null) {
                loader = ResourceManager.instance.CreateLoader(AssetType.Prefab, panelName, panelName, OnLoad, new object[] { false }, "");
            }
            else
            {
                gameObject.SetActive(true);
                Show();
            }
        }
        
        void IPrivatePanel.Close()
        {
            OnHide();
            dlgRoot = null;
            param = null;
            if (loader != null) {
                loader.Clear();
                loader = null;
            }
        }

        void IPrivatePanel.EnterTop()
        {
            OnEnterTop();
        }
        
        void IPrivatePanel.LeaveTop()
        {
            OnLeaveTop();
        }

        protected virtual void OnInit()
        {

        }

        protected virtual void OnEnterTop()
        {

        }

        protected virtual void OnLeaveTop()
        {

        }

        /// <summary>
        /// Setting Loaded here is what Update sees on a later frame before it pushes the panel.
        /// </summary>
        void Show()
        {
            m_loadState = LoadState.Loaded;
            OnShow();
        }

        protected virtual void OnShow()
        {

        }

        protected virtual void OnHide()
        {

        }

        protected virtual void OnInitError()
        {

        }

        /// <summary>
        /// A null result marks LoadError so Update can retry. On success the panel is parented
        /// under the root's m_Dlg and stretched to fill it: anchors 0 to 1 with zero offsets.
        /// </summary>
        protected virtual void OnLoad(object obj)
        {
            if (obj == null) {
                this.gameObject = null;
                this.transform = null;
                m_loadState = LoadState.LoadError;
                OnInitError();
                return;
            }
            this.gameObject  = obj as GameObject;
            this.transform   = this.gameObject.transform as RectTransform;
            this.transform.SetParent(dlgRoot.m_Dlg.transform);
            this.transform.anchoredPosition = Vector2.zero;
            this.transform.localScale       = Vector3.one;
            this.transform.anchorMin        = Vector2.zero;
            this.transform.anchorMax        = Vector2.one;
            this.transform.offsetMax        = Vector2.zero;
            this.transform.offsetMin        = Vector2.zero;
            OnInit();
            Show();
        }

        /// <summary>
        /// A panel may close itself only while it is on top; in any other position the call does
        /// nothing.
        /// </summary>
        protected void Close()
        {
            if (dlgRoot.GetTopPanel() != this) {
                return;
            }
            dlgRoot.CloseTopPanel();
        }

        /// <summary>
        /// Returns null when no child exists at the path.
        /// </summary>
        protected T GetComponent<T>(string path) where T :Component
        {
            var go = transform.Find(path);
            if (go == null) {
                return default;
            }
            return go.GetComponent<T>();
        }
        
        protected GameObject GetGameObject(string path)
        {
            return transform.Find(path)?.gameObject;
        }
        public abstract string panelName { get; }
        private ResLoader loader;
    }
    /// <summary>
    /// Queued requests are closed first, including any panel they already created; then stacked
    /// panels are closed from the top down.
    /// </summary>
    protected virtual void CloseAllPanel()
    {
        while (loadInfos.Count > 0) {
            loadInfos.Dequeue().panel?.Close();
        }
        while (panelCount > 0) {
            panels.Pop()?.Close();
        }
    }
    /// <summary>
    /// Calls base.Close rather than this class's Close override when the last panel goes, so
    /// CloseAllPanel is not run again on a stack that is already empty.
    /// </summary>
    public virtual void CloseTopPanel()
    {
        if (panelCount == 0) {
            return;
        }
        panels.Pop()?.Close();
        ((IPrivatePanel)GetTopPanel())?.EnterTop();
        if (panelCount == 0) {
            base.Close();
        }
    }
    public IPanel GetTopPanel()
    {
        if (panelCount == 0) {
            return null;
        }
        // Each pushed panel comes from a PanelLoadInfo<T> whose T derives from IPanel, so this
        // cast does not fail.
        return panels.Peek() as IPanel;
    }

    public bool IsTop<T>() where T : IPanel
    {
        return IsTop(typeof(T));
    }
    
    public bool IsTop(System.Type type) {
        if (type == null) {
            return false;
        }

        // Matches the exact runtime type; a subclass of the given type does not count.
        return GetTopPanel()?.GetType() == type;
    }
    
    public bool IsEmpty() {
        return panels.Count == 0;
    }

    public override void Close()
    {
        base.Close();
        CloseAllPanel();
    }

    /// <summary>
    /// Starts the coroutine that calls Update once per frame, so queued panels begin loading only
    /// from here on.
    /// </summary>
    public override void OnShow()
    {
        dlgLoadState = LoadState.Loaded;
        base.OnShow();
        MonoBehaviourExpand.StartCoroutine(this, Updater());
    }

    /// <summary>
    /// Resetting to None makes the next OpenPanel reopen the root.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        UINameStackPop();
        MonoBehaviourExpand.StopCoroutine(this, Updater());
        dlgLoadState = LoadState.None;
    }

    /// <summary>
    /// Acts only while this dialog is the top UI name; each press closes one panel, and the last
    /// press closes the root.
    /// </summary>
    public override void NativeBackBtnEvent(object b) {
        Debugger.Log($"NativeBackBtnEvent");
        if (mz_Name != TopUIName) {
	        return;
        }
        CloseTopPanel();
    }

    private IEnumerator Updater()
    {
        while (true) {
            yield return 0;
            Update();
        }
    }
    /// <summary>
    /// Only the front request is handled each frame, so panels load strictly in order. Trace: a
    /// None request gets its first attempt; nothing happens while Loading; after a LoadError it is
    /// retried until three attempts have been used, then dropped; once Loaded the old top gets
    /// LeaveTop and the new panel is pushed and gets EnterTop.
    /// </summary>
    protected virtual void Update()
    {
        if (loadInfos.Count > 0)
        {
            var info = loadInfos.Peek();
            if (info.loadState == LoadState.None) {
                info.StartLoad(this);
                return;
            }
            if (info.loadState == LoadState.LoadError) {
                if (info.CanNext()) {
                    loadInfos.Dequeue();
                    info.Clear();
                    return;
                }
                else {
                    info.StartLoad(this);
                    return;
                }
            }

            if (info.CanNext()) {
                ((IPrivatePanel)GetTopPanel())?.LeaveTop();
                loadInfos.Dequeue();
                panels.Push(info.panel);
                info.panel.EnterTop();
                info.Clear();
            }
        }
    }
}
