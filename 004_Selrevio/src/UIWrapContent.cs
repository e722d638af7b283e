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

    public void SetDataNum(int num)
    {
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
