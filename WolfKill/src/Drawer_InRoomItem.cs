/*
 * One drawer entry: it sets its icon, red dot and click action from a DrawerInfo. When an end time
 * is given, a repeating 1-unit timer counts down the remaining time. When the count reaches zero,
 * the countdown text and button are hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public class Drawer_InRoomItem : MonoBehaviour
{
    public UIText textTime;
    public UIImage redPoint;
    public UIImage iconImage;
    public UIButton uiButton;
    private GmTimer m_checkTimer;
    private long endTime = 0;

    /// <summary>
    /// info.endTime is divided by 1000 and rounded by Convert.ToInt32 to the nearest even value on
    /// ties: 5500 gives 6 and 4500 gives 4. A result of 0 or less starts no timer.
    /// </summary>
    public void SetData(DrawerInfo info)
    {
        iconImage.SetSprite(info.icon);
        redPoint.gameObject.SetActive(info.showRedPoint);
        uiButton.AddListener((obj) =>
        {
            info.action?.Invoke();
        });
        endTime = Convert.ToInt32(info.endTime / 1000f);
        if (endTime > 0)
            m_checkTimer = TimerManager.Instance.CreateTimer(TimerType.CountDown, true, 1, UpdateTimer);
    }

    /// <summary>
    /// Each tick removes one: starting from 3, ticks show "00:02" and "00:01", then hide the text
    /// and button and remove the timer.
    /// </summary>
    private void UpdateTimer()
    {
        endTime--;
        if (endTime <= 0)
        {
            textTime.gameObject.SetActive(false);
            uiButton.gameObject.SetActive(false);
            TimerManager.Instance.RemoveTimer(m_checkTimer);
            m_checkTimer = null;
        }
        else
        {
            textTime.gameObject.SetActive(true);
            textTime.text = CommonUIUtils.GetFormatTime(endTime);
        }
    }

    public void UpdatePoint(bool isShow)
    {
        redPoint.gameObject.SetActive(isShow);
    }

    private void OnDisable()
    {
        if (m_checkTimer != null)
        {
            TimerManager.Instance.RemoveTimer(m_checkTimer);
            m_checkTimer = null;
        }
    }
}
