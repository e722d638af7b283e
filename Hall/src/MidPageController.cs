/*
 * Feeds banner data to an EnhancedScroller and keeps it auto-advancing. SetNavId fetches the
 * banner list for a nav id and reloads the scroller, which then calls back through the
 * IEnhancedScrollerDelegate methods here. A timer calls MidFlickSnap.AutoJump, and each
 * drag-triggered jump restarts that timer so auto-advance waits again after user input. Cells show
 * two banners each, or one for MidCellViewChangjian.
 */
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using IxsaRa;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

public class MidPageController : MonoBehaviour, IEnhancedScrollerDelegate
{
    private List<BannerResponse> _data;
    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;

    public MidFlickSnap flickSnap;

    public float cellViewSize;

    public GmTimer m_ApplayTimer;

    private int mNavId;

    public void SetNavId(int id)
    {
        mNavId = id;
        // An inactive object skips the fetch, so a nav id set while hidden is not loaded until
        // SetNavId is called again.
        if (isActiveAndEnabled)
        {
            IxsaRa.Singleton<TW_MidPageMod>.Inst.GetMidPageBannerList(mNavId, (List<BannerResponse> list) =>
            {
                _data = list;
                scroller.Delegate = this;
                LoadData();
            });
        }
    }

    void OnEnable()
    {
        flickSnap.Delegate_Jump += JumpFinish;
    }

   
    void JumpFinish()
    {
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        // Recreated with the same arguments as in LoadData, so the countdown starts over after
        // every swipe.
        m_ApplayTimer = TimerManager.Instance.CreateTimer(TimerType.OneSecond, true, 6, OnApplayTimer);
    }

    public void LoadData()
    {
         TimerManager.Instance.RemoveTimer(m_ApplayTimer);
         m_ApplayTimer = TimerManager.Instance.CreateTimer(TimerType.OneSecond, true, 6, OnApplayTimer);
        // An odd count is doubled so banners pair up: 3 banners become 6, giving 3 cells.
        if (_data.Count % 2 == 1)
        {
            _data.AddRange(_data);
        } 
       
        flickSnap.MaxDataElements = ((int)(_data.Count/2f));
        scroller.ReloadData();
    }
    void OnDisable()
    {    
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);   
        m_ApplayTimer = null;
        flickSnap.Delegate_Jump -= JumpFinish;
    }

    public void OnApplayTimer()
    {
        if (this.gameObject.activeInHierarchy)
        {   
            flickSnap.AutoJump();
        }

    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return (int)(_data.Count/2f);
    }
   
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return cellViewSize;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    { 
        var cellView = scroller.GetCellView(cellViewPrefab).GetComponent<EnhancedScrollerCellView>();
        switch (cellView)
        {
            case MidCellView cell:
                // Cell n shows banners 2n and 2n+1, so cell 1 shows banners 2 and 3.
                cell.name = "Cell " + dataIndex.ToString();
                //图片链接
                cell.SetData(_data[dataIndex * 2],_data[dataIndex * 2+1]);
                break;
            case MidCellViewChangjian cell2:
                cell2.name = "Cell " + dataIndex.ToString(); 
                cell2.SetData(_data[dataIndex]);
                break;
        }
        return cellView;
    }


}
