using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Feeds banner URLs to the EnhancedScroller and keeps the dot bar in step with finished swipes. It
/// also pages automatically when the timer calls OnApplayTimer.
/// </summary>
public class UserMainPageController : MonoBehaviour, IEnhancedScrollerDelegate
{
    private List<string> _data;
    public EnhancedScroller scroller;
    public UserMainFlickSnap flickSnap;
    public UserMainPhotoBar photoBar;
    public EnhancedScrollerCellView cellViewPrefab;
    public float cellViewSize;
    public GmTimer m_ApplayTimer;
    public void SetNavId(List<string> list, int index = -1)
    {
        _data = list;
        // Zero or one item turns looping off. flickSnap also refuses every jump while
        // MaxDataElements <= 1.
        if (list.Count <= 1)
        {
            scroller.Loop = false;
        }
        else
        {
            scroller.Loop = true;

        }
        // The delegate must be set before LoadData, because ReloadData asks it for the cell count
        // and the cells.
        this.scroller.Delegate = this;
        LoadData();
        if (photoBar != null)
        {
            // The dots are rebuilt and reset to the first dot only when there is more than one
            // item.
            if (_data.Count > 1)
            {
                photoBar.SetTotalSize(_data.Count);
                photoBar.SetCurrentIndex(0);
            }
        }
        // Index 0 is already showing after the reload. JumpTo passes false, so this jump raises
        // neither Delegate_Jump nor PhotoPageChange.
        if (index > 0)
        {
            flickSnap.JumpTo(index);
        }
    }
    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a hidden page is not notified and the
        // handler is never added twice.
        flickSnap.Delegate_Jump += JumpFinish;
    }
    private void JumpFinish(int index)
    {
        if (photoBar != null)
        {
            // _currentJumpIndex is set just before Delegate_Jump fires, so it equals index.
            photoBar.SetCurrentIndex(flickSnap._currentJumpIndex);
        }
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("PhotoPageChange", flickSnap._currentJumpIndex);
    }
    public void LoadData()
    {
        flickSnap.MaxDataElements = _data.Count;
        this.scroller.ReloadData();
    }
    void OnDisable()
    {
        flickSnap.Delegate_Jump -= JumpFinish;
    }
    public void OnApplayTimer()
    {
        // The timer can fire while the page is hidden. Auto paging is skipped then.
        if (gameObject.activeInHierarchy)
        {
            flickSnap.AutoJump();
        }
    }
    #region EnhancedScroller Handlers	
    /// <summary>
    /// This tells the scroller the number of cells that should have room allocated. This should be the length of your data array.
    /// </summary>
    /// <param name="scroller">The scroller that is requesting the data size</param>
    /// <returns>The number of cells</returns>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // in this example, we just pass the number of our data elements
        return _data.Count;
    }

    /// <summary>
    /// This tells the scroller what the size of a given cell will be. Cells can be any size and do not have
    /// to be uniform. For vertical scrollers the cell size will be the height. For horizontal scrollers the
    /// cell size will be the width.
    /// </summary>
    /// <param name="scroller">The scroller requesting the cell size</param>
    /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
    /// <returns>The size of the cell</returns>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every cell has the same size, so the scroller moves one cellViewSize per page.
        return cellViewSize;
    }

    /// <summary>
    /// Gets the cell to be displayed. You can have numerous cell types, allowing variety in your list.
    /// Some examples of this would be headers, footers, and other grouping cells.
    /// </summary>
    /// <param name="scroller">The scroller requesting the cell</param>
    /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
    /// <param name="cellIndex">The index of the list. This will likely be different from the dataIndex if the scroller is looping</param>
    /// <returns>The cell for the scroller to use</returns>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // A cell that is not a UserMainPhotoCellView is returned without any data set.
        EnhancedScrollerCellView baseCellView = scroller.GetCellView(cellViewPrefab).GetComponent<EnhancedScrollerCellView>();
        UserMainPhotoCellView cellView = baseCellView as UserMainPhotoCellView;

        if (cellView != null)
        {
            cellView.name = "Cell " + dataIndex.ToString();

            cellView.SetData(_data[dataIndex], dataIndex);
        }

        // return the cell to the scroller
        return baseCellView;
    }
    #endregion
}
