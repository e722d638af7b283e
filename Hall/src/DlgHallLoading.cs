/*
 * Shows a loading dialog that closes itself with a toast once a wait period has passed since it
 * was shown. Open can set the wait length in seconds. OnShow starts a repeating 0.1-second
 * game-time timer that checks elapsed time against that length, and OnHide removes the timer.
 */
using UnityEngine;

/// <summary> 加载框 </summary>
public class DlgHallLoading : DlgBase
{
    public GmTimer m_Timer;
    private float m_WaitTime = 3;
    private float m_CurTime;
    public static DlgHallLoading _ins = new DlgHallLoading();
    public override void Open(System.Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // param must be a boxed float or the cast throws. A null param keeps whatever wait
            // this instance last had, starting at 3.
            m_WaitTime = (float)param;
        }
        LoadPrefab("DlgHallLoading", closeF, trs);
    }

    public override void Clear()
    {
        base.Clear();

    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] ges = m_Dlg.relatedGameObject;
    }

    public override void SetShowDefault()
    {
        base.SetShowDefault();
    }

    public override void OnHide(int Code)
    {
        Debug.Log("DlgHallLoading __ OnHide");
        base.OnHide(Code);

        if (m_Timer != null)
            TimerManager.Instance.RemoveTimer(m_Timer);
    }

    public override void OnShow()
    {
        Debug.Log("DlgHallLoading __ OnShow");
        m_Timer = TimerManager.Instance.CreateTimer(TimerType.GameTime, true, 0.1f, OnTimer1);
        // This marks the start of the wait window. With a wait of 3, the toast fires on the first
        // 0.1-second tick that comes at least 3 seconds later.
        m_CurTime = Time.time;

        RefreshDlg();
    }

    public void OnTimer1()
    {
        if (Time.time - m_CurTime >= m_WaitTime)
        {
            UIHallUtils.ShowToast("网络超时");
            Close();
        }
    }

    public void RefreshDlg()
    {
    }
}
