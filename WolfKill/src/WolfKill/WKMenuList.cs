/*
 * Builds a menu from WKMenuConfigData using pooled WKMenuItem objects keyed by each entry's
 * toggleIdx. CreateMenuItems first recycles every active item. It then takes one item per entry
 * from the pool, creating one only when the pool is empty, and sets it up in config order. Items
 * can then be looked up by index, refreshed through the stored handler or selected through the
 * toggle group. DestroyAllCells destroys both active and pooled objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// 菜单中以及折叠展开菜单的列表组件
    /// </summary>
    public class WKMenuList : MonoBehaviour
    {
        [SerializeField]
        private GameObject togglePrefab;
        [SerializeField] 
        private Transform contentParent;
        [SerializeField]
        private UIToggleGroup toggleGroup;
        
        public int CellCount { get; set; }

        // 对象池和活跃对象的映射
        private Queue<WKMenuItem> itemPool = new Queue<WKMenuItem>();
        private Dictionary<int, WKMenuItem> activeItems = new Dictionary<int, WKMenuItem>();
        /// <summary>
        /// Each list keeps the handler of its own last CreateMenuItems call, even one that passes
        /// null.
        /// </summary>
        public Action<int, WKMenuItem> onDataHandler;
        
        private WKMenuItem GetOrCreateItem()
        {
            if (itemPool.Count > 0)
            {
                // Pooled items are inactive until CreateMenuItems reactivates them after setup.
                return itemPool.Dequeue();
            }
            return Instantiate(togglePrefab, contentParent).GetComponent<WKMenuItem>();
        }
        

        private void RecycleItem(WKMenuItem item)
        {
            item.gameObject.SetActive(false);
            itemPool.Enqueue(item);
        }
        
        private void ClearAllCells()
        {
            foreach (var kvp in activeItems)
            {
                RecycleItem(kvp.Value);
            }
            activeItems.Clear();
        }

        private void OnDestroy()
        {
            foreach (var kvp in activeItems) 
            {
                // The Unity null check skips items whose objects were already destroyed elsewhere.
                if (kvp.Value != null)
                {
                    DestroyImmediate(kvp.Value.gameObject);
                }
            }
            
            activeItems.Clear();
            
            while (itemPool.Count > 0)
            {
                var item = itemPool.Dequeue();
                if (item != null)
                {
                    DestroyImmediate(item.gameObject);
                }
            }
            
            itemPool.Clear();
        }

        public void CreateMenuItems(WKMenuConfigData configData, Action<int, WKMenuItem> onDataFunc=null)
        {
            onDataHandler = onDataFunc;
            ClearAllCells();
            
            foreach (var itemData in configData.menuItems)
            {
                var item = GetOrCreateItem();
                // Keys come from toggleIdx. Two entries with the same index make Dictionary.Add
                // throw, which stops the build partway.
                activeItems.Add(itemData.toggleIdx, item);

                item.Setup(itemData);
                item.SetGroup(toggleGroup);
                
                // Moving each item to the end keeps sibling order equal to config order, including
                // for reused pooled items.
                item.transform.SetAsLastSibling();
                item.gameObject.SetActive(true);
            }
        }

        public WKMenuItem GetMenuItemByIndex(int index)
        {
            if (activeItems.TryGetValue(index, out var item))
            {
                return item;
            }

            return null;
        }

        public void RefreshItemByIdx(int index)
        {
            if (activeItems.TryGetValue(index, out var item))
            {
                // Does nothing for an index with no active item, or when the last CreateMenuItems
                // call passed no handler.
                onDataHandler?.Invoke(index,item);
            }
        }
        
        
        public void DestroyAllCells()
        {
            // Afterwards both the pool and the map are empty, so the next CreateMenuItems
            // instantiates every item anew.
            OnDestroy();
        }
        
        /// <summary>
        /// 触发某个idx的toggle展示
        /// </summary>
        /// <param name="idx"></param>
        public void SelectToggle(int idx)
        {
            if (toggleGroup != null)
            {
                toggleGroup.SelectToggle(idx);
            }
        }
    }
}
