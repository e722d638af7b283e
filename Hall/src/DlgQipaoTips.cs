/*
 * Shows a timed speech-bubble tip for an avatar part whose config has a bubble background. Open or
 * RefreshTips sets the part id, and CheckShowTips decides whether to close, keep the current
 * bubble, or fill one of two bubble layouts. Showing a bubble records the Unix-second time per id,
 * which suppresses that id for 30 seconds. Every delayed close goes through the single m_Timer, so
 * scheduling one cancels the previous.
 */
using UnityEngine;
using Common.Config;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class DlgQipaoTips : DlgBase
{
    public static DlgQipaoTips _ins = new DlgQipaoTips();

    /// <summary>
    /// Seconds a shown bubble stays before AutoClose; the cooldown in IsInCdTime uses its own
    /// literal 30.
    /// </summary>
    private float m_WaitTime = 30;
    public GmTimer m_Timer;

    private GameObject u_Bg;
    
    private GameObject imgBg1;
    private UIText txtTips1;
    private GameObject imgBg2;
    private UIText txtTips2;

    public int curDressId;
    
    /// <summary>
    /// 当前展示的挂件id
    /// </summary>
    public int curShowDressId = -1;
    /// <summary>
    /// 记录挂件展示的时间 挂件id-展示时间
    /// </summary>
    public Dictionary<int, long> showTimeDic = new Dictionary<int, long>();
    
    public override void Open(Action closeF, Transform trs, object param)
    {
        curDressId = Convert.ToInt32(param);
        base.LoadPrefab("DlgQipaoTips", closeF, trs, "");
    }
    
    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] gos = m_Dlg.relatedGameObject;
        u_Bg = gos[0]; 
        imgBg1 = gos[1];
        imgBg1.gameObject.SetActive(false);
        txtTips1 = gos[2].GetComponent<UIText>();
        imgBg2 = gos[3];
        imgBg2.gameObject.SetActive(false);
        txtTips2 = gos[4].GetComponent<UIText>();
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        if (m_Timer != null)
        {
            TimerManager.Instance.RemoveTimer(m_Timer);
        }
        curDressId = 0;
        
        // Resetting to -1 lets the same part show again after reopening, unless its cooldown is
        // still running.
        curShowDressId = -1;
        
    }
    
    public override void OnShow()
    {
        base.OnShow();
        CheckShowTips();
    }

    public void RefreshTips(int dressId)
    {
        curDressId = dressId;
        CheckShowTips();
    }

    private void CheckShowTips()
    {
        // A negative id means nothing to show; the close still runs through the shared timer after
        // 0.05 s.
        if (curDressId < 0)
        {
            DelayClose(0.05f, Close);
            return;
        }
        ConfAvatarParts conf = ConfAvatarParts.Get(curDressId);
        if (conf == null || conf.bubbles_bg < 1)
        {
            DelayClose(0.05f, Close);
            return;
        }

        // The same part is already on screen, so its bubble and running auto-close timer are left
        // untouched.
        if (curDressId == curShowDressId)
        {
            return;
        }

        if (IsInCdTime())
        {
            DelayClose(0.05f, Close);
            return;
        }
        SetQipaoInfo(conf);
    }

    /// <summary>
    /// 当前id的挂件，是否还在cd时间内
    /// </summary>
    private bool IsInCdTime()
    {
        long childShowTime = 0;
        bool isExitChild = showTimeDic.TryGetValue(curDressId, out childShowTime);
        if (!isExitChild)
        {
            return false;
        }
        long curTime = GetCurTime();
        // Example: shown at 1000 s and checked at 1029 s gives 29 < 30, still cooling down; at
        // 1030 it may show again.
        if (curTime - childShowTime < 30)
        {
            return true;
        }
        return false;
    }
    
    private void SetQipaoInfo(ConfAvatarParts info)
    {
        int bgType = info.bubbles_bg;
        imgBg1.SetActive(bgType == 1);
        imgBg2.SetActive(bgType == 2);
        string tips = ConfLocalize.Get(info.bubbles_text).str;
        // A bubbles_bg above 2 hides both backgrounds but still writes the text into the second
        // one.
        if (bgType == 1)
        {
            txtTips1.SetText(tips);
        }
        else
        {
            txtTips2.SetText(tips);
        }
        curShowDressId = curDressId;
        SaveShowTime();
        // Starting the auto-close replaces any pending close timer.
        DelayClose(m_WaitTime, AutoClose);
    }

    /// <summary>
    /// 记录展示时间   id->当前时间
    /// </summary>
    private void SaveShowTime()
    {
        if (showTimeDic.ContainsKey(curDressId))
        {
            showTimeDic[curDressId] = GetCurTime();
        }
        else
        {
            showTimeDic.Add(curDressId, GetCurTime());
        }
        
    }

    private long GetCurTime()
    {
        // Seconds since the Unix epoch in UTC, truncated to whole seconds.
        DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        long curTime = (long)(DateTime.UtcNow - start).TotalSeconds;
        return curTime;
    }
    
    private void DelayClose(float dtm, Action callback)
    {
        if (m_Timer != null)
        {
            TimerManager.Instance.RemoveTimer(m_Timer);
        }
        m_Timer = TimerManager.Instance.CreateTimer(TimerType.RealTime, false, dtm, callback);
    }

    private void AutoClose()
    {
        // If the dialog is no longer open when the timer fires, nothing happens.
        if (m_OnOpen == false)
        {
            return;
        }

        Close();
    }
}
