/*
 * Asks the user to confirm a pet payment, showing the content text of the PetEditCheck passed to
 * Open. Confirming broadcasts UI_PetConfirmPay for whichever listener handles the payment, then
 * closes through the same path as the close button.
 */
using System;
using GameCode.Scripts.Manager;
using IxsaRa;
using UnityEngine;
using Hall;

public class DlgPetPayConfirm : DlgBase
{
    public static DlgPetPayConfirm _ins = new DlgPetPayConfirm();

    private PetEditCheck _petEditCheck;
    private UIText _uiText;

    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // A null param keeps any PetEditCheck from an earlier opening.
            _petEditCheck = param as PetEditCheck;
        }
        LoadPrefab("DlgPetPayConfirm", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject go)
    {
        var list = m_Dlg.relatedGameObject;
        _uiText = list[0].GetComponent<UIText>();
        SetEvent((int)UguiMaker.EventType.UIButton, 100, OnCloseBtnClick);
        // Id 100 cancels by closing, id 200 confirms.
        SetEvent((int)UguiMaker.EventType.UIButton, 200, OnConfirmPayBtnClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        // Without check data there is nothing to confirm, so it closes.
        if (_petEditCheck==null)
        {
            Close();
            return;
        }

        _uiText.SetText(_petEditCheck.content);
    }

    private void OnCloseBtnClick(int a, object b)
    {
        Close();
        if (UINameStack.Count > 0)
        {
            if (UINameStack.Peek() == mz_Name)
            {
                UINameStack.Pop();
                if (UINameStack.Count > 0)
                {
                    TopUIName = UINameStack.Peek();
                }
            }
        }
    }

    public override void NativeBackBtnEvent(object b)
    {
        if (TopUIName == mz_Name)
        {
            OnCloseBtnClick(0, null);
        }
    }

    private void OnConfirmPayBtnClick(int a, object b)
    {
        // The event goes out before the dialog closes, and the dialog does not wait for any reply.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_PetConfirmPay");
        OnCloseBtnClick(0, null);
    }
}
