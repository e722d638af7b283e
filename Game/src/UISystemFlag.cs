/*
 * Defines two class attributes and UISystem, the panel type that tracks open, shown and destroyed
 * state. OnShow and OnHide flip _isOpen, toggle the GameObject, pass uiName to the script side
 * through ILParams and ILCodeHelper, and cascade to each child panel through OpChild. Sorting
 * flows the other way: a UISort being enabled sends ReUpdateSorting upward, and UpdateSorting
 * broadcasts the parent Canvas order back down as SetSortGroup.
 */
using UnityEngine;
using System;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class UISystemFlag : Attribute
{
    public UISystemFlag(){}
    public UIType uiType;
    public string Name;
    public System.Object other;
}
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class UIForceEsc : Attribute
{
    public UIForceEsc() { }
}
public class UISystem : UIMod
{
    public UIState uiState = UIState.DESTROYONCLOSE;
    public UISystemFlag flag;
    public AutoManageLevel autoManageLevel = AutoManageLevel.POP;
    public UIForceEsc forceEsc;
    private bool _isOpen = false;


    private bool isDestroy = false;
    public bool IsDestroy { get { return this.isDestroy; } }

    public bool isShow = false;
    protected override void Awake()
    {
        base.Awake();
        this._isOpen = false;
        this.isDestroy = false;
        this.isShow = false;
    }

    /// <summary>
    /// Each root contributes at most one panel: the first UISystem found in it or its children,
    /// including inactive ones.
    /// </summary>
    public void OpChild(OpChildType tp)
    {
        if (this.relatedChildPanelRoots == null)
            return;
        for (int k = 0; k < this.relatedChildPanelRoots.Length; k++)
        {
            if (this.relatedChildPanelRoots[k] != null)
            {
                UISystem component = this.relatedChildPanelRoots[k].GetComponentInChildren<UISystem>(true);
                if (component != null)
                {
                    if (tp == OpChildType.Close)
                        UIManager.instance.Close(component, true);
                    else if (tp == OpChildType.Show)
                    {
                        component.OnShow();
                    }
                    else if (tp == OpChildType.Hide)
                    {
                        component.OnHide(0);
                    }

                }
            }
        }
    }

    public void OnShow()
    {
        // An open panel ignores repeat calls, except DlgMessage, which re-runs the show sequence
        // every time.
        if (_isOpen&&uiName!= "DlgMessage") return;
        //调用OnShow
        _isOpen = true;
        base.gameObject.SetActive(true);
        ILParams.Clear();
        ILParams.ms_SysParamList.Add(uiName);
        // The script is notified before child panels are shown.
        ILCodeHelper.Get().DoFunc("UIOnShow");

        OpChild(OpChildType.Show);

    }

    public void OnHide(int Code = 0)
    {
        if (!_isOpen) return;
        _isOpen = false;
        // Children are hidden before this panel deactivates and before the script receives
        // UIOnHide.
        OpChild(OpChildType.Hide);
        base.gameObject.SetActive(false);
        ILParams.Clear();
        ILParams.ms_SysParamList.Add(uiName);
        ILParams.ms_IntParamList.Add(Code);
        ILCodeHelper.Get().DoFunc("UIOnHide");
    }

    public void OnEsc()
    {
        // Closed panels ignore escape.
        if (!_isOpen) return;
        ILParams.Clear();
        ILParams.ms_SysParamList.Add(uiName);
        ILCodeHelper.Get().DoFunc("UIOnEsc");
    }

    protected override void OnDestroy()
    {
        // Set before the base call sends UIOnDestroy, so script code reacting to it sees IsDestroy
        // as true.
        this.isDestroy = true;
        base.OnDestroy();
    }


    public void UpdateSorting()
    {
        if ((null != transform.parent))
        {
            if ((null != transform.parent.GetComponent<Canvas>()))
            {
                // Sends the parent Canvas order to this object and all its descendants; nothing
                // happens without a parent Canvas.
                this.transform.BroadcastMessage("SetSortGroup", transform.parent.GetComponent<Canvas>().sortingOrder, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void ReUpdateSorting()
    {
        // Target of the message UISort sends upward when enabled.
        UpdateSorting();
    }
}
