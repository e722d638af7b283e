/*
 * A UIText that shows time as hh:mm:ss and counts either up or down. SetTimer starts a real-time
 * GmTimer from TimerManager that calls OnTimeOut. FixedUpdate then refreshes the text about every
 * 0.1 s from the timer's elapsed or remaining time. OnTimeOut stops the refresh and sends event 39
 * with controlID to the UIMod that Start looked up.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UITimer : UIText
{
    public int controlID = 0;
    public bool isAuto = false;
    public bool outForward = false;
	public float outFromTime = 0;
	public float outDuration = 0;
    public UIMod uiMod;

	float curDuration;
    bool forward=true;
	bool isOn=false;
	private string _textID;

	private GmTimer m_Timer;

    protected override void Start()
    {
        base.Start();

        if (uiMod == null)
        {
            uiMod = gameObject.GetComponentInParent<UIMod>();
        }
    }

    /// <summary>
    /// tm is in seconds and is multiplied by 1000 because SetTimeText expects milliseconds; any
    /// running timer is removed first.
    /// </summary>
    public void SetTimer(float tm, bool _forward, string textID = null)
    {
        forward = _forward;
        _textID = textID;
        curDuration = 0;
        SetTimeText(tm*1000, textID);

        if (m_Timer != null)
            TimerManager.Instance.RemoveTimer(m_Timer);
        m_Timer = TimerManager.Instance.CreateTimer(TimerType.REAL, false, tm, OnTimeOut);
        
        isOn = true;
    }

    private void FixedUpdate()
    {
        if (!isOn)
            return;
        curDuration += Time.fixedDeltaTime;
        // Fixed steps add up until at least 0.1 s has passed, and the text is redrawn only then.
        if(curDuration>=0.1f)
        {
            curDuration = 0;
            if(forward)
            {
                SetTimeText(m_Timer.GetLastTime() * 1000,_textID);
            }
            else
            {
                SetTimeText(m_Timer.GetLeaveTimee() * 1000,_textID);
            }
        }
    }
    void OnTimeOut()
    {
        isOn = false;
        uiMod.OnEvent(39,controlID,0);
    }
    public void SetTimeText(float time,string textID=null)
    {
        if (textID!=null)
            _textID = textID;
        // Example: 3725000 ms gives 1 hour, 2 minutes and 5 seconds, shown as "01:02:05".
        int tmh = (int)(time / 1000 / 60 / 60);
        int tmm = (int)(time / 1000 / 60 % 60);
        int tms = (int)(time / 1000 % 60);

        string a = string.Format("{0:d2}:{1:d2}:{2:d2}", tmh, tmm, tms);
        text=a;
    }
}
