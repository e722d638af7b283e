/*
 * Shows a rule text passed to Open as a string, closing straight away when it is null or empty. It
 * closes through the shared name stack on the close button or the back key.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DlgPetCallRule : DlgBase
{
    public static DlgPetCallRule _ins = new DlgPetCallRule();
    string _ruleText;
    
    UIText _ruleUIText;
    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // A non-string param becomes null, and OnShow then closes the dialog; a null param
            // keeps the text from the previous opening.
            _ruleText = param as string;
        }
        LoadPrefab(this.GetType().Name, closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject go)
    {
        var obj = m_Dlg.relatedGameObject;

        _ruleUIText = obj[0].GetComponent<UIText>();
        
        SetEvent(UIEventType.Click, 100, OnCloseBtnClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Event_Mgr.Get().DispatchEvent("UI_RefreshPetView",null);
        if (string.IsNullOrEmpty(_ruleText))
        {
            Close();
            return;
        }
        _ruleUIText.SetText(_ruleText);
    }

    void OnCloseBtnClick(int a, object b)
    {
        Close();
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }

    public override void NativeBackBtnEvent(object b)
    {
        if (TopUIName == mz_Name)
            OnCloseBtnClick(0, null);
    }
}
