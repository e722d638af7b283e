/*
 * Shows a modal gender picker with the same flow as the date picker. Open stores a GenderPickData
 * and pushes the dialog onto UINameStack. OnShow sets the title and starts the picker from
 * curValue. Confirm sends the picker's current value to the callback. Both back paths pop the
 * stack only when this dialog is on top.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GenderPickData
{
    public string title;
    public int curValue;
    public Action<bool, int> callback;
}

/// <summary>
/// 性别选择框
/// </summary>
public class DlgGenderPicker : DlgBase
{
    public static DlgGenderPicker _ins = new DlgGenderPicker();
    private GenderPickData curData;
    private UIText title;
    private int value = 0;
    private GenderPicker _genderPicker;

    public override void OnInit(GameObject Go)
    {
        GameObject[] objs = m_Dlg.relatedGameObject;

        _genderPicker = objs[0].GetComponent<GenderPicker>();
        title = objs[1].GetComponent<UIText>();

        SetEvent(UIWidget.Button, 2, GoBack);
        SetEvent(UIWidget.Button, 100, EnsureClick);
    }

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgGenderPicker", closeF, trs);

        // The param must be a GenderPickData or null. With null, OnShow leaves the widgets
        // unchanged.
        curData = (GenderPickData)param;

        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnShow()
    {
        base.OnShow();
        if (curData == null)
            return;

        title.text = curData.title;
        value = curData.curValue;
        // The two labels map to the values 1 and 2, which are the values the callback receives.
        // curValue is passed as the starting selection.
        _genderPicker.Init(curData.curValue, new List<string>() { "男","女"},new List<int>() {1,2});
    }


    /// <summary>
    /// Closes first, then pops this dialog's name if it is on top and moves TopUIName to the new
    /// top.
    /// </summary>
    void GoBack(int a, object b)
    {
        Close();

        if (UINameStack.Count > 0)
        {
            if (UINameStack.Peek() == mz_Name)
            {
                UINameStack.Pop();
                if (UINameStack.Count > 0)
                    TopUIName = UINameStack.Peek();
            }
        }
    }

    public override void NativeBackBtnEvent(object b)
    {
        if (TopUIName == mz_Name)
        {
            GoBack(0, null);
        }
    }

    void EnsureClick(int arg1, object arg2)
    {
        // Reports the picker's current value, not the value field. The callback always gets true.
        curData.callback(true, _genderPicker.curValue);
        GoBack(0, null);
    }
}
