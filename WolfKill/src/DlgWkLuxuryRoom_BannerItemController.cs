/*
 * Feeds a looping banner carousel in which each scroller cell holds two banners. SetList keeps the
 * list, makes this object the scroller's delegate and loads the data. A repeating timer calls
 * flickSnap.AutoJump to advance, and after each arrow jump JumpFinish restarts the timer so the
 * next automatic move waits a full interval. OnEnable and OnDisable pair the jump subscription
 * with the timer cleanup.
 */
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class DlgWkLuxuryRoom_BannerItemController : MonoBehaviour,IEnhancedScrollerDelegate
{
    private List<LuxuryRoomBannerData> _data;

    public EnhancedScroller scroller;

    public EnhancedScrollerCellView cellViewPrefab;

    public DlgWkLuxuryRoom_MidFlickSnap flickSnap;

    public float cellViewSize;

    public GmTimer m_ApplayTimer;

    private void OnEnable()
    {
        flickSnap.Delegate_Jump += JumpFinish;
    }

    public void SetList(List<LuxuryRoomBannerData> list)
    {
        // The list is kept by reference, so LoadData's doubling also grows the caller's list.
        _data = list;
        scroller.Delegate = this;
        LoadData();
        scroller.transform.GetComponent<ScrollRect>().horizontal = false;
    }

    private void JumpFinish()
    {
        TimerManager.Instance.RemoveTimer (m_ApplayTimer);
        m_ApplayTimer= TimerManager.Instance.CreateTimer(TimerType.Interval, true, 6, this.OnApplayTimer);
    }

    public void LoadData()
    {
        m_ApplayTimer = TimerManager.Instance.CreateTimer(TimerType.Interval, true, 6, this.OnApplayTimer);
        // An odd count is doubled so items pair up: 3 banners become 6, giving 3 cells, and
        // flickSnap gets 3 as its page count.
        if (_data.Count % 2 == 1)
        {
            _data.AddRange(_data);
        }
        flickSnap.MaxDataElements = _data.Count / 2;
        scroller.ReloadData(0);
    }

    private void OnDisable()
    {
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        m_ApplayTimer = null;
        flickSnap.Delegate_Jump -= JumpFinish;
    }

    public void OnApplayTimer()
    {
        if (gameObject.activeInHierarchy)
        {
            flickSnap.AutoJump ();
        }
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return (_data.Count / 2);
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return this.cellViewSize;
    }

    /// <summary>
    /// Cell dataIndex shows items 2 × dataIndex and 2 × dataIndex + 1, so cell 1 shows items 2 and
    /// 3.
    /// </summary>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        EnhancedScrollerCellView cellView = scroller.GetCellView(this.cellViewPrefab).GetComponent<EnhancedScrollerCellView>();
        DlgWkLuxuryRoom_BannerItem bannerItem = cellView as DlgWkLuxuryRoom_BannerItem;
        if (bannerItem != null)
        {
            bannerItem.name = "Cell " + dataIndex.ToString();
            bannerItem.SetData(this._data [dataIndex * 2], this._data[(dataIndex * 2) + 1]);
        }
        return cellView;
    }
}
