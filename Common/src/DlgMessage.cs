/*
 * Shows a text message over a background that fades in, stays for m_WaitTime seconds and fades
 * out, then closes the dialog. Open keeps the parameter's text and loads the prefab; OnShow sets
 * the position and text and picks a start based on m_Showing and m_Animating. FadeIn ends in
 * DoShow, which starts a repeating 0.1 s timer; OnTimer1 compares elapsed time to the wait time
 * and starts FadeOut, whose completion calls Close. OnHide removes the timer and clears both
 * flags, so the next show starts from transparent.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DlgMessage : DlgBase
{
    public static DlgMessage _ins = new DlgMessage();

    public GmTimer m_Timer = null;

    float m_WaitTime = 3.0f;
    float m_FadeTime = 0.2f;
    string m_Message = "";
    float m_CurTime = 0;

    UIText u_Message;
    UIImage u_Bg;

    bool m_Animating = false;
    bool m_Showing = false;

    ContentSizeFitter m_SizeFitter;
    public override void Open(Action closeF, Transform trs, object param)
    {
        // param must be non-null; its string form becomes the message.
        m_Message = param.ToString();
        LoadPrefab("DlgMessage", closeF, trs);
    }
    private float _yOffset = 0;
    private float _originalYOffset;
    public void SetYOffset(float yOffset)
    {
        _yOffset = yOffset;
    }
    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] related = m_Dlg.relatedGameObject;

        u_Message = related[0].GetComponent<UIText>();
        u_Bg = related[1].GetComponent<UIImage>();
        _originalYOffset = u_Bg.rectTransform().offsetMax.y;
    }

    public override void SetShowDefault()
    {
        base.SetShowDefault();
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        if (m_Timer != null)
        {
            TimerManager.Instance.RemoveTimer(m_Timer);
        }

        u_Bg.rectTransform().localPosition = new Vector2(u_Bg.rectTransform().localPosition.x, 0);
        m_Animating = false;
        m_Showing = false;
    }

    public override void OnShow()
    {
        base.OnShow();
        u_Bg.rectTransform().localPosition = new Vector2(u_Bg.rectTransform().localPosition.x, 0);
        // The y position is set back to 0 before _yOffset is added, so the offset does not pile up
        // over repeated shows.
        u_Bg.rectTransform().localPosition = new Vector2(u_Bg.rectTransform().localPosition.x, u_Bg.rectTransform().localPosition.y + _yOffset);
        RefreshDlg();

        // If the message is already fully shown, only the countdown restarts; if a fade is
        // running, its tweens are killed and a fade-in runs from the current alpha; otherwise both
        // start transparent.
        if (m_Showing)
        {
            DoShow();
        }
        else if (m_Animating)
        {
            u_Message.DOKill();
            u_Bg.DOKill();
            FadeIn();
        }
        else
        {
            // RefreshDlg above set the text opaque, so this reset to zero alpha has to come after
            // it.
            u_Message.color = new Color(1, 1, 1, 0);
            Color tempColor = u_Bg.color;
            tempColor.a = 0;
            u_Bg.color = tempColor;

            FadeIn();
        }
    }

    private void FadeIn()
    {
        m_Animating = true;
        m_Showing = false;

        u_Message.DOFade(1, m_FadeTime);
        u_Bg.DOFade(1, m_FadeTime).onComplete = () =>
        {
            DoShow();
        };
    }

    private void DoShow()
    {
        m_Animating = false;
        m_Showing = true;

        // Any earlier timer is removed first, so calling DoShow again leaves one timer running and
        // restarts the countdown.
        TimerManager.Instance.RemoveTimer(m_Timer);
        m_Timer = TimerManager.Instance.CreateTimer(TimerType.LuaTimerRepeat, true, 0.1f, OnTimer1);

        m_CurTime = Time.time;
    }

    private void FadeOut()
    {
        m_Animating = true;
        m_Showing = false;

        u_Message.DOFade(0, m_FadeTime);
        u_Bg.DOFade(0, m_FadeTime).onComplete = () =>
        {
            Close();
        };
    }

    public void OnTimer1()
    {
        // Example: with DoShow at time 10.0 and a wait of 3.0, the first tick at or after 13.0
        // starts the fade-out.
        if (Time.time - m_CurTime >= m_WaitTime)
        {
            // The timer is removed before fading, so ticks during the 0.2 s fade cannot start
            // FadeOut again.
            TimerManager.Instance.RemoveTimer(m_Timer);
            FadeOut();
        }
    }

    public void RefreshDlg()
    {
        u_Message.SetText(m_Message);
        u_Message.color = new Color(1, 1, 1, 1);

        u_Bg.color = u_Bg.color;

        //根据背景大小，刷新
        if (m_SizeFitter == null)
        {
            m_SizeFitter = u_Bg.GetComponent<ContentSizeFitter>();
        }

        if (m_SizeFitter != null)
        {
            // Recomputes the background's horizontal size from the new text through its
            // ContentSizeFitter, if one is present.
            m_SizeFitter.SetLayoutHorizontal();
        }
    }
    /// <summary>
    /// This and the two overrides below have empty bodies, so the base class behavior for the back
    /// button and the name stack does not run for this dialog.
    /// </summary>
    public override void NativeBackBtnEvent(object b)
    {

    }

    public override void UINameStackPop()
    {
    }

    public override void UINameToStack()
    {
    }

}
