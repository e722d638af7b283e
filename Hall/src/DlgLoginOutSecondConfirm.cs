/*
 * Second confirmation for logging out: button 1 calls TW_LoginMod.LoginOut and then closes the
 * dialog, while button 2 only closes it, so logout happens only after an explicit confirm.
 */
using System;
using UnityEngine;

public class DlgLoginOutSecondConfirm : DlgBase
{
    public static DlgLoginOutSecondConfirm _ins = new DlgLoginOutSecondConfirm();
    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgLoginOutSecondConfirm", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        SetEvent((int)UIEvent.BUTTON_CLICK, 1, OnConfirmLoginOutClick);
        SetEvent((int)UIEvent.BUTTON_CLICK, 2, OnCancelBtnClick);
    }

    private void OnConfirmLoginOutClick(int a, object b)
    {
        IxsaRa.Singleton<TW_LoginMod>.Inst.LoginOut();
        Close();
    }

    private void OnCancelBtnClick(int a, object b)
    {
        Close();
    }

}
