/*
 * Shows a short toast that fades in, stays for three seconds, then fades out and closes. Open
 * loads the prefab, or, if the dialog is already open, refreshes the text and restarts the
 * three-second window. OnShow starts a real-time timer that calls FadeOut once m_EndTime has
 * passed. curState tracks the fade phase, so a reopen during fade-in or after fade-out starts the
 * fade-in again.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DlgTips : DlgBase
{
    private UIText u_Message;
    private UIImage u_Bg;

    private ContentSizeFitter m_SizeFitter; //自适应

    private static GmTimer m_Timer = null;
    private const float m_WaitTime = 3F; //总展示时长
    private const float m_FadeTime = 0.2F; //淡入淡出时长

    private string message;
    private float m_EndTime;
    public static DlgTips _ins = new DlgTips();

    private enum State
    {
        start,  //开始淡入 阻碍点击
        ing,    //展示
        end,    //隐藏
    }

    private State curState = State.start;

    //淡入
    private void FadeIn()
    {
        u_Message.DOFade(1F, m_FadeTime);
        // Only the background tween's completion changes the state; both tweens use the same
        // m_FadeTime.
        u_Bg.DOFade(1F, m_FadeTime).onComplete = () =>
        {
            //开启点击
            curState = State.ing;
        };
    }

    //显示N秒 淡出
    private void FadeOut()
    {
        u_Message.DOFade(0F, m_FadeTime);
        u_Bg.DOFade(0F, m_FadeTime).onComplete = () =>
        {
            // On completion the polling timer is removed before Close, so the tick stops calling
            // FadeOut.
            curState = State.end;
            TimerManager.Instance.RemoveTimer(m_Timer);
            Close();
        };
    }

    /// <summary>
    /// 設置顯示信息
    /// </summary>
    public void SetUI()
    {
        u_Message.SetText(message);

        u_Message.color = new Color(1, 1, 1, 1);
        u_Bg.color = u_Bg.color;

        if (m_SizeFitter != null)
        {
            m_SizeFitter.SetLayoutHorizontal();
        }
    }

    private void UpdateTime()
    {
        // For example, a realtimeSinceStartup of 10.5 gives an end time of 13.5. The timer then
        // fades out on the first tick at or after that time.
        m_EndTime = Time.realtimeSinceStartup + m_WaitTime;
    }

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        // param must be non-null, because ToString is called on it.
        message = param.ToString();

        Debugger.Log(string.Format("DlgTips open  {0}\r\n{1}", curState, message));

        // When m_OnOpen is set, the prefab is not reloaded; only the text and the deadline change.
        if (m_OnOpen)
        {
            SetUI();
            UpdateTime();

            switch (curState)
            {
                case State.ing: //展示中
                    // The toast is already fully visible, so the extended deadline is all that is
                    // needed.
                    break;
                case State.start:
                case State.end: //重新淡入
                    // DOKill stops any running tweens, including a fade-out in progress, before
                    // the fade-in starts again.
                    u_Message.DOKill();
                    u_Bg.DOKill();
                    FadeIn();
                    break;
            }

            return;
        }

        curState = State.start;
        LoadPrefab("DlgTips", closeF, trs);
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] ges = m_Dlg.relatedGameObject;
        u_Message = ges[0].GetComponent<UIText>();
        u_Bg = ges[1].GetComponent<UIImage>();
        m_SizeFitter = u_Bg.GetComponent<ContentSizeFitter>();
    }

    public override void OnShow()
    {
        base.OnShow();
        SetUI();
        UpdateTime();

        // Any earlier timer is removed first, so only one timer polls m_EndTime.
        if (m_Timer != null)
            TimerManager.Instance.RemoveTimer(m_Timer);
        m_Timer = TimerManager.Instance.CreateTimer(TimerType.RealTime, true, 0.1f, () =>
        {
            if (Time.realtimeSinceStartup >= m_EndTime)
            {
                FadeOut();
            }
        });

        // Both alphas start at 0 so FadeIn animates from invisible, and the background keeps its
        // RGB.
        u_Message.color = new Color(1, 1, 1, 0);
        Color color = u_Bg.color;
        color.a = 0F;
        u_Bg.color = color;

        FadeIn();
    }
}
