/*
 * Shows a mask dialog that closes itself, without a message, 3 seconds after it is shown. OnShow
 * starts a repeating 0.1-second game-time timer that compares Time.time with the moment of
 * showing, and OnHide removes that timer.
 */
using UnityEngine;

/// <summary> 加载框 </summary>
public class DlgHallMask : DlgBase
{
    public GmTimer m_Timer;
    private float m_WaitTime = 3;
    private float m_CurTime;
    public static DlgHallMask _ins = new DlgHallMask();
    public override void Open(System.Action closeF, Transform trs, object param)
    {
        // param is ignored, so the wait stays at the field's initial 3.
        LoadPrefab("DlgHallMask", closeF, trs);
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
        base.OnHide(Code);

        if (m_Timer != null)
            TimerManager.Instance.RemoveTimer(m_Timer);
    }

    public override void OnShow()
    {
        m_Timer = TimerManager.Instance.CreateTimer(TimerType.GameTime, true, 0.1f, OnTimer1);
        m_CurTime = Time.time;

        RefreshDlg();
    }

    public void OnTimer1()
    {
        // Elapsed game time is measured from m_CurTime, which is set in OnShow.
        if (Time.time - m_CurTime >= m_WaitTime)
        {
            Close();
        }
    }

    public void RefreshDlg()
    {
    }
}
