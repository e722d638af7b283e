using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The choice sheet at the bottom of the screen: a cancel button and one button an option
/// (data: cancel text, the callback told the option's index, the options, which of them are shown
/// as warnings). Event 10 of the prefab carries the pressed option's index, -1 for cancel.
/// </summary>
public class DlgBottomPopWindow : DlgBase
{
    public static DlgBottomPopWindow _ins = new DlgBottomPopWindow();

    private string _cancelText = "";
    private Action<int> _callback;
    private List<string> _options = new List<string>();
    private List<bool> _optionState;

    public override void Open(Action closeF, Transform trs, object param)
    {
        object[] o = (object[])param;
        _cancelText = o[0] as string ?? "";
        _callback = o[1] as Action<int>;
        _options = o[2] as List<string> ?? new List<string>();
        _optionState = o[3] as List<bool>;
        LoadPrefab("DlgBottomPopWindow", closeF, trs);
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] ges = m_Dlg.relatedGameObject;
        // The first related object is the cancel button's label, the rest the option buttons.
        if (ges.Length > 0) ges[0].GetComponent<UIText>()?.SetText(_cancelText);
        for (int i = 1; i < ges.Length; i++)
        {
            bool shown = i - 1 < _options.Count;
            ges[i].SetActive(shown);
            if (!shown) continue;
            var text = ges[i].GetComponentInChildren<UIText>();
            if (text != null)
            {
                bool warn = _optionState != null && i - 1 < _optionState.Count && _optionState[i - 1];
                text.SetText(warn ? $"<color=#FF5A5A>{_options[i - 1]}</color>" : _options[i - 1]);
            }
        }
        SetEvent(10, -1, OnChoose);
        for (int i = 0; i < _options.Count; i++) SetEvent(10, i, OnChoose);
    }

    private void OnChoose(int index, object o)
    {
        Action<int> callback = _callback;
        Close();
        if (index >= 0) callback?.Invoke(index);
    }

    public override void Clear()
    {
        base.Clear();
        _callback = null;
        _options = new List<string>();
        _optionState = null;
    }
}
