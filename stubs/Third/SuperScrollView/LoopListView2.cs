// Stand-in of SuperScrollView, written from its callers: a scroll list of itemTotalCount items
// laid one after another along its arrangement. Only the items within reach of the viewport exist:
// each frame the list asks its callback for the items that came near and closes those that went
// far, taking item objects from a pool per prefab name.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SuperScrollView
{
    public enum ListItemArrangeType
    {
        TopToBottom,
        BottomToTop,
        LeftToRight,
        RightToLeft,
    }

    public enum ItemCornerEnum
    {
        LeftBottom,
        LeftTop,
        RightTop,
        RightBottom,
    }

    [Serializable]
    public class ItemPrefabConfData
    {
        public GameObject mItemPrefab;
        public float mPadding;
    }

    /// <summary>How near an item must come to the viewport to be created (New) and how far it must go
    /// to be closed (Recycle): 0 before the viewport's start, 1 after its end.</summary>
    public class LoopListViewInitParam
    {
        public float mDistanceForRecycle0 = 300;
        public float mDistanceForNew0 = 200;
        public float mDistanceForRecycle1 = 300;
        public float mDistanceForNew1 = 200;
    }

    public class LoopListViewItem2 : MonoBehaviour
    {
        public object UserObjectData;
        protected internal LoopListView2 mParentListView;

        public int ItemIndex { get; internal set; } = -1;
        public string ItemPrefabName { get; internal set; }
        public float Padding { get; internal set; }
        public RectTransform CachedRectTransform => transform as RectTransform;

        /// <summary>The item's length along its list's arrangement.</summary>
        public float ItemSize
        {
            get
            {
                RectTransform rt = CachedRectTransform;
                if (rt == null) return 0;
                return mParentListView == null || mParentListView.IsVertList ? rt.rect.height : rt.rect.width;
            }
        }

        public float ItemSizeWithPadding => ItemSize + Padding;

        public virtual void Show() { gameObject.SetActive(true); }

        public virtual void Close() { gameObject.SetActive(false); }
    }

    public class LoopListView2 : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        public List<ItemPrefabConfData> ItemPrefabDataList = new List<ItemPrefabConfData>();
        public ListItemArrangeType ArrangeType = ListItemArrangeType.TopToBottom;
        public bool mListViewInited;

        readonly List<LoopListViewItem2> mItemList = new List<LoopListViewItem2>();
        readonly Dictionary<string, Stack<LoopListViewItem2>> mPools = new Dictionary<string, Stack<LoopListViewItem2>>();
        readonly Dictionary<int, float> mSizes = new Dictionary<int, float>();
        readonly Dictionary<string, int> mPoolCapacity = new Dictionary<string, int>();
        Func<LoopListView2, int, LoopListViewItem2> mOnGetItemByIndex;
        LoopListViewInitParam mParam = new LoopListViewInitParam();

        public ScrollRect ScrollRect { get; private set; }
        public RectTransform ContainerTrans => ScrollRect != null ? ScrollRect.content : null;
        public RectTransform ViewPortTrans => ScrollRect != null && ScrollRect.viewport != null ? ScrollRect.viewport : transform as RectTransform;
        public float ViewPortWidth => ViewPortTrans.rect.width;
        public float ViewPortHeight => ViewPortTrans.rect.height;
        public float ViewPortSize => IsVertList ? ViewPortHeight : ViewPortWidth;
        public bool IsVertList => ArrangeType == ListItemArrangeType.TopToBottom || ArrangeType == ListItemArrangeType.BottomToTop;
        public int ItemTotalCount { get; private set; }
        public int ShownItemCount => mItemList.Count;
        public bool IsDraging { get; private set; }

        public void InitListView(int itemTotalCount, Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex, LoopListViewInitParam initParam = null)
        {
            ScrollRect = GetComponent<ScrollRect>();
            if (ScrollRect == null)
            {
                Debug.LogError("ListView Init Failed! ScrollRect component not found!");
                return;
            }
            if (initParam != null) mParam = initParam;
            mOnGetItemByIndex = onGetItemByIndex;
            mListViewInited = true;
            SetListItemCount(itemTotalCount, true);
        }

        /// <summary>Sets the count; resetPos scrolls back to the start. Shown items past the new end
        /// close; with refreshAllShownItem the others are asked for again.</summary>
        public void SetListItemCount(int itemCount, bool resetPos = true, bool refreshAllShownItem = true)
        {
            if (!mListViewInited) return;
            // A negative count becomes 0 here, which gives an empty list, whereas in
            // SuperScrollView a count below zero makes the list endless.
            ItemTotalCount = Math.Max(0, itemCount);
            if (resetPos && ContainerTrans != null) ContainerTrans.anchoredPosition = Vector2.zero;
            for (int i = mItemList.Count - 1; i >= 0; i--)
            {
                if (mItemList[i].ItemIndex >= ItemTotalCount) Recycle(i);
            }
            if (refreshAllShownItem) RefreshAllShownItem();
            else UpdateListView();
        }

        public void RefreshAllShownItem()
        {
            for (int i = mItemList.Count - 1; i >= 0; i--) Recycle(i);
            UpdateListView();
        }

        public LoopListViewItem2 GetShownItemByIndex(int index)
        {
            return index >= 0 && index < mItemList.Count ? mItemList[index] : null;
        }

        /// <summary>An item made from the prefab of that name (one closed before, or a new copy); null
        /// when the list has no such prefab.</summary>
        public LoopListViewItem2 NewListViewItem(string itemPrefabName)
        {
            ItemPrefabConfData conf = ItemPrefabDataList.Find(d => d.mItemPrefab != null && d.mItemPrefab.name == itemPrefabName);
            if (conf == null)
            {
                Debug.LogError("ItemPrefab not found: " + itemPrefabName);
                return null;
            }
            LoopListViewItem2 item;
            if (mPools.TryGetValue(itemPrefabName, out Stack<LoopListViewItem2> pool) && pool.Count > 0)
            {
                item = pool.Pop();
            }
            else
            {
                GameObject go = Instantiate(conf.mItemPrefab, ContainerTrans);
                go.name = itemPrefabName;
                item = GetOrAddLoopListViewItem(go);
                item.ItemPrefabName = itemPrefabName;
                item.Padding = conf.mPadding;
                item.mParentListView = this;
            }
            item.Show();
            return item;
        }

        protected virtual LoopListViewItem2 GetOrAddLoopListViewItem(GameObject prefab)
        {
            LoopListViewItem2 item = prefab.GetComponent<LoopListViewItem2>();
            return item != null ? item : prefab.AddComponent<LoopListViewItem2>();
        }

        /// <summary>Takes the item's new length; the items after it move.</summary>
        public void OnItemSizeChanged(int itemIndex, bool keepPosition = true)
        {
            LoopListViewItem2 item = mItemList.Find(i => i.ItemIndex == itemIndex);
            if (item != null) mSizes[itemIndex] = item.ItemSizeWithPadding;
            UpdateListView();
        }

        /// <summary>A corner of the item in the viewport's frame: from the viewport's top for lists
        /// running down, its bottom for lists running up, its left or right for lists running across.</summary>
        public Vector3 GetItemCornerPosInViewPort(LoopListViewItem2 item, ItemCornerEnum corner = ItemCornerEnum.LeftTop)
        {
            float start = Offset(item.ItemIndex) - Scroll;
            float size = item.ItemSize;
            bool left = corner == ItemCornerEnum.LeftBottom || corner == ItemCornerEnum.LeftTop;
            bool top = corner == ItemCornerEnum.LeftTop || corner == ItemCornerEnum.RightTop;
            float width = IsVertList ? ViewPortWidth : size;
            float height = IsVertList ? size : ViewPortHeight;
            switch (ArrangeType)
            {
                case ListItemArrangeType.TopToBottom:
                    return new Vector3(left ? 0 : width, top ? -start : -start - size, 0);
                case ListItemArrangeType.BottomToTop:
                    return new Vector3(left ? 0 : width, top ? start + size : start, 0);
                case ListItemArrangeType.LeftToRight:
                    return new Vector3(left ? start : start + size, top ? 0 : -height, 0);
                default:
                    return new Vector3(left ? -start - size : -start, top ? 0 : -height, 0);
            }
        }

        /// <summary>Told of each drag's start, move and end.</summary>
        public Action<PointerEventData> mOnBeginDragAction;
        public Action<PointerEventData> mOnDragingAction;
        public Action<PointerEventData> mOnEndDragAction;

        public virtual void OnBeginDrag(PointerEventData eventData) { IsDraging = true; mOnBeginDragAction?.Invoke(eventData); }

        public virtual void OnDrag(PointerEventData eventData) { mOnDragingAction?.Invoke(eventData); }

        public virtual void OnEndDrag(PointerEventData eventData) { IsDraging = false; mOnEndDragAction?.Invoke(eventData); }

        /// <summary>How many closed items of a prefab the pool keeps; those beyond are destroyed.</summary>
        public void SetPoolCapacity(string itemPrefabName, int capacity) => mPoolCapacity[itemPrefabName] = capacity;

        /// <summary>Scrolls so that the item starts offset from the viewport's start.</summary>
        public void MovePanelToItemIndex(int itemIndex, float offset)
        {
            if (!mListViewInited || ContainerTrans == null) return;
            float scroll = Math.Max(0, Math.Min(Offset(Math.Min(itemIndex, ItemTotalCount)) - offset, Offset(ItemTotalCount) - ViewPortSize));
            switch (ArrangeType)
            {
                case ListItemArrangeType.TopToBottom: ContainerTrans.anchoredPosition = new Vector2(ContainerTrans.anchoredPosition.x, scroll); break;
                case ListItemArrangeType.BottomToTop: ContainerTrans.anchoredPosition = new Vector2(ContainerTrans.anchoredPosition.x, -scroll); break;
                case ListItemArrangeType.LeftToRight: ContainerTrans.anchoredPosition = new Vector2(-scroll, ContainerTrans.anchoredPosition.y); break;
                default: ContainerTrans.anchoredPosition = new Vector2(scroll, ContainerTrans.anchoredPosition.y); break;
            }
            UpdateListView();
        }

        protected virtual void Update()
        {
            if (mListViewInited) UpdateListView();
        }

        /// <summary>How far the content has moved from its start along the arrangement.</summary>
        float Scroll
        {
            get
            {
                if (ContainerTrans == null) return 0;
                Vector2 p = ContainerTrans.anchoredPosition;
                switch (ArrangeType)
                {
                    case ListItemArrangeType.TopToBottom: return p.y;
                    case ListItemArrangeType.BottomToTop: return -p.y;
                    case ListItemArrangeType.LeftToRight: return -p.x;
                    default: return p.x;
                }
            }
        }

        float SizeOf(int index)
        {
            if (mSizes.TryGetValue(index, out float size)) return size;
            float sum = 0;
            foreach (float s in mSizes.Values) sum += s;
            return mSizes.Count > 0 ? sum / mSizes.Count : 1;
        }

        float Offset(int index)
        {
            float offset = 0;
            for (int i = 0; i < index; i++) offset += SizeOf(i);
            return offset;
        }

        void Recycle(int shownIndex)
        {
            LoopListViewItem2 item = mItemList[shownIndex];
            mItemList.RemoveAt(shownIndex);
            item.Close();
            item.ItemIndex = -1;
            if (!mPools.TryGetValue(item.ItemPrefabName ?? "", out Stack<LoopListViewItem2> pool))
                mPools[item.ItemPrefabName ?? ""] = pool = new Stack<LoopListViewItem2>();
            if (mPoolCapacity.TryGetValue(item.ItemPrefabName ?? "", out int capacity) && pool.Count >= capacity) Destroy(item.gameObject);
            else pool.Push(item);
        }

        /// <summary>Closes the items that went beyond reach, creates those that came within it, and
        /// lays them out.</summary>
        void UpdateListView()
        {
            if (ContainerTrans == null) return;
            float from = Scroll, to = Scroll + ViewPortSize;
            for (int i = mItemList.Count - 1; i >= 0; i--)
            {
                int index = mItemList[i].ItemIndex;
                float start = Offset(index), end = start + SizeOf(index);
                if (end < from - mParam.mDistanceForRecycle0 || start > to + mParam.mDistanceForRecycle1) Recycle(i);
            }
            float offset = 0;
            for (int index = 0; index < ItemTotalCount && offset <= to + mParam.mDistanceForNew1; index++)
            {
                float size = SizeOf(index);
                if (offset + size >= from - mParam.mDistanceForNew0 && mItemList.Find(i => i.ItemIndex == index) == null)
                {
                    LoopListViewItem2 item = mOnGetItemByIndex?.Invoke(this, index);
                    if (item == null) break;
                    item.ItemIndex = index;
                    item.mParentListView = this;
                    mSizes[index] = size = Math.Max(1, item.ItemSizeWithPadding);
                    int at = mItemList.FindIndex(i => i.ItemIndex > index);
                    mItemList.Insert(at < 0 ? mItemList.Count : at, item);
                }
                offset += size;
            }
            foreach (LoopListViewItem2 item in mItemList)
            {
                float start = Offset(item.ItemIndex);
                switch (ArrangeType)
                {
                    case ListItemArrangeType.TopToBottom: item.CachedRectTransform.anchoredPosition = new Vector2(0, -start); break;
                    case ListItemArrangeType.BottomToTop: item.CachedRectTransform.anchoredPosition = new Vector2(0, start); break;
                    case ListItemArrangeType.LeftToRight: item.CachedRectTransform.anchoredPosition = new Vector2(start, 0); break;
                    default: item.CachedRectTransform.anchoredPosition = new Vector2(-start, 0); break;
                }
            }
            float total = Offset(ItemTotalCount);
            Vector2 sizeDelta = ContainerTrans.sizeDelta;
            ContainerTrans.sizeDelta = IsVertList ? new Vector2(sizeDelta.x, total) : new Vector2(total, sizeDelta.y);
        }
    }
}
