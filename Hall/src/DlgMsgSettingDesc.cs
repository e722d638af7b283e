/*
 * Help panel for the message switch. Both of its buttons and the native back button close it
 * through OnConfirm, which pops its name from UINameStack only when it is on top and then moves
 * TopUIName to the next entry.
 */
using UnityEngine;

public class DlgMsgSettingDesc : DlgBase
{
    public static DlgMsgSettingDesc _ins = new DlgMsgSettingDesc();

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgMsgSettingDesc", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject go)
    {
        SetEvent(10, 1, OnConfirm);
        SetEvent(10, 2, OnConfirm);
    }


    private void OnConfirm(int a, object b)
    {
        Debugger.Log("OnConfirm:" + a.ToString());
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
        {
            OnConfirm(0, null);
        }
    }
}
