/*
 * Confirmation dialog that shows the text given to Open. On confirm it dispatches
 * UI_PetFeedConfirm and, if its toggle is on, calls SetFeedingPayTipsShow on TW_PetMod before
 * closing.
 */
using System;
using UnityEngine.UI;

public class DlgPetCoinChargeConfirm : DlgBase
{
    public static DlgPetCoinChargeConfirm _ins = new DlgPetCoinChargeConfirm();
    string _desc;
    UIText _title;

    UIToggle _toggle;
    public override void Open(Action closeF, UnityEngine.Transform trs, object param)
    {
        if (param != null)
        {
            // A null param keeps the text from the previous opening.
            _desc = param as string;
        }
        LoadPrefab(this.GetType().Name, closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }
    
    public override void OnInit(UnityEngine.GameObject go)
    {
        var obj = m_Dlg.relatedGameObject;

        _title = obj[0].GetComponent<UIText>();
        _toggle = obj[1].GetComponent<UIToggle>();
        
        SetEvent(UIEventType.Click, 100, OnCloseBtnClick);
        SetEvent(UIEventType.Click, 200, OnConfirmBtnClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Event_Mgr.Get().DispatchEvent("UI_RefreshPetView",null);

        _title.SetText(_desc);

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

    void OnConfirmBtnClick(int a, object b)
    {
        // The event goes out before the toggle is read, and the dialog then closes through the
        // same path as the close button.
        LE_Event_Mgr.Get().DispatchEvent("UI_PetFeedConfirm",null);
        if (_toggle.isOn)
        {
            IxsaRa.Singleton<TW_PetMod>.Inst.SetFeedingPayTipsShow();
        }
        OnCloseBtnClick(a, b);
    }
}
