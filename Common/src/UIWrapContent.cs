using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scroll list of the hall's and the game's dialogs: its first child is the row template, and
/// SetDataNum shows one copy a data index. Each row is filled by the update function when one is
/// set, else through the parent UIMod's ListItemOnUpdate with { data index, row, row index }.
/// Rows are kept and reused when the count changes; ignoreSameEffect refills them all.
/// </summary>
public class UIWrapContent : MonoBehaviour
{
    public int controlID = 200;
    public Transform Item;

    private readonly List<Transform> m_Rows = new List<Transform>();
    private Action<int, Transform> m_UpdateItem;
    public UIMod uiMod;

    public int DataNum { get; private set; }
    public int SelectedId { get; private set; }

    public void SetUpdateItemFunction(Action<int, Transform> func)
    {
        m_UpdateItem = func;
    }

    /// <summary>
    /// Shows count rows. selectedId is kept for the rows to read; ignoreSameEffect fills every row
    /// as new; updateItem refills the rows that were already shown (new rows are always filled).
    /// resourceLoad (the game's gift list) asks for rows that load their pictures, as every row's
    /// update does here.
    /// </summary>
    public void SetDataNum(int count, int selectedId = 0, bool ignoreSameEffect = false, bool updateItem = true, bool resourceLoad = false)
    {
        if (Item == null && transform.childCount > 0)
        {
            Item = transform.GetChild(0);
        }
        if (Item != null) Item.gameObject.SetActive(false);
        if (uiMod == null) uiMod = gameObject.GetComponentInParent<UIMod>();

        int shown = ignoreSameEffect ? 0 : Math.Min(DataNum, m_Rows.Count);
        DataNum = Math.Max(0, count);
        SelectedId = selectedId;
        while (m_Rows.Count < DataNum && Item != null)
        {
            Transform row = Instantiate(Item.gameObject, transform).transform;
            row.name = "Item_" + m_Rows.Count;
            m_Rows.Add(row);
        }
        for (int i = 0; i < m_Rows.Count; i++)
        {
            bool active = i < DataNum;
            m_Rows[i].gameObject.SetActive(active);
            if (active && (i >= shown || updateItem))
            {
                UpdateItem(m_Rows[i], i);
            }
        }
    }

    /// <summary>Destroys the rows made so far; the next SetDataNum makes them anew.</summary>
    public void DestroyOldItem()
    {
        foreach (Transform row in m_Rows) Destroy(row.gameObject);
        m_Rows.Clear();
        DataNum = 0;
    }

    private void UpdateItem(Transform row, int index)
    {
        if (m_UpdateItem != null)
        {
            m_UpdateItem(index, row);
            return;
        }
        uiMod?.OnEvent((int)MessageUGUI.ListItemOnUpdate, controlID, new object[] { index, row, index });
    }

    /// <summary>
    /// A grid of fixed columns takes as many columns as its width now holds, then shows the rows
    /// again.
    /// </summary>
    public void ForceUpdateConstraintCount()
    {
        var grid = GetComponent<UnityEngine.UI.GridLayoutGroup>();
        var rect = transform as RectTransform;
        if (grid != null && rect != null && grid.constraint == UnityEngine.UI.GridLayoutGroup.Constraint.FixedColumnCount)
        {
            float cell = grid.cellSize.x + grid.spacing.x;
            if (cell > 0) grid.constraintCount = Mathf.FloorToInt((rect.rect.width - grid.padding.horizontal + grid.spacing.x) / cell);
        }
        SetDataNum(DataNum, SelectedId, false, false);
    }
}
