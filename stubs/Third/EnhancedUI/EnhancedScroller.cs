// Stand-in of EnhancedUI's EnhancedScroller: ReloadData asks the delegate how many cells there are
// and for each cell view, in order, under the scroller; a jump moves the start index at once (there
// is no renderer to tween) and then calls its callback.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public string cellIdentifier;
        [NonSerialized] public int cellIndex;
        [NonSerialized] public int dataIndex;
        [NonSerialized] public bool active;
        /// <summary>The objects a cell's prefab names for its code (the project's cells read them).</summary>
        public GameObject[] relatedGameObject;
    }

    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType { immediate, linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic }

        public enum LoopJumpDirectionEnum { Closest, Up, Down }

        public IEnhancedScrollerDelegate Delegate { get; set; }
        public bool Loop { get; set; }
        public bool IsTweening { get; }
        public int StartDataIndex { get; private set; }
        public int NumberOfCells { get; private set; }

        private readonly List<EnhancedScrollerCellView> _active = new List<EnhancedScrollerCellView>();
        private readonly List<EnhancedScrollerCellView> _recycled = new List<EnhancedScrollerCellView>();

        public void ReloadData(float scrollPositionFactor = 0)
        {
            foreach (var view in _active)
            {
                view.active = false;
                view.gameObject.SetActive(false);
                _recycled.Add(view);
            }
            _active.Clear();
            NumberOfCells = Delegate?.GetNumberOfCells(this) ?? 0;
            for (int i = 0; i < NumberOfCells; i++)
            {
                var view = Delegate.GetCellView(this, i, i);
                if (view == null) continue;
                view.dataIndex = i;
                view.cellIndex = i;
                view.active = true;
                view.gameObject.SetActive(true);
                _active.Add(view);
            }
            StartDataIndex = NumberOfCells == 0 ? 0 : Math.Min(StartDataIndex, NumberOfCells - 1);
        }

        /// <summary>A recycled view of the prefab's kind, or a new copy of the prefab under the scroller.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            int i = _recycled.FindIndex(v => v.cellIdentifier == cellPrefab.cellIdentifier);
            if (i >= 0)
            {
                var reused = _recycled[i];
                _recycled.RemoveAt(i);
                return reused;
            }
            var go = UnityEngine.Object.Instantiate(cellPrefab.gameObject, transform);
            return go.GetComponent<EnhancedScrollerCellView>();
        }

        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0, float cellOffset = 0, bool useSpacing = true,
            TweenType tweenType = TweenType.immediate, float tweenTime = 0f, Action jumpComplete = null,
            LoopJumpDirectionEnum loopJumpDirection = LoopJumpDirectionEnum.Closest, bool forceCalculateRange = false)
        {
            if (NumberOfCells > 0)
            {
                StartDataIndex = Loop ? ((dataIndex % NumberOfCells) + NumberOfCells) % NumberOfCells
                    : Math.Max(0, Math.Min(dataIndex, NumberOfCells - 1));
            }
            jumpComplete?.Invoke();
        }
    }
}
