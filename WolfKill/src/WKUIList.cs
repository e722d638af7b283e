/*
 * Shows a fixed number of cells made from a prefab under a parent transform, and reuses hidden
 * cells through a stack pool. RefreshList sends every active cell back to the pool and then builds
 * cellCount cells in index order. Each cell gets filled by the data callback with its index.
 * Active cells are keyed by index so they can be looked up or refilled one at a time. Teardown
 * destroys both active and pooled cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WKUIList : MonoBehaviour {

    [SerializeField] private GameObject cellPrefab; // 列表项的预制体

    [SerializeField] private UnityEngine.Transform contentParent; // 列表内容的父节点
    [SerializeField] private int cellCount = 5; // 列表项的数量
    private System.Action<int, GameObject> onDataHandler;

    public int CellCount
    {
        get { return cellCount; }
        set { cellCount = value; }
    }

    private Dictionary<int, GameObject> activeCells = new Dictionary<int, GameObject>(); // 当前激活的列表项
    private Stack<GameObject> cellPool = new Stack<GameObject>(); // 可用列表项的栈

    public void CreateStatic(System.Action<int, GameObject> onDataFunc, int num = 0)
    {
        onDataHandler = onDataFunc;
        // num 0 keeps the serialized cellCount.
        RefreshList(num);
    }

    public void SetUpdateItemFunction(System.Action<int, GameObject> func)
    {
        onDataHandler = func;
    }

    public void RefreshList(int num = 0)
    {
        ClearAllCells();  // 刷新列表时先回收所有正在显示的列表项
        if (num > 0)
        {
            // Non-positive num keeps the previous count: RefreshList(3) followed by RefreshList()
            // builds 3 cells again.
            cellCount = num;
        }

        // 创建新的列表项并展示
        for (int i = 0; i < cellCount; i++)
        {
            CreateCell(i);
        }
    }

    private void CreateCell(int idx)
    {
        GameObject cell = GetCellFromPool(); // 从缓存中获取一个可用的列表项
        cell.transform.SetParent(contentParent); // 将列表项添加到列表内容的父节点下
        cell.transform.localScale = Vector3.one; // 设置列表项的缩放比例
        cell.name = string.Format("Cell_{0}", idx);//  设置列表项的名称
        // Dictionary.Add throws on a duplicate index. ClearAllCells empties the dictionary before
        // each rebuild.
        activeCells.Add(idx, cell); // 将列表项添加到正在显示的列表项字典中
        cell.SetActive(true); // 显示列表项
        // The callback runs after the cell is active. With no handler, the cell is shown without
        // data.
        onDataHandler?.Invoke(idx, cell); // 调用外部加载数据的逻辑
        // Cells are created in ascending order, so sibling order matches index order.
        cell.transform.SetAsLastSibling(); // 层级放在最底层
    }

    private GameObject GetCellFromPool()
    {
        if (cellPool.Count > 0)
        {
            return cellPool.Pop(); // 如果缓存中有可用的列表项则直接返回
        }

        // Instantiated without a parent; CreateCell sets the parent next.
        return Instantiate(cellPrefab); // 如果没有可用的列表项则创建一个新的
    }

    private void ReturnCellToPool(GameObject cell)
    {
        cell.SetActive(false); // 隐藏列表项
        cellPool.Push(cell); // 将列表项添加到缓存中
    }

    private void ClearAllCells()
    {
        foreach (GameObject cell in activeCells.Values)
        {
            // Pooled cells stay parented under contentParent but are hidden.
            ReturnCellToPool(cell); // 将所有正在显示的列表项回收到缓存中
        }

        activeCells.Clear(); // 清空正在显示的列表项字典
    }

    public GameObject GetCellByIndex(int index)
    {
        if (activeCells.TryGetValue(index, out GameObject cell))
        {
            return cell; // 如果索引对应的列表项正在显示，则返回该列表项
        }

        return null; // 如果索引对应的列表项未显示，则返回 null
    }

    public void RefreshCell(int index)
    {
        if (activeCells.TryGetValue(index, out GameObject cell))
        {
            onDataHandler?.Invoke(index, cell);
        }
    }

    void OnDestroy()
    {
        foreach (GameObject cell in activeCells.Values)
        {
            DestroyImmediate(cell);
        }

        activeCells.Clear(); // 清空正在显示的列表项字典
        while (cellPool.Count > 0)
        {
            GameObject cell = cellPool.Pop();
            // Unity's overloaded null check is also true for objects already destroyed, so those
            // are skipped.
            if (cell != null)
            {
                DestroyImmediate(cell);
            }
            
        }
        cellPool.Clear(); // 清空缓存
    }
    
    public void DestroyAllCells()
    {
        // Runs the same teardown, which leaves the pool and the active cells empty. The next
        // RefreshList then instantiates new prefab copies.
        OnDestroy();
    }
}
