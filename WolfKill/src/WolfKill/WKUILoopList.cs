/*
 * Builds a list of cells by cloning the first child, which is hidden and kept as the template from
 * the first call that finds a child. Cells are created only when the count grows and are never
 * destroyed. Each call hides the cells past the count and refills every visible one through
 * ItemUpdateCallback. The current index is clamped into the data range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WolfKill
{
    /// <summary>
    /// A list that fills its cells from data by index: the first child is the cell template, each
    /// index gets a copy, and ItemUpdateCallback fills the copy for its index. InitDoneCallback is
    /// told the start index once the list is built.
    /// </summary>
    public class WKUILoopList : MonoBehaviour
    {
        public Action<int, Transform> ItemUpdateCallback;
        public Action<int> InitDoneCallback;

        public int DataCount { get; private set; }
        public int CurrentIndex { get; private set; }

        private readonly List<Transform> _cells = new List<Transform>();
        private Transform _template;

        public void SetDataNum(int count, int startIndex = 0, bool resetPos = false, bool forceRefresh = false)
        {
            if (_template == null && transform.childCount > 0)
            {
                _template = transform.GetChild(0);
                _template.gameObject.SetActive(false);
            }

            // A negative count is treated as 0, which hides every cell.
            DataCount = Math.Max(0, count);
            // Cells are only ever added. For example, count 5 after count 3 clones two more, while
            // count 2 afterwards keeps all five cells and hides three of them.
            while (_cells.Count < DataCount && _template != null)
            {
                Transform cell = Instantiate(_template.gameObject, transform).transform;
                _cells.Add(cell);
            }
            for (int i = 0; i < _cells.Count; i++)
            {
                _cells[i].gameObject.SetActive(i < DataCount);
            }
            for (int i = 0; i < DataCount && i < _cells.Count; i++)
            {
                ItemUpdateCallback?.Invoke(i, _cells[i]);
            }

            // For example, a startIndex of 7 with 3 items gives 2, and any start index with 0
            // items gives 0.
            CurrentIndex = Mathf.Clamp(startIndex, 0, Math.Max(0, DataCount - 1));
            InitDoneCallback?.Invoke(CurrentIndex);
        }

        public void SetDataWithUpdateFunc(int count, Action<int, Transform> updateFunc, int startIndex = 0, bool enablePadding = false, bool outSidePadding = false)
        {
            ItemUpdateCallback = updateFunc;
            SetDataNum(count, startIndex, true, true);
        }

        public void JumpToIndex(int index, bool withAnim)
        {
            CurrentIndex = Mathf.Clamp(index, 0, Math.Max(0, DataCount - 1));
        }

        public Transform GetCellByIndex(int index)
        {
            // This returns null for an index outside the data, even when a hidden cell exists
            // there.
            return index >= 0 && index < DataCount && index < _cells.Count ? _cells[index] : null;
        }

        public void UpdatePaddingFunc()
        {
        }
    }
}
