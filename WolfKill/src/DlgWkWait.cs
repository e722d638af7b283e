/*
 * Shows a waiting dialog that closes itself after a delay and then shows an optional message. Open
 * stores the parameter array, and OnShow reads element 0 as the delay and starts a one-shot timer.
 * OnHide cancels that timer. OnTimer closes the dialog and, if element 1 is a non-empty string,
 * opens DlgWkMessage with it.
 */
using IxsaRa;
using System;
using UnityEngine;

public class DlgWkWait : DlgBase
{
    public static DlgWkWait _ins = new DlgWkWait();

    private object[] paramss;
    private GmTimer mTimer;

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        paramss = param as object[];
        LoadPrefab("DlgWkWait", closeF, trs);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] m_List = m_Dlg.relatedGameObject;
        m_Cmp["name"] = m_List[0].GetComponent<UIText>();
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        if (mTimer != null)
        {
            TimerManager.Instance.RemoveTimer(mTimer);
            mTimer = null;
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        // Any timer left from an earlier show is removed so only one countdown runs.
        if (mTimer != null)
        {
            TimerManager.Instance.RemoveTimer(mTimer);
            mTimer = null;
        }
        // Element 0 must be a boxed float for this cast.
        float time = (float)paramss[0];
        // The delay is clamped to 3 to 30 seconds, so 1.5 becomes 3 and 45 becomes 30.
        if (time < 3) time = 3;
        if (time > 30) time = 30;
        mTimer = TimerManager.Instance.CreateTimer(TimerType.Default, false, time, OnTimer);
    }

    public void OnTimer()
    {
        Close();
        string msg = "";
        if (paramss.Length > 1)
        {
            msg = (string)paramss[1];
        }
        if (!string.IsNullOrEmpty(msg))
        {
            WolfKill.DlgWkMessage._ins.Open(null, null, msg);
        }
    }
}
