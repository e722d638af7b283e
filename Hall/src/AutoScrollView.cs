/*
 * Snaps a horizontal UIScrollView to one of its active children by treating the normalized
 * horizontal position as evenly spaced stops 0, 1/(n-1), …, 1. Refresh collects the active
 * children, and it must run before any index call because the stop spacing and clamping depend on
 * that count. AutoToIndex picks the stop nearest the current position, while ToIndex clamps a
 * requested index. Both set curIndex and raise onPageChangeBefore at once, then start the On2Pos
 * coroutine, which moves the position at constant speed and raises onPageChangeEnd with the old
 * and new index on arrival. With dragEndAutoPos, each drag end steps one page in the drag's
 * horizontal direction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 滚动视图中自动对齐到中心的位置
/// </summary>
public class AutoScrollView : UIScrollView
{
    public event Action<int> onPageChangeBefore;
    public event Action<int, int> onPageChangeEnd;
    /// <summary>
    /// Holds only the children that were active at the last Refresh, so itemCount and all indices
    /// count visible items only.
    /// </summary>
    private List<GameObject> childs = new List<GameObject>();

    private int itemCount => childs.Count;
    /// <summary>
    /// Stays -1 until the first AutoToIndex or ToIndex call.
    /// </summary>
    public int curIndex { get; private set; } = -1;
    /// <summary>
    /// The move speed is speedMax / itemCount in normalized units per second. With 5 items it is
    /// 1.0, so one step of 0.25 takes about 0.25 s.
    /// </summary>
    float speedMax = 5;
    Vector2 pos;
    /// <summary>
    /// Read and cleared on the first coroutine iteration, so it affects only the move that was just
    /// started.
    /// </summary>
    bool isFast;
    float speed = 0;
    /// <summary>
    /// Kept so that a new move can stop the running one. The stopped move never raises
    /// onPageChangeEnd.
    /// </summary>
    Coroutine scrollRoutine;

    public void Refresh()
    {
        // Re-run this after content children are added, removed, activated or deactivated, or
        // indices go stale.
        childs.Clear();
        for (int i = 0; i < content.childCount; i++)
        {
            if (content.GetChild(i).gameObject.activeSelf)
                childs.Add(content.GetChild(i).gameObject);
        }
    }

    public GameObject GetCurrentItem()
    {
        return GetItem(curIndex);
    }

    public GameObject GetItem(int index)
    {
        if (index < 0 || index >= itemCount) return null;
        return childs[index];
    }

    public void AutoToIndex()
    {
        isFast = false;
        float step = 1f / (itemCount - 1);
        // node is the position measured in steps. With 5 items (step 0.25) and position 0.6, node
        // is 2.4, which truncates to 2, and the fraction 0.4 keeps it at 2. At 0.65, node is 2.6,
        // which becomes 3. A fraction of exactly 0.5 rounds down.
        float node = (horizontalNormalizedPosition / step);
        int tempIndex = (int)(node - node % 1);
        if (node % 1 > 0.5f)
        {
            tempIndex++;
        }

        // Overscroll past either end can push node outside 0..n-1, so the index is clamped.
        if (tempIndex < 0)
        {
            tempIndex = 0;
        }

        if (tempIndex > itemCount - 1)
        {
            tempIndex = itemCount - 1;
        }

        // Captured before OnIndexChangeBefore overwrites curIndex, so the end event can report the
        // transition.
        var oldIndex = curIndex;
        OnIndexChangeBefore(tempIndex);
        speed = speedMax / itemCount;
        if (scrollRoutine != null) StopCoroutine(scrollRoutine);
        scrollRoutine = StartCoroutine(On2Pos(tempIndex * step, oldIndex));
    }

    /// <summary>
    /// With Fast, On2Pos uses speed 100 until arrival. At 60 fps that is about 1.67 per frame, so
    /// any target is reached on the first frame.
    /// </summary>
    public void ToIndex(int index, bool Fast = false)
    {
        isFast = Fast;
        float step = 1f / (itemCount - 1);
        if (index < 0)
        {
            index = 0;
        }

        if (index > itemCount - 1)
        {
            index = itemCount - 1;
        }

        var oldIndex = curIndex;
        OnIndexChangeBefore(index);
        speed = speedMax / itemCount;
        if (scrollRoutine != null) StopCoroutine(scrollRoutine);
        scrollRoutine = StartCoroutine(On2Pos(index * step, oldIndex));
    }

    /// <summary>
    /// Overrides must still set curIndex, because On2Pos reports curIndex as the new index when it
    /// finishes.
    /// </summary>
    protected virtual void OnIndexChangeBefore(int targetIndex)
    {
        curIndex = targetIndex;
        onPageChangeBefore?.Invoke(targetIndex);
    }

    protected virtual void OnIndexChanged(int lastIndex, int curIndex)
    {
        onPageChangeEnd?.Invoke(lastIndex, curIndex);
    }

    public bool dragEndAutoPos;

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        if (dragEndAutoPos)
            this.pos = eventData.position;
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        if (dragEndAutoPos)
        {
            // When the drag ends left of where it began, the view advances one index. Otherwise,
            // including no horizontal movement, it goes back one. ToIndex clamps at either end.
            int tempPos = -1;
            if (eventData.position.x < pos.x)
            {
                tempPos = 1;
            }

            ToIndex(curIndex + tempPos);
        }
    }

    IEnumerator On2Pos(float pos, int oldIndex)
    {
        while (true)
        {
            if (isFast)
            {
                speed = 100;
            }

            isFast = false;
            // Each frame moves deltaTime * speed toward the target. Overshoot is clamped to the
            // target, speed is reset to its normal value and the loop exits. If the position
            // already equals the target, the else branch overshoots on the first frame and exits.
            if (horizontalNormalizedPosition > pos)
            {
                horizontalNormalizedPosition = horizontalNormalizedPosition - (Time.deltaTime * speed);
                if (horizontalNormalizedPosition < pos)
                {
                    horizontalNormalizedPosition = pos;
                    speed = speedMax / itemCount;
                    break;
                }
            }
            else
            {
                horizontalNormalizedPosition = horizontalNormalizedPosition + (Time.deltaTime * speed);
                if (horizontalNormalizedPosition > pos)
                {
                    horizontalNormalizedPosition = pos;
                    speed = speedMax / itemCount;
                    break;
                }
            }

            // Waits for the end of each frame, so the position advances once per frame.
            yield return new WaitForEndOfFrame();
        }

        // curIndex here is the target set by OnIndexChangeBefore when this move started.
        OnIndexChanged(oldIndex, curIndex);
    }
}
