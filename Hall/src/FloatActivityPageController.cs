using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using Selrevio.Proto;
using UnityEngine;

/// <summary>
/// Feeds room activity data to the EnhancedScroller and advances the carousel every 6 seconds until
/// a swipe restarts the countdown.
/// </summary>
public class FloatActivityPageController : MonoBehaviour, IEnhancedScrollerDelegate
{
    private List<RoomActivityData> _data;

    /// <summary>
    /// Reference to the EnhancedScroller
    /// </summary>
    public EnhancedScroller scroller;

    /// <summary>
    /// This is our scroller's prefab, which we need to know so that we are able to create new cells
    /// </summary>
    public EnhancedScrollerCellView cellViewPrefab;

    public FloatActivityFlickSnap flickSnap;

    /// <summary>
    /// The size of every cell.
    /// </summary>
    public float cellViewSize;

    // Use this for initialization
    void Start()
    {
        _IsDestory = false;

        // Subscribed before the list arrives, so a manual swipe always restarts the auto-advance
        // timer.
        flickSnap.Delegate_Jump += JumpFinish;

        // The scroller delegate is set only after the list arrives, so the scroller never asks for
        // cells while _data is null.
        TW_RoomMod.Inst.GetActivityList((list) =>
        {
            _data = list;
            scroller.Delegate = this;
            LoadData();
        });

    }

    private void JumpFinish()
    {
        // A manual swipe replaces the running timer with a fresh 6-second one, so no auto jump
        // follows right after the swipe.
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);

        m_ApplayTimer = TimerManager.Instance.CreateTimer(TimerType.DelayalwaysLoop, true, 6f, OnApplayTimer);
    }


    public GmTimer m_ApplayTimer;

    /// <summary>
    /// 加载数据
    /// </summary>
    public void LoadData()
    {
        // Set before the reload so that wrapping in the flick snap uses the new count.
        flickSnap.MaxDataElements = _data.Count;
        // The list callback can run after this object is destroyed. In that case the timer and
        // the reload are skipped.
        if (!_IsDestory)
        {
            m_ApplayTimer = TimerManager.Instance.CreateTimer(TimerType.DelayalwaysLoop, true, 6f, OnApplayTimer);
            scroller.ReloadData();
        }
    }

    private bool _IsDestory;

    private void OnDestroy()
    {
        _IsDestory = true;

        // The timer is removed and the handler unsubscribed so that neither calls into a destroyed
        // object.
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        m_ApplayTimer = null;

        flickSnap.Delegate_Jump -= JumpFinish;
    }

    public void OnApplayTimer()
    {
        flickSnap.AutoJump();
    }


    #region EnhancedScroller Handlers

    /// <summary>
    /// This tells the scroller the number of cells that should have room for. Since our data is in a list,
    /// its size is the number of rows that array will have.
    /// </summary>
    /// <param name="scroller">The scroller that is requesting the data size</param>
    /// <returns>The number of rows the scroller should display</returns>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return _data.Count;
    }

    /// <summary>
    /// This tells the scroller what the size of a given cell will be. Every cell has the same size.
    /// The scroller uses this data when calculating the scroll position and scroller size.
    /// </summary>
    /// <param name="scroller">The scroller that is requesting the row height</param>
    /// <param name="dataIndex">The index of the cell that the scroller is requesting the height for</param>
    /// <returns>The height of the cell</returns>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return cellViewSize;
    }

    /// <summary>
    /// This tells the scroller what cell to use for a given row of the list. There is only one cell type.
    /// </summary>
    /// <param name="scroller">The scroller that is requesting the cell</param>
    /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
    /// <param name="cellIndex">The index of the list where the cell will appear; this will be important for keeping track of any cell animations</param>
    /// <returns>The cell for the scroller to use</returns>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        FloatActivityCellView cellView = scroller.GetCellView(cellViewPrefab) as FloatActivityCellView;

        // The scroller recycles cells, so each call rewrites the name and all displayed data.
        cellView.name = "Cell " + dataIndex;
        cellView.SetData(_data[dataIndex]);
        

        return cellView;
    }

    #endregion
}
