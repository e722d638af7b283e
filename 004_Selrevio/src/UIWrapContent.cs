using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of rows under this object, copied from its first child: SetDataNum shows that many rows
/// and sends each (index, row transform) to the UIMod as ListItemOnUpdate under controlID, where
/// the dialog that set the event fills the row.
/// </summary>
public class UIWrapContent : MonoBehaviour
{
    public int controlID = 200;
    public UIMod uiMod;

    private Transform _template;
    private readonly List<Transform> _rows = new List<Transform>();

    /// <summary>
    /// The callers' other values: a selected key (their own to read back, the rows are all sent
    /// anyway), resetPos to scroll back to the start, and forceRefresh (every row is sent each time).
    /// </summary>
    public void SetDataNum(int num, int selected = 0, bool resetPos = false, bool forceRefresh = false)
    {
        if (resetPos)
        {
            var scroll = GetComponentInParent<UnityEngine.UI.ScrollRect>();
            if (scroll != null) scroll.normalizedPosition = new Vector2(0, 1);
        }
        if (uiMod == null) uiMod = GetComponentInParent<UIMod>();
        if (_template == null)
        {
            if (transform.childCount == 0) return;
            _template = transform.GetChild(0);
            _rows.Add(_template);
        }
        while (_rows.Count < num)
        {
            _rows.Add(Instantiate(_template.gameObject, transform).transform);
        }
        for (int i = 0; i < _rows.Count; i++)
        {
            _rows[i].gameObject.SetActive(i < num);
        }
        for (int i = 0; i < num; i++)
        {
            if (uiMod != null) uiMod.OnEvent((int)MessageUGUI.ListItemOnUpdate, controlID, i, _rows[i]);
        }
    }
}
