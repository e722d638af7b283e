/*
 * Item type for LoopListView3. When the parent's AutoUpdateSize is set, it checks its ItemSize on
 * every fourth Update, and if the size changed while no drag is under way, it asks the parent to
 * relayout from this item and raises OnSizeChanged. Show resets the stored size and the frame
 * counter, so a reused item starts from its current size.
 */
using System;
using SuperScrollView;
using UnityEngine;

public class LoopListViewItem3 : LoopListViewItem2
{
    private float lastRefreshSize;
    private int frame;

    public Action OnSizeChanged;

    public LoopListView3 parentListView
    {
        get { return mParentListView as LoopListView3; }
    }

    public override void Show()
    {
        this.gameObject.SetActive(true);
        lastRefreshSize = ItemSize;
        frame = 0;
    }

    public override void Close()
    {
        this.gameObject.SetActive(false);
    }

    protected virtual void Update()
    {
        if (parentListView.AutoUpdateSize)
        {
            if (frame < 3)
            {
                frame++;
                return;
            }

            frame = 0;
            if (!mParentListView.IsDraging && !Mathf.Approximately(lastRefreshSize, ItemSize))
            {
                // The second argument is false only for the last item in the list.
                mParentListView.OnItemSizeChanged(ItemIndex, parentListView.ItemTotalCount != ItemIndex + 1);
                lastRefreshSize = ItemSize;
                this.OnSizeChanged?.Invoke();

                lastRefreshSize = ItemSize;
            }
        }
    }
}
